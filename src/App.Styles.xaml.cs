/*
 * Builds the app's shared set of named Xamarin.Forms styles in code. It creates the dictionary,
 * assigns it to Resources, then fills it under fixed keys. Button, entry and picker styles come
 * from three factory methods that each return a new Style, so no two keys share an instance.
 * Label, scroll view and frame styles are written out inline. Win and Mac entry pairs differ only
 * in height, e.g. entryPassword64 is 25 versus 60.
 */
using Xamarin.Forms;
using CalsaRia.Properties;

namespace CalsaRia
{
    public partial class App : Application
    {
        /// <summary>
        /// Resources holds the same dictionary that the later Add calls fill.
        /// ResourceDictionary.Add throws on a duplicate key, so each key must stay unique.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            // Buttons
            resources.Add("buttonNormal", CreateButtonStyle(200d));
            resources.Add("buttonHalf", CreateButtonStyle(175d));
            resources.Add("buttonSmall", CreateButtonStyle(150d));

            // Entries
            resources.Add("entryNormal", CreateEntryStyle(null, false, 200d, 25d, false));
            resources.Add("entryIPv6", CreateEntryStyle(null, false, 350d, 25d, false));
            resources.Add("entryNameEdit", CreateEntryStyle(12, false, 200d, 25d, false));
            resources.Add("entryPassword64Win", CreateEntryStyle(64, true, 200d, 25d, false));
            resources.Add("entryPassword64Mac", CreateEntryStyle(64, true, 200d, 60d, false));
            resources.Add("entryPassword32Win", CreateEntryStyle(32, true, 200d, 25d, false));
            resources.Add("entryPassword32Mac", CreateEntryStyle(32, true, 200d, 40d, false));
            resources.Add("entryPassword26Win", CreateEntryStyle(26, true, 200d, 25d, false));
            resources.Add("entryPassword26Mac", CreateEntryStyle(26, true, 200d, 40d, false));
            resources.Add("entryPassword8", CreateEntryStyle(8, true, 200d, 25d, false));
            resources.Add("entryUserName32Win", CreateEntryStyle(32, false, 200d, 25d, true));
            resources.Add("entryUserName32Mac", CreateEntryStyle(32, false, 200d, 40d, true));
            resources.Add("entryUserName39Win", CreateEntryStyle(39, false, 200d, 25d, false));
            resources.Add("entryUserName39Mac", CreateEntryStyle(39, false, 200d, 60d, false));
            resources.Add("entryMax128Win", CreateEntryStyle(128, false, 200d, 25d, false));
            resources.Add("entryMax128Mac", CreateEntryStyle(128, false, 200d, 60d, false));

            // Labels
            resources.Add("labelNormal", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 200d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelInputExample", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelInputErrMsg", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Red },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelCategory", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 200d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelProperty", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 200d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelPropertyWide", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 250d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelProperty2Line", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 200d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                }
            });
            resources.Add("labelDetectCmaera", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 13d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 80d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                }
            });
            resources.Add("labelDescriptionTagTop", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 200d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                }
            });
            resources.Add("labelDescriptionDataTop", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 250d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                }
            });
            resources.Add("labelDescriptionTagFull", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 11d },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                }
            });
            resources.Add("labelDescriptionDataFull", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 11d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(50d, 0d, 0d, 0d) },
                }
            });
            resources.Add("labelDescriptionTagHalf", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 11d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                }
            });
            resources.Add("labelDescriptionDataHalf", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 11d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(20d, 0d, 0d, 0d) },
                }
            });
            resources.Add("labelDescriptionFullNwst", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 350d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                }
            });

            // Pickers
            resources.Add("pickerNormal", CreatePickerStyle(200d));
            resources.Add("pickerLarge", CreatePickerStyle(300d));
            resources.Add("pickerExLarge", CreatePickerStyle(500d));

            // Scroll views
            resources.Add("scrollWindow", new Style(typeof(ScrollView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 600d },
                    new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 500d },
                    new Setter { Property = ScrollView.OrientationProperty, Value = ScrollOrientation.Vertical },
                }
            });
            resources.Add("scrollDescriptionTop", new Style(typeof(ScrollView))
            {
                Setters =
                {
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = ScrollView.OrientationProperty, Value = ScrollOrientation.Vertical },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 600d },
                }
            });
            resources.Add("scrollDescriptionSmall", new Style(typeof(ScrollView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 240d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                }
            });

            // Frames
            resources.Add("frameSection", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.LightSlateGray },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(20d, 5d) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d) },
                }
            });
            resources.Add("frameSectionNoLine", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.Transparent },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(20d, 5d) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d) },
                }
            });
            resources.Add("frameForDescription", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.Black },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(20d, 5d) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d) },
                }
            });
            resources.Add("frameForTopDescription", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.Black },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10d, 5d) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, 0d, 20d) },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                }
            });
            resources.Add("frameLine", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.LightSlateGray },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(40d, 0d) },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0d) },
                }
            });
            resources.Add("frameItemLine", new Style(typeof(Frame))
            {
                Setters =
                {
                    new Setter { Property = Frame.OutlineColorProperty, Value = Color.LightSlateGray },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 5d) },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0d) },
                }
            });
        }

        /// <summary>
        /// Only WidthRequest varies between button keys, e.g. 175 for buttonHalf. Height stays 25
        /// and font size 13 for all of them.
        /// </summary>
        private static Style CreateButtonStyle(double width)
        {
            return new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.BorderColorProperty, Value = Color.DarkSlateGray },
                    new Setter { Property = Button.BorderRadiusProperty, Value = 5 },
                    new Setter { Property = Button.BorderWidthProperty, Value = 1.5 },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = width },
                    new Setter { Property = Button.TextColorProperty, Value = Color.Black },
                    new Setter { Property = Button.FontSizeProperty, Value = 13d },
                    new Setter { Property = Button.CornerRadiusProperty, Value = 5 },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.LightGray },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                }
            };
        }

        /// <summary>
        /// Optional setters are added only when asked for. For example, entryNameEdit (12, false,
        /// 200, 25, false) gets MaxLength 12 but no IsPassword or text-alignment setter.
        /// </summary>
        private static Style CreateEntryStyle(int? maxLength, bool isPassword, double width, double height, bool alignStart)
        {
            var style = new Style(typeof(Entry));

            if (maxLength.HasValue)
            {
                style.Setters.Add(new Setter { Property = InputView.MaxLengthProperty, Value = maxLength.Value });
            }

            if (isPassword)
            {
                style.Setters.Add(new Setter { Property = Entry.IsPasswordProperty, Value = true });
            }

            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = width });
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = height });
            style.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
            style.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 13d });
            // The placeholder text is read once, when the style is built. The setter keeps that
            // string.
            style.Setters.Add(new Setter { Property = Entry.PlaceholderProperty, Value = CalsaRia.Properties.Resources.COMMON_Msg_Placeholder });
            style.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.Olive });

            if (alignStart)
            {
                style.Setters.Add(new Setter { Property = Entry.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            }

            return style;
        }

        /// <summary>
        /// The minimum width of 150 is below every width passed here (200, 300 and 500).
        /// </summary>
        private static Style CreatePickerStyle(double width)
        {
            return new Style(typeof(Picker))
            {
                Setters =
                {
                    new Setter { Property = Picker.FontSizeProperty, Value = 15d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = width },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 25d },
                    new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 150d },
                    new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 25d },
                }
            };
        }
    }
}
