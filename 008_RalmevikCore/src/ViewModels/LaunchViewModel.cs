/*
 * Drives the launch screen. Initialize starts the version check and service startup as a notify
 * task. Once the launch animation has been signalled, the screen opens either the tour or the main
 * screen and then closes itself. Both ViewAppearing and a return from the background lead into the
 * same completion routine, and a shared flag lets its navigation run only once.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels
{
    public class LaunchViewModel : BaseViewModel
    {
        private bool _initialized;
        private ApplicationVersionCheckModel _versionCheck;
        private string _initializingText = Strings.Loading___;
        private MvxNotifyTask _startUpTask;

        public string InitializingText
        {
            get => _initializingText;
            set => SetProperty(ref _initializingText, value);
        }

        protected override bool ShouldTrackPage => false;

        public MvxNotifyTask StartUpTask
        {
            get => _startUpTask;
            set => SetProperty(ref _startUpTask, value);
        }
        
        /// <summary>
        /// Nothing in this class completes it; CompleteLaunchAsync polls it every 100 ms and
        /// navigates only after it has completed.
        /// </summary>
        public TaskCompletionSource<bool> AnimationSource = new TaskCompletionSource<bool>();
        
        public LaunchViewModel(IAggregatedServices services) : base(services)
        {
        }

        public override Task Initialize()
        {
            // Errors from StartUpAsync are rethrown by the error callback rather than held by the
            // notify task.
            StartUpTask = MvxNotifyTask.Create(StartUpAsync, ex => throw ex);

            return base.Initialize();
        }

        public async Task StartUpAsync()
        {
            _versionCheck = await ApplicationService.CheckApplicationVersionAsync();

            // A required update ends startup with an exception before InitializeAsync runs, so the
            // token refresh and basket load are skipped too.
            if (_versionCheck.UpdateRequired)
            {
                throw new InvalidProgramException("Update Required");
            }

            await ApplicationService.InitializeAsync();
            await AuthenticationService.RefreshTokenAsync();
            await BasketService.GetCurrentBasketAsync();
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            
            if (!_initialized)
            {
                await CompleteLaunchAsync();
                _initialized = true;
            }
        }

        public override async Task OnApplicationForegrounded()
        {
            await base.OnApplicationForegrounded();
            // Coming back from background completes the launch flow only if it has not already
            // been completed.
            await CompleteLaunchAsync();
        }

        private async Task CompleteLaunchAsync()
        {
            while (!AnimationSource.Task.IsCompleted)
            {
                await Task.Delay(100);
            }
            // Checked after the wait, so a second caller that was waiting alongside the first
            // returns without navigating again.
            if (_initialized)
            {
                return;
            }
            _initialized = true;
        
            var needsTour = Settings.HasCompletedTour == false;
        
            // First run shows the tour and removes back-stack entries after the main screen;
            // otherwise the flag is stored as true and the main screen opens directly.
            if (needsTour)
            {
                await NavigationService.Navigate<TourViewModel>();
                NavigationService.RemoveFromBackStackAfter<MainViewModel>();
            }
            else
            {
                Settings.HasCompletedTour = true;
                await NavigationService.Navigate<MainViewModel>();
            }
            // The launch screen closes itself in both branches.
            await NavigationService.Close(this);
        }

        private Task<bool> ConfirmUpdateRecomendedAsync()
        {
            return UserDialogs.ConfirmAsync(new ConfirmConfig
            {
                Title = Strings.UpdateRequired,
                Message = Strings.UpdateRecommendedMessage,
                OkText = Strings.Update,
                CancelText = Strings.NotNow
            });
        }
    }
}
