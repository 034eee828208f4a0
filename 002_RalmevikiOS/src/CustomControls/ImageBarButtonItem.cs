/*
 * A bar button whose custom view is a system UIButton, titled with the given string. A tap
 * executes whichever command TappedCommand last set, passing null as the parameter.
 */
using System;
using System.Windows.Input;
using MvvmCross.Binding.Attributes;
using MvvmCross.WeakSubscription;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
	public  class ImageBarButtonItem : UIBarButtonItem
	{
        private IDisposable _subscription;
        private ICommand _tappedCommand;
        private UIButton _button { get; }
        [MvxSetToNullAfterBinding]
        public virtual ICommand TappedCommand
        {
            set => SetItemsSource(value);
        }

        public ImageBarButtonItem(string imageSource, ICommand command)
        {

            _button = new UIButton(UIButtonType.System);
            _button.SetTitle(imageSource, UIControlState.Normal);
            _button.SizeToFit();
            // Reads the field at tap time, so rebinding needs no new handler, and a null command
            // makes the tap do nothing.
            _button.TouchUpInside += (a,b) => { _tappedCommand?.Execute(null); };
            TappedCommand = command;

            CustomView = _button;
        }

        /// <summary>
        /// Disposes the weak subscription to the previous command before taking the new one.
        /// Passing null leaves no command and no subscription.
        /// </summary>
        private void SetItemsSource(ICommand value)
        {
            if (_subscription != null)
            {
                _subscription.Dispose();
                _subscription = null;
                _tappedCommand = null;
            }

            _tappedCommand = value;
            if (_tappedCommand != null)
            {
                _subscription = _tappedCommand.WeakSubscribe(OnCommandChanged);
            }
        }

        private void OnCommandChanged(object sender, EventArgs e)
        {
            
        }
    }
}
