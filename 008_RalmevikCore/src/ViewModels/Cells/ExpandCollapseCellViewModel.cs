/*
 * Abstract base for cells that expand and collapse: ToggleCommand flips IsExpanded, and every
 * IsExpanded assignment calls OnExpansionChanged, which by default swaps the chevron image between
 * open and closed.
 */
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class ExpandCollapseCellViewModel : BaseCellViewModel
    {
        private IMvxCommand _toggleCommand;
        private bool _isExpanded;
        private string _expandCollapseimageSource = "ic_chevronopen";

        public IMvxCommand ToggleCommand => _toggleCommand ?? (_toggleCommand = new MvxCommand(ToggleCell));

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                SetProperty(ref _isExpanded, value);
                OnExpansionChanged();
            }
        }

        public string ExpandCollapseimageSource
        {
            get => _expandCollapseimageSource;
            set => SetProperty(ref _expandCollapseimageSource, value);
        }

        /// <summary>
        /// Runs even when the value did not change; an override that skips base leaves the chevron
        /// image as it was.
        /// </summary>
        protected virtual void OnExpansionChanged() => ExpandCollapseimageSource = IsExpanded ? "ic_chevronclose" : "ic_chevronopen";

        private void ToggleCell()
        {
            IsExpanded = !IsExpanded;
        }
    }
}
