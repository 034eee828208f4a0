// Stand-in for MvvmCross.Platforms.Android.Presenters (the Android view presenter), written from
// the Android app's callers: TabPresenter derives from it and overrides its protected members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>
    /// Shows the view registered for a view model by its presentation attribute: an activity is
    /// started with an intent that carries the request; a fragment goes into its container view in
    /// the activity that shows ActivityHostViewModelType (that activity is started first when it
    /// is not the current one, and the fragment follows once it resumes) or in the fragment of
    /// FragmentHostViewType; a dialog fragment is shown over the current activity. Closing finishes
    /// the activity, pops or removes the fragment, or dismisses the dialog.
    /// </summary>
    public class MvxAndroidViewPresenter : MvxAttributeViewPresenter, IMvxAndroidViewPresenter
    {
        private IMvxAndroidActivityLifetimeListener _lifetimeListener;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies?.ToList() ?? new List<Assembly>();
            if (Mvx.IoCProvider.TryResolve(out _lifetimeListener))
                _lifetimeListener.ActivityChanged += ActivityLifetimeListenerOnActivityChanged;
        }

        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }

        /// <summary>A request waiting for an activity to resume before it is shown.</summary>
        protected MvxViewModelRequest PendingRequest
        {
            get => _pendingRequest;
            set
            {
                _pendingRequest = value;
                _pendingHostViewModelType = null;
            }
        }

        private MvxViewModelRequest _pendingRequest;
        // The view model type of the activity a pending fragment waits for (null: any activity).
        private Type _pendingHostViewModelType;

        protected virtual Activity CurrentActivity
            => Mvx.IoCProvider.TryResolve<IMvxAndroidCurrentTopActivity>(out var top) ? top.Activity : null;

        protected virtual FragmentManager CurrentFragmentManager => (CurrentActivity as FragmentActivity)?.SupportFragmentManager;

        public override void RegisterAttributeTypes()
        {
            AttributeTypesToActionsDictionary.Add(typeof(MvxActivityPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowActivity(view, (MvxActivityPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseActivity(viewModel, (MvxActivityPresentationAttribute)attribute)
            });
            AttributeTypesToActionsDictionary.Add(typeof(MvxFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowFragment(view, (MvxFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseFragment(viewModel, (MvxFragmentPresentationAttribute)attribute)
            });
            AttributeTypesToActionsDictionary.Add(typeof(MvxDialogFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowDialogFragment(view, (MvxDialogFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseDialogFragment(viewModel, (MvxDialogFragmentPresentationAttribute)attribute)
            });
        }

        /// <summary>An activity without an attribute is shown as an activity; a fragment in the current activity's content.</summary>
        public override MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType)
        {
            if (typeof(Activity).IsAssignableFrom(viewType))
                return new MvxActivityPresentationAttribute { ViewModelType = viewModelType, ViewType = viewType };
            if (typeof(DialogFragment).IsAssignableFrom(viewType))
                return new MvxDialogFragmentPresentationAttribute { ViewModelType = viewModelType, ViewType = viewType };
            if (typeof(Fragment).IsAssignableFrom(viewType))
                return new MvxFragmentPresentationAttribute { ViewModelType = viewModelType, ViewType = viewType, ActivityHostViewModelType = GetCurrentActivityViewModelType() };
            throw new MvxException("{0} is neither an activity nor a fragment", viewType.FullName);
        }

        /// <summary>
        /// Of several attributes on a view, the one whose host fragment is on screen, else the one
        /// whose host activity is the current one, else the first.
        /// </summary>
        public override MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            var attributes = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).ToList();
            MvxBasePresentationAttribute chosen;
            if (attributes.Count <= 1)
            {
                chosen = attributes.FirstOrDefault() ?? CreatePresentationAttribute(request.ViewModelType, viewType);
            }
            else
            {
                var currentHost = GetCurrentActivityViewModelType();
                var fragmentAttributes = attributes.OfType<MvxFragmentPresentationAttribute>().ToList();
                chosen = fragmentAttributes.FirstOrDefault(a => a.FragmentHostViewType != null && IsVisible(GetFragmentByViewType(a.FragmentHostViewType)))
                         ?? fragmentAttributes.FirstOrDefault(a => a.FragmentHostViewType == null && a.ActivityHostViewModelType != null && a.ActivityHostViewModelType == currentHost)
                         ?? attributes[0];
            }
            chosen.ViewType ??= viewType;
            chosen.ViewModelType ??= request.ViewModelType;
            return chosen;
        }

        private static bool IsVisible(Fragment fragment) => fragment != null && fragment.IsVisible;

        /// <summary>The view model type of the current activity, or null.</summary>
        protected virtual Type GetCurrentActivityViewModelType()
        {
            var activity = CurrentActivity;
            if (activity == null)
                return null;
            return (activity as IMvxView)?.ViewModel?.GetType() ?? ViewModelTypeFinder.FindTypeOrNull(activity.GetType());
        }

        #region Activities

        protected virtual Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(view, request);
            var options = CreateActivityTransitionOptions(intent, attribute, request);
            ShowIntent(intent, options);
            return Task.FromResult(true);
        }

        protected virtual Intent CreateIntentForRequest(Type viewType, MvxViewModelRequest request)
        {
            var context = (Context)CurrentActivity ?? global::Android.App.Application.Context;
            var intent = new Intent(context, viewType);
            MvxAndroidViewModelRequests.Attach(intent, request);
            if (CurrentActivity == null)
                intent.AddFlags(ActivityFlags.NewTask);
            return intent;
        }

        /// <summary>Options for the activity transition; none by default.</summary>
        protected virtual Bundle CreateActivityTransitionOptions(Intent intent, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
            => null;

        protected virtual void ShowIntent(Intent intent, Bundle bundle)
        {
            var activity = CurrentActivity;
            if (activity == null || activity.IsFinishing)
            {
                intent.AddFlags(ActivityFlags.NewTask);
                global::Android.App.Application.Context.StartActivity(intent);
                return;
            }
            activity.StartActivity(intent);
        }

        protected virtual Task<bool> CloseActivity(IMvxViewModel viewModel, MvxActivityPresentationAttribute attribute)
        {
            var activities = _lifetimeListener?.Activities ?? new[] { CurrentActivity };
            var activity = activities.LastOrDefault(a => a is IMvxView view && ReferenceEquals(view.ViewModel, viewModel) && !a.IsFinishing);
            if (activity == null)
                return Task.FromResult(false);
            activity.Finish();
            return Task.FromResult(true);
        }

        #endregion

        #region Fragments

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType != null)
            {
                var host = GetFragmentByViewType(attribute.FragmentHostViewType);
                if (host == null)
                    throw new MvxException("Host fragment {0} of {1} is not shown", attribute.FragmentHostViewType.Name, view.Name);
                PerformShowFragmentTransaction(host.ChildFragmentManager, attribute, request);
                return Task.FromResult(true);
            }

            var hostViewModelType = attribute.ActivityHostViewModelType;
            if (hostViewModelType != null && hostViewModelType != GetCurrentActivityViewModelType())
            {
                // The host activity comes first; the fragment is shown when it resumes.
                PendingRequest = request;
                _pendingHostViewModelType = hostViewModelType;
                Show(MvxViewModelRequest.GetDefaultRequest(hostViewModelType));
                return Task.FromResult(true);
            }

            var fragmentManager = CurrentFragmentManager
                                  ?? throw new MvxException("No activity to show fragment {0} in", view.Name);
            PerformShowFragmentTransaction(fragmentManager, attribute, request);
            return Task.FromResult(true);
        }

        /// <summary>Creates the fragment, gives it its view model and puts it into its container.</summary>
        protected virtual void PerformShowFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var viewType = attribute.ViewType;
            var fragmentName = viewType.FragmentJavaName();
            var fragment = CreateFragment(fragmentManager, viewType, fragmentName);
            if (fragment is IMvxFragmentView fragmentView)
                fragmentView.ViewModel = MvxAndroidViewModelRequests.Load(request);

            var transaction = fragmentManager.BeginTransaction();
            OnBeforeFragmentChanging(transaction, fragment, attribute, request);
            if (attribute.AddToBackStack)
                transaction.AddToBackStack(fragmentName);
            transaction.Replace(attribute.FragmentContentId, fragment, fragmentName);
            transaction.CommitAllowingStateLoss();
            fragmentManager.ExecutePendingTransactions();
            OnFragmentChanged(transaction, fragment, attribute, request);
        }

        protected virtual Fragment CreateFragment(FragmentManager fragmentManager, Type viewType, string fragmentName)
            => fragmentManager.FragmentFactory.Instantiate(Java.Lang.Class.FromType(viewType).ClassLoader, fragmentName);

        /// <summary>Sets the transaction's animations from the attribute (where it gives them).</summary>
        protected virtual void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.EnterAnimation != MvxFragmentPresentationAttribute.Unset || attribute.ExitAnimation != MvxFragmentPresentationAttribute.Unset)
            {
                ft.SetCustomAnimations(Animation(attribute.EnterAnimation), Animation(attribute.ExitAnimation),
                    Animation(attribute.PopEnterAnimation), Animation(attribute.PopExitAnimation));
            }
        }

        private static int Animation(int value) => value == MvxFragmentPresentationAttribute.Unset ? 0 : value;

        protected virtual void OnFragmentChanged(FragmentTransaction ft, Fragment fragment, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
        }

        protected virtual Task<bool> CloseFragment(IMvxViewModel viewModel, MvxFragmentPresentationAttribute attribute)
        {
            var fragmentManager = attribute.FragmentHostViewType != null
                ? GetFragmentByViewType(attribute.FragmentHostViewType)?.ChildFragmentManager
                : CurrentFragmentManager;
            if (fragmentManager == null)
                return Task.FromResult(false);

            if (TryPerformCloseFragmentTransaction(fragmentManager, attribute))
                return Task.FromResult(true);

            // The host's only fragment closes with its host activity.
            var activity = CurrentActivity;
            if (attribute.ActivityHostViewModelType != null && activity != null && !activity.IsFinishing
                && attribute.ActivityHostViewModelType == GetCurrentActivityViewModelType()
                && fragmentManager == CurrentFragmentManager)
            {
                activity.Finish();
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Pops the back stack down to and including the fragment's entry when it is on the back
        /// stack, else removes the fragment; false when neither applies. An activity's only
        /// fragment is not removed (it closes with its activity); a fragment nested in a host
        /// fragment is removed from the host, as MvvmCross closes a nested fragment first.
        /// </summary>
        protected virtual bool TryPerformCloseFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute fragmentAttribute)
        {
            var fragmentName = fragmentAttribute.ViewType.FragmentJavaName();
            if (fragmentManager.BackStackEntryCount > 0 && fragmentAttribute.AddToBackStack)
                return fragmentManager.PopBackStackImmediate(fragmentName, FragmentManager.PopBackStackInclusive);

            var fragment = fragmentManager.FindFragmentByTag(fragmentName);
            if (fragment == null || (fragmentManager.Fragments.Count <= 1 && fragmentAttribute.FragmentHostViewType == null))
                return false;
            fragmentManager.BeginTransaction().Remove(fragment).CommitAllowingStateLoss();
            fragmentManager.ExecutePendingTransactions();
            return true;
        }

        /// <summary>The shown fragment of this type, in the current activity or one level down.</summary>
        protected virtual Fragment GetFragmentByViewType(Type type)
        {
            var fragmentName = type.FragmentJavaName();
            var fragmentManager = CurrentFragmentManager;
            return fragmentManager?.FindFragmentByTag(fragmentName) ?? FindFragmentInChildren(fragmentName, fragmentManager);
        }

        protected virtual Fragment FindFragmentInChildren(string fragmentName, FragmentManager fragManager)
        {
            if (fragManager == null)
                return null;
            foreach (var fragment in fragManager.Fragments)
            {
                var found = fragment.ChildFragmentManager.FindFragmentByTag(fragmentName)
                            ?? FindFragmentInChildren(fragmentName, fragment.ChildFragmentManager);
                if (found != null)
                    return found;
            }
            return null;
        }

        #endregion

        #region Dialog fragments

        protected virtual Task<bool> ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var fragmentManager = attribute.FragmentHostViewType != null
                ? GetFragmentByViewType(attribute.FragmentHostViewType)?.ChildFragmentManager ?? CurrentFragmentManager
                : CurrentFragmentManager;
            if (fragmentManager == null)
                throw new MvxException("No activity to show dialog {0} over", view.Name);

            var fragmentName = view.FragmentJavaName();
            var dialog = (DialogFragment)CreateFragment(fragmentManager, view, fragmentName);
            if (dialog is IMvxFragmentView fragmentView)
                fragmentView.ViewModel = MvxAndroidViewModelRequests.Load(request);
            dialog.Cancelable = attribute.Cancelable;
            dialog.Show(fragmentManager, fragmentName);
            fragmentManager.ExecutePendingTransactions();
            return Task.FromResult(true);
        }

        protected virtual Task<bool> CloseDialogFragment(IMvxViewModel viewModel, MvxDialogFragmentPresentationAttribute attribute)
        {
            var fragmentName = attribute.ViewType.FragmentJavaName();
            var fragmentManager = CurrentFragmentManager;
            var dialog = (fragmentManager?.FindFragmentByTag(fragmentName) ?? FindFragmentInChildren(fragmentName, fragmentManager)) as DialogFragment;
            if (dialog == null)
                return Task.FromResult(false);
            dialog.DismissAllowingStateLoss();
            return Task.FromResult(true);
        }

        #endregion

        /// <summary>Shows a request that waited for an activity, once an activity resumes (a fragment's, once its host activity resumes).</summary>
        protected virtual void ActivityLifetimeListenerOnActivityChanged(object sender, MvxActivityEventArgs e)
        {
            if (e.ActivityState != MvxActivityState.OnResume || PendingRequest == null)
                return;
            // A fragment waits for its host activity, not for the one still resuming before it.
            if (_pendingHostViewModelType != null && _pendingHostViewModelType != ((e.Activity as IMvxView)?.ViewModel?.GetType() ?? ViewModelTypeFinder.FindTypeOrNull(e.Activity?.GetType())))
                return;
            var request = PendingRequest;
            PendingRequest = null;
            Show(request).ContinueWith(t => Console.Error.WriteLine("[Mvx] showing " + request.ViewModelType?.Name + " failed: " + t.Exception?.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
