/*
 * Shows the pool profile form in the modal host and offers a Delete toolbar item except in create
 * mode. The menu is built from IsCreatPoolProfileMode at the moment the options menu is created. A
 * tap on the item runs the view model's DeleteProfileCommand.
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
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;


namespace Ralmevik.Droid.Views.Account
{
    /// <summary>
    /// Shown in content_frame of the activity hosting ModalViewModel; the fragment transaction is
    /// not added to the back stack.
    /// </summary>
    [Register("EditPoolProfileFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false)]
    public class EditPoolProfileFragment : BaseRecyclerViewFragment<EditPoolProfileViewModel>
    {
        /// <summary>
        /// Same layout as the other form-style account screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_form_list;

        protected override bool DoesSetOptionsMenu => true;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // In create mode the method returns before inflating, so the menu holds no delete item
            // and the handler below never sees its id.
            if (ViewModel.IsCreatPoolProfileMode)
                return;

            inflater.Inflate(Resource.Menu.account_delete_menu, menu);
            var prefsMenu = menu.FindItem(Resource.Id.delete);
            var prefsString = new SpannableString(Strings.Delete);
            // Colors the whole title, from index 0 through its length, with the azure color
            // converted to a native Android color.
            prefsString.SetSpan(new ForegroundColorSpan(Colors.Azure.ToNativeColor()), 0, prefsString.Length(), 0);
            prefsMenu.SetTitle(prefsString);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.delete)
            {
                // Executed with no null check, so DeleteProfileCommand must be set whenever the
                // delete item can appear.
                ViewModel.DeleteProfileCommand.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);

        }
    }
}
