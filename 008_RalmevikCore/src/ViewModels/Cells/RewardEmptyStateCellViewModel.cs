/*
 * Empty-state row that passes its title, subtitle and image source to the shared empty-state cell,
 * then sets its background to the White color constant.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RewardEmptyStateCellViewModel : EmptyStateCellViewModel
    {
        #region Constructor

        public RewardEmptyStateCellViewModel(string title, string subtitle, string imageSource) : base(title, subtitle, imageSource)
        {
            BackgroundColor = Colors.White;
        }
        #endregion
    }
}
