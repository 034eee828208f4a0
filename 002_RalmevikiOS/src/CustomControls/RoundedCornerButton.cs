/*
 * A UIButton that applies one of several colour presets when Style is set. It rounds its corners
 * by the virtual CornerRadius, so subclasses change the rounding without touching StyleAs. A tap
 * runs the bound ICommand through a TouchUpInside handler that checks CanExecute first. Every
 * constructor calls SetupButton, and the colours constructor chains to the parameterless one
 * before it adds a one-point border.
 */
namespace Ralmevik.iOS.CustomControls
{
    using Foundation;
    using Ralmevik.Core.Tools.Enums;
    using UIKit;


    [Register("RoundedCornerButton")]
    public class RoundedCornerButton : UIButton
    {
        /// <summary>
        /// Write-only: each assignment restyles the button at once through StyleAs.
        /// </summary>
        public ButtonStyle Style
        {
            set
            {
                StyleAs(value);
            }
        }

        /// <summary>
        /// The TouchUpInside handler reads this backing field when the button is tapped, not when
        /// the handler is created.
        /// </summary>
        private System.Windows.Input.ICommand _command;

        /// <summary>
        /// The command a tap runs, when its CanExecute allows (the dialogs bind it).
        /// </summary>
        public System.Windows.Input.ICommand Command
        {
            get => _command;
            set
            {
                // A handler is attached only while no command is stored, so replacing one command
                // with another adds no second handler. Because the handler reads _command at tap
                // time, the newest command is the one that runs.
                if (_command == null)
                    TouchUpInside += (sender, e) => { if (_command?.CanExecute(null) == true) _command.Execute(null); };
                _command = value;
            }
        }

        /// <summary>The corner rounding in points (the Spin Lite water-test screen sets it).</summary>
        public nfloat RoundRadius
        {
            get => Layer.CornerRadius;
            // MasksToBounds clips the content to the rounded corners, and it also clips any layer
            // shadow.
            set { Layer.CornerRadius = value; Layer.MasksToBounds = true; }
        }

        /// <summary>
        /// Each constructor runs SetupButton, including the coder and native-handle ones used when
        /// loading from a nib.
        /// </summary>
        public RoundedCornerButton() : base() { SetupButton(); }
        public RoundedCornerButton(UIButtonType type) : base(type) { SetupButton(); }
        public RoundedCornerButton(NSCoder coder) : base(coder) { SetupButton(); }
        public RoundedCornerButton(CoreGraphics.CGRect frame) : base(frame) { SetupButton(); }
        public RoundedCornerButton(NSObjectFlag t) : base(t) { SetupButton(); }
        public RoundedCornerButton(System.IntPtr handle) : base(handle) { SetupButton(); }

        protected void SetupButton()
        {

        }

        /// <summary>
        /// Reports Custom for every instance, even one built with a different UIButtonType.
        /// </summary>
        public override UIButtonType ButtonType { get { return UIButtonType.Custom; } }
        protected virtual float FontSize { get { return 16f; } }
        /// <summary>
        /// Subclasses override CornerRadius and Height. StyleAs reads CornerRadius, so
        /// SmallRoundedCornerButton, for example, gets 17-point corners when Style is set.
        /// </summary>
        protected virtual int CornerRadius { get { return 20; } }
        protected virtual float Height { get { return 38f; } }

        private ButtonStyle _style;
        private void StyleAs(ButtonStyle style)
        {
            _style = style;

            // Each named style sets the background and title colours, clips to CornerRadius and
            // zeroes the shadow, so a style change also removes any shadow set earlier.
            switch (style)
            {
                case ButtonStyle.Gray:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.LightGray);

                    Layer.MasksToBounds = true;
                    Layer.CornerRadius = CornerRadius;
                    Layer.ShadowRadius = 0;
                    Layer.ShadowOpacity = 0;
                    SetTitleColor(Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.Black), UIControlState.Normal);
                    break;
                case ButtonStyle.LightGray:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.LighterGray);
                    Layer.MasksToBounds = true;
                    Layer.CornerRadius = CornerRadius;
                    Layer.ShadowRadius = 0;
                    Layer.ShadowOpacity = 0;
                    SetTitleColor(Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.Black), UIControlState.Normal);
                    break;
                case ButtonStyle.Dark:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.DarkBlack);
                    Layer.MasksToBounds = true;
                    Layer.CornerRadius = CornerRadius;
                    Layer.ShadowRadius = 0;
                    Layer.ShadowOpacity = 0;
                    SetTitleColor(Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.White), UIControlState.Normal);
                    break;
                case ButtonStyle.White:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.White);
                    Layer.MasksToBounds = true;
                    Layer.CornerRadius = CornerRadius;
                    Layer.ShadowRadius = 0;
                    Layer.ShadowOpacity = 0;
                    SetTitleColor(Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.Black), UIControlState.Normal);
                    break;
                case ButtonStyle.Red:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.Red);
                    Layer.MasksToBounds = true;
                    Layer.CornerRadius = CornerRadius;
                    Layer.ShadowRadius = 0;
                    Layer.ShadowOpacity = 0;


                    SetTitleColor(Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.White), UIControlState.Normal);
                    break;
                // Any other ButtonStyle value only changes the background to light grey; corners,
                // shadow and title colour keep their previous values.
                default:
                    BackgroundColor = Tools.ColorFormatter.HexToColor(Ralmevik.Core.Tools.Constants.Constants.Color.LightGray);
                    break;
            }
        }

        /// <summary>A button with its title and colours given (background, border, title).</summary>
        public RoundedCornerButton(string title, UIColor backgroundColor, UIColor borderColor, UIColor titleColor) : this()
        {
            // Chained to the parameterless constructor, so SetupButton has already run before
            // these assignments.
            SetTitle(title, UIControlState.Normal);
            BackgroundColor = backgroundColor;
            // The layer takes a CGColor. The one-point width is what makes the border colour
            // visible.
            Layer.BorderColor = borderColor.CGColor;
            Layer.BorderWidth = 1;
            TitleColor = titleColor;
        }

        /// <summary>The title's colour in the normal state.</summary>
        public new UIColor TitleColor
        {
            // new hides UIButton's per-state TitleColor method; callers typed as UIButton still
            // reach that method.
            get => base.TitleColor(UIControlState.Normal);
            set => SetTitleColor(value, UIControlState.Normal);
        }
    }
}
