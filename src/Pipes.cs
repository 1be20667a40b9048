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
            while (isListening)
            {
                string message;
                using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances))
                {
                    pipeServer.WaitForConnection();
                    using (StreamReader reader = new StreamReader(pipeServer, Encoding.UTF8))
                    {
                        message = reader.ReadToEnd();
                    }
                }
                if (isListening && PipeMessage != null)
                {
                    PipeMessage(message);
                }
            }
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
