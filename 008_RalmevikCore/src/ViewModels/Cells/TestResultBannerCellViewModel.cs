/*
 * Backs a warning banner row that holds a message and a close command. The command is created on
 * first read, wraps the callback given to the constructor, and awaits that callback when run.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public class TestResultBannerCellViewModel : BaseCellViewModel
{
    private string _warningtitle;
    private readonly Func<Task> _clsoeWarningBanner;
    public string WarningTitle
    {
        get => _warningtitle;
        set => SetProperty(ref _warningtitle, value);
    }
    private IMvxAsyncCommand _closeWarningBannerView;

    public IMvxAsyncCommand CloseWarningBannerView { get => _closeWarningBannerView ??= new MvxAsyncCommand(_clsoeWarningBanner); }

    public TestResultBannerCellViewModel(string warningmsg, Func<Task> closeBannerview)
	{
        _clsoeWarningBanner = closeBannerview;
        WarningTitle = warningmsg;

    }
}
