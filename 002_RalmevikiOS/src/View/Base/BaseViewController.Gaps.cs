using System;
using MvvmCross.ViewModels;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseViewController<TViewModel>
    {
        /// <summary>The height the tab bar covers at the bottom of the screen (0 outside a tab bar).</summary>
        protected nfloat BaseNavbarBottomSpace() => TabBarController?.TabBar?.Frame.Height ?? 0;
    }
}
