/*
 * Hides the soft keyboard whenever an attached RecyclerView stops scrolling.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using MvvmCross.DroidX.RecyclerView;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Ralmevik.Droid.Tools
{
    public class KeyboardHandlingScrollListener : OnScrollListener
    {
        private readonly View _view;
        private readonly Context _activity;

        /// <summary>
        /// The adapter argument is not stored. The view supplies the window token, and the context
        /// supplies the input method service.
        /// </summary>
        public KeyboardHandlingScrollListener(View view, Context acivity, MvxRecyclerAdapter adapter)
        {
            _view = view;
            _activity = acivity;
        }

        public override void OnScrollStateChanged(AndroidX.RecyclerView.Widget.RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);

            // Only the transition to idle triggers the hide, so the keyboard goes away once a drag
            // or fling has fully settled.
            if (newState == AndroidX.RecyclerView.Widget.RecyclerView.ScrollStateIdle)
            {
                var inputMethodManager = (InputMethodManager)_activity.GetSystemService(global::Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(_view.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
