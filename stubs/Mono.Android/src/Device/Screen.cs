// The Android device stand-in's screen: prints the top activity's view tree (type or text, id
// name, text, hint, checked, selected and disabled states; hidden views left out), its options menu and open dialogs
// to standard output when it changes, and carries out the user's input lines:
//   tap <id-name or text>[ #n] touch a view (a menu item, a tab, a list item...; #n: the n-th so named)
//   type <id-name or hint>[ #n] <text>  type into an enabled field (a number into a number picker, a date
//                               yyyy-mm-dd into a date picker)
//   enter <id-name or hint>     press the keyboard's action key (search, done) in a field
//   back                        the back key
//   open notification <n>       tap a posted notification
//   open <url>                  open a link from outside the app (a VIEW intent with that data)
//   (empty line)                print the screen again
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class Screen
    {
        static string _last;

        public static TextWriter Output { get; set; } = Console.Out;

        internal static bool InBackground { get; set; }

        internal static void PrintIfChanged()
        {
            var text = Render();
            if (text == _last)
                return;
            _last = text;
            Output.Write(text);
            Output.Flush();
        }

        /// <summary>The screen as text.</summary>
        public static string Render()
        {
            var sb = new StringBuilder();
            if (InBackground)
            {
                sb.AppendLine("==== (home screen) ====");
                return sb.ToString();
            }
            var top = Device.TopActivity;
            if (top == null)
                return "==== (no activity) ====" + Environment.NewLine;
            sb.AppendLine($"==== {top.GetType().Name} ====");
            var bar = top.DescribeActionBar();
            var menu = (top.OptionsMenu as Menu)?.Items.Where(i => i.IsVisible).ToList();
            if (bar != null || menu?.Count > 0)
                sb.AppendLine(string.Join(" ", new[] { bar }.Concat(menu?.Select(DescribeMenuItem) ?? Enumerable.Empty<string>()).Where(s => s != null)));
            RenderView(top.Window.DecorView, 0, sb);
            foreach (var dialog in Device.Dialogs)
            {
                sb.AppendLine("---- dialog" + (string.IsNullOrEmpty(dialog.Title) ? "" : ": " + dialog.Title) + " ----");
                RenderView(dialog.Window.DecorView, 1, sb);
            }
            sb.AppendLine("----");
            return sb.ToString();
        }

        static string DescribeMenuItem(MenuItem item)
        {
            var name = ResourceTable.NameOf(item.ItemId);
            return $"[menu: {item.TitleFormatted}{(name == null ? "" : " #" + name)}]";
        }

        static void RenderView(View view, int depth, StringBuilder sb)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var desc = view.Describe();
            var id = view.Id != -1 ? ResourceTable.NameOf(view.Id) : null;
            if (desc == null && id != null && view.IsClickable)
                desc = "<" + view.GetType().Name + ">";
            if (desc != null)
            {
                sb.Append(' ', depth * 2).Append(desc);
                if (id != null)
                    sb.Append("  #").Append(id);
                if (!view.Enabled && !(view is Button))
                    sb.Append(" (disabled)");
                if (view.Selected)
                    sb.Append(" (selected)");
                sb.AppendLine();
                depth++;
            }
            if (!(view is ViewGroup group))
                return;
            var list = group.IsList;
            foreach (var child in group.Children.ToArray())
            {
                if (!list)
                {
                    RenderView(child, depth, sb);
                    continue;
                }
                var item = new StringBuilder();
                RenderView(child, 0, item);
                var lines = item.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < lines.Length; i++)
                    sb.Append(' ', depth * 2).Append(i == 0 ? "• " : "  ").AppendLine(lines[i]);
            }
        }

        /// <summary>Draws the shown views (the top activity's and the open dialogs'), so views
        /// that set themselves up while drawing show it.</summary>
        internal static void DrawShown()
        {
            var top = Device.TopActivity;
            if (InBackground || top == null)
                return;
            var canvas = new Android.Graphics.Canvas();
            var roots = new[] { top.Window.DecorView }.Concat(Device.Dialogs.Select(d => d.Window.DecorView));
            foreach (var view in roots.SelectMany(Visible).ToList())
                view.Draw(canvas);
        }

        /// <summary>Carries out one input line on the main loop.</summary>
        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                _last = null;
                Device.Invalidate();
                return;
            }
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                    TypeText(rest);
                    break;
                case "enter":
                    Enter(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "open" when rest.StartsWith("notification", StringComparison.OrdinalIgnoreCase):
                    OpenNotification(rest.Substring("notification".Length).Trim());
                    break;
                case "open" when rest.Length > 0:
                    InBackground = false;
                    Device.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(rest)).AddFlags(ActivityFlags.NewTask), null, -1);
                    break;
                default:
                    Output.WriteLine("(commands: tap <id or text> | type <id or hint> <text> | enter <id or hint> | back | open notification <n> | open <url>)");
                    break;
            }
            Device.Invalidate();
        }

        /// <summary>The visible views of the top window: the top dialog, else the top activity.</summary>
        static IEnumerable<View> VisibleViews()
        {
            View root = Device.Dialogs.LastOrDefault()?.Window.DecorView ?? Device.TopActivity?.Window.DecorView;
            return root == null ? Enumerable.Empty<View>() : Visible(root);
        }

        static IEnumerable<View> Visible(View view)
        {
            if (view.Visibility != ViewStates.Visible)
                yield break;
            yield return view;
            if (view is ViewGroup group)
                foreach (var child in group.Children.ToArray())
                    foreach (var v in Visible(child))
                        yield return v;
        }

        static string IdName(View v) => v.Id != -1 ? ResourceTable.NameOf(v.Id) : null;

        /// <summary>Finds a view by id name, then by its text (or hint, or image name), then by a
        /// part of its text.</summary>
        /// A trailing " #n" picks the n-th of several views so named (e.g. the second list item's button).
        static View Find(string target, Func<View, bool> filter = null)
        {
            var nth = 1;
            var hash = target.LastIndexOf(" #", StringComparison.Ordinal);
            if (hash > 0 && int.TryParse(target.Substring(hash + 2), out var n) && n > 0)
            {
                nth = n;
                target = target.Substring(0, hash).Trim();
            }
            var views = VisibleViews().Where(v => filter == null || filter(v)).ToList();
            bool Same(string a) => a != null && string.Equals(a.Trim(), target, StringComparison.OrdinalIgnoreCase);
            var tests = new Func<View, bool>[]
            {
                v => Same(IdName(v)),
                v => v is TextView t && Same(t.Text),
                v => v is TextView t && Same(t.Hint),
                v => v is ImageView i && Same(i.Drawable?.ResourceName),
                v => v is TextView t && t.Text?.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0,
            };
            foreach (var test in tests)
            {
                var found = views.Where(test).ToList();
                if (found.Count > 0)
                    return found.Count >= nth ? found[nth - 1] : null;
            }
            return null;
        }

        static void Tap(string target)
        {
            if (target.Length == 0)
            {
                Output.WriteLine("(tap what?)");
                return;
            }
            var top = Device.TopActivity;
            var view = Find(target);
            if (view != null)
            {
                var path = new List<View>();
                for (var v = view; v != null; v = v.Parent as View)
                    path.Insert(0, v);
                path[0].DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, path));
                path[0].DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, path));
                return;
            }
            if (Device.Dialogs.Count == 0 && top?.OptionsMenu is Menu menu)
            {
                var item = menu.Items.FirstOrDefault(i => i.IsVisible && (string.Equals(ResourceTable.NameOf(i.ItemId), target, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(i.TitleFormatted, target, StringComparison.OrdinalIgnoreCase)));
                if (item != null)
                {
                    top.PerformOptionsItemSelected(item);
                    return;
                }
            }
            if (Device.Dialogs.Count == 0 && top != null && string.Equals(target, "up", StringComparison.OrdinalIgnoreCase) && top.NavigateUp())
                return;
            Output.WriteLine($"(nothing to tap named \"{target}\")");
        }

        static void TypeText(string rest)
        {
            var views = VisibleViews().Where(v => v is EditText || v is NumberPicker || v is DatePicker).ToList();
            // The field is named by the longest id name, hint or type name the line starts with;
            // " #n" after the name picks the n-th field so named.
            var named = views.SelectMany(v => new[] { IdName(v), (v as TextView)?.Hint, v.GetType().Name }
                    .Where(n => !string.IsNullOrEmpty(n) && rest.StartsWith(n, StringComparison.OrdinalIgnoreCase)
                        && (rest.Length == n.Length || rest[n.Length] == ' '))
                    .Select(n => (View: v, Name: n)))
                .ToList();
            if (named.Count == 0)
            {
                Output.WriteLine("(no field named so: type <id or hint>[ #n] <text>)");
                return;
            }
            var longest = named.Max(x => x.Name.Length);
            var candidates = named.Where(x => x.Name.Length == longest).Select(x => x.View).Distinct().ToList();
            var text = rest.Length > longest ? rest.Substring(longest + 1) : "";
            var nth = 1;
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                var space = text.IndexOf(' ');
                if (int.TryParse(space < 0 ? text.Substring(1) : text.Substring(1, space - 1), out var n) && n > 0)
                {
                    nth = n;
                    text = space < 0 ? "" : text.Substring(space + 1);
                }
            }
            if (nth > candidates.Count)
            {
                Output.WriteLine($"(only {candidates.Count} such field(s))");
                return;
            }
            var field = candidates[nth - 1];
            switch (field)
            {
                case EditText edit when !edit.Enabled:
                    Output.WriteLine("(the field is disabled)");
                    break;
                case EditText edit:
                    edit.RequestFocus();
                    // The whole field is replaced and the cursor is moved to the end, whereas a
                    // keyboard on Android would insert the typed text at the cursor.
                    edit.Text = text;
                    edit.SetSelection(text.Length);
                    break;
                case NumberPicker picker when int.TryParse(text, out var number):
                    picker.Value = number;
                    break;
                case DatePicker date when DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day):
                    date.UpdateDate(day.Year, day.Month - 1, day.Day);
                    break;
                default:
                    Output.WriteLine($"(\"{text}\" does not fit {field.GetType().Name})");
                    break;
            }
        }

        static void Enter(string target)
        {
            var field = (target.Length == 0 ? Device.FocusedView as TextView : null)
                ?? Find(target, v => v is EditText) as TextView;
            if (field == null)
            {
                Output.WriteLine("(no field to press enter in)");
                return;
            }
            var action = field.ImeOptions == Android.Views.InputMethods.ImeAction.Unspecified ? Android.Views.InputMethods.ImeAction.Done : field.ImeOptions;
            field.OnEditorAction(action);
        }

        static void Back()
        {
            var dialog = Device.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                    dialog.Cancel();
                return;
            }
            // On Android, back on the home screen leaves the app in the background; here it brings
            // the app to the front again.
            if (InBackground)
            {
                Device.ReturnFromBackground();
                return;
            }
            Device.TopActivity?.PerformBackPressed();
        }

        static void OpenNotification(string number)
        {
            var notification = int.TryParse(number, out var id) ? NotificationManager.Instance.Get(id) : null;
            if (notification?.ContentIntent == null)
            {
                Output.WriteLine($"(no notification {number})");
                return;
            }
            if (notification.AutoCancel)
                NotificationManager.Instance.Cancel(id);
            if (InBackground)
                InBackground = false;
            notification.ContentIntent.Send();
        }
    }
}
