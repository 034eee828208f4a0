/*
 * Defines the handle for a timed user action: callers report values, events and errors on it,
 * fetch tags for web requests, and end it with LeaveAction or Cancel; only the root kind can open
 * child actions.
 */
using System.Runtime.CompilerServices;


namespace Prisatix.MAUI
{
    public interface IAction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LeaveAction();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Cancel();

        /// <summary>
        /// Each Report method returns an IAction, so several reports can be chained in one
        /// expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction ReportValue(string valueName, int value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction ReportValue(string valueName, double value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction ReportValue(string valueName, string value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction ReportEvent(string eventName);

        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction ReportError(string errorName, int errorCode);

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetRequestTag(string url);

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetRequestTagHeader();
    }

    public interface IRootAction : IAction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        IAction EnterAction(string actionName);
    }
}
