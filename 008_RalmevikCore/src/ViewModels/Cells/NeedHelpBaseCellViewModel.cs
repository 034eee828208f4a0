namespace Ralmevik.Core.ViewModels.Cells;

/// <summary>
/// Holds the title and subtitle of help cells. Both raise change notifications when set.
/// </summary>
public class NeedHelpBaseCellViewModel : BaseCellViewModel
{
    string _titleLabelText;
    string _subTitleLabelText;

    public string TitleLabelText
    {
        get => _titleLabelText;
        set { _titleLabelText = value; RaisePropertyChanged(() => TitleLabelText); }
    }
    public string SubTitleLabelText
    {
        get => _subTitleLabelText;
        set { _subTitleLabelText = value; RaisePropertyChanged(() => SubTitleLabelText); }
    }
}
