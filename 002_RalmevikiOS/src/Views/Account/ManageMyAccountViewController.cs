using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Account management list; all behaviour comes from the base list controller.
    /// </summary>
    public class ManageMyAccountViewController : BaseListViewController<ManageMyAccountViewModel>
    {
        public ManageMyAccountViewController()
        {

        }
    }
}
