using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace FontDoctor
{
    public delegate void DelegateMessage(string message);

    /// <summary>
    /// Listens on a named pipe on a background thread. Each connection carries one UTF-8 message,
    /// read to its end and passed to PipeMessage; then the server listens again until stopped.
    /// </summary>
    public class PipeServer
    {
        public event DelegateMessage PipeMessage;

        private string pipeName;
        private volatile bool isListening;

        public void Listen(string name)
        {
            if (isListening)
            {
                return;
            }
            pipeName = name;
            isListening = true;
            Thread listenThread = new Thread(listenLoop);
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        public void Stop()
        {
            if (isListening)
            {
                isListening = false;
                // Wakes the waiting server so its loop sees the flag and ends.
                new PipeClient().Send("", pipeName, 1000);
            }
        }

        private void listenLoop()
        {
            NamedPipeServerStream pipeServer = newServerStream();
            while (true)
            {
                pipeServer.WaitForConnection();
                if (!isListening)
                {
                    pipeServer.Dispose();
                    return;
                }
                // The next instance is made before this one closes, so the pipe stays open for a
                // sender that connects while this message is read.
                NamedPipeServerStream nextServer = newServerStream();
                string message;
                using (StreamReader reader = new StreamReader(pipeServer, Encoding.UTF8))
                {
                    message = reader.ReadToEnd();
                }
                pipeServer = nextServer;
                if (PipeMessage != null)
                {
                    PipeMessage(message);
                }
            }
        }

        private NamedPipeServerStream newServerStream()
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
        }
    }

    /// <summary>
    /// Sends one message per connection to a PipeServer.
    /// </summary>
    public class PipeClient
    {
        /// <summary>
        /// Returns true when the message was delivered, false when no server answered within
        /// timeoutMs milliseconds or the write failed.
        /// </summary>
        public bool Send(string message, string pipeName, int timeoutMs)
        {
            try
            {
                using (NamedPipeClientStream pipeStream = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    pipeStream.Connect(timeoutMs);
                    byte[] buffer = Encoding.UTF8.GetBytes(message);
                    pipeStream.Write(buffer, 0, buffer.Length);
                    pipeStream.Flush();
                }
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine("FD: " + exception.Message);
                return false;
            }
        }
    }
}
