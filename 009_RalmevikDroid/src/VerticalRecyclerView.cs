/*
 * An MvvmCross recycler view that lays items out in one vertical column, picks cell layouts
 * through ItemTemplateSelector, and adds an optional divider when attached to a window.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Ralmevik.Droid
{
    public class VerticalRecyclerView : MvxRecyclerView
    {
        public DividerItemDecoration DividerItemDecoration { get; set; }

        public VerticalRecyclerView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            Setup();
        }

        public VerticalRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Setup();
        }

        public VerticalRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Setup();
        }

        private void Setup()
        {
            // Tells RecyclerView that adapter content changes do not change this view's own size,
            // so it does not need to lay itself out again for them.
            HasFixedSize = true;

            SetLayoutManager(new VerticalLinearLayoutManager(Context));
            ItemTemplateSelector = new ItemTemplateSelector();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // DividerItemDecoration is read only at attach time. One assigned after the view is
            // attached is added only on the next attach.
            if (DividerItemDecoration != null)
            {
                AddItemDecoration(DividerItemDecoration);
            }
        }        
    }
}
