// Stand-in of the game's web server (school-server): command-line entry point.
// Usage: SchoolServer [port] [data-file]   (port defaults to 5080)
using System;
using System.Threading;

namespace SchoolServer
{
    public static class Program
    {
        static void Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SchoolServer [port] [data-file]");
                Environment.ExitCode = 2;
                return;
            }
            string dataFile = args.Length > 1 ? args[1] : null;

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };

            using (var host = new SchoolServerHost(port, dataFile))
            {
                host.Start();
                Console.WriteLine("School-server stand-in listening on " + host.BaseUrl + "/  (data: " + host.DataFile + ")");

                if (!Console.IsInputRedirected)
                {
                    Console.WriteLine("Press Enter or Ctrl-C to stop.");
                    // Enter stops; EOF (null) leaves only Ctrl-C.
                    var reader = new Thread(() => { if (Console.In.ReadLine() != null) stop.Set(); }) { IsBackground = true };
                    reader.Start();
                }
                else
                {
                    Console.WriteLine("Press Ctrl-C to stop.");
                }
                stop.WaitOne();
            }
            Console.WriteLine("Stopped.");
        }
    }
}
