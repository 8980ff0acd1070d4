// Stand-in for the maker's web service, which cannot be had: starts the Server on the command
// line's port and last released version.
using System;
using System.Threading;

namespace Welvevio.DataRecall.WebService
{
    /// <summary>
    /// Usage: WebService.exe [port] [version]; 8731 and 2.0.1 when left out. Runs until stopped.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the server and waits.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            string version = args.Length > 1 ? args[1] : "2.0.1";

            new Server(port, version).Start();
            Console.WriteLine("Web service stand-in at http://localhost:{0}/Service.asmx, last version {1}", port, version);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
