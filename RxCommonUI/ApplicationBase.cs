/*
 * A named mutex decides which process runs first, and a named pipe of the same name carries later
 * command lines to it. The name joins the entry assembly's name with the user name, so each
 * program gets one instance per user. The listener runs on a background thread and hands each
 * received command line to the UI dispatcher, so ParseCommandLine runs on the UI thread.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using UTrace = Framework.UTrace;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// A single-instance application: the first instance hands its command line to
    /// ParseCommandLine and then listens for later launches; a later launch passes its command
    /// line to the running instance, whose ParseCommandLine gets it too, and exits.
    /// </summary>
    public abstract class ApplicationBase : Application
    {
        private Mutex instanceMutex;

        public abstract void ParseCommandLine(params string[] args);

        private string InstanceName
        {
            get { return "Valletra.WPF.Windows." + Assembly.GetEntryAssembly().GetName().Name + "." + Environment.UserName; }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            bool first;
            // Only the process that creates the mutex gets true; keeping it in a field holds it
            // for the life of the process.
            instanceMutex = new Mutex(true, InstanceName, out first);
            if (!first)
            {
                SendToFirstInstance(e.Args);
                // ParseCommandLine is not called here, because the running instance handles these
                // arguments.
                Shutdown();
                return;
            }
            // IsBackground lets the process exit although this loop never ends.
            Thread listener = new Thread(ListenForLaunches) { IsBackground = true, Name = "Later launches" };
            listener.Start();
            ParseCommandLine(e.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (instanceMutex != null)
                instanceMutex.Dispose();
            base.OnExit(e);
        }

        // One line per argument.
        private void SendToFirstInstance(string[] args)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", InstanceName, PipeDirection.Out))
            {
                // Waits up to 5000 ms for the first instance's pipe and throws a TimeoutException
                // if none is listening by then.
                pipe.Connect(5000);
                using (StreamWriter writer = new StreamWriter(pipe))
                {
                    // The count goes first, so the reader knows how many argument lines follow.
                    writer.WriteLine(args.Length);
                    foreach (string arg in args)
                        writer.WriteLine(arg);
                }
            }
        }

        private void ListenForLaunches()
        {
            while (true)
            {
                try
                {
                    // Each loop opens a new server stream for a single connection and disposes it
                    // once that launch's lines are read.
                    using (NamedPipeServerStream pipe = new NamedPipeServerStream(InstanceName, PipeDirection.In))
                    {
                        pipe.WaitForConnection();
                        using (StreamReader reader = new StreamReader(pipe))
                        {
                            // Mirrors SendToFirstInstance: one count line, then that many argument
                            // lines.
                            string[] args = new string[int.Parse(reader.ReadLine())];
                            for (int i = 0; i < args.Length; i++)
                                args[i] = reader.ReadLine();
                            // The array is new on each loop, so each queued call keeps its own
                            // arguments.
                            Dispatcher.BeginInvoke(new Action(() => ParseCommandLine(args)));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as a count that is not a number, is logged, and the loop
                    // opens a new pipe.
                    UTrace.TraceOut.Error(ex);
                }
            }
        }

        /// <summary>
        /// Runs what is queued on the dispatcher, down to background priority, and returns.
        /// </summary>
        public void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // The Background item ends the nested frame, so PushFrame first runs the work queued
            // ahead of it at higher priority.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }
    }
}
