/*
 * Abstract base for entry cells. Setting StateStyle stores a style key in StyleString and then
 * calls SetStateStyle, which subclasses override to apply that key. PlaceHolderText keeps its
 * value and passes it on to SetPlaceHolderText.
 */
using Ralmevik.Core.Services.Common;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    public abstract partial class BaseEntryTableViewCell : BaseTableViewCell
    {
        public Core.Tools.Enums.StateStyle StateStyle
        {
            set
            {
                // Focused (pressed), Filled (selected) and Unfocused (default) each map to their own entry style key. Any other
                // value sets an empty StyleString.
                this.StyleString = value switch
                {
                    Core.Tools.Enums.StateStyle.Focused => ElementStyleKeys.EntryPressed,
                    Core.Tools.Enums.StateStyle.Filled or Core.Tools.Enums.StateStyle.Unfocused =>
                                value == Core.Tools.Enums.StateStyle.Filled ? ElementStyleKeys.EntrySelected : ElementStyleKeys.EntryNormal,
                    _ => string.Empty,
                };
                // Called after StyleString is assigned, so an override reads the new key,
                // including the empty one.
                this.SetStateStyle();
            }
        }

        public string PlaceHolderText
        {
            get => field;
            // The backing field is written first, so the getter returns the new text even while
            // SetPlaceHolderText is running.
            set => this.SetPlaceHolderText(field = value);
        }

        protected override void Setup()
        {
            base.Setup();
            // Runs after the base setup, so the placeholder color is applied once the base cell is
            // ready.
            this.SetPlaceHolderTextColor();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        /// <summary>
        /// Empty hook that subclasses override to style the cell from the StyleString key.
        /// </summary>
        public virtual void SetStateStyle()
        {
        }
    }
}
