// Stand-in for the BI Publisher report web service (and the licence service), for local runs and tests.
using System;
using System.Threading;

namespace ReportService
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 3 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("Usage: ReportService.exe <port> <user> <password>");
                Environment.Exit(2);
                return;
            }
            var server = new ReportServer(port, args[1], args[2]);
            server.Start();
            Console.WriteLine("ReportService listening on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
