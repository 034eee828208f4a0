/*
 * Drives the kit calibration screen through IAccuBlueService. Once the view is created, it checks
 * whether calibration is needed, registers itself as the service's status handler and starts
 * calibration. The service then calls back into OnStatusChanged, OnProgressUpdate, OnTestFailure
 * and OnCalibrationError. These show or dispose the one progress dialog held in _progressDialog,
 * and close the page on completion, cancellation or failure. Tearing the view down cancels
 * calibration, and whichever of ViewAppearing or ViewCreated runs first resolves the service.
 */
using System;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.SAL;
using Microsoft.Maui.Storage;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.MyPool
{
	public partial class CalibrationProgressViewModel : BaseListViewModel, IAccuBlueStatusHandler
	{
		private IAccuBlueService _accuBlueService;
		public string CalibrationInstruction
		{
			get
			{
				// ThresholdTime is read from preferences with a default of 0.0, so when no
				// threshold was stored the after-threshold text is returned.
				if (ThresholdTime == 0)
				{
					return LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationAfterThresholdTimePassed);
				}

				return LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationBeforeThresholdTimePassed);

			}
		}

		private double ThresholdTime;
		private double _calibrationProgress;
		private IProgressDialog _progressDialog;
		public double CalibrationProgress
		{
			get => _calibrationProgress;
			set => SetProperty(ref _calibrationProgress, value);
		}

		public override async void ViewAppearing()
		{
			base.ViewAppearing();

			if (_accuBlueService == null)
			{
				_accuBlueService = Mvx.IoCProvider.Resolve<IAccuBlueService>();
			}

			// Initialization is awaited only when the service reports it is not yet initiated, so
			// later appearances do not repeat it.
			if (!_accuBlueService.IsInitiated)
			{
				await _accuBlueService.InitializeAccuBlue();
			}
		}

		public override async void ViewCreated()
		{
			base.ViewCreated();

			if (_accuBlueService == null)
			{
				_accuBlueService = Mvx.IoCProvider.Resolve<IAccuBlueService>();
			}

			if (_accuBlueService == null)
			{
				return;
			}

			// The CalibrationNotRequired case in OnStatusChanged takes no action, so closing here
			// is what ends the page, and the threshold, delegate and logout subscription are never
			// set up.
			if (!_accuBlueService.IsCalibrationRequired())
			{
				OnStatusChanged(AccuBlueServiceStatus.CalibrationNotRequired);
				this.Close();
				return;
			}

			ThresholdTime = Preferences.Get(PreferencesKeys.KitCalibrationTimeThreshold, 0.0);

			// The delegate is assigned before OnCalibrate so that the first status and progress
			// callbacks already reach this view model.
			_accuBlueService.StatusDelegate = this;
			_accuBlueService.OnCalibrate();

			MessengerHub.Subscribe<Tools.Messages.LogoutMessage>((obj) =>
			{
				this.Close();
			});
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Calibration is cancelled and the dialog disposed on every teardown, but RequestClose
			// is only called when the view is finishing.
			_accuBlueService.CancelCalibration();
			DismissProgress();

			if (viewFinishing)
			{
				CoreMethods.RequestClose(this);
			}
		}

		#region IAccuBlueStatusHandler

		public async void OnStatusChanged(AccuBlueServiceStatus status)
		{
			switch (status)
			{
				case AccuBlueServiceStatus.Idle:
					{
						// The loading overlay stays up until a later status hides it, unless
						// calibration is no longer required, in which case calibration is
						// cancelled and the page closes at once.
						UserDialogs.Instance.ShowLoading(LocalizationKeys.Loading, MaskType.Black);
						if (_accuBlueService.IsCalibrationRequired() == false)
						{
							_accuBlueService.CancelCalibration();
							DismissProgress();
							UserDialogs.Instance.HideLoading();
							this.Close();
						}
						break;
					}
				case AccuBlueServiceStatus.CalibrationCanceled:
					{
						Preferences.Set(PreferencesKeys.AccuBlueCalibrationActive, false);
						// Display no dialog as this is instigated by the users
						DismissProgress();
						UserDialogs.Instance.HideLoading();
						this.Close();
						break;
					}
				case AccuBlueServiceStatus.CalibrationNotRequired:
					{
						break;
					}
				case AccuBlueServiceStatus.CalibrationStarting:
					{
						// The dialog is deterministic so OnProgressUpdate can set its percentage;
						// its Cancel button only closes the page.
						var config = new ProgressDialogConfig()
						{
							CancelText = LocalizedTextSource.Instance.GetText(LocalizationKeys.Cancel),
							MaskType = MaskType.Black,
							IsDeterministic = true,
							OnCancel = () =>
							{
								this.Close();
							},
							Title = LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationProgressTitle)
						};
						// Any earlier dialog is disposed first, so at most one progress dialog is
						// held at a time.
						DismissProgress();
						_progressDialog = UserDialogs.Instance.Progress(config);
						UserDialogs.Instance.HideLoading();
						break;
					}
				case AccuBlueServiceStatus.TestCompleted:
					{
						DismissProgress();
						UserDialogs.Instance.HideLoading();
						var calibratedSuccessfully = await UserDialogs.Instance.ConfirmAsync("Calibrated", LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationSuccessful), LocalizedTextSource.Instance.GetText(LocalizationKeys.Ok), LocalizedTextSource.Instance.GetText(LocalizationKeys.Cancel));
						// Only the OK choice closes the modal page; choosing Cancel leaves this
						// page open.
						if (calibratedSuccessfully == true)
						{
							TabNavigationService.CloseModalPage().FireAndForget();
						}
						break;
					}
			}
		}

		public void OnProgressUpdate(double progress)
		{
			CalibrationProgress = progress;
			var dialog = _progressDialog;
			if (dialog != null)
			{
				// Progress is multiplied by 100 and truncated by the cast, e.g. 0.374 gives 37 and
				// 0.999 gives 99.
				dialog.PercentComplete = (int)(progress * 100);
			}
		}

		private void DismissProgress()
		{
			// Works when no dialog exists; clearing the field stops OnProgressUpdate from writing
			// to a disposed dialog.
			_progressDialog?.Dispose();
			_progressDialog = null;
		}

		public void OnTestFailure(AccuBlueError error)
		{
			// Only the listed errors show the failure alert and close the page; any other
			// AccuBlueError value leaves the dialog and page as they are.
			switch (error)
			{
				case AccuBlueError.CorruptedResult:
				case AccuBlueError.Unknown:
				case AccuBlueError.GainTestError:
				case AccuBlueError.LaserDetectError:
				case AccuBlueError.TestListError:
				case AccuBlueError.TestAborted:
					{
						DismissProgress();
						UserDialogs.Instance.Alert(LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationFailed), LocalizedTextSource.Instance.GetText(LocalizationKeys.Ok));
						this.Close();
						break;
					}
			}
		}

		public void OnCalibrationError(bool isTestNotCompleteException)
		{
			DismissProgress();
			// The flag only picks the alert message; both paths dispose the dialog and close the
			// page.
			if (isTestNotCompleteException)
			{
				UserDialogs.Instance.Alert(LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationFailureNotComplete), LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationFailed), LocalizedTextSource.Instance.GetText(LocalizationKeys.Ok));
			}
			else
			{
				UserDialogs.Instance.Alert(LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationFailure), LocalizedTextSource.Instance.GetText(LocalizationKeys.CalibrationFailed), LocalizedTextSource.Instance.GetText(LocalizationKeys.Ok));
			}
			this.Close();
		}

		#endregion
	}
}
