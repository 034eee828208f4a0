// Stand-in for the app's servers, started with `dotnet run --project stubs/Backend`.
// Arguments (or environment): --port N (BACKEND_PROXY_PORT, default 8888, 0 = any free port),
// --ca-file PATH (BACKEND_CA_FILE, default <temp>/ralmevik-backend/ca.pem), --seed PATH
// (BACKEND_SEED, default: the seed.json built into the program).
// It prints the two settings the app's process needs:
//   HTTPS_PROXY=http://127.0.0.1:<port>
//   SSL_CERT_FILE=<ca file>
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.Backend
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var port = int.TryParse(Option(args, "--port", "BACKEND_PROXY_PORT"), out var p) ? p : 8888;
            var caFile = Option(args, "--ca-file", "BACKEND_CA_FILE") ?? Path.Combine(Path.GetTempPath(), "ralmevik-backend", "ca.pem");
            var seed = Option(args, "--seed", "BACKEND_SEED");

            await using var server = await BackendServer.StartAsync(port, caFile, seed);
            Console.WriteLine("HTTPS_PROXY=" + server.ProxyUrl);
            Console.WriteLine("SSL_CERT_FILE=" + server.CaFile);
            Console.Out.Flush();

            // Ctrl+C and SIGTERM stop the host; the program ends when it has stopped.
            try
            {
                await Task.Delay(Timeout.Infinite, server.Stopping);
            }
            catch (OperationCanceledException)
            {
            }
            return 0;
        }

        private static string Option(string[] args, string name, string environment)
        {
            for (var i = 0; i < args.Length - 1; i++)
            {
                if (string.Equals(args[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return args[i + 1];
                }
            }
            var value = Environment.GetEnvironmentVariable(environment);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
