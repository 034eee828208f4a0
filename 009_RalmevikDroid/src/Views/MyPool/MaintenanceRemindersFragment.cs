/*
 * Presents MaintenanceRemindersViewModel in the ModalViewModel activity's content_frame with the
 * fragment_maintenance_reminders layout; unlike the checkout fragments, it sets neither
 * AddToBackStack nor Register. Rows use the nested RemindersAdapter, whose view holders keep each
 * row's SegmentedGroup. After MvvmCross binds a reminder settings cell, the segment at the cell's
 * DayOfWeek index is checked. Back presses run CloseCommand.
 */
using System;
using Android.OS;
using Android.Views;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Info.Hoang8f.Android.Segmented;

namespace Ralmevik.Droid.Views.MyPool
{
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, ActivityHostViewModelType = typeof(ModalViewModel))]
    public class MaintenanceRemindersFragment : BaseRecyclerViewFragment<MaintenanceRemindersViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_maintenance_reminders;

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new RemindersAdapter((IMvxAndroidBindingContext)base.BindingContext);
        }

        public override bool OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();
            return true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public class RemindersAdapter : MvxRecyclerAdapter
        {
            public RemindersAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
            {
            }

            /// <summary>
            /// Each holder gets its own MvxAndroidBindingContext, built from the parent's Context
            /// and the adapter's LayoutInflaterHolder. viewType selects the inflated layout and is
            /// also stored as the holder's Id.
            /// </summary>
            public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {

                MvxAndroidBindingContext ctx = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
                return new RemindersViewHolder(InflateViewForHolder(parent, viewType, ctx), ctx) { Id = viewType };
            }

            protected override void OnMvxViewHolderBound(MvvmCross.DroidX.RecyclerView.Model.MvxViewHolderBoundEventArgs obj)
            {
                // The segment check runs after base.OnMvxViewHolderBound, so it reflects the item
                // just bound to this holder.
                base.OnMvxViewHolderBound(obj);

                // Set Segmented Checked View
                if (obj.Holder is RemindersViewHolder itemHolder)
                {
                    // Only holders of this type whose data is a
                    // ReminderNotificationSettingsCellViewModel are touched; all other rows keep
                    // just the base binding.
                    if (obj.DataContext is ReminderNotificationSettingsCellViewModel cellViewModel)
                    {
                        // DayOfWeek is used as a child index: 0 checks the first segment and 2 the
                        // third. An index outside the group's children makes GetChildAt return
                        // null, and reading Id then throws NullReferenceException.
                        int segmentedCheckedId = itemHolder.SegmentedGroup.GetChildAt(cellViewModel.DayOfWeek).Id;
                        itemHolder.SegmentedGroup.Check(segmentedCheckedId);
                    }
                }

            }

            public class RemindersViewHolder : MvxRecyclerViewHolder
            {
                public SegmentedGroup SegmentedGroup { get; private set; }

                public RemindersViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
                {
                    // Looked up once per holder by Resource.Id.segmented; the result is null if
                    // the row layout has no such view.
                    SegmentedGroup = itemView.FindViewById<SegmentedGroup>(Resource.Id.segmented);
                }
            }
        }

    }
}
