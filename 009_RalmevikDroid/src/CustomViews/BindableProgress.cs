using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Ralmevik.Droid.CustomViews
{
    /// <summary>
    /// A busy indicator that a view model's IsBusy can be bound to: Visible shows a progress
    /// dialog over the activity that cannot be cancelled, and hides it again.
    /// </summary>
    public class BindableProgress
    {
        readonly Context _context;
        Dialog _dialog;

        public BindableProgress(Context context)
        {
            _context = context;
        }

        public bool Visible
        {
            get => _dialog?.IsShowing ?? false;
            set
            {
                if (value == Visible)
                    return;

                if (value)
                {
                    // Nothing is shown over an activity that is going away.
                    if (_context is Activity activity && (activity.IsFinishing || activity.IsDestroyed))
                        return;

                    _dialog = new Dialog(_context);
                    _dialog.SetContentView(new ProgressBar(_context) { Indeterminate = true });
                    _dialog.SetCancelable(false);
                    _dialog.Show();
                }
                else
                {
                    _dialog.Dismiss();
                    _dialog = null;
                }
            }
        }
    }
}
