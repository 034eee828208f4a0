/*
 * Runs the Agent API from start to finish against a local HTTP server. Main starts the agent with
 * a configuration dictionary and applies privacy options, then opens an action that gets values
 * and an event. It sends one GET through the agent's message handler to the loopback server, which
 * echoes back the request tag header it received. The action is then left, the user is identified
 * and events are flushed, in that order. Last, Print reads what NativeAgent.Shared recorded,
 * including actions, their values, events and errors, and request timings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Prisatix.MAUI;
using Prisatix.MAUI.Abstraction.Core;
using PrisatixNative;

namespace Prisatix.Example
{
    /// <summary>
    /// Starts the iOS agent, reports one action with a value, an event and one timed request to a
    /// local server, identifies the user, and prints what the native agent was told.
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var agent = new Agent();
            // The configuration goes in as plain key names and values, and Start comes before
            // every other agent call.
            agent.Start(new Dictionary<string, object>
            {
                ["DTXApplicationId"] = "ralmevik-ios",
                ["DTXBeaconUrl"] = "https://beacon.invalid/mbeacon",
                ["DTXCrashReportingEnabled"] = true,
                ["DTXUserOptIn"] = true,
            });
            // The privacy options are set before any action opens; Print later shows the level and
            // crash-reporting flag as the native side holds them.
            agent.ApplyUserPrivacyOptions(new UserPrivacyOptions(DataCollectionLevel.UserBehavior, true));

            // The using declaration keeps the server alive until Main ends, which is after Print.
            using var server = LocalServer.Start();
            var action = agent.EnterAction("Load pool products");
            // ReportValue returns the action, so the calls chain; one value is a string and the
            // other an int.
            action.ReportValue("category", "Chemicals").ReportValue("items", 12);
            action.ReportEvent("Product list shown");

            // Turning off the proxy keeps the loopback request going straight to the local
            // listener.
            var handler = agent.GetHttpMessageHandler(new HttpClientHandler { UseProxy = false }, new HttpClientOptions());
            using (var client = new HttpClient(handler))
            {
                var answer = await client.GetStringAsync(server.Url + "products");
                Console.WriteLine($"Server answered: {answer}");
            }

            // The action is left only after the request finishes, so the request falls inside it
            // and Print shows the action as left.
            action.LeaveAction();
            agent.IdentifyUser("pool.owner@example.com");
            agent.FlushEvents();

            // Reads the shared native instance, not the Agent object made above.
            Print(NativeAgent.Shared);
        }

        private static void Print(NativeAgent native)
        {
            Console.WriteLine($"Native agent set up: {native.IsSetUp}, app id '{native.AppId}', beacon '{native.BeaconUrl}', user opt-in {native.UserOptIn}");
            Console.WriteLine($"Privacy: data collection level {native.DataCollectionLevel}, crash reporting opted in {native.CrashReportingOptedIn}");
            Console.WriteLine($"Visit {native.VisitId}, user '{native.User}', flushes {native.FlushCount}");
            foreach (var action in native.Actions)
            {
                // IsOpen is checked first, then IsCancelled; an action that is neither prints as
                // "left".
                Console.WriteLine($"Action #{action.Id} '{action.Name}': {(action.IsOpen ? "open" : action.IsCancelled ? "cancelled" : "left")}");
                foreach (var value in action.Values)
                    Console.WriteLine($"  value {value.Key} = {value.Value}");
                foreach (var name in action.Events)
                    Console.WriteLine($"  event {name}");
                foreach (var error in action.Errors)
                    Console.WriteLine($"  error {error.Key} ({error.Value})");
            }
            foreach (var timing in native.Timings)
            {
                // The duration prints with one decimal place; for example, 12.345 ms prints as
                // 12.3 ms.
                Console.WriteLine($"Web request tagged '{timing.RequestTag}': {(timing.IsStopped ? "stopped" : "running")} after {timing.Duration.TotalMilliseconds:0.0} ms");
            }
        }

        /// <summary>
        /// A small HTTP server on a free loopback port that answers with the request tag it got.
        /// </summary>
        private sealed class LocalServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public string Url { get; private set; }

            public static LocalServer Start()
            {
                var server = new LocalServer();
                // Port 0 makes the system pick a free port, which is read and released so that
                // HttpListener can bind it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server.Url = $"http://127.0.0.1:{port}/";
                // HttpListener accepts only prefixes that end in "/", which the trailing slash in
                // Url provides.
                server.listener.Prefixes.Add(server.Url);
                server.listener.Start();
                // Serve runs without being awaited; its loop goes on in the background until the
                // listener closes.
                _ = server.Serve();
                return server;
            }

            private async Task Serve()
            {
                // The loop stops once the listener is no longer listening.
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        // Closing the listener makes a pending GetContextAsync throw, and
                        // returning here ends Serve quietly.
                        return;
                    }
                    // A request without the tag header is answered with "(none)".
                    var tag = context.Request.Headers[NativeAgent.RequestTagHeader] ?? "(none)";
                    var body = System.Text.Encoding.UTF8.GetBytes($"3 products, request tag {tag}");
                    context.Response.ContentType = "text/plain";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response sends it; without this the client would wait for the
                    // rest of the reply.
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                // Closing the listener ends Serve through the exception caught in its wait for a
                // request.
                listener.Close();
            }
        }
    }
}
