// Stand-in for Acr.UserDialogs: the dialog settings and answers the code passes and reads.
using System;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Only Black is defined here, while the library's MaskType also offers other masks such as
    /// Clear and None.
    /// </summary>
    public enum MaskType
    {
        Black = 2
    }

    public class AlertConfig
    {
        /// <summary>Android theme for alerts; the text device has none to apply.</summary>
        public static int? DefaultAndroidStyleId { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "Ok";

        /// <summary>A second button's text; with it the alert asks, and OnAction hears true for OK.</summary>
        public string CancelText { get; set; }

        public Action<bool> OnAction { get; set; }

        public AlertConfig SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public AlertConfig SetMessage(string message)
        {
            Message = message;
            return this;
        }
    }

    public class ConfirmConfig
    {
        public static int? DefaultAndroidStyleId { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "Ok";

        public string CancelText { get; set; } = "Cancel";
    }

    public class PromptConfig
    {
        public static int? DefaultAndroidStyleId { get; set; }

        public string Title { get; set; }

        public string OkText { get; set; } = "Ok";

        public string CancelText { get; set; } = "Cancel";

        public string Placeholder { get; set; }

        public int? MaxLength { get; set; }

        public PromptConfig SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public PromptConfig SetOkText(string text)
        {
            OkText = text;
            return this;
        }

        public PromptConfig SetCancelText(string text)
        {
            CancelText = text;
            return this;
        }

        public PromptConfig SetPlaceholder(string placeholder)
        {
            Placeholder = placeholder;
            return this;
        }

        public PromptConfig SetMaxLength(int maxLength)
        {
            MaxLength = maxLength;
            return this;
        }
    }

    public class TimePromptConfig
    {
        public TimeSpan? SelectedTime { get; set; }
    }

    public class ProgressDialogConfig
    {
        public string Title { get; set; }

        public string CancelText { get; set; }

        public MaskType? MaskType { get; set; }

        public Action OnCancel { get; set; }

        public bool IsDeterministic { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }

        public string Text { get; }
    }

    public class TimePromptResult
    {
        public TimePromptResult(bool ok, TimeSpan value)
        {
            Ok = ok;
            Value = value;
        }

        public bool Ok { get; }

        /// <summary>The time chosen, or the one the prompt started with when cancelled.</summary>
        public TimeSpan Value { get; }
    }

    /// <summary>A progress dialog shown until disposed or cancelled.</summary>
    public interface IProgressDialog : IDisposable
    {
        int PercentComplete { get; set; }
    }
}
