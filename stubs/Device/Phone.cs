// The phone that runs the app (stand-in for an Android device): starts the head's MainLauncher
// activity on its main thread, shows the current page as text and taps, types and goes back as a
// person would. Alerts, confirms, action sheets, toasts, the loading indicator and sign-in prompts
// are printed; their answers come from Answers, else from the reader the console gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.App;
using Plugin.CurrentActivity;
using Plugin.Settings;
using StandIns;
using Syncfusion.SfRadialMenu.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace DeviceStandIn
{
    public sealed class Phone : IDisposable
    {
        static readonly Rectangle Screen360x640 = new Rectangle(0, 0, 360, 640);

        readonly MainThread main = new MainThread();
        readonly Func<string> read;
        readonly Action<string> print;
        readonly HashSet<Page> shown = new HashSet<Page>();
        List<(string Line, Element Element)> items = new List<(string, Element)>();

        public Queue<string> Answers { get; } = new Queue<string>();
        public List<string> Log { get; } = new List<string>();

        Phone(Func<string> read, Action<string> print)
        {
            this.read = read;
            this.print = print;
            main.Crashed = e => Say($"[crash] {e.GetType().Name}: {e.Message}");
        }

        public static Phone Start(IDictionary<string, string> settings = null) => Start(settings, null, null);

        internal static Phone Start(IDictionary<string, string> settings, Func<string> read, Action<string> print)
        {
            foreach (var setting in settings ?? new Dictionary<string, string>())
                CrossSettings.Current.AddOrUpdateValue(setting.Key, setting.Value);
            var phone = new Phone(read, print);
            UserDialogs.Instance = new Dialogs(phone);
            SignInDevice.Ask = phone.SignIn;
            // A new phone has no one signed in to Facebook or Apple yet (the clients are app-wide singletons).
            Plugin.FacebookClient.CrossFacebookClient.Current.Logout();
            AppleSignIn.AppleSignInService.Current.Logout();
            Xamarin.Forms.Forms.Alert = phone.Alert;
            Xamarin.Forms.Forms.ActionSheet = phone.ActionSheet;
            var launcher = typeof(Belvevel.Droid.MainActivity).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            phone.Do(() => Android.App.Application.Context.StartActivity(launcher));
            return phone;
        }

        public Page CurrentPage => OnMain(() => TopPage());

        internal bool IsClosed => OnMain(() => CrossCurrentActivity.Current.Activity == null);

        public string Screen() => OnMain(() =>
        {
            var page = TopPage();
            if (page == null)
                return "(the app is closed)";
            var text = new StringBuilder("== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : ": " + Clean(page.Title)) + " ==\n");
            for (int i = 0; i < items.Count; i++)
                text.Append($"{i + 1}. {items[i].Line}\n");
            return text.ToString().TrimEnd('\n');
        });

        public int Find(string text) => OnMain(() =>
        {
            int i = items.FindIndex(item => item.Line.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            return i < 0 ? -1 : i + 1;
        });

        public void Tap(int n) => Do(() =>
        {
            var element = Item(n);
            switch (element)
            {
                case VisualElement v when !Enabled(v):
                    Say($"[disabled] {n}");
                    break;
                case IButtonController button:
                    button.SendPressed();
                    button.SendClicked();
                    button.SendReleased();
                    break;
                case CheckBox box:
                    box.IsChecked = !box.IsChecked;
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                // A tap only prints the choices and leaves the selection as it was; on Android a
                // tap opens a list to pick from. Type is what selects an item here.
                case Picker picker:
                    Say("[choices] " + string.Join(" | ", picker.Items));
                    break;
                case View view when Tapper(view) != null:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(view);
                    break;
            }
        });

        public void Type(int n, string text) => Do(() =>
        {
            switch (Item(n))
            {
                case VisualElement v when !Enabled(v):
                    Say($"[disabled] {n}");
                    break;
                case InputView input:
                    input.Text = text;
                    break;
                case DatePicker date:
                    date.Date = DateTime.ParseExact(text, "yyyy-MM-dd", null);
                    break;
                case Picker picker:
                    picker.SelectedIndex = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase)));
                    break;
                default:
                    throw new InvalidOperationException($"item {n} takes no text");
            }
        });

        public void Back() => Do(() => CrossCurrentActivity.Current.Activity?.OnBackPressed());

        /// <summary>Runs code on the main thread as a tap would, to the end of the work it starts.</summary>
        public void Run(Action action) => Do(action);

        public void Dispose() => main.Dispose();

        // Runs the action on the main thread, then runs the work it started to the end, then shows the
        // screen as the platform would (layout, Appearing/Disappearing, renderers) until nothing changes.
        void Do(Action action)
        {
            main.Invoke(action);
            do main.WaitIdle();
            while (OnMain(Refresh));
        }

        T OnMain<T>(Func<T> func)
        {
            T result = default;
            main.Invoke(() => result = func());
            return result;
        }

        Element Item(int n)
        {
            if (n < 1 || n > items.Count)
                throw new ArgumentOutOfRangeException(nameof(n), $"no item {n} on this screen");
            return items[n - 1].Element;
        }

        static Page TopPage()
        {
            var root = CrossCurrentActivity.Current.Activity == null ? null : Xamarin.Forms.Application.Current?.MainPage;
            var page = root?.Navigation.ModalStack.LastOrDefault() ?? root;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        // Lays the page out on the screen, sends Appearing to pages that came into view and
        // Disappearing to those that left, gives new elements their renderers, and reads the screen.
        // True if a page came or went.
        bool Refresh()
        {
            var root = CrossCurrentActivity.Current.Activity == null ? null : Xamarin.Forms.Application.Current?.MainPage;
            var page = root?.Navigation.ModalStack.LastOrDefault() ?? root;
            if (page != null && page.Bounds != Screen360x640)
                page.Layout(Screen360x640);
            var pages = new List<Page>();
            items = new List<(string, Element)>();
            if (page != null)
                Walk(page, pages, false);
            var gone = shown.Where(p => !pages.Contains(p)).ToList();
            var come = pages.Where(p => !shown.Contains(p)).ToList();
            gone.ForEach(p => { shown.Remove(p); p.SendDisappearing(); });
            come.ForEach(p => { shown.Add(p); p.SendAppearing(); });
            return gone.Count + come.Count > 0;
        }

        void Walk(Element element, List<Page> pages, bool inRow)
        {
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible)
                    return;
                if (Platform.GetRenderer(visual) == null)
                    Platform.SetRenderer(visual, Platform.CreateRendererWithContext(visual, CrossCurrentActivity.Current.Activity));
            }
            if (element is Page page)
            {
                pages.Add(page);
                if (page is IPageContainer<Page> container)
                {
                    if (container.CurrentPage != null)
                        Walk(container.CurrentPage, pages, inRow);
                    return;
                }
            }
            bool row = false;
            switch (element)
            {
                case SfRadioButton radio:
                    Show($"<{(radio.IsChecked ? "(o)" : "( )")} {ButtonText(radio)}>", radio);
                    break;
                case IButtonController button:
                    Show($"<{ButtonText(element)}>", element);
                    break;
                case View view when Tapper(view) != null:
                    Show("<" + Describe(view) + ">", view);
                    row = true;
                    break;
                case Label label when !inRow && !string.IsNullOrEmpty(Text(label)):
                    Show(Text(label), label);
                    break;
                case Entry entry:
                    Show($"[{entry.Placeholder}] {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}", entry);
                    break;
                case Editor editor:
                    Show($"[{editor.Placeholder}] {editor.Text}", editor);
                    break;
                case DatePicker date:
                    Show($"[date] {date.Date:yyyy-MM-dd}", date);
                    break;
                case CheckBox box:
                    Show(box.IsChecked ? "[x]" : "[ ]", box);
                    break;
                case Switch toggle:
                    Show(toggle.IsToggled ? "[on]" : "[off]", toggle);
                    break;
                case Picker picker:
                    Show($"[pick {picker.Title}] {picker.Items.ElementAtOrDefault(picker.SelectedIndex)}", picker);
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, pages, inRow || row);
            if (element is View)
                foreach (var held in element.GetType().GetProperties().Where(p => typeof(Page).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
                    if (held.GetValue(element) is Page heldPage)
                    {
                        // The host's native view sizes the page it holds.
                        var size = ((View)element).Bounds;
                        if (size.Width > 0 && heldPage.Bounds.Size != size.Size)
                            heldPage.Layout(new Rectangle(Point.Zero, size.Size));
                        Walk(heldPage, pages, inRow || row);
                    }
        }

        void Show(string line, Element element) => items.Add((Clean(line), element));

        // As on the platform, a disabled element holds back touches from the elements inside it.
        static bool Enabled(Element e) => !(e is VisualElement v && !v.IsEnabled) && (e.Parent == null || Enabled(e.Parent));

        static TapGestureRecognizer Tapper(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        static string Text(Label label) => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        static IEnumerable<string> Texts(Element element) =>
            (element is VisualElement v && !v.IsVisible) ? Enumerable.Empty<string>()
            : (element is Label label && !string.IsNullOrEmpty(Text(label))) ? new[] { Text(label) }
            : ((IElementController)element).LogicalChildren.SelectMany(Texts);

        // A row shows its texts, else its image's name, else the texts around it (an icon over a caption).
        static string Describe(View row)
        {
            var texts = Texts(row).ToList();
            return texts.Count > 0 ? string.Join(" | ", texts) : ImageName(row) ?? (row.Parent == null ? "" : string.Join(" | ", Texts(row.Parent)));
        }

        // A button shows its text, else its icon glyph, else its image's name.
        static string ButtonText(Element button)
        {
            var text = button.GetType().GetProperty("Text")?.GetValue(button) as string;
            if (string.IsNullOrEmpty(text) && button is SfRadialMenuItem item)
                text = item.FontIconText;
            return !string.IsNullOrEmpty(text) ? text : ImageName(button) ?? button.StyleId;
        }

        static string ImageName(Element element)
        {
            switch (element.GetType().GetProperty("Source")?.GetValue(element))
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return System.IO.Path.GetFileName(uri.Uri.AbsolutePath);
            }
            return ((IElementController)element).LogicalChildren.Select(ImageName).FirstOrDefault(name => name != null);
        }

        // One line per item; icon-font glyphs (private use characters) are shown by their code.
        static string Clean(string text) => string.Concat((text ?? "").Replace("\r", "").Replace('\n', ' ').Trim()
            .Select(c => c >= '\uE000' && c <= '\uF8FF' ? $"\\u{(int)c:X4}" : c.ToString()));

        void Say(string line)
        {
            Log.Add(line);
            print?.Invoke(line);
        }

        string Ask(string prompt)
        {
            Say(prompt);
            return Answers.Count > 0 ? Answers.Dequeue() : read?.Invoke();
        }

        bool Confirm(string prompt, string accept)
        {
            var answer = Ask(prompt)?.Trim();
            return answer != null && (string.Equals(answer, accept, StringComparison.OrdinalIgnoreCase) || answer.Equals("yes", StringComparison.OrdinalIgnoreCase) || answer.Equals("y", StringComparison.OrdinalIgnoreCase));
        }

        void Alert(AlertArguments args)
        {
            if (args.Accept == null)
            {
                Say($"[alert] {args.Title}: {args.Message} [{args.Cancel}]");
                args.SetResult(false);
            }
            else
                args.SetResult(Confirm($"[confirm] {args.Title}: {args.Message} [{args.Accept}/{args.Cancel}]", args.Accept));
        }

        void ActionSheet(ActionSheetArguments args)
        {
            var buttons = args.Buttons.Where(b => b != null).ToList();
            if (args.Destruction != null)
                buttons.Add(args.Destruction);
            var answer = Ask($"[choose] {args.Title}: " + string.Join(" ", buttons.Select((b, i) => $"{i + 1}) {b}")) + (args.Cancel == null ? "" : $" [{args.Cancel}]"))?.Trim();
            args.SetResult(int.TryParse(answer, out var i) && i >= 1 && i <= buttons.Count ? buttons[i - 1]
                : buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase)) ?? args.Cancel);
        }

        Task<SignInAccount> SignIn(string service)
        {
            var words = Ask($"[sign-in {service}] id email first last, or cancel")?.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return Task.FromResult(words == null || words.Length == 0 || words[0] == "cancel" ? null
                : new SignInAccount { Id = words[0], Email = words.ElementAtOrDefault(1), FirstName = words.ElementAtOrDefault(2), LastName = words.ElementAtOrDefault(3) });
        }

        sealed class Dialogs : IUserDialogs
        {
            readonly Phone phone;
            bool loading;

            public Dialogs(Phone phone) => this.phone = phone;

            /// <summary>
            /// cancelToken is ignored, and the task is already complete when it is returned;
            /// Acr.UserDialogs completes it only once the dialog is answered and ends it when the
            /// token is cancelled.
            /// </summary>
            public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null) =>
                Task.FromResult(phone.Confirm($"[confirm] {title}: {message} [{okText ?? "OK"}/{cancelText ?? "Cancel"}]", okText ?? "OK"));

            public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
            {
                phone.Say($"[toast] {title}");
                // dismissTimer is ignored, and disposing the returned source clears nothing; in
                // Acr.UserDialogs, disposing the returned object dismisses the toast.
                return new CancellationTokenSource();
            }

            /// <summary>
            /// maskType is ignored; Acr.UserDialogs uses it to choose the overlay shown behind the
            /// indicator.
            /// </summary>
            public void ShowLoading(string title = null, MaskType? maskType = null)
            {
                loading = true;
                phone.Say($"[loading] {title}".TrimEnd());
            }

            public void HideLoading()
            {
                if (loading)
                    phone.Say("[loading done]");
                loading = false;
            }
        }
    }
}
