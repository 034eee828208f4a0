/*
 * Shows debug text in a cell, with a second block that stays hidden until ActionCommand has been
 * tapped enough times.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class DebugInfoCellViewModel : BaseCellViewModel
    {
        int _tappingCount;
        string _explicitInfo;
        public string ExplicitInfo
        {
            get => _explicitInfo;
            set => SetProperty(ref _explicitInfo, value);
        }

        string _implicitInfo;
        public string ImplicitInfo
        {
            get => _implicitInfo;
            set => SetProperty(ref _implicitInfo, value);
        }

        bool _showImplicitInfo;
        public bool ShowImplicitInfo
        {
            get => _showImplicitInfo;
            set => SetProperty(ref _showImplicitInfo, value);
        }

        public IMvxCommand ActionCommand { get; set; }

        public DebugInfoCellViewModel(string explicitInfo, string implicitInfo)
        {
            ExplicitInfo = explicitInfo;
            ImplicitInfo = implicitInfo;
            ShowImplicitInfo = false;
            ActionCommand = new MvxCommand(() =>
            {
                // The count only grows. Taps one to four keep the block hidden, the fifth shows
                // it, and it stays shown for the life of the cell.
                _tappingCount++;
                ShowImplicitInfo = _tappingCount >= 5;
            });
        }
    }
}
