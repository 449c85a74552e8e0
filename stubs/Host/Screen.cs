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
    /// <summary>One visible element of the last render.</summary>
    public sealed class ScreenItem
    {
        public int Number { get; set; }
        public VisualElement Element { get; set; }
        public string Kind { get; set; }
        public string Name => string.IsNullOrEmpty(Element.StyleId) ? null : Element.StyleId;
        public string Text { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>An alert, action sheet or prompt waiting for "answer".</summary>
    public sealed class Dialog
    {
        public Dialog(string kind, string title, string message, IEnumerable<string> buttons, bool takesText,
            string text, bool isPassword, Action<string, string> resolve)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => b != null).ToList();
            TakesText = takesText;
            Text = text ?? "";
            IsPassword = isPassword;
            Resolve = resolve;
        }

        public string Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public List<string> Buttons { get; }
        public bool TakesText { get; }
        public string Text { get; }
        public bool IsPassword { get; }
        public int MaxLength { get; set; } = int.MaxValue;
        public Action<string, string> Resolve { get; }

        public string Render()
        {
            var sb = new StringBuilder();
            sb.Append("Dialog (").Append(Kind).Append("): ").Append(Title ?? "").Append('\n');
            if (!string.IsNullOrEmpty(Message))
            {
                sb.Append("  ").Append(Message.Replace("\r", "").Replace("\n", "\n  ")).Append('\n');
            }
            if (TakesText)
            {
                sb.Append("  Text: \"").Append(IsPassword ? new string('*', Text.Length) : Text).Append("\"\n");
            }
            for (int i = 0; i < Buttons.Count; i++)
            {
                sb.Append(string.Format("{0,3}. Button \"{1}\"\n", i + 1, Buttons[i]));
            }
            sb.Append(TakesText ? "(answer <button> <text>)" : "(answer <button>)");
            return sb.ToString();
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
            var sb = new StringBuilder();
            sb.Append("Page: ").Append(page == null ? "(none)" : page.GetType().Name);
            if (!string.IsNullOrEmpty(page?.Title))
            {
                sb.Append(" \"").Append(page.Title).Append('"');
            }
            foreach (var item in items)
            {
                sb.Append('\n').Append(string.Format("{0,3}. {1}", item.Number, item.Kind));
                if (item.Name != null)
                {
                    sb.Append(' ').Append(item.Name);
                }
                sb.Append(' ').Append(item.Text);
                if (!item.Enabled)
                {
                    sb.Append(" (disabled)");
                }
            }
            return sb.ToString();
        }

        /// <summary>True when the element and every parent up to the window are enabled.</summary>
        public static bool IsEnabledInTree(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsEnabled)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsVisibleInTree(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Displayed text of a picker item: the platform shows Picker.Items (ItemDisplayBinding applied).</summary>
        public static List<string> PickerItems(Picker picker) => picker.Items.ToList();

        private static void Walk(Element element, List<ScreenItem> items)
        {
            if (element is VisualElement ve)
            {
                if (!ve.IsVisible)
                {
                    return;
                }
                string text = Describe(ve, out string kind);
                if (kind != null)
                {
                    items.Add(new ScreenItem
                    {
                        Number = items.Count + 1,
                        Element = ve,
                        Kind = kind,
                        Text = text,
                        Enabled = IsEnabledInTree(ve),
                    });
                    return;
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child, items);
            }
        }

        private static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        /// <summary>Kind and text of a control; kind null for containers and decorations.</summary>
        private static string Describe(VisualElement e, out string kind)
        {
            kind = null;
            switch (e)
            {
                case Button b:
                    kind = "Button";
                    return Quote(b.Text);
                case Label l:
                    kind = "Label";
                    return Quote(l.Text ?? l.FormattedText?.ToString());
                case Entry en:
                    kind = "Entry";
                    return Quote(en.IsPassword ? new string('*', (en.Text ?? "").Length) : en.Text)
                        + (en.IsReadOnly ? " (read-only)" : "");
                case Editor ed:
                    kind = "Editor";
                    return Quote(ed.Text);
                case Picker p:
                    kind = "Picker";
                    var names = PickerItems(p);
                    string selected = p.SelectedIndex >= 0 && p.SelectedIndex < names.Count ? Quote(names[p.SelectedIndex]) : "(none)";
                    return selected + " [" + string.Join(" | ", names) + "]";
                case DatePicker d:
                    kind = "DatePicker";
                    return Quote(d.Date.ToString(string.IsNullOrEmpty(d.Format) ? "d" : d.Format));
                case Switch s:
                    kind = "Switch";
                    return s.IsToggled ? "on" : "off";
                case CheckBox c:
                    kind = "CheckBox";
                    return c.IsChecked ? "[x]" : "[ ]";
                case ActivityIndicator a:
                    kind = "ActivityIndicator";
                    return a.IsRunning ? "running" : "stopped";
                case ListView lv:
                    kind = "ListView";
                    return ItemsText(lv.ItemsSource, lv.SelectedItem);
                case ItemsView iv:
                    kind = "CollectionView";
                    return ItemsText(iv.ItemsSource, (iv as SelectableItemsView)?.SelectedItem);
            }
            return null;
        }

        private static string ItemsText(IEnumerable source, object selected)
        {
            var texts = (source ?? new object[0]).Cast<object>()
                .Select(o => (o == selected && o != null ? "*" : "") + o);
            return "[" + string.Join(" | ", texts) + "]";
        }
    }
}
