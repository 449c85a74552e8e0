// Stand-in for the Xamarin.Forms desktop platform (headless text console host): installs the platform, loads
// App, tracks navigation (Appearing/Disappearing), shows dialogs and runs the console commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CalsaRia.Host
{
    public class ConsoleHost
    {
        private const int BusyLimitMilliseconds = 30000;
        private const string Help = "commands: click <n|name|text> | type <n|name> <text> | pick <n|name> <item text> | "
            + "answer <button> | answer <button> <text> (prompt) | help | quit";

        private static readonly object Router = new object();
        private static bool installed;
        private static ConsoleHost current;

        private readonly TextReader input;
        private readonly TextWriter output;
        private readonly bool echo;
        private readonly List<Dialog> dialogs = new List<Dialog>();
        private readonly HashSet<NavigationPage> hookedNavigation = new HashSet<NavigationPage>();
        private readonly ConditionalWeakTable<VisualElement, object> hookedFocus = new ConditionalWeakTable<VisualElement, object>();
        private UiContext ui;
        private Application app;
        private List<Page> shown = new List<Page>();
        private VisualElement focused;
        private bool started;
        private bool quit;
        private bool syncing;
        private bool syncAgain;

        public ConsoleHost(TextReader input, TextWriter output)
        {
            this.input = input;
            this.output = output;
            // A person at a terminal sees what they type; piped or scripted input is echoed as "> line".
            echo = !(ReferenceEquals(input, Console.In) && !Console.IsInputRedirected);
        }

        public static ConsoleHost Current => current;
        public static UiContext CurrentUi => current?.ui;

        /// <summary>Text of the open dialog, or of the current page.</summary>
        public string Screen => dialogs.Count > 0 ? dialogs[dialogs.Count - 1].Render() : ScreenRenderer.Render(shown.LastOrDefault(), Collect());

        public void Start()
        {
            InstallPlatform();
            if (started)
            {
                return;
            }
            started = true;
            ui = new UiContext();
            OnUi(() =>
            {
                app = new App();
                Application.Current = app;
                app.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage))
                    {
                        SyncPages();
                    }
                };
                app.ModalPushed += (s, e) => SyncPages();
                app.ModalPopped += (s, e) => SyncPages();
                SyncPages();
                RunUntilIdle();
            });
        }

        public void Execute(string command)
        {
            command = (command ?? "").TrimStart().TrimEnd('\r', '\n');
            try
            {
                if (!started || quit)
                {
                    throw new CommandException(quit ? "the app has quit" : "the host is not started");
                }
                if (command.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase))
                {
                    Quit();
                    return;
                }
                OnUi(() =>
                {
                    RunUntilIdle();
                    RunCommand(command);
                    SyncPages();
                    RunUntilIdle();
                });
            }
            catch (CommandException e)
            {
                WriteLine("error: " + e.Message);
            }
            catch (Exception e)
            {
                WriteLine("error: app exception: " + e);
            }
        }

        public void Quit()
        {
            if (!started || quit)
            {
                return;
            }
            quit = true;
            try
            {
                OnUi(() =>
                {
                    App.TerminateApp();
                    RunUntilIdle();
                });
            }
            finally
            {
                app = null;
                if (current == this)
                {
                    current = null;
                }
            }
        }

        public int Run()
        {
            try
            {
                Start();
                output.WriteLine(Screen);
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string command = line.Trim();
                    if (command.Length == 0 || command.StartsWith("#"))
                    {
                        continue;
                    }
                    if (echo)
                    {
                        output.WriteLine("> " + command);
                    }
                    if (command.Equals("quit", StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    Execute(line);
                    output.WriteLine(Screen);
                }
                Quit();
                return 0;
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e);
                return 1;
            }
        }

        public void WriteLine(string text) => output.WriteLine(text);

        /// <summary>For the platform's file dialogs: writes the prompt and reads the next input line (null at EOF).</summary>
        public string ReadAnswer(string prompt)
        {
            output.WriteLine(prompt);
            string line = input.ReadLine();
            if (echo && line != null)
            {
                output.WriteLine("> " + line);
            }
            return line;
        }

        public void OpenDialog(Dialog dialog) => dialogs.Add(dialog);

        //---------------------------------------------------------------
        // Platform and UI thread
        //---------------------------------------------------------------
        private static void InstallPlatform()
        {
            lock (Router)
            {
                if (installed)
                {
                    return;
                }
                installed = true;
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                Device.PlatformServices = new HostPlatformServices();
                Device.Info = new HostDeviceInfo();
                Device.SetIdiom(TargetIdiom.Desktop);
                DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
                DependencyService.Register<IFileManager, HostFileManager>();
                DependencyService.Register<IWifiFunctions, HostWifiFunctions>();
                DependencyService.Register<IEntryAlertService, HostEntryAlertService>();
                DependencyService.Register<IAppVersion, HostAppVersion>();

                // One router for the process: a dialog goes to the host that runs now (none: it is cancelled).
                MessagingCenter.Subscribe<Page, AlertArguments>(Router, Page.AlertSignalName, (page, a) => Open(new Dialog
                {
                    Kind = "alert", Title = a.Title, Message = a.Message, Buttons = Dialog.List(new[] { a.Accept, a.Cancel }),
                    Resolve = (button, text) => a.SetResult(a.Accept != null && button == a.Accept),
                }, () => a.SetResult(false)));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(Router, Page.ActionSheetSignalName, (page, a) => Open(new Dialog
                {
                    Kind = "action sheet", Title = a.Title,
                    Buttons = Dialog.List((a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel })),
                    Resolve = (button, text) => a.SetResult(button),
                }, () => a.SetResult(a.Cancel)));
                MessagingCenter.Subscribe<Page, PromptArguments>(Router, Page.PromptSignalName, (page, a) => Open(new Dialog
                {
                    Kind = "prompt", Title = a.Title, Message = a.Message, Buttons = Dialog.List(new[] { a.Accept, a.Cancel }),
                    TakesText = true, Text = a.InitialValue ?? "", MaxLength = a.MaxLength < 0 ? int.MaxValue : a.MaxLength,
                    Resolve = (button, text) => a.SetResult(button == a.Accept ? text : null),
                }, () => a.SetResult(null)));
            }
        }

        /// <summary>
        /// With no host current, the dialog is not shown. It is settled at once with its cancel
        /// result: false for an alert, the Cancel text for an action sheet, and null for a prompt.
        /// A Xamarin.Forms platform would instead display it and wait for the user.
        /// </summary>
        private static void Open(Dialog dialog, Action cancel)
        {
            if (current == null)
            {
                cancel();
                return;
            }
            current.OpenDialog(dialog);
        }

        /// <summary>Runs the body as the UI thread: this host current, its context installed on this thread.</summary>
        private void OnUi(Action body)
        {
            // This host pumps UI work only inside Start, Execute and Quit, on whichever thread
            // calls them. A platform's message loop instead keeps a dedicated UI thread running
            // between user actions.
            current = this;
            var outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            ui.Thread = Thread.CurrentThread;
            try
            {
                body();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(outer);
            }
        }

        /// <summary>
        /// Runs queued UI work until idle: nothing queued and no async void handler running, unless a dialog waits
        /// for the user. While a handler runs, waits for the background work it started (timers, thread pool).
        /// </summary>
        private void RunUntilIdle()
        {
            var start = DateTime.UtcNow;
            int tickerRounds = 0;
            bool timersRun = false;
            while (true)
            {
                if (ui.TryTake(out var work))
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        ReportException(e);
                    }
                    SyncPages();
                    continue;
                }
                if (ui.Tickers.Count > 0 && tickerRounds++ < 50)
                {
                    UiContext.RunAll(ui.Tickers, ReportException);
                    continue;
                }
                // A running async handler with no dialog to answer is waiting for background work (a server call).
                if (ui.RunningOperations > 0 && dialogs.Count == 0 && (DateTime.UtcNow - start).TotalMilliseconds < BusyLimitMilliseconds)
                {
                    ui.WaitForWork(10);
                    continue;
                }
                if (!timersRun && ui.Timers.Count > 0)
                {
                    timersRun = true;
                    UiContext.RunAll(ui.Timers, ReportException);
                    continue;
                }
                break;
            }
        }

        private void ReportException(Exception e) => WriteLine("error: app exception: " + e);

        //---------------------------------------------------------------
        // Pages and navigation
        //---------------------------------------------------------------
        /// <summary>
        /// Enables every page for the platform and, when the shown chain of pages changed, sends Disappearing to
        /// the pages that went away, then Appearing to the new ones.
        /// </summary>
        private void SyncPages()
        {
            if (app == null)
            {
                return;
            }
            if (syncing)
            {
                syncAgain = true;
                return;
            }
            syncing = true;
            try
            {
                do
                {
                    syncAgain = false;
                    var chain = PageChain();
                    int same = 0;
                    while (same < chain.Count && same < shown.Count && chain[same] == shown[same])
                    {
                        same++;
                    }
                    var old = shown;
                    shown = chain;
                    for (int i = old.Count - 1; i >= same; i--)
                    {
                        old[i].SendDisappearing();
                    }
                    for (int i = same; i < chain.Count; i++)
                    {
                        chain[i].SendAppearing();
                    }
                }
                while (syncAgain);
            }
            finally
            {
                syncing = false;
            }
        }

        /// <summary>MainPage (or the top modal page), then each container's current page down to the shown page.</summary>
        private List<Page> PageChain()
        {
            var chain = new List<Page>();
            Page page = app.MainPage;
            if (page == null)
            {
                return chain;
            }
            page.IsPlatformEnabled = true;
            foreach (var modal in page.Navigation.ModalStack)
            {
                modal.IsPlatformEnabled = true;
                page = modal;
            }
            // The chain is cut off after 16 pages, so deeper nested containers get no
            // Appearing/Disappearing and are not rendered. Platform renderers have no such limit.
            for (; page != null && chain.Count < 16; page = (page as IPageContainer<Page>)?.CurrentPage)
            {
                page.IsPlatformEnabled = true;
                chain.Add(page);
                if (page is NavigationPage nav)
                {
                    foreach (var stacked in nav.Navigation.NavigationStack)
                    {
                        stacked.IsPlatformEnabled = true;
                    }
                    if (hookedNavigation.Add(nav))
                    {
                        nav.Pushed += (s, e) => SyncPages();
                        nav.Popped += (s, e) => SyncPages();
                        nav.PoppedToRoot += (s, e) => SyncPages();
                        nav.PropertyChanged += (s, e) =>
                        {
                            if (e.PropertyName == nameof(NavigationPage.CurrentPage))
                            {
                                SyncPages();
                            }
                        };
                    }
                }
            }
            return chain;
        }

        private List<ScreenItem> Collect()
        {
            var items = ScreenRenderer.Collect(shown.LastOrDefault());
            foreach (var item in items)
            {
                if (!hookedFocus.TryGetValue(item.Element, out _))
                {
                    hookedFocus.Add(item.Element, null);
                    item.Element.FocusChangeRequested += OnFocusChangeRequested;
                }
            }
            return items;
        }

        /// <summary>The platform side of Focus()/Unfocus(): one focused element, IsFocused set from the renderer.</summary>
        private void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            var element = (VisualElement)sender;
            if (args.Focus)
            {
                UnfocusCurrent(element);
                focused = element;
            }
            else if (focused == element)
            {
                focused = null;
            }
            ((IVisualElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, args.Focus);
            // Focus is reported as granted for any element, hidden or disabled ones included. A
            // native control can refuse focus, and then Focus() returns false.
            args.Result = true;
        }

        /// <summary>As on the desktop, the control that is clicked or typed into takes the focus from the other.</summary>
        private void UnfocusCurrent(VisualElement next)
        {
            var previous = focused;
            if (previous != null && previous != next)
            {
                focused = null;
                ((IVisualElementController)previous).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }
        }

        //---------------------------------------------------------------
        // Commands
        //---------------------------------------------------------------
        private sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        private void RunCommand(string command)
        {
            int space = command.IndexOf(' ');
            string verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? "" : command.Substring(space + 1);
            if (verb == "" || verb.StartsWith("#"))
            {
                return;
            }
            if (verb == "help")
            {
                WriteLine(Help);
                return;
            }
            if (verb == "answer")
            {
                Answer(rest);
                return;
            }
            if (verb != "click" && verb != "type" && verb != "pick")
            {
                throw new CommandException("unknown command '" + verb + "'; " + Help);
            }
            if (dialogs.Count > 0)
            {
                throw new CommandException("a dialog is open; answer it first");
            }
            rest = rest.TrimStart();
            space = rest.IndexOf(' ');
            string target = verb == "click" ? rest.Trim() : space < 0 ? rest : rest.Substring(0, space);
            string value = space < 0 ? "" : rest.Substring(space + 1);
            if (target.Length == 0)
            {
                throw new CommandException(verb + " needs a target; " + Help);
            }
            if (verb == "click")
            {
                var button = (Button)Find(target, e => e is Button, "button", true);
                UnfocusCurrent(button);
                ((IButtonController)button).SendClicked();
            }
            else if (verb == "type")
            {
                TypeText((InputView)Find(target, e => e is InputView, "text field", false), value);
            }
            else
            {
                Pick((Picker)Find(target, e => e is Picker, "picker", false), value);
            }
        }

        /// <summary>Typing: focus, the text (cut to MaxLength as the platform's text box does), unfocus.</summary>
        private void TypeText(InputView field, string value)
        {
            if (field.IsReadOnly)
            {
                throw new CommandException("the text field is read-only");
            }
            if (field.MaxLength >= 0 && value.Length > field.MaxLength)
            {
                value = value.Substring(0, field.MaxLength);
            }
            // The whole value is set in one step, so TextChanged fires once with the final text.
            // Completed is never raised. Typing on a real platform changes Text key by key and
            // raises Completed on Enter.
            field.Focus();
            ((IElementController)field).SetValueFromRenderer(field is Editor ? Editor.TextProperty : Entry.TextProperty, value);
            field.Unfocus();
        }

        private void Pick(Picker picker, string value)
        {
            var names = picker.Items.ToList();
            int index = names.IndexOf(value);
            if (index < 0)
            {
                index = names.FindIndex(n => Same(n, value));
            }
            if (index < 0)
            {
                throw new CommandException("no item \"" + value + "\" in the picker; items: " + string.Join(" | ", names));
            }
            UnfocusCurrent(picker);
            ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
        }

        /// <summary>A button text (or number); for a prompt the longest button text that starts the line, then the text.</summary>
        private void Answer(string rest)
        {
            if (dialogs.Count == 0)
            {
                throw new CommandException("no dialog is open");
            }
            var dialog = dialogs[dialogs.Count - 1];
            string button;
            string text = "";
            if (dialog.TakesText)
            {
                button = dialog.Buttons.Where(b => rest.StartsWith(b, StringComparison.OrdinalIgnoreCase) && (rest.Length == b.Length || rest[b.Length] == ' '))
                    .OrderByDescending(b => b.Length).FirstOrDefault();
                text = button == null || rest.Length == button.Length ? "" : rest.Substring(button.Length + 1);
                text = text.Length > dialog.MaxLength ? text.Substring(0, dialog.MaxLength) : text;
            }
            else
            {
                string wanted = rest.Trim();
                button = dialog.Buttons.FirstOrDefault(b => b == wanted) ?? dialog.Buttons.FirstOrDefault(b => Same(b, wanted))
                    ?? (int.TryParse(wanted, out int n) && n >= 1 && n <= dialog.Buttons.Count ? dialog.Buttons[n - 1] : null);
            }
            if (button == null)
            {
                throw new CommandException("no button \"" + rest + "\" in the dialog; buttons: " + string.Join(" | ", dialog.Buttons));
            }
            dialogs.Remove(dialog);
            dialog.Resolve(button, text);
        }

        private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Target: a number of the screen, a name (StyleId), or for buttons the shown text. The element and all its
        /// parents must be visible and enabled (Xamarin.Forms itself checks only the element's own IsEnabled).
        /// </summary>
        private VisualElement Find(string target, Func<VisualElement, bool> fits, string what, bool byText)
        {
            var items = Collect();
            List<ScreenItem> found;
            if (int.TryParse(target, out int number))
            {
                if (number < 1 || number > items.Count)
                {
                    throw new CommandException("no element " + number + " on the screen");
                }
                found = new List<ScreenItem> { items[number - 1] };
                if (!fits(found[0].Element))
                {
                    throw new CommandException("element " + number + " is a " + found[0].Kind + ", not a " + what);
                }
            }
            else
            {
                var candidates = items.Where(i => fits(i.Element)).ToList();
                found = candidates.Where(i => i.Name == target).ToList();
                if (found.Count == 0 && byText)
                {
                    found = candidates.Where(i => ((Button)i.Element).Text == target).ToList();
                    found = found.Count > 0 ? found : candidates.Where(i => Same(((Button)i.Element).Text, target)).ToList();
                }
                if (found.Count != 1)
                {
                    throw new CommandException(found.Count == 0 ? "no " + what + " '" + target + "' on the screen"
                        : "'" + target + "' matches " + found.Count + " elements (" + string.Join(", ", found.Select(i => i.Number)) + "); use the number");
                }
            }
            var element = found[0].Element;
            if (!ScreenRenderer.InTree(element, e => e.IsVisible) || !ScreenRenderer.InTree(element, e => e.IsEnabled))
            {
                throw new CommandException("the " + what + " " + found[0].Number + " is disabled");
            }
            return element;
        }
    }
}
