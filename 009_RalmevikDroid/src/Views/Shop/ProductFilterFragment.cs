/*
 * Presents the product filter list in the modal host, with vertical dividers and a Clear All
 * toolbar item that runs ClearAllComand. OnCreateView binds the fragment's ExpandCellAnimation to
 * the view model's interaction of the same name, and the setter subscribes ToggleDespriction to
 * its Requested event. When the view model raises a request, the handler updates the cell,
 * refreshes the whole adapter and then calls back, all on the UI thread.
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
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.ViewModels;


namespace Ralmevik.Droid.Views.Shop
{
    [Register("ProductFilterFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel))]
    public class ProductFilterFragment : BaseRecyclerViewFragment<ProductFilterViewModel>
    {
        /// <summary>
        /// The layout is a shared resource. The same layout is used by several other
        /// fragments, so they share one layout.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;


        protected override DividerItemDecoration DividerDecoration =>
         new DividerItemDecoration(Context, DividerItemDecoration.Vertical);


        /// <summary>
        /// Holds the interaction that is currently subscribed, so the setter can detach from it
        /// before attaching to a replacement.
        /// </summary>
        IMvxInteraction<ExpandCellArgs> _expandCellAnimation;


        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            get => _expandCellAnimation;
            set
            {
                // Unsubscribing from the previous interaction stops an old instance from also
                // firing ToggleDespriction after a rebind.
                if (_expandCellAnimation != null)
                    _expandCellAnimation.Requested -= ToggleDespriction;

                _expandCellAnimation = value;
                _expandCellAnimation.Requested += ToggleDespriction;
            }
        }


        protected override bool DoesSetOptionsMenu => true;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The binding target is the fragment itself, so each new interaction value passes
            // through the setter above.
            var bindingSet = this.CreateBinding(this)
               .For(p => p.ExpandCellAnimation)
               .To<ProductFilterViewModel>(vm => vm.ExpandCellAnimation);

            bindingSet.Apply();

            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.filter_menu, menu);

            var prefsMenu = menu.FindItem(Resource.Id.clear);
            var prefsString = new SpannableString(Strings.ClearAll);
            prefsString.SetSpan(new ForegroundColorSpan(Colors.Azure.ToNativeColor()), 0, prefsString.Length(), 0);
            prefsMenu.SetTitle(prefsString);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.clear)
            {
                ViewModel.ClearAllComand.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        void ToggleDespriction(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            // When the fragment is detached, Activity is null; then nothing below runs and the
            // callback is never invoked.
            Activity?.RunOnUiThread(() =>
            {
                var eArg = vargs.Value;

                var toogled = eArg.Toggled;
                var callback = eArg.Callback;

                // UpdateCell runs before NotifyDataSetChanged so the rebind draws the toggled
                // state, and callback runs last, after the refresh has been requested.
                eArg.UpdateCell();
                (recyclerView.Adapter as MvxRecyclerAdapter).NotifyDataSetChanged();

                callback();

            });
        }
    }
}
