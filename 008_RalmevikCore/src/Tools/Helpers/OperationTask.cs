using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// A queued async step with the message to show if it fails.
    /// </summary>
    public class OperationTask
    {
        public Func<Task> Action { get; set; }

        /// <summary>
        /// Localized error message.  Localize to Something went wrong if empty.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Sequential Operations are always Critical.
        /// </summary>
        public bool IsCritical { get; set; }

        /// <summary>
        /// Treated as critical when no flag is given.
        /// </summary>
        public OperationTask(Func<Task> action, string errorMessage) : this(action, errorMessage, true) { }

        public OperationTask(Func<Task> action, string errorMessage, bool isCritical)
        {
            Action = action;
            ErrorMessage = errorMessage;
            IsCritical = isCritical;
        }
    }
}
