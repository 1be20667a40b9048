// Stand-in for the helper program (tray icon, auto-scan timer) that the main program starts and
// talks to over named pipes. Not the real helper: it only passes messages, with no icon and no timer.
//
// Each message is one connection: the sender connects a NamedPipeClientStream (PipeDirection.Out),
// writes the message as UTF-8, flushes and closes; the listener reads the stream to its end.
//
//     FontDoctor Helper.exe            listens on "FD_SENDER", writes each message to standard
//                                      output (one line each) and ends after a "kStop:..." message
//     FontDoctor Helper.exe MESSAGE    sends MESSAGE on "FDH_SENDER" and ends: exit code 0 when
//                                      delivered, 1 when not

using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace FontDoctorHelper
{
    public static class Program
    {
        private const string listenPipeName = "FD_SENDER";
        private const string sendPipeName = "FDH_SENDER";
        private const int connectTimeout = 5000;

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                return listen();
            }
            if (args.Length == 1)
            {
                return send(args[0]);
            }
            Console.Error.WriteLine("usage: \"FontDoctor Helper.exe\" [message]");
            return 2;
        }

        private static int listen()
        {
            try
            {
                NamedPipeServerStream server = newServerStream();
                while (true)
                {
                    server.WaitForConnection();
                    // The next instance is made before this one closes, so the pipe stays open
                    // for a message sent while this one is read.
                    NamedPipeServerStream nextServer = newServerStream();
                    string message;
                    using (StreamReader reader = new StreamReader(server, Encoding.UTF8))
                    {
                        message = reader.ReadToEnd();
                    }
                    server = nextServer;
                    Console.WriteLine(message);
                    Console.Out.Flush();
                    if (message.Split(':')[0] == "kStop")
                    {
                        // Returning from Main leaves Mono's shutdown waiting at times for good.
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("FontDoctor Helper: " + exception.Message);
                return 1;
            }
        }

        private static NamedPipeServerStream newServerStream()
        {
            return new NamedPipeServerStream(listenPipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private static int send(string message)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", sendPipeName, PipeDirection.Out))
                {
                    client.Connect(connectTimeout);
                    byte[] bytes = Encoding.UTF8.GetBytes(message);
                    client.Write(bytes, 0, bytes.Length);
                    client.Flush();
                }
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("FontDoctor Helper: could not send the message: " + exception.Message);
                return 1;
            }
        }
    }
}
