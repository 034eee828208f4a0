/*
 * Extends the polymorphic adapter so that each holder created for one of three text input layouts
 * gets a one-pixel light gray line appended to its separator container. Other view types pass
 * through unchanged.
 */
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Ralmevik.Core.Tools.Extensions;
using Android.Views;
using Android.OS;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Drawable;
using MvvmCross.Binding.BindingContext;
using Android.Graphics;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Adapters
{
    public class EditAccountRecyclerViewAdapter : PolymorphicRecyclerViewAdapter
    {
        public EditAccountRecyclerViewAdapter()
        {

        }

        public EditAccountRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Used only for its Context, to build the line. FindViewById matches the parent itself
            // or a descendant carrying that id.
            var recyclerView = parent.FindViewById<VerticalRecyclerView>(Resource.Id.PolymorphicRecyclerView);
            var baseViewHolder = base.OnCreateViewHolder(parent, viewType);

            // Runs once per created holder, not per bind, so a recycled row never gets a second
            // line.
            if (viewType == Resource.Layout.item_input_edit_text_with_keyboard_action || viewType == Resource.Layout.item_input_edit_text || viewType == Resource.Layout.item_large_input_edit_text)
            {
                // Each of the three layouts must contain this LinearLayout.
                var previousItemSeparator = baseViewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.EditInputSeparatorContainer);

                var mockSeparator = new View(recyclerView.Context);
                mockSeparator.SetBackgroundColor(Ralmevik.Core.Tools.Constants.Colors.LightGrayBorderColor.ToNativeColor());
                // -1 is MATCH_PARENT, so the line fills the container's width at 1 pixel high.
                mockSeparator.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(-1, 1);

                previousItemSeparator.AddView(mockSeparator);
            }

            return baseViewHolder;
        }
    }
}
