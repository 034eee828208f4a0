/*
 * Shows a full-window modal overlay: a dimmed backdrop with a caller-supplied body pinned 16
 * points in from each side and 100 points below the top. Setup builds the views and constraints
 * once. Show attaches the dialog to the key window, stretches it over the window and fades the
 * backdrop and body in. Dismiss, which a tap on the backdrop also triggers, fades them out,
 * removes the dialog and then raises OnDismiss. The body's height is not constrained here and must
 * come from the body itself.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using UIKit;
using Foundation;

namespace Ralmevik.iOS.CustomControls
{
    public class DialogView : UIView
    {
        private const int LEFT_RIGHT_MARGIN = 16;
        private const float ANIMATION_DURATION = .4f;
        private const float BACKGROUND_ALPHA = 0.66f;

        public UIView BackgroundView { get; private set; }
        public UIView Body { get; private set; }

        private UIView _topConstraintOffView;
        private UIView _topConstraintOnView;
        /// <summary>
        /// Holds a single handler. Adding replaces any earlier one, and removing clears it
        /// whichever handler is passed.
        /// </summary>
        private EventHandler _dismissHandler;
        public event EventHandler OnDismiss
        {
            add => _dismissHandler = value;
            remove => _dismissHandler = null;
        }

        public DialogView(UIView body)
        {
            
            Body = body;

            Setup();
        }

        private void Setup()
        {            
            BackgroundView = new UIView{
                TranslatesAutoresizingMaskIntoConstraints = false,
                BackgroundColor = UIColor.Black.ColorWithAlpha(BACKGROUND_ALPHA)
            };

            Body.TranslatesAutoresizingMaskIntoConstraints = false;

            AddSubview(BackgroundView);
            AddSubview(Body);

            // Two empty spacer views. The off-view has zero height at the top, while the on-view
            // is 100 points tall and the body's top hangs from its bottom.
            _topConstraintOffView = new UIView {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            _topConstraintOnView = new UIView {
                TranslatesAutoresizingMaskIntoConstraints= false
            };

            AddSubview(_topConstraintOffView);
            AddSubview(_topConstraintOnView);

            AddConstraints(new[]
            {
                NSLayoutConstraint.Create(_topConstraintOffView, NSLayoutAttribute.Leading, NSLayoutRelation.Equal, this, NSLayoutAttribute.Leading, 1, 0),
                NSLayoutConstraint.Create(_topConstraintOffView, NSLayoutAttribute.Trailing, NSLayoutRelation.Equal, this, NSLayoutAttribute.Trailing, 1, 0),
                NSLayoutConstraint.Create(_topConstraintOffView, NSLayoutAttribute.Top, NSLayoutRelation.Equal, this, NSLayoutAttribute.Top, 1, 0),
                NSLayoutConstraint.Create(_topConstraintOffView, NSLayoutAttribute.Bottom, NSLayoutRelation.Equal, this, NSLayoutAttribute.Top, 1, 0),

                NSLayoutConstraint.Create(_topConstraintOnView, NSLayoutAttribute.Top, NSLayoutRelation.Equal, this, NSLayoutAttribute.Top, 1, 0),
                NSLayoutConstraint.Create(_topConstraintOnView, NSLayoutAttribute.Bottom, NSLayoutRelation.Equal, this, NSLayoutAttribute.Top, 1, 100),

                NSLayoutConstraint.Create(BackgroundView, NSLayoutAttribute.Leading, NSLayoutRelation.Equal, this, NSLayoutAttribute.Leading, 1f, 0),
                NSLayoutConstraint.Create(BackgroundView, NSLayoutAttribute.Trailing, NSLayoutRelation.Equal, this, NSLayoutAttribute.Trailing, 1f, 0),
                NSLayoutConstraint.Create(BackgroundView, NSLayoutAttribute.Top, NSLayoutRelation.Equal, this, NSLayoutAttribute.Top, 1f, 0),
                NSLayoutConstraint.Create(BackgroundView, NSLayoutAttribute.Bottom, NSLayoutRelation.Equal, this, NSLayoutAttribute.Bottom, 1f, 0),

                NSLayoutConstraint.Create(Body, NSLayoutAttribute.Leading, NSLayoutRelation.Equal, this, NSLayoutAttribute.Leading, 1, LEFT_RIGHT_MARGIN),
                NSLayoutConstraint.Create(Body, NSLayoutAttribute.Trailing, NSLayoutRelation.Equal, this, NSLayoutAttribute.Trailing, 1, -LEFT_RIGHT_MARGIN),
                NSLayoutConstraint.Create(Body, NSLayoutAttribute.Top, NSLayoutRelation.Equal, _topConstraintOnView, NSLayoutAttribute.Bottom, 1, 0)
            });

            // The body is added after the backdrop as a sibling, so it sits above it and taps on
            // the body never reach this recognizer. CancelsTouchesInView false leaves the
            // backdrop's own touch handling in place.
            var backgroundTap = new UITapGestureRecognizer(){
                CancelsTouchesInView = false
            };

            backgroundTap.AddTarget(DismissBackgroundTapped);

            BackgroundView.AddGestureRecognizer(backgroundTap);            
        }

        public void Show()
        {
            // Resets to the faded-out state first, so AnimateBody(true) starts from an invisible
            // body and a clear backdrop rather than the dim colour Setup assigned.
            TranslatesAutoresizingMaskIntoConstraints = false;
            BackgroundColor = UIColor.Clear;
            BackgroundView.BackgroundColor = UIColor.Clear;
            Body.Alpha = 0f;

            // With no key window the dialog is never attached. Dismiss still runs, so OnDismiss
            // fires after the fade duration anyway.
            if (UIApplication.SharedApplication.KeyWindow != null)
            {
                var keyWindow = UIApplication.SharedApplication.KeyWindow;

                keyWindow.AddSubview(this);
                
                keyWindow.AddConstraints(new[]
                {
                    NSLayoutConstraint.Create(this, NSLayoutAttribute.Leading, NSLayoutRelation.Equal, keyWindow, NSLayoutAttribute.Leading, 1f, 0),
                    NSLayoutConstraint.Create(this, NSLayoutAttribute.Trailing, NSLayoutRelation.Equal, keyWindow, NSLayoutAttribute.Trailing, 1f, 0),
                    NSLayoutConstraint.Create(this, NSLayoutAttribute.Top, NSLayoutRelation.Equal, keyWindow, NSLayoutAttribute.Top, 1f, 0),
                    NSLayoutConstraint.Create(this, NSLayoutAttribute.Bottom, NSLayoutRelation.Equal, keyWindow, NSLayoutAttribute.Bottom, 1f, 0)
                });

                AnimateBody(true);
            }
            else
            {
                Dismiss();
            }
        }

        public void Dismiss()
        {
            // OnDismiss is raised only after the fade-out has finished and the view has been
            // removed from its superview.
            AnimateBody(false, () =>
            {
                _dismissHandler?.Invoke(this, new EventArgs());
            });
        }

        /// <summary>
        /// Animates over 0.4 seconds. When show is true the backdrop fades to black at 0.66 alpha
        /// and the body to full opacity; when false both fade out. Only on hide does the completion
        /// unhide the off-spacer and remove the view, and that happens before the optional
        /// completion runs.
        /// </summary>
        private void AnimateBody(bool show, Action completion = null)
        {
            UIView.Animate(ANIMATION_DURATION, () =>
            {
                BackgroundColor = UIColor.Clear;
                BackgroundView.BackgroundColor = show ? UIColor.Black.ColorWithAlpha(BACKGROUND_ALPHA) : UIColor.Clear;
                Body.Alpha = show ? 1f : 0f;

                _topConstraintOffView.Hidden = show;
                _topConstraintOnView.Hidden = !show;

            }, () => {

                if(!show)
                {
                    _topConstraintOffView.Hidden = false;
                    RemoveFromSuperview();
                }

                completion?.Invoke();
            });
        }        

        public override void UpdateConstraints()
        {
            base.UpdateConstraints();

            // Lays out the superview, which is the key window once shown, straight after this
            // view's constraints update, so the new frame takes effect at once.
            Superview.LayoutIfNeeded();
        }

        #region Gestures

        /// <summary>
        /// Backdrop taps go through the same animated removal and OnDismiss as a direct Dismiss
        /// call.
        /// </summary>
        private void DismissBackgroundTapped()
        {             
            Dismiss();
        }
        
        #endregion
    }
}
