// Stand-in for the Xamarin.Forms desktop platform (headless text console host): renders the current page and
// the open dialog as text, one numbered line per visible element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace CalsaRia.Host
{
    /// <summary>One visible element of a render.</summary>
    public sealed class ScreenItem
    {
        public int Number { get; set; }
        public VisualElement Element { get; set; }
        public string Kind { get; set; }
        public string Text { get; set; }
        public string Name => string.IsNullOrEmpty(Element.StyleId) ? null : Element.StyleId;
    }

    /// <summary>An alert, action sheet or prompt waiting for "answer"; Resolve gets the button and the text.</summary>
    public sealed class Dialog
    {
        public string Kind { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Buttons { get; set; }
        public bool TakesText { get; set; }
        public string Text { get; set; } = "";
        public bool IsPassword { get; set; }
        public int MaxLength { get; set; } = int.MaxValue;
        public Action<string, string> Resolve { get; set; }

        public static List<string> List(IEnumerable<string> buttons) => buttons.Where(b => b != null).ToList();

        public string Render()
        {
            var sb = new StringBuilder("Dialog (" + Kind + "): " + Title);
            if (!string.IsNullOrEmpty(Message))
            {
                sb.Append("\n  ").Append(Message.Replace("\r", "").Replace("\n", "\n  "));
            }
            if (TakesText)
            {
                sb.Append("\n  Text: ").Append(ScreenRenderer.Quote(IsPassword ? new string('*', (Text ?? "").Length) : Text));
            }
            for (int i = 0; i < Buttons.Count; i++)
            {
                sb.Append(string.Format("\n{0,3}. Button \"{1}\"", i + 1, Buttons[i]));
            }
            return sb.Append(TakesText ? "\n(answer <button> <text>)" : "\n(answer <button>)").ToString();
        }
    }

    public static class ScreenRenderer
    {
        /// <summary>Visible elements of the page in tree order, numbered from 1.</summary>
        public static List<ScreenItem> Collect(Page page)
        {
            var items = new List<ScreenItem>();
            if (page != null)
            {
                Walk(page, items);
            }
            return items;
        }

        public static string Render(Page page, List<ScreenItem> items)
        {
            var sb = new StringBuilder("Page: " + (page == null ? "(none)" : page.GetType().Name));
            if (!string.IsNullOrEmpty(page?.Title))
            {
                sb.Append(' ').Append(Quote(page.Title));
            }
            foreach (var item in items)
            {
                sb.Append(string.Format("\n{0,3}. {1}", item.Number, item.Kind)).Append(item.Name == null ? "" : " " + item.Name)
                    .Append(' ').Append(item.Text).Append(InTree(item.Element, e => e.IsEnabled) ? "" : " (disabled)");
            }
            return sb.ToString();
        }

        /// <summary>True when the test holds for the element and every parent up to the window.</summary>
        public static bool InTree(Element element, Func<VisualElement, bool> test)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement ve && !test(ve))
                {
                    return false;
                }
            }
            return true;
        }

        public static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        private static void Walk(Element element, List<ScreenItem> items)
        {
            if (element is VisualElement ve)
            {
                if (!ve.IsVisible)
                {
                    return;
                }
                var (kind, text) = Describe(ve);
                if (kind != null)
                {
                    items.Add(new ScreenItem { Number = items.Count + 1, Element = ve, Kind = kind, Text = text });
                    return;
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child, items);
            }
        }

        /// <summary>Kind and shown value of a control; no kind for containers and decorations.</summary>
        private static (string Kind, string Text) Describe(VisualElement e) => e switch
        {
            Button b => ("Button", Quote(b.Text)),
            Label l => ("Label", Quote(l.Text ?? l.FormattedText?.ToString())),
            Entry en => ("Entry", Quote(en.IsPassword ? new string('*', (en.Text ?? "").Length) : en.Text) + (en.IsReadOnly ? " (read-only)" : "")),
            Editor ed => ("Editor", Quote(ed.Text)),
            // The platform shows Picker.Items: the items' texts through ItemDisplayBinding (else ToString()).
            Picker p => ("Picker", (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? Quote(p.Items[p.SelectedIndex]) : "(none)")
                + " [" + string.Join(" | ", p.Items) + "]"),
            Switch s => ("Switch", s.IsToggled ? "on" : "off"),
            CheckBox c => ("CheckBox", c.IsChecked ? "[x]" : "[ ]"),
            ActivityIndicator a => ("ActivityIndicator", a.IsRunning ? "running" : "stopped"),
            ListView lv => ("ListView", ItemsText(lv.ItemsSource, lv.SelectedItem)),
            ItemsView iv => ("CollectionView", ItemsText(iv.ItemsSource, (iv as SelectableItemsView)?.SelectedItem)),
            _ => (null, null),
        };

        private static string ItemsText(IEnumerable source, object selected)
        {
            // Each item is printed as its ToString(), with a * in front of the selected one, even
            // when the ListView or CollectionView has an ItemTemplate; the Xamarin.Forms platforms
            // draw each item through the ItemTemplate when one is set.
            var texts = (source ?? new object[0]).Cast<object>().Select(o => (o != null && o == selected ? "*" : "") + o);
            return "[" + string.Join(" | ", texts) + "]";
        }
    }
}
