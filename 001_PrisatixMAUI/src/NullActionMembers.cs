using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    /// <summary>
    /// The other half of the partial null actions: the reports do nothing and return the action
    /// itself, so chained calls keep working while monitoring is inactive.
    /// </summary>
    public partial class NullAction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction ReportValue(string valueName, int value)
        {
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction ReportValue(string valueName, double value)
        {
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction ReportValue(string valueName, string value)
        {
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction ReportEvent(string eventName)
        {
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction ReportError(string errorName, int errorCode)
        {
            return this;
        }

        /// <summary>
        /// A null action tags nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetRequestTag(string url)
        {
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetRequestTagHeader()
        {
            return "";
        }
    }

    public partial class NullRootAction
    {
        /// <summary>
        /// Children of a null root action are null actions too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction EnterAction(string actionName)
        {
            return new NullAction();
        }
    }
}
