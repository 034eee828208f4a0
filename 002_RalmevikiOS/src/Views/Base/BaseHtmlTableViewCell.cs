/*
 * Abstract base for cells that show description text: Setup applies the description color and font
 * and creates EmptyString, and DescriptionText forwards each assigned value to SetDescription.
 */
using Foundation;
using Ralmevik.Core.Services.Common;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseHtmlTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Null until Setup runs; after that it is an empty attributed string that subclasses can
        /// use.
        /// </summary>
        protected NSAttributedString EmptyString { get; private set; }
        public string DescriptionText
        {
            set => this.SetDescription(value);
        }

        protected override void Setup()
        {
            base.Setup();
            this.SetDescriptionColor();
            this.SetDescriptionFont();
            EmptyString = new NSAttributedString();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        void UpdateAttributeText()
        {
        }
    }
}
