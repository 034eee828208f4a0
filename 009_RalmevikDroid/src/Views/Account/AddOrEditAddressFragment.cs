/*
 * Shows the add-or-edit address form inside the modal host activity, and adds a Delete toolbar
 * item only when the view model reports that the address can be deleted. OnCreateOptionsMenu reads
 * the view model's state when the menu is built. OnOptionsItemSelected then sends a tap on that
 * item to the view model's delete command.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Views.Account
{
    /// <summary>
    /// MvvmCross presents this fragment into content_frame of the activity hosting ModalViewModel,
    /// and does not add the fragment transaction to the back stack.
    /// </summary>
    [Register("AddOrEditAddressFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false)]
    public class AddOrEditAddressFragment : BaseRecyclerViewFragment<AddOrEditAddressViewModel>
    {
        /// <summary>
        /// Same form layout as the pool profile and account screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_form_list;

        protected override bool DoesSetOptionsMenu => true;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // Returning before inflating leaves the menu without a delete item, so the handler
            // below never receives that id.
            if (!ViewModel.CanDeleteAddress)
                return;

            inflater.Inflate(Resource.Menu.account_delete_menu, menu);
            var prefsMenu = menu.FindItem(Resource.Id.delete);
            var prefsString = new SpannableString(Strings.Delete);
            // The span runs from index 0 to the title's full length, so every character is drawn
            // in the azure color after it is converted to a native Android color.
            prefsString.SetSpan(new ForegroundColorSpan(Colors.Azure.ToNativeColor()), 0, prefsString.Length(), 0);
            prefsMenu.SetTitle(prefsString);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            if (item.ItemId == Resource.Id.delete)
            {
                // The null-conditional call skips running when no command is set, but the tap is
                // still reported as handled by returning true.
                ViewModel.DeleteCommand?.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);

        }
    }
}
