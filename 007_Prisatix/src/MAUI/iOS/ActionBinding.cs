/*
 * Wraps one native DTXAction and passes each action call straight to it. Entering a child action
 * wraps the native child in a new ActionBinding, so actions can nest to any depth.
 */
using Prisatix.MAUI.Binding.iOS;
using Prisatix.MAUI.Native;

namespace Prisatix.MAUI.iOS
{
    class ActionBinding : IActionBinding
    {
        private readonly DTXAction action;
        private bool isOpen;

        public ActionBinding(DTXAction action)
        {
            this.action = action;
        }

        /// <summary>
        /// A child action closes with this one on the native side.
        /// </summary>
        public IActionBinding EnterAction(string actionName)
        {
            // The native child is created with this binding's action as its parent.
            return new ActionBinding(DTXAction.EnterActionWithName(actionName, this.action));
        }

        public bool IsActionOpen()
        {
            // Reads the open state from the native action on every call.
            return this.action.IsOpen;
        }

        public string GetRequestTag(string url)
        {
            return this.action.GetRequestTag(url);
        }

        public string GetRequestTagHeader()
        {
            // The header name comes from the shared native state and does not depend on this
            // action.
            return DTXState.SharedState().RequestTagHeader();
        }

        public void Cancel()
        {
            this.action.Cancel();
        }

        public void LeaveAction()
        {
            this.action.LeaveAction();
        }

        public void ReportError(string errorName, int errorCode)
        {
            this.action.ReportError(errorName, errorCode);
        }

        public void ReportEvent(string eventName)
        {
            this.action.ReportEvent(eventName);
        }

        public void ReportValue(string valueName, int value)
        {
            this.action.ReportValue(valueName, value);
        }

        public void ReportValue(string valueName, double value)
        {
            this.action.ReportValue(valueName, value);
        }

        public void ReportValue(string valueName, string value)
        {
            this.action.ReportValue(valueName, value);
        }
    }
}
