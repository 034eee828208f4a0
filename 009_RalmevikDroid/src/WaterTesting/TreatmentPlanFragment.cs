/*
 * Shows the treatment plan in the modal activity and keeps the activity's up indicator in step
 * with the view model. OnCreateView binds the view model's ShouldShowBackButton to the fragment
 * property of the same name, whose setter forwards each value to ModalActivity. Back presses go to
 * CloseCommand.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Bindings;
using Ralmevik.Droid.Views;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Visibility;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.WaterTesting
{
    [Register(nameof(TreatmentPlanFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class TreatmentPlanFragment : BaseRecyclerViewFragment<TreatmentPlanViewModel>
    {
        public override bool UpdatesBackButton { get => true; }
        private bool _shouldShowBackButton { set; get; }
        public bool ShouldShowBackButton
        {
            get => _shouldShowBackButton;
            set
            {
                // The value is stored before the activity is updated, so a read during the update
                // already sees the new value.
                _shouldShowBackButton = value;
                // Runs on every set, even when the value has not changed.
                UpdateShouldShowBackButton(value);
            }
        }


        public override bool OnBackPressed()
        {            
            ViewModel.CloseCommand.Execute();

            return true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Bound after the base has created the view. Applying the binding pushes the current
            // view model value straight away.
            this.CreateBinding()
                .For(s => s.ShouldShowBackButton)
                .To<TreatmentPlanViewModel>(vm => vm.ShouldShowBackButton)
                .Apply();

            return view;
        }

        private void UpdateShouldShowBackButton(bool showBackButton)
        {
            // Outside ModalActivity the value is stored but changes nothing on screen.
            if (Activity is ModalActivity)
            {
                var modalActivity = Activity as ModalActivity;

                modalActivity.UpdateUpIndicator(showBackButton);
            }
        }

    }
}
