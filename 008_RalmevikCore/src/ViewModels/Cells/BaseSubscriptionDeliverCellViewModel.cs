/*
 * A selectable list row with a title and a selection flag, used both for delivery choices and for
 * day-of-week rows. Tapping the row does not flip the flag itself. ToggleCommand hands the row to
 * the callback given at construction, and that callback may then call ToggleSelected or change
 * other rows. IsChecked is a second name for IsSelected. The margin and padding values are plain
 * properties with no change notification.
 */
using System;

using MvvmCross.Commands;

using Ralmevik.DTO.Salesforce;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class BaseSubscriptionDeliverCellViewModel : BaseCellViewModel, ICellViewModel
    {
		#region Fields

		/// <summary>
		/// May be null, in which case ToggleCommand does nothing when run.
		/// </summary>
		private readonly Action<BaseSubscriptionDeliverCellViewModel> _toggleCallback;
        
        private string _title;

        private bool _isSelected;
        #endregion

        #region Lifecycle

        /// <summary>
        /// Title and IsSelected go through their SetProperty setters. The callback is stored last
        /// and only plain fields are set here, so nothing calls it during construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]public BaseSubscriptionDeliverCellViewModel(string title,
            bool isSelected, Action<BaseSubscriptionDeliverCellViewModel> toggleCallback)
        {
            Title = title;
            IsSelected = isSelected;
            _toggleCallback = toggleCallback;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Flips the row's selection.
        /// </summary>
        public void ToggleSelected() => IsSelected = !IsSelected;

        #endregion

        #region Commands

        private IMvxCommand _toggleCommand;
        /// <summary>
        /// Built on first read and then reused, so every binding shares one command instance.
        /// </summary>
        public IMvxCommand ToggleCommand { [MethodImpl(MethodImplOptions.NoInlining)] get => _toggleCommand ??= new MvxCommand(DoToggle); }

        /// <summary>
        /// Passes the row itself rather than a new state. Whether IsSelected actually changes is
        /// left entirely to the owner's callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]private void DoToggle() => _toggleCallback?.Invoke(this);

        #endregion

        #region Methods

        #endregion

        #region Properties

        public string Title { get => _title; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _title, value); } }

        public bool IsSelected { get => _isSelected; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _isSelected, value); } }

        /// <summary>
        /// Same as IsSelected, under the name the day-of-week rows use.
        /// </summary>
        public bool IsChecked { get => IsSelected; set => IsSelected = value; }

        /// <summary>
        /// The day of the week a day row stands for.
        /// </summary>
        public DayOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// TopMargin, BottomMargin and HorizontalPadding are plain auto-properties. Change them
        /// before the cell is bound, because later changes raise no notification.
        /// </summary>
        public int TopMargin { get; set; }

        public int BottomMargin { get; set; }

        public int HorizontalPadding { get; set; }

        #endregion
    }
}
