/*
 * Fills the inherited help title and subtitle from fixed strings and holds a caller-supplied
 * contact command and top margin, each raising a change notification when replaced.
 */
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells;

public class NeedHelpFooterCellViewModel : NeedHelpBaseCellViewModel
{
    IMvxAsyncCommand _moreContactCommand;
    int _topMargin;
    public NeedHelpFooterCellViewModel(IMvxAsyncCommand ContactCommand, int topMargin = 0)
    {
        TitleLabelText = Strings.Need_Help;
        SubTitleLabelText = Strings.Need_Help_Subtext;
        // The this. prefix is needed because the parameter has the same name as the property.
        this.ContactCommand = ContactCommand;
        TopMargin = topMargin;
    }

    public IMvxAsyncCommand ContactCommand
    {
        get => _moreContactCommand;
        set { _moreContactCommand = value; RaisePropertyChanged(() => ContactCommand); }
    }

    public int TopMargin
    {
        get { return _topMargin; }
        set { _topMargin = value; RaisePropertyChanged(() => TopMargin); }
    }

}
