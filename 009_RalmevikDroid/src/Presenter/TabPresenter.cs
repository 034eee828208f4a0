/*
 * Extends the MvvmCross Android presenter for a tabbed app. Tab roots go to MainActivity's
 * TabManager, pages hosted in a tab are posted into that tab's child container, and a page whose
 * host activity isn't current launches that activity first and is shown when it resumes. It also
 * manages modal activities, one dialog fragment at a time, and a full-screen no-connection dialog.
 * Three fields carry a deferred show from ShowFragment to the activity-resume listener, and
 * _pendingObserver carries a background notice to the next resume.
 * ConfigureApplicationLifecycleCallbacks must be called for the background and foreground
 * notifications to happen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Dialog = Android.App.Dialog;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using Java.Lang;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views;
using Ralmevik.Shared;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Ralmevik.Droid.Presenter
{
    public class TabPresenter : MvxAndroidViewPresenter
    {
        private const string CONTAINER_POST_FIX = ":container";
        /// <summary>
        /// Set together when a page must wait for another host activity;
        /// ActivityLifetimeListenerOnActivityChanged clears them and runs the callback once an
        /// activity with that view model type resumes.
        /// </summary>
        private bool _isPendingActivityHost;
        private Type _pendingActivityHostViewModelType;
        private Action _onAcitivityResumedCallback;
        /// <summary>
        /// Non-null while the no-connection dialog exists; only the toggle hint handler creates and
        /// dismisses it.
        /// </summary>
        private Dialog _noConnectionDialog;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _stateChangeToken;
        /// <summary>
        /// View model of the visible page when the app went to the background; it is told about
        /// foregrounding on the next activity resume, then cleared.
        /// </summary>
        private IAppLifecycleObserver _pendingObserver;
        /// <summary>
        /// The dialog fragment shown by the show-dialog hint; showing a new one hides this one
        /// first, so there is at most one.
        /// </summary>
        private BaseMvxDialogFragment _currentDialog;
        /// <summary>
        /// Attributes whose AddToBackStack was switched off while they were the first page of an
        /// empty modal activity, so the flag can be put back later.
        /// </summary>
        private readonly HashSet<MvxFragmentPresentationAttribute> _modalRootAttributes =
            new HashSet<MvxFragmentPresentationAttribute>();

        public TabPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
            // These are static, so they set the default animations of every fragment presentation
            // attribute in the app, not only those shown by this presenter.
            MvxFragmentPresentationAttribute.DefaultEnterAnimation = Resource.Animation.mvx_slidein_right;
            MvxFragmentPresentationAttribute.DefaultExitAnimation = Resource.Animation.mvx_slideout_right;
            MvxFragmentPresentationAttribute.DefaultPopEnterAnimation = Resource.Animation.mvx_slidein_left;
            MvxFragmentPresentationAttribute.DefaultPopExitAnimation = Resource.Animation.mvx_slideout_left;
            
            AddPresentationHintHandler<CloseModalPresentationHint>(HandleCloseModalsPresentationHint);
            AddPresentationHintHandler<PopToViewModelPresentationHint>(HandlePopToViewModelPresentationHint);
            AddPresentationHintHandler<ShowDialogPresentationHint>(HandleShowDialogPresentationHint);
            AddPresentationHintHandler<HideDialogPresentationHint>(HandleHideDialogPresentationHint);
            AddPresentationHintHandler<ToggleNoConnectionHint>(HandleToggleNoConnectionPresentationHint);
        }

        /// <summary>
        /// Until this is called, OnApplicationStateChangedMessage never runs and no observer is
        /// recorded.
        /// </summary>
        public void ConfigureApplicationLifecycleCallbacks(IMessageHub messenger)
        {
            _stateChangeToken = messenger.Subscribe<ApplicationStateChangedMessage>(OnApplicationStateChangedMessage);
        }
        
        /// <summary>
        /// Only backgrounding is handled here; foregrounding is reported from the activity-resume
        /// listener, using the observer saved below.
        /// </summary>
        private async void OnApplicationStateChangedMessage(ApplicationStateChangedMessage msg)
        {
            if (msg.Payload == AppState.Background)
            {
                // Only a BaseMvxActivity exposes GetVisibleFragment, so in any other activity
                // nothing is recorded.
                var activity = CurrentActivity as BaseMvxActivity;
                if (activity != null 
                    && activity.GetVisibleFragment()?.ViewModel is IAppLifecycleObserver observer)
                {
                    _pendingObserver = observer;
                    await _pendingObserver.OnApplicationBackgrounded();
                }
            }
        }
        
        /// <summary>
        /// Activities are started with an empty bundle, so no transition options built from the
        /// attribute or request are passed.
        /// </summary>
        protected override Bundle CreateActivityTransitionOptions(Intent intent,
            MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            return Bundle.Empty;
        }

        public override void RegisterAttributeTypes()
        {
            base.RegisterAttributeTypes();

            // Tabs are never closed through the presenter: CloseAction reports success without
            // changing any view.
            AttributeTypesToActionsDictionary.Add(typeof(MvxTabLayoutRootFragmentAttribute),
                new MvxPresentationAttributeAction
                {
                    ShowAction =
                        (view, attribute, request) =>
                            ShowTab(view, (MvxTabLayoutRootFragmentAttribute)attribute, request),
                    CloseAction = (viewModel, attribute) => Task.FromResult(true)
                });
        }

        protected override bool TryPerformCloseFragmentTransaction(FragmentManager fragmentManager,
            MvxFragmentPresentationAttribute fragmentAttribute)
        {
            // Check if it's a modal fragment
            if (fragmentAttribute.ActivityHostViewModelType == typeof(ModalViewModel) &&
                fragmentManager.BackStackEntryCount == 0)
                return false;
            // Any other fragment, or a modal one with entries on its back stack, is closed by the
            // base transaction.
            return base.TryPerformCloseFragmentTransaction(fragmentManager, fragmentAttribute);
        }

        protected override async void ActivityLifetimeListenerOnActivityChanged(object sender, MvxActivityEventArgs e)
        {
            // The base call runs first so CurrentActivity is up to date; before the app start has
            // completed nothing else is done here.
            base.ActivityLifetimeListenerOnActivityChanged(sender, e);
            if (Mvx.IoCProvider.TryResolve(out IMvxAppStart startup)
                && !startup.IsStarted)
                return;
            
            // This is the first resume after backgrounding. The observer is cleared after it is
            // notified, so it is notified only once.
            if (_pendingObserver != null && e.ActivityState == MvxActivityState.OnResume)
            {
                await _pendingObserver.OnApplicationForegrounded();
                _pendingObserver = null;
            }
                
            // Maps the activity class back to its view model type; null when e.Activity is null or
            // isn't an MVVM view.
            var viewModelType = ViewModelTypeFinder.FindTypeOrNull(e.Activity?.GetType());
            // Completes the deferred show set up in ShowFragment. The flags are cleared before the
            // callback runs, because the callback re-enters ShowFragment, which now finds the host
            // in place.
            if (_isPendingActivityHost && viewModelType == _pendingActivityHostViewModelType
                                       && e.ActivityState == MvxActivityState.OnResume)
            {
                _isPendingActivityHost = false;
                _pendingActivityHostViewModelType = null;
                _onAcitivityResumedCallback?.Invoke();
                _onAcitivityResumedCallback = null;
            }
        }

        /** We override ShowFragment in order to check nested fragment host for consistency and display it
         * on whole Activity(Phone case or Catalogue) or in a nested fragment(Tablet) **/
        protected override Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute,
            MvxViewModelRequest request)
        {
            // Only attributes that name a host view need this handling; all others go straight to
            // the base.
            if (attribute.FragmentHostViewType != null)
            {
                // The GetFragmentByViewType override below returns the enclosing
                // TabRootContainerFragment when the host sits inside a tab.
                var fragment = GetFragmentByViewType(attribute.FragmentHostViewType);
                // A tab's pages stack in its container's one frame, where CurrentlyVisibleFragment
                // and the title look for the top page; the shared attribute keeps its own frame.
                // The page goes in once the work at hand is done: a tab's view model may show its
                // child while the tab itself is still being put in place (a deep link), when the
                // container is not yet visible and its root page is still coming up.
                if (fragment is TabRootContainerFragment)
                {
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        // The content id on the shared attribute is swapped only for the base call
                        // and restored right after.
                        var contentId = attribute.FragmentContentId;
                        attribute.FragmentContentId = Resource.Id.childFragmentContainer;
                        base.ShowFragment(view, attribute, request);
                        attribute.FragmentContentId = contentId;
                    });
                    // Success is reported at once, before the posted show has run, so the caller
                    // never sees how that show turns out.
                    return Task.FromResult(true);
                }
                //Check if host exists
                if (fragment == null || !fragment.IsVisible)
                {
                    Logger.Instance.Warn(nameof(TabPresenter),
                        $"Fragment host not found when trying to show View {view.Name} as Nested Fragment, showing parent activity instead");
                    var mvxActivity = (BaseMvxActivity) CurrentActivity;
                    // If the current activity has no view model type, the type of the visible
                    // page's view model stands in for it.
                    var currentActivityViewModelType = GetCurrentActivityViewModelType() ??
                                                       mvxActivity.GetVisibleFragment().ViewModel.GetType();

                    // Example: if the attribute's host is ModalViewModel and MainActivity is
                    // current, the modal activity is launched and the page waits for it; if the
                    // host matches, the page goes into the current activity.
                    _isPendingActivityHost = attribute.ActivityHostViewModelType != currentActivityViewModelType;
                    if (_isPendingActivityHost)
                    {
                        // An attribute with no host activity type waits for MainViewModel's
                        // activity.
                        _pendingActivityHostViewModelType =
                            attribute.ActivityHostViewModelType ?? typeof(Core.ViewModels.MainViewModel);
                        var viewcatalogueLaunchRequest = MvxViewModelRequest.GetDefaultRequest(_pendingActivityHostViewModelType);
                        Show(viewcatalogueLaunchRequest);
                        // Stored after Show returns; the resume listener runs it when the awaited
                        // activity resumes, and it calls this method again.
                        _onAcitivityResumedCallback = () => { ShowFragment(view, attribute, request); };
           
                    }
                    else
                        PerformShowFragmentTransaction(CurrentFragmentManager, attribute, request);

                    return Task.FromResult(true);
                }
            }
            return base.ShowFragment(view, attribute, request);
        }

        /// <summary>
        /// Searches one level down: each fragment's child manager is asked for the tag, and the
        /// base search runs only if none matches.
        /// </summary>
        protected override Fragment FindFragmentInChildren(string fragmentName, FragmentManager fragManager)
        {
            if (fragManager == null)
                return null;
            var fragments = fragManager.Fragments;
            // An empty fragment list ends the search with null.
            if (fragments?.Count == 0)
                return null;
            foreach (var child in fragments)
            {
                var fragment = child.ChildFragmentManager.FindFragmentByTag(fragmentName);
                if (fragment != null)
                    return fragment;
            }
            return base.FindFragmentInChildren(fragmentName, fragManager);
        }

        /// <summary>
        /// A page inside a tab is reported as its tab container, so callers treat the whole tab as
        /// the host. The pop-to hint calls the base method to reach the page itself.
        /// </summary>
        protected override Fragment GetFragmentByViewType(Type type)
        {
            var fragment =  base.GetFragmentByViewType(type);
            if (fragment != null && fragment.ParentFragment is TabRootContainerFragment tabCont)
                fragment = tabCont;
            return fragment;
        }

        protected override void OnBeforeFragmentChanging(FragmentTransaction ft, Fragment fragment,
            MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            base.OnBeforeFragmentChanging(ft, fragment, attribute, request);
            // A modal activity whose content frame is still empty is getting its first page.
            if (CurrentActivity is ModalActivity modalActivity
                && modalActivity.SupportFragmentManager.FindFragmentById(attribute.FragmentContentId) == null)
            {
                // That first page fades in and out instead of sliding, with no pop animations.
                ft.SetCustomAnimations(Android.Resource.Animation.FadeIn,
                    Android.Resource.Animation.FadeOut,
                    0, 0);
                // This changes the shared attribute instance, so the flag is restored on later
                // shows of the same view type outside an empty modal.
                if (attribute.AddToBackStack)
                    _modalRootAttributes.Add(attribute);
                attribute.AddToBackStack = false;
            }
            else if (_modalRootAttributes.Remove(attribute))
                attribute.AddToBackStack = true;
        }

        /// <summary>
        /// If a modal activity had to be closed first, the request is parked in PendingRequest and
        /// false is returned instead of a tab being shown.
        /// </summary>
        protected async Task<bool> ShowTab(Type view, MvxTabLayoutRootFragmentAttribute attribute,
            MvxViewModelRequest request)
        {
            if(await ClearModalActivities(request))
                return false;
            // Only MainActivity owns a TabManager; from any other current activity the request is
            // also parked in PendingRequest.
            if (CurrentActivity is MainActivity mainActivity)
                mainActivity.TabManager.ShowTabForFragmentType(view, request);
            else
                PendingRequest = request;
            return true;
        }
        
        
        /// <summary>
        /// Closes the current modal activity through its view model; gives false when no modal
        /// activity is current.
        /// </summary>
        private Task<bool>ClearModalActivities()
        {
            if (CurrentActivity is ModalActivity modalActivity)
                return Close(modalActivity.ViewModel);
            return Task.FromResult(false);
        }

        /// <summary>
        /// Gives true only when a modal was closed, and only then parks postponeRequest.
        /// </summary>
        private async Task<bool> ClearModalActivities(MvxViewModelRequest postponeRequest)
        {
            var clear = await ClearModalActivities();
            if (clear)
            {
                PendingRequest = postponeRequest;
                return true;
            }
            return false;
        }
        
        private Task<bool> HandleCloseModalsPresentationHint(CloseModalPresentationHint hint)
        {
            return ClearModalActivities();
        }
        
        private Task<bool> HandlePopToViewModelPresentationHint(PopToViewModelPresentationHint arg)
        {
            // The base lookup is used so the page itself is found, not the tab container that the
            // override would return.
            var viewType = ViewsContainer.GetViewType(arg.ViewModelToPopTo);
            var fragment = base.GetFragmentByViewType(viewType);
            var popped = false;
            if (fragment != null)
            {
                var tabFragment = fragment.ParentFragment;
                // Inside a tab the page lives in the container's child manager; otherwise it lives
                // in the manager that holds it.
                var fragmentManager = tabFragment != null ? tabFragment.ChildFragmentManager : fragment.FragmentManager;
                // Example: with pages A, B and C stacked and A as the target, C and then B are
                // popped, and the hint returns true when A is on top.
                while (true)
                {
                    if (fragmentManager.FindFragmentById(Resource.Id.childFragmentContainer) == fragment)
                    {
                        return Task.FromResult(true);
                    }
                    // When nothing is left to pop, the loop ends and false is returned, as it is
                    // when the view isn't found.
                    if (!fragmentManager.PopBackStackImmediate())
                        break;
                }
            }
            return Task.FromResult(popped);
        }
        
        private Task<bool> HandleShowDialogPresentationHint(ShowDialogPresentationHint arg)
        {
            // Any dialog still shown is dismissed first.
            HandleHideDialogPresentationHint(new HideDialogPresentationHint());
            var dialog = GetDialogViewForViewModelType(arg.DialogViewModel.GetType());
            if (dialog != null)
            {
                _currentDialog = dialog;
                // The dialog gets the view model instance carried by the hint, not a newly loaded
                // one.
                _currentDialog.ViewModel = arg.DialogViewModel;
                // Cancelling clears the field here; a dismissal by the hide hint clears it there.
                _currentDialog.Cancelled += (s, e) =>
                {
                    _currentDialog = null;
                };
                _currentDialog.Show(CurrentFragmentManager, "_currentDialog");
            }
            return Task.FromResult(dialog != null);
        }

        private Task<bool> HandleHideDialogPresentationHint(HideDialogPresentationHint arg)
        {
            // Only a dialog still added to a fragment manager is dismissed.
            // DismissAllowingStateLoss also works after the activity has saved its state.
            if (_currentDialog?.IsAdded == true)
            {
                _currentDialog.DismissAllowingStateLoss();
                _currentDialog = null;
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

       private Task<bool> HandleToggleNoConnectionPresentationHint(ToggleNoConnectionHint arg)
        {
            // Toggling on creates the dialog only when there is none yet, so repeated hints return
            // false; toggling off dismisses and disposes it.
            if (arg.Toggled)
            {
                if (_noConnectionDialog == null)
                {
                    var activity = CurrentActivity;
                    _noConnectionDialog = new Dialog(activity, Resource.Style.FullScreenDialog);
                    _noConnectionDialog.SetContentView(Resource.Layout.no_connectivity);
                    _noConnectionDialog.SetCancelable(false);
                    // Showing needs a live activity window, so a finishing or destroyed activity
                    // is skipped.
                    if (activity != null && (!activity.IsFinishing && !activity.IsDestroyed))
                    {
                        _noConnectionDialog.Show();
                    }
                    return Task.FromResult(true);
                }
                return Task.FromResult(false);
            }
            else if (_noConnectionDialog != null)
            {
                _noConnectionDialog.Dismiss();
                _noConnectionDialog.Dispose();
                _noConnectionDialog = null;
                return Task.FromResult(true);
            }
            else 
            return Task.FromResult(false);
        }

        protected override void ShowIntent(Intent intent, Bundle bundle)
        {
            var current = CurrentActivity;
            // The launch activity is read before the intent starts and finished after it, so back
            // from the next screen doesn't return to it.
            var shouldFinishActivity = current is LaunchActivity;
            base.ShowIntent(intent, bundle);
            if (shouldFinishActivity)
                current.Finish();
        }

        /// <summary>
        /// Creates a new dialog fragment with the current fragment manager's factory from the view
        /// mapped to the view model type. The cast requires that view to derive from
        /// BaseMvxDialogFragment.
        /// </summary>
        private BaseMvxDialogFragment GetDialogViewForViewModelType(Type viewModelType)
        {
            var viewType = ViewsContainer.GetViewType(viewModelType);
            var result = CurrentFragmentManager.FragmentFactory.Instantiate(
                Java.Lang.Class.FromType(viewType).ClassLoader,
                viewType.FragmentJavaName());

            return (BaseMvxDialogFragment) result;
        }
    }
}
