// Stand-in for the agent's native iOS library (the framework that 006_Prisatix binds): the
// process-wide agent state. It sends no beacons; it keeps what it was told (set up with which
// app id, visits, user, location, actions, timings, events, privacy options) for callers to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrisatixNative
{
    public sealed class NativeAgent
    {
        /// <summary>The header a tagged web request carries its request tag in.</summary>
        public const string RequestTagHeader = "X-Prisatix-Test";

        public const double FrameworkVersionNumber = 1.0;
        public const string FrameworkVersionString = "1.0";

        public static NativeAgent Shared { get; } = new NativeAgent();

        private readonly object gate = new object();
        private readonly List<NativeAction> actions = new List<NativeAction>();
        private readonly List<NativeWebRequestTiming> timings = new List<NativeWebRequestTiming>();
        private readonly List<NativeEvent> events = new List<NativeEvent>();
        private readonly List<NativeCrash> crashes = new List<NativeCrash>();
        private int nextActionId = 1;

        public bool IsSetUp { get; private set; }
        public int SetupCount { get; private set; }
        public string AppId { get; private set; }
        public string BeaconUrl { get; private set; }
        public bool AllowAnyCert { get; private set; }
        public bool UserOptIn { get; private set; }
        public int VisitId { get; private set; } = 1;
        public string User { get; private set; }
        public double? Latitude { get; private set; }
        public double? Longitude { get; private set; }
        public int FlushCount { get; private set; }
        public string MonitorCookie { get; set; }

        /// <summary>0 off, 1 performance, 2 user behavior.</summary>
        public int DataCollectionLevel { get; set; } = 2;
        public bool CrashReportingOptedIn { get; set; } = true;
        public bool CrashReplayOptedIn { get; set; }

        public IReadOnlyList<NativeAction> Actions { get { lock (gate) return actions.ToList(); } }
        public IReadOnlyList<NativeWebRequestTiming> Timings { get { lock (gate) return timings.ToList(); } }
        public IReadOnlyList<NativeEvent> Events { get { lock (gate) return events.ToList(); } }
        public IReadOnlyList<NativeCrash> Crashes { get { lock (gate) return crashes.ToList(); } }

        /// <summary>
        /// With user opt-in the app asks the user first, so nothing is collected until privacy
        /// options are applied; without it the agent collects everything.
        /// </summary>
        public void Setup(string appId, string beaconUrl, bool allowAnyCert, bool userOptIn)
        {
            lock (gate)
            {
                AppId = appId;
                BeaconUrl = beaconUrl;
                AllowAnyCert = allowAnyCert;
                UserOptIn = userOptIn;
                DataCollectionLevel = userOptIn ? 0 : 2;
                CrashReportingOptedIn = !userOptIn;
                IsSetUp = true;
                SetupCount++;
            }
        }

        public void Desetup()
        {
            lock (gate)
            {
                IsSetUp = false;
            }
        }

        /// <summary>Ends the visit: its open actions are left, and a new visit begins.</summary>
        public void EndVisit()
        {
            List<NativeAction> open;
            lock (gate)
            {
                open = actions.Where(a => a.IsOpen && a.Parent == null).ToList();
                VisitId++;
            }
            foreach (var action in open)
            {
                action.Leave();
            }
        }

        public void IdentifyUser(string user)
        {
            lock (gate) User = user;
        }

        public void SetGpsLocation(double latitude, double longitude)
        {
            lock (gate)
            {
                Latitude = latitude;
                Longitude = longitude;
            }
        }

        public void Flush()
        {
            lock (gate) FlushCount++;
        }

        /// <summary>Enters a root action, or a child of parent when one is given.</summary>
        public NativeAction EnterAction(string name, NativeAction parent = null)
        {
            lock (gate)
            {
                var action = new NativeAction(this, nextActionId++, VisitId, name, parent);
                actions.Add(action);
                parent?.AddChild(action);
                return action;
            }
        }

        /// <summary>The innermost action still open, which a request is tagged with.</summary>
        public NativeAction CurrentAction
        {
            get { lock (gate) return actions.LastOrDefault(a => a.IsOpen); }
        }

        /// <summary>
        /// A tag names the app, the visit and the action (0 when none is open), so the server can
        /// join the request to the action it was sent in.
        /// </summary>
        public string RequestTag(NativeAction action)
        {
            return $"PT_{AppId}_{VisitId}_{action?.Id ?? 0}";
        }

        public NativeWebRequestTiming CreateTiming(string requestTag, string url)
        {
            lock (gate)
            {
                var timing = new NativeWebRequestTiming(requestTag, url);
                timings.Add(timing);
                return timing;
            }
        }

        public void ReportEvent(string name, IDictionary<string, object> attributes)
        {
            lock (gate) events.Add(new NativeEvent("event", name, attributes));
        }

        public void SendBizEvent(string type, IDictionary<string, object> attributes)
        {
            lock (gate) events.Add(new NativeEvent("bizevent", type, attributes));
        }

        public void ReportExternalCrash(int platformType, string crashName, string reason, string stacktrace)
        {
            lock (gate) crashes.Add(new NativeCrash(platformType, crashName, reason, stacktrace));
        }

        internal object Gate => gate;
    }

    public sealed class NativeEvent
    {
        internal NativeEvent(string kind, string name, IDictionary<string, object> attributes)
        {
            Kind = kind;
            Name = name;
            Attributes = attributes == null ? new Dictionary<string, object>() : new Dictionary<string, object>(attributes);
        }

        public string Kind { get; }
        public string Name { get; }
        public IReadOnlyDictionary<string, object> Attributes { get; }
    }

    public sealed class NativeCrash
    {
        internal NativeCrash(int platformType, string crashName, string reason, string stacktrace)
        {
            PlatformType = platformType;
            CrashName = crashName;
            Reason = reason;
            Stacktrace = stacktrace;
        }

        public int PlatformType { get; }
        public string CrashName { get; }
        public string Reason { get; }
        public string Stacktrace { get; }
    }
}
