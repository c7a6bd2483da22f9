// Stand-in for the game's level server and its S3 storage, run as a program: listens on the port
// of CWCK_SERVER_URL (default http://127.0.0.1:8642), keeps its data in memory, logs each
// request, runs until killed.
using System;
using System.Threading;

namespace LevelServerStub
{
    public static class Program
    {
        public static int Main()
        {
            string url = Environment.GetEnvironmentVariable("CWCK_SERVER_URL");
            if (string.IsNullOrWhiteSpace(url))
                url = "http://127.0.0.1:8642";
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Console.Error.WriteLine("CWCK_SERVER_URL is not a URL: " + url);
                return 2;
            }

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();

            using (LevelServer server = new LevelServer(uri.Port))
            {
                server.Log = Console.Out;
                Console.WriteLine("Level server stand-in on " + server.Url);
                stop.WaitOne();
            }
            return 0;
        }
    }
}
