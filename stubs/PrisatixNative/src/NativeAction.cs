// Stand-in for the agent's native iOS library (the framework that 006_Prisatix binds): one user
// action, with the events, values and errors reported while it was open and its child actions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrisatixNative
{
    public sealed class NativeAction
    {
        private readonly NativeAgent agent;
        private readonly List<NativeAction> children = new List<NativeAction>();
        private readonly List<string> events = new List<string>();
        private readonly List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
        private readonly List<KeyValuePair<string, int>> errors = new List<KeyValuePair<string, int>>();

        internal NativeAction(NativeAgent agent, int id, int visitId, string name, NativeAction parent)
        {
            this.agent = agent;
            Id = id;
            VisitId = visitId;
            Name = name;
            Parent = parent;
            EnteredAt = DateTime.UtcNow;
            IsOpen = true;
        }

        public int Id { get; }
        public int VisitId { get; }
        public string Name { get; }
        public NativeAction Parent { get; }
        public bool IsOpen { get; private set; }
        public bool IsCancelled { get; private set; }
        public DateTime EnteredAt { get; }
        public DateTime? LeftAt { get; private set; }

        public IReadOnlyList<NativeAction> Children { get { lock (agent.Gate) return children.ToList(); } }
        public IReadOnlyList<string> Events { get { lock (agent.Gate) return events.ToList(); } }
        public IReadOnlyList<KeyValuePair<string, object>> Values { get { lock (agent.Gate) return values.ToList(); } }
        public IReadOnlyList<KeyValuePair<string, int>> Errors { get { lock (agent.Gate) return errors.ToList(); } }

        internal void AddChild(NativeAction child)
        {
            children.Add(child);
        }

        /// <summary>Reports on an action that is no longer open are dropped.</summary>
        public bool ReportEvent(string name)
        {
            lock (agent.Gate)
            {
                if (!IsOpen) return false;
                events.Add(name);
                return true;
            }
        }

        public bool ReportValue(string name, object value)
        {
            lock (agent.Gate)
            {
                if (!IsOpen) return false;
                values.Add(new KeyValuePair<string, object>(name, value));
                return true;
            }
        }

        public bool ReportError(string name, int errorCode)
        {
            lock (agent.Gate)
            {
                if (!IsOpen) return false;
                errors.Add(new KeyValuePair<string, int>(name, errorCode));
                return true;
            }
        }

        /// <summary>Leaving an action leaves its open children first.</summary>
        public bool Leave()
        {
            return Close(false);
        }

        /// <summary>A cancelled action and its children are closed and not reported.</summary>
        public bool Cancel()
        {
            return Close(true);
        }

        private bool Close(bool cancel)
        {
            lock (agent.Gate)
            {
                if (!IsOpen) return false;
                foreach (var child in children)
                {
                    child.Close(cancel);
                }
                IsOpen = false;
                IsCancelled = cancel;
                LeftAt = DateTime.UtcNow;
                return true;
            }
        }

        public string RequestTag()
        {
            return agent.RequestTag(this);
        }
    }
}
