// Stand-in for Acr.UserDialogs' dialog service: each dialog is written as text on standard output
// and kept in OpenDialogs (newest last) while it is open, so the platform text screens can show
// it; the answer is the next line on standard input (a number or a button's text). Without input
// (end of stream, as under CI) every dialog takes its default: alerts close, confirms and action
// sheets cancel, prompts cancel.
// A platform screen that reads standard input itself sets ReadsInput to false and hands each line
// typed while a dialog is open to Answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class UserDialogsImpl : IUserDialogs
    {
        sealed class OpenDialog
        {
            public string Text;
            // Null for loading indicators and toasts; a progress dialog without a cancel button
            // has one but takes no typed answer.
            public TaskCompletionSource<string> Answer;
            public bool TakesAnswer;
        }

        static readonly List<OpenDialog> _open = new List<OpenDialog>();
        static OpenDialog _loading;
        static readonly Queue<string> _pending = new Queue<string>();
        static Thread _reader;
        static bool _inputEnded;

        /// <summary>True while this service reads the answers from standard input itself.</summary>
        public static bool ReadsInput { get; set; } = true;

        /// <summary>The text of each open dialog, newest last.</summary>
        public static IReadOnlyList<string> OpenDialogs
        {
            get { lock (_open) return _open.Select(d => d.Text).ToArray(); }
        }

        /// <summary>
        /// Gives a typed line to the newest dialog waiting for an answer; false when none waits.
        /// </summary>
        public static bool Answer(string line)
        {
            OpenDialog target;
            lock (_open)
                target = _open.LastOrDefault(d => d.TakesAnswer && !d.Answer.Task.IsCompleted);
            return target != null && target.Answer.TrySetResult(line);
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            var cancel = new CancellationTokenSource();
            _ = AlertAsync(message, title, okText, cancel.Token);
            return new Closer(cancel.Cancel);
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) =>
            AlertAsync(new AlertConfig { Message = message, Title = title, OkText = okText ?? "Ok" }, cancelToken);

        public async Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null)
        {
            await Ask(Render("Alert", config.Title, config.Message, new[] { config.OkText }), cancelToken);
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null) =>
            ConfirmAsync(new ConfirmConfig { Message = message, Title = title, OkText = okText ?? "Ok", CancelText = cancelText ?? "Cancel" }, cancelToken);

        public async Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            var line = (await Ask(Render("Confirm", config.Title, config.Message, new[] { config.OkText, config.CancelText }), cancelToken))?.Trim();
            return line == "1" || string.Equals(line, config.OkText, StringComparison.OrdinalIgnoreCase);
        }

        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var choices = (buttons ?? new string[0]).ToList();
            if (destructive != null)
                choices.Add(destructive);
            if (cancel != null)
                choices.Add(cancel);

            var line = (await Ask(Render("Choose", title, null, choices), cancelToken))?.Trim();
            if (int.TryParse(line, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) && n >= 1 && n <= choices.Count)
                return choices[n - 1];
            return choices.FirstOrDefault(c => string.Equals(c, line, StringComparison.OrdinalIgnoreCase)) ?? cancel;
        }

        public async Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null)
        {
            var hint = config.Placeholder != null ? $"type the text ({config.Placeholder})" : "type the text";
            var line = await Ask(Render("Prompt", config.Title, hint, new[] { config.OkText + " = a line", config.CancelText + " = no input" }), cancelToken);
            if (line == null)
                return new PromptResult(false, null);
            if (config.MaxLength.HasValue && line.Length > config.MaxLength.Value)
                line = line.Substring(0, config.MaxLength.Value);
            return new PromptResult(true, line);
        }

        public async Task<TimePromptResult> TimePromptAsync(TimePromptConfig config, CancellationToken? cancelToken = null)
        {
            var start = config.SelectedTime ?? TimeSpan.Zero;
            var line = await Ask(Render("Time", null, $"type a time as HH:mm (now {start:hh\\:mm})", new string[0]), cancelToken);
            return TimeSpan.TryParseExact(line?.Trim() ?? string.Empty, new[] { "h\\:mm", "hh\\:mm" }, CultureInfo.InvariantCulture, out var time)
                ? new TimePromptResult(true, time)
                : new TimePromptResult(false, start);
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null) => Notice("Toast", title, dismissTimer);

        public void ShowSuccess(string title) => Notice("Success", title, null);

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            HideLoading();
            var dialog = new OpenDialog { Text = Render("Loading", title ?? "Loading", null, new string[0]) };
            lock (_open)
            {
                _loading = dialog;
                _open.Add(dialog);
            }
            Console.WriteLine(dialog.Text);
        }

        public void HideLoading()
        {
            lock (_open)
            {
                if (_loading != null)
                    _open.Remove(_loading);
                _loading = null;
            }
        }

        public IProgressDialog Progress(ProgressDialogConfig config)
        {
            var buttons = config.CancelText != null ? new[] { config.CancelText } : new string[0];
            var cancel = new CancellationTokenSource();
            var answer = Ask(Render("Progress", config.Title, null, buttons), cancel.Token, config.CancelText != null);
            // A line typed while it is open taps its cancel button.
            answer.ContinueWith(t =>
            {
                if (t.Result != null)
                    config.OnCancel?.Invoke();
            }, TaskScheduler.Default);
            return new Closer(cancel.Cancel);
        }

        /// <summary>Shows a dialog and waits for its answer: null without input or when closed.</summary>
        static async Task<string> Ask(string text, CancellationToken? cancelToken, bool takesAnswer = true)
        {
            var dialog = new OpenDialog
            {
                Text = text,
                Answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously),
                TakesAnswer = takesAnswer
            };
            lock (_open)
            {
                _open.Add(dialog);
                if (takesAnswer && ReadsInput)
                {
                    if (_pending.Count > 0)
                        dialog.Answer.TrySetResult(_pending.Dequeue());
                    else if (_inputEnded)
                        dialog.Answer.TrySetResult(null);
                    Monitor.PulseAll(_open);
                }
            }
            Console.WriteLine(text);

            using var registration = (cancelToken ?? CancellationToken.None).Register(() => dialog.Answer.TrySetResult(null));
            if (takesAnswer && ReadsInput)
                StartReader();

            try
            {
                return await dialog.Answer.Task;
            }
            finally
            {
                lock (_open)
                    _open.Remove(dialog);
            }
        }

        /// <summary>
        /// One background reader takes a line of standard input whenever a dialog waits and gives
        /// it to the newest waiting dialog (a line left over waits for the next dialog); at the end
        /// of input every waiting dialog gets no answer, and so does each later one.
        /// </summary>
        static void StartReader()
        {
            lock (_open)
            {
                if (_reader != null)
                    return;
                _reader = new Thread(() =>
                {
                    while (true)
                    {
                        lock (_open)
                        {
                            while (!_open.Any(d => d.TakesAnswer && !d.Answer.Task.IsCompleted))
                                Monitor.Wait(_open);
                        }
                        var line = Console.In.ReadLine();
                        if (line == null)
                            break;
                        if (!Answer(line))
                            lock (_open)
                                _pending.Enqueue(line);
                    }
                    lock (_open)
                    {
                        _inputEnded = true;
                        foreach (var d in _open.Where(d => d.TakesAnswer))
                            d.Answer.TrySetResult(null);
                    }
                }) { IsBackground = true, Name = "dialog input" };
                _reader.Start();
            }
        }

        static IDisposable Notice(string kind, string title, TimeSpan? dismissTimer)
        {
            var dialog = new OpenDialog { Text = Render(kind, title, null, new string[0]) };
            lock (_open)
                _open.Add(dialog);
            Console.WriteLine(dialog.Text);
            void Close()
            {
                lock (_open)
                    _open.Remove(dialog);
            }
            Task.Delay(dismissTimer ?? TimeSpan.FromSeconds(3)).ContinueWith(_ => Close(), TaskScheduler.Default);
            return new Closer(Close);
        }

        static string Render(string kind, string title, string message, IEnumerable<string> buttons)
        {
            var text = new StringBuilder();
            text.Append("[").Append(kind).Append("]");
            if (!string.IsNullOrEmpty(title))
                text.Append(' ').Append(title);
            if (!string.IsNullOrEmpty(message))
                text.AppendLine().Append("  ").Append(message.Replace("\n", "\n  "));
            var i = 1;
            foreach (var button in buttons)
                text.AppendLine().Append("  ").Append(i++).Append(") ").Append(button);
            return text.ToString();
        }

        sealed class Closer : IProgressDialog
        {
            readonly Action _close;

            public Closer(Action close)
            {
                _close = close;
            }

            public int PercentComplete { get; set; }

            public void Dispose() => _close();
        }
    }
}
