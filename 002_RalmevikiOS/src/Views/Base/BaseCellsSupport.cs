using System;
using Foundation;
using UIKit;
using Ralmevik.iOS.Views.Base;

// What the cell bases (BaseEntryTableViewCell, BaseHtmlTableViewCell, BaseSubscriptionDeliverTableViewCell)
// use.
namespace Ralmevik.iOS.Views.Base
{
    public abstract partial class BaseEntryTableViewCell
    {
        /// <summary>The style key of the entry's state (ElementStyleKeys), set with StateStyle.</summary>
        public string StyleString { get; protected set; }
    }
}

namespace Ralmevik.iOS.Tools.Constants
{
    /// <summary>The style keys an entry cell is drawn by in each state.</summary>
    public static class ElementStyleKeys
    {
        public const string EntryNormal = "EntryNormal";
        public const string EntryPressed = "EntryPressed";
        public const string EntrySelected = "EntrySelected";
    }

    /// <summary>The placeholder and description helpers of the cell bases: they act on the cell's first text field or label.</summary>
    public static class CellTextExtensions
    {
        public static void SetPlaceHolderText(this BaseEntryTableViewCell cell, string text)
        {
            var field = FirstOf<UITextField>(cell.ContentView);
            if (field != null)
                field.Placeholder = text;
        }

        public static void SetPlaceHolderTextColor(this BaseEntryTableViewCell cell)
        {
            var field = FirstOf<UITextField>(cell.ContentView);
            if (field != null)
                field.TextColor = UIColor.Black;
        }

        /// <summary>The description (HTML or plain text) as the text of the cell's first label.</summary>
        public static void SetDescription(this BaseHtmlTableViewCell cell, string html)
        {
            var label = FirstOf<UILabel>(cell.ContentView);
            if (label != null)
                label.Text = html == null ? null : System.Text.RegularExpressions.Regex.Replace(html, "<[^>]+>", string.Empty);
        }

        public static void SetDescriptionColor(this BaseHtmlTableViewCell cell)
        {
            var label = FirstOf<UILabel>(cell.ContentView);
            if (label != null)
                label.TextColor = UIColor.Black;
        }

        public static void SetDescriptionFont(this BaseHtmlTableViewCell cell)
        {
            var label = FirstOf<UILabel>(cell.ContentView);
            if (label != null)
                label.Font = UIFont.SystemFontOfSize(14);
        }

        private static T FirstOf<T>(UIView view) where T : UIView
        {
            if (view == null)
                return null;
            foreach (var sub in view.Subviews)
            {
                if (sub is T found)
                    return found;
                var inner = FirstOf<T>(sub);
                if (inner != null)
                    return inner;
            }
            return null;
        }
    }
}

namespace Ralmevik.Core.Tools.Logging
{
    /// <summary>The logging front the iOS views call: writes to Core's logger.</summary>
    public static class LoggerService
    {
        public static void Error(string tag, Exception e) => Ralmevik.Core.Logger.Instance.Error(tag, e);
    }
}
