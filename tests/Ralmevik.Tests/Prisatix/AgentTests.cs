/*
 * Exercises the analytics Agent through its public calls and checks what reaches the process-wide
 * NativeAgent.Shared object, whose counts and lists carry over from earlier tests. Because of
 * that, tests read a baseline before acting, such as SetupCount or Timings.Count, or pick the
 * newest native action by name instead of assuming empty lists. The two HTTP tests place a
 * RecordingHandler inside the handler from GetHttpMessageHandler, so the request headers can be
 * inspected after the agent has handled the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Prisatix.MAUI;
using Prisatix.MAUI.Abstraction.Core;
using PrisatixNative;
using Xunit;

namespace Ralmevik.Tests.Prisatix
{
    /// <summary>
    /// The analytics agent's rules, through the iOS Agent, AgentBase and the binding down to the
    /// native agent stand-in. The agent is process-wide, so each test starts from a shut-down one.
    /// </summary>
    public class AgentTests
    {
        private readonly Agent agent = new Agent();

        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor runs before each one.
        /// </summary>
        public AgentTests()
        {
            // Shutting down here lets each test's Start set the native agent up again; the
            // second-start test relies on this to see exactly one new setup.
            agent.Shutdown();
        }

        /// <summary>
        /// Each test passes its own app id, so AppId assertions can tell which Start call took
        /// effect.
        /// </summary>
        private static Dictionary<string, object> Settings(string appId) => new Dictionary<string, object>
        {
            ["DTXApplicationId"] = appId,
            ["DTXBeaconUrl"] = "https://beacon.invalid/mbeacon",
            ["DTXCrashReportingEnabled"] = true,
        };

        [Fact]
        public void SecondStartOnlyWarnsAndKeepsTheFirstSetup()
        {
            // SetupCount keeps growing across tests, so the check below compares against this
            // starting value.
            var setups = NativeAgent.Shared.SetupCount;
            var log = new StringWriter();
            var stderr = Console.Error;
            // The duplicate-start warning is written to standard error, so it is captured here.
            Console.SetError(log);
            try
            {
                agent.Start(Settings("first-app"));
                agent.Start(Settings("second-app"));
            }
            finally
            {
                // Restoring in finally keeps later tests and runner output off the captured
                // writer, even if Start throws.
                Console.SetError(stderr);
            }

            // Two Start calls give one setup, and AppId keeps the first value, "first-app".
            Assert.Equal(setups + 1, NativeAgent.Shared.SetupCount);
            Assert.Equal("first-app", NativeAgent.Shared.AppId);
            Assert.Contains("Agent has already been started.", log.ToString());
        }

        [Fact]
        public void StartWithCrashReportingOffStillSetsUpTheNativeAgent()
        {
            var settings = Settings("no-crash-app");
            settings["DTXCrashReportingEnabled"] = false;

            agent.Start(settings);

            Assert.True(NativeAgent.Shared.IsSetUp);
            Assert.Equal("no-crash-app", NativeAgent.Shared.AppId);
        }

        [Fact]
        public void ChildActionsCloseWithTheirRoot()
        {
            agent.Start(Settings("child-app"));
            var root = agent.EnterAction("Checkout");
            var child = root.EnterAction("Enter address");
            child.ReportEvent("Address typed");

            root.LeaveAction();
            // The root has already left, so this event must not reach the child; the events check
            // below expects only "Address typed".
            child.ReportEvent("After root left");

            // Last with a name filter skips actions left over from earlier tests.
            var nativeRoot = NativeAgent.Shared.Actions.Last(a => a.Name == "Checkout");
            var nativeChild = Assert.Single(nativeRoot.Children);
            Assert.False(nativeRoot.IsOpen);
            Assert.False(nativeChild.IsOpen);
            // The child is expected to end closed, not cancelled, when its root leaves.
            Assert.False(nativeChild.IsCancelled);
            Assert.Equal(new[] { "Address typed" }, nativeChild.Events);
        }

        [Fact]
        public async Task HandlerTagsAndTimesARequestInAnOpenAction()
        {
            agent.Start(Settings("tag-app"));
            var action = agent.EnterAction("Load products");
            var inner = new RecordingHandler();
            using var client = new HttpClient(agent.GetHttpMessageHandler(inner, new HttpClientOptions()));

            await client.GetAsync("http://shop.invalid/products");
            action.LeaveAction();

            // The tag header must appear exactly once, and its value must match both the native
            // action's request tag and the newest timing.
            var tag = Assert.Single(inner.Requests[0].Headers.GetValues(agent.GetRequestTagHeader()));
            var nativeAction = NativeAgent.Shared.Actions.Last(a => a.Name == "Load products");
            Assert.Equal(NativeAgent.Shared.RequestTag(nativeAction), tag);
            var timing = NativeAgent.Shared.Timings.Last();
            Assert.Equal(tag, timing.RequestTag);
            Assert.True(timing.IsStopped);
        }

        [Fact]
        public async Task HandlerLeavesARequestUntaggedWithNoOpenAction()
        {
            agent.Start(Settings("untagged-app"));
            agent.EnterAction("Already left").LeaveAction();
            // No action is open now, so the request below must add no tag header and no new
            // timing.
            var timings = NativeAgent.Shared.Timings.Count;
            var inner = new RecordingHandler();
            using var client = new HttpClient(agent.GetHttpMessageHandler(inner, new HttpClientOptions()));

            await client.GetAsync("http://shop.invalid/stores");

            Assert.False(inner.Requests[0].Headers.Contains(agent.GetRequestTagHeader()));
            Assert.Equal(timings, NativeAgent.Shared.Timings.Count);
        }

        [Fact]
        public void PrivacyOptionsRoundTrip()
        {
            agent.Start(Settings("privacy-app"));

            // Two opposite settings are applied, so the round trip cannot pass on default values.
            agent.ApplyUserPrivacyOptions(new UserPrivacyOptions(DataCollectionLevel.Performance, false));
            var performance = agent.GetUserPrivacyOptions();
            agent.ApplyUserPrivacyOptions(new UserPrivacyOptions(DataCollectionLevel.UserBehavior, true));
            var userBehavior = agent.GetUserPrivacyOptions();

            Assert.Equal(DataCollectionLevel.Performance, performance.DataCollectionLevel);
            Assert.False(performance.CrashReportingOptedIn);
            Assert.Equal(DataCollectionLevel.UserBehavior, userBehavior.DataCollectionLevel);
            Assert.True(userBehavior.CrashReportingOptedIn);
        }

        /// <summary>
        /// Stores each request it receives and answers 200 without any network traffic.
        /// </summary>
        private sealed class RecordingHandler : HttpMessageHandler
        {
            public List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requests.Add(request);
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
            }
        }
    }
}
