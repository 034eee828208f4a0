// Stand-in for MvvmCross (the static Mvx entry point), written from the project's callers.
using MvvmCross.IoC;

namespace MvvmCross
{
    /// <summary>Process-wide access to the IoC container that the setup creates.</summary>
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;

        /// <summary>The container; made on first use when no setup has made one yet.</summary>
        public static IMvxIoCProvider IoCProvider
        {
            get => _ioCProvider ??= MvxIoCProvider.Initialize();
            internal set => _ioCProvider = value;
        }
    }
}
