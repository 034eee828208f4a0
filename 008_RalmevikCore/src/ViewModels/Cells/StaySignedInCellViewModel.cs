/*
 * Holds the stay-signed-in toggle, which is false until set, and its localized label.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class StaySignedInCellViewModel : BaseCellViewModel
    {
        private bool _isStaySignedIn;
        public bool IsStaySignedIn
        {
            get => _isStaySignedIn;
            set => SetProperty(ref _isStaySignedIn, value);
        }

        public string StaySignedIn => Strings.StaySignedIn;
    }
}
