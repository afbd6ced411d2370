using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BulkDelete.Tests
{
    /// <summary>
    /// Runs one of the stand-in servers of stubs/ on a free port of 127.0.0.1, from its data file in
    /// the test folder or the one given, for the life of one test.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        private readonly Process process;

        public StandIn(string exe, string dataFile = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            this.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            this.process = Start(exe, this.Port + (dataFile == null ? string.Empty : " \"" + dataFile + "\""));
            Assert.Contains("listening", this.process.StandardOutput.ReadLine());
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + this.Port; }
        }

        /// <summary>
        /// Runs a program of the test folder under Mono as a user would, and returns what it printed.
        /// </summary>
        public static string Run(string exe, params string[] args)
        {
            using (var process = Start(exe, string.Join(" ", args)))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            this.process.Kill();
            this.process.Dispose();
        }

        private static Process Start(string exe, string arguments)
        {
            return Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            });
        }
    }
}
