// Stand-in for MvvmCross.Platforms.Android.Views (the MvvmCross application class), written from
// the Android app's callers: MainApplication derives from MvxAndroidApplication<Setup, App>.
using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// The application: on create it makes the setup (of the type given), runs its primary
    /// initialisation and starts hearing activity life cycles. The splash screen then finishes
    /// the setup and starts the app.
    /// </summary>
    public abstract class MvxAndroidApplication : Application
    {
        protected MvxAndroidApplication()
        {
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected abstract void RegisterSetup();

        public override void OnCreate()
        {
            base.OnCreate();
            RegisterSetup();
            RegisterActivityLifecycleCallbacks(MvxAndroidActivityLifetimeListener.Instance);
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).EnsurePrimaryInitialized();
        }

        public override void OnTerminate()
        {
            UnregisterActivityLifecycleCallbacks(MvxAndroidActivityLifetimeListener.Instance);
            base.OnTerminate();
        }
    }

    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication()
        {
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override void RegisterSetup() => MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
    }
}
