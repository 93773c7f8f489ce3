using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace PhotoRecoveryWPF.CustomizedControl
{
    /// <summary>
    /// Keeps one copy of the program running per user. The first start owns a named mutex and
    /// listens on a named pipe; a later start sends its command line down that pipe and is told
    /// to quit. The first copy hands the arguments to its ISingleInstanceApp on the UI thread.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : class, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;

        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            return InitializeAsFirstInstance(uniqueName, Environment.GetCommandLineArgs(), ActivateFirstInstance);
        }

        /// <summary>
        /// Returns true for the first start, which then passes every later start's arguments to
        /// onArgs (on the listening thread). A later start sends commandLineArgs and returns false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName, IList<string> commandLineArgs, Action<IList<string>> onArgs)
        {
            string applicationIdentifier = uniqueName + Environment.UserName;
            string channelName = applicationIdentifier + ":SingleInstanceIPCChannel";
            bool firstInstance;
            singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance)
            {
                Thread listener = new Thread(() => Listen(channelName, onArgs));
                listener.IsBackground = true;
                listener.Start();
            }
            else
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", channelName, PipeDirection.Out))
                {
                    client.Connect(5000);
                    BinaryWriter writer = new BinaryWriter(client);
                    writer.Write(commandLineArgs.Count);
                    foreach (string arg in commandLineArgs)
                    {
                        writer.Write(arg ?? string.Empty);
                    }
                    writer.Flush();
                }
            }
            return firstInstance;
        }

        public static void Cleanup()
        {
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.Dispose();
                singleInstanceMutex = null;
            }
        }

        private static void Listen(string channelName, Action<IList<string>> onArgs)
        {
            while (true)
            {
                using (NamedPipeServerStream server = new NamedPipeServerStream(channelName, PipeDirection.In, 1))
                {
                    server.WaitForConnection();
                    List<string> args = new List<string>();
                    try
                    {
                        BinaryReader reader = new BinaryReader(server);
                        int count = reader.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            args.Add(reader.ReadString());
                        }
                    }
                    catch (IOException)
                    {
                        // A start that quit before its whole command line arrived is ignored.
                        continue;
                    }
                    onArgs(args);
                }
            }
        }

        private static void ActivateFirstInstance(IList<string> args)
        {
            Application application = Application.Current;
            if (application != null)
            {
                application.Dispatcher.Invoke(new Action(() => ((TApplication)(object)application).SignalExternalCommandLineArgs(args)));
            }
        }
    }
}
