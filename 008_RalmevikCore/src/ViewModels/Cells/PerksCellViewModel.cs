/*
 * Builds the loyalty perks card for a customer from their name, email and loyalty response. The
 * constructor formats the greeting, available value, expiry notice and progress text once.
 * UpdateRewardProgress then derives the progress bar fraction from current points and the points
 * still needed. The two commands only forward to functions supplied by the caller, which show the
 * reward dialog and add the card to a wallet.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksCellViewModel : BaseCellViewModel
    {
        #region Constructors

        public PerksCellViewModel(string firstName, string lastName, string email, LoyaltyResponse perksInfo, Func<Task> showRewardDialog, Func<Task> addToWallet)
        {
            // Stored before any property is set; the commands call these only when executed.
            _showRewardDialog = showRewardDialog;
            _addToWallet = addToWallet;

            Name = $"{Strings.Hi}, {firstName} {lastName}";
            // The barcode carries the email address as given, with no formatting.
            BarcodeValue = email;
            AvailableRewards = $"{Strings.AvailablePerksRewards} ${perksInfo.TotalPerksValue}";
            // With no near expiration date the text is empty; otherwise it is the localized notice
            // plus the date in the current culture's short date format.
            ExpirationInformation = perksInfo.NearPerksExpirationDate.HasValue == true ? Strings.YouHaveRewardsExpiring + " " + perksInfo.NearPerksExpirationDate.Value.ToShortDateString() : string.Empty;
            CurrentNextInfo = string.Format(Strings.PointsInfo, perksInfo.Points.PointsToNextGoal);
            GradientColorStart = Colors.Azure;
            GradientColorEnd = Colors.Azure;

            // perksInfo and its Points must be non-null, since both are dereferenced without
            // checks.
            UpdateRewardProgress(perksInfo.Points.CurrentRewardPoints, perksInfo.Points.PointsToNextGoal);
        }

        #endregion

        #region Properties

        #region Commands

        IMvxAsyncCommand _addToWalletCommand;
        /// <summary>
        /// Created on first read and reused; the wallet function is captured from the constructor.
        /// </summary>
        public IMvxAsyncCommand AddToWalletCommand => _addToWalletCommand = _addToWalletCommand ?? new MvxAsyncCommand(DoAddCardToWallet);

        /// <summary>
        /// Called when the Show reward info icon is clicked
        /// </summary>
        IMvxAsyncCommand _showRewardInfoDilogCommand;
        public IMvxAsyncCommand ShowRewardInfoDialogCommand => _showRewardInfoDilogCommand ?? (_showRewardInfoDilogCommand = new MvxAsyncCommand(ShowRewardInfoDilogAsync));
        #endregion

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _availableRewards;
        public string AvailableRewards
        {
            get { return _availableRewards; }
            set { SetProperty(ref _availableRewards, value); }
        }

        private string _barcodeValue;
        public string BarcodeValue
        {
            get { return _barcodeValue; }
            set { SetProperty(ref _barcodeValue, value); }
        }

        private string _expirationInformation;
        public string ExpirationInformation
        {
            get { return _expirationInformation; }
            set { SetProperty(ref _expirationInformation, value); }
        }

        private string _currentNextInfo;
        public string CurrentNextInfo
        {
            get { return _currentNextInfo; }
            set { SetProperty(ref _currentNextInfo, value); }
        }

        private System.Drawing.Color _gradientColorStart;
        public System.Drawing.Color GradientColorStart
        {
            get { return _gradientColorStart; }
            set { SetProperty(ref _gradientColorStart, value); }
        }

        private System.Drawing.Color _gradientColorEnd;
        public System.Drawing.Color GradientColorEnd
        {
            get { return _gradientColorEnd; }
            set { SetProperty(ref _gradientColorEnd, value); }
        }

        private float _progressValue;
        public float ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }

        private string _progressText;
        public string ProgressText
        {
            get { return _progressText; }
            set { SetProperty(ref _progressText, value); }
        }

        private readonly Func<Task> _showRewardDialog;
        private readonly Func<Task> _addToWallet;

        #endregion

        #region Commands

        void UpdateRewardProgress(float currentRewardPoints, float pointsToNextGoal)
        {
            // The denominator is a fixed 20 regardless of pointsToNextGoal, and floats print
            // without forced decimals, so 5 shows as "5/20".
            ProgressText = $"{ currentRewardPoints}/{20}";
            // Fraction of the way to the next goal: 5 current and 15 to go gives 5 / 20 = 0.25; if
            // both are 0, the float division yields NaN.
            ProgressValue = currentRewardPoints / (currentRewardPoints + pointsToNextGoal);
            CurrentNextInfo = string.Format(Strings.PointsInfo, pointsToNextGoal);
        }

        /// <summary>
        /// Returns the caller's task, so the command waits for the dialog function to finish.
        /// </summary>
        private Task ShowRewardInfoDilogAsync() => _showRewardDialog();

        private Task DoAddCardToWallet() => _addToWallet();
        #endregion
    }
}
