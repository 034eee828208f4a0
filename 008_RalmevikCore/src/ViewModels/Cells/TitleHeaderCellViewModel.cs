/*
 * Extends the text header cell with flags for an icon and two text styles, a TextStyle value, a
 * container colour and a click command. The header text goes to the base constructor, and the
 * other properties start at their defaults until callers set them. OnClickedCommand awaits the
 * stored onClicked delegate when one is present.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public class TitleHeaderCellViewModel : TextHeaderCellViewModel
{
    private bool _isIconVisible;
    private bool _isB2;
    private bool _isH2;
    private TextStyle _textStyle;
    private MvxAsyncCommand _onClickedCommand;
    private Func<Task> onClicked;
    private Color _containerViewColor;

    public TitleHeaderCellViewModel(string headerText) : base(headerText)
    {
    }

    public bool IsIconVisible
    {
        get => _isIconVisible;
        set => SetProperty(ref _isIconVisible, value);
    }

    public bool IsB2
    {
        get => _isB2;
        set => SetProperty(ref _isB2, value);
    }

    public bool IsH2
    {
        get => _isH2;
        set => SetProperty(ref _isH2, value);
    }

    public TextStyle TextStyle
    {
        get => _textStyle;
        set => SetProperty(ref _textStyle, value);
    }

    /// <summary>
    /// Created on first read and reused, so bindings keep the same instance.
    /// </summary>
    public MvxAsyncCommand OnClickedCommand => _onClickedCommand ??= new MvxAsyncCommand(async () =>
        {
            // onClicked is set only through the private OnClicked setter, and nothing shown
            // assigns it, so running the command with it still null does nothing.
            if (onClicked != null)
                await onClicked();
    });
    
    private Func<Task> OnClicked
    {
        set => SetProperty(ref onClicked, value);
    }
    public Color ContainerViewColor
    {
        get => _containerViewColor;
        set => SetProperty(ref _containerViewColor, value);
    }


}
