// What a person sees and uses, read from the Xamarin.Forms tree: the page or popup on top (or an
// open alert), its visible elements by name (x:Name or AutomationId, a repeated one as Name#n; unnamed ones as Type#n) with
// text or value, whether they are enabled and whether a round check box is ticked, and list rows by
// index. It also does the platform's part of showing pages: the shown page is sent Appearing and
// Disappearing, the UWP head's renderers are given each element once, and alerts and action sheets wait for
// an answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SignaturePad.Forms;
using Sydabex.Mobile.UserControl;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.UWP;

namespace Sydabex.Host
{
    internal sealed class Screen
    {
        private readonly List<object> _dialogs = new List<object>();
        private readonly ConditionalWeakTable<Element, object> _rendered = new ConditionalWeakTable<Element, object>();
        private readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _rowViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        private readonly List<(Type Element, Type Renderer)> _renderers;
        private Page _main;
        private Page _shown;

        public Screen()
        {
            // Every renderer type in the UWP head is kept, paired with the element type it serves;
            // Xamarin.Forms instead registers one renderer per element type through ExportRenderer
            // attributes.
            _renderers = Assembly.Load(new AssemblyName("Sydabex.Mobile.UWP")).GetTypes()
                .Where(type => !type.IsAbstract && typeof(IVisualElementRenderer).IsAssignableFrom(type))
                .Select(type => (ElementTypeOf(type), type)).ToList();
            // Alerts and action sheets are queued until a command answers them, whereas the UWP
            // platform shows them at once as a dialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Device.BeginInvokeOnMainThread(() => _dialogs.Add(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Device.BeginInvokeOnMainThread(() => _dialogs.Add(args)));
        }

        /// <summary>
        /// Sends Appearing to the page that is now shown and Disappearing to the one that left; the
        /// pages on screen count as having a platform, so their alerts are sent.
        /// </summary>
        public void Settle()
        {
            var main = Application.Current?.MainPage;
            foreach (var page in new[] { main, ShownPage(main), Top() }.Where(item => item != null && !item.IsPlatformEnabled))
            {
                page.IsPlatformEnabled = true;
            }

            if (main != _main)
            {
                _main?.SendDisappearing();
                _main = main;
                _main?.SendAppearing();
            }

            var shown = ShownPage(main);
            if (shown != _shown)
            {
                _shown?.SendDisappearing();
                _shown = shown;
                _shown?.SendAppearing();
            }
        }

        public void Execute(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return;
            }

            var command = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? line.Trim().Substring(parts[0].Length).Trim() : string.Empty;
            if (command == "tap" && parts.Length > 1)
            {
                parts[1] = rest.Trim('"');
            }
            else if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
            {
                // A name with spaces is given in double quotes.
                parts = new[] { parts[0], rest.Substring(1, rest.IndexOf('"', 1) - 1), rest.Substring(rest.IndexOf('"', 1) + 1).Trim() };
            }

            var view = Read();
            if (command == "page")
            {
                Console.Write(view.Text);
                return;
            }

            if (command == "back")
            {
                Back();
                return;
            }

            if (parts.Length < 2 || (command != "tap" && parts.Length < 3))
            {
                Console.WriteLine("Commands: page | tap NAME | type NAME TEXT | pick NAME INDEX | row LIST INDEX | draw PAD X,Y X,Y ... | back | quit (a NAME with spaces in double quotes)");
                return;
            }

            var target = view.Find(parts[1]);
            if (target == null)
            {
                Console.WriteLine($"No '{parts[1]}' on the screen (see: page).");
                return;
            }

            if (target.Action != null)
            {
                target.Action();
                return;
            }

            if (target.Element is VisualElement visual && !IsEnabled(visual))
            {
                Console.WriteLine($"'{target.Key}' is disabled.");
                return;
            }

            switch (command)
            {
                case "tap":
                    Tap(target.Element);
                    break;
                case "type":
                    Type(target.Element, parts[2]);
                    break;
                case "pick":
                    Pick(target.Element, parts[2]);
                    break;
                case "row":
                    SelectRow(target, parts[2]);
                    break;
                case "draw":
                    Draw(target.Element, parts[2]);
                    break;
                default:
                    Console.WriteLine($"Unknown command '{command}'.");
                    break;
            }
        }

        private static Page ShownPage(Page page)
        {
            var modal = page?.Navigation.ModalStack;
            if (modal != null && modal.Count > 0)
            {
                page = modal[modal.Count - 1];
            }

            while (true)
            {
                switch (page)
                {
                    case NavigationPage navigation:
                        page = navigation.CurrentPage;
                        break;
                    case MasterDetailPage masterDetail:
                        page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                        break;
                    case FlyoutPage flyout:
                        page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                        break;
                    case MultiPage<Page> multi:
                        page = multi.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        private static Page Top()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            return popups.Count > 0 ? popups[popups.Count - 1] : ShownPage(Application.Current?.MainPage);
        }

        private static bool IsEnabled(VisualElement element)
        {
            for (Element item = element; item != null; item = item.Parent)
            {
                if (item is VisualElement visual && !visual.IsEnabled)
                {
                    return false;
                }
            }

            return true;
        }

        private Listing Read()
        {
            var view = new Listing();
            var dialog = _dialogs.LastOrDefault();
            if (dialog is AlertArguments alert)
            {
                view.Line(0, $"Alert \"{alert.Title}\": {alert.Message}");
                if (alert.Accept != null)
                {
                    view.Add(1, "Accept", alert.Accept, () => Answer(alert, () => alert.SetResult(true)));
                }

                view.Add(1, "Cancel", alert.Cancel, () => Answer(alert, () => alert.SetResult(false)));
                return view;
            }

            if (dialog is ActionSheetArguments sheet)
            {
                view.Line(0, $"Action sheet \"{sheet.Title}\"");
                var number = 0;
                foreach (var button in sheet.Buttons.Where(item => item != null))
                {
                    view.Add(1, "Button#" + ++number, button, () => Answer(sheet, () => sheet.SetResult(button)));
                }

                if (sheet.Destruction != null)
                {
                    view.Add(1, "Destruction", sheet.Destruction, () => Answer(sheet, () => sheet.SetResult(sheet.Destruction)));
                }

                if (sheet.Cancel != null)
                {
                    view.Add(1, "Cancel", sheet.Cancel, () => Answer(sheet, () => sheet.SetResult(sheet.Cancel)));
                }

                return view;
            }

            var page = Top();
            if (page == null)
            {
                view.Line(0, "(no page yet)");
                return view;
            }

            view.Line(0, $"{(page is PopupPage ? "Popup" : "Page")} {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? string.Empty : " \"" + page.Title + "\"")}");
            new Walk(this, view, string.Empty).Visit(page, 0);
            return view;
        }

        private void Answer(object dialog, Action answer)
        {
            _dialogs.Remove(dialog);
            answer();
        }

        private void Back()
        {
            var dialog = _dialogs.LastOrDefault();
            if (dialog != null)
            {
                _dialogs.Remove(dialog);
                (dialog as AlertArguments)?.SetResult(false);
                (dialog as ActionSheetArguments)?.SetResult(((ActionSheetArguments)dialog).Cancel);
                return;
            }

            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                // Rg.Plugins.Popup closes the top popup unless the popup's own back handler keeps it.
                var popup = popups[popups.Count - 1];
                var handler = popup.GetType().GetMethod("OnBackButtonPressed", BindingFlags.Instance | BindingFlags.NonPublic);
                var keeps = handler.DeclaringType.Assembly != typeof(Page).Assembly && handler.DeclaringType != typeof(PopupPage) && popup.SendBackButtonPressed();
                if (!keeps)
                {
                    PopupNavigation.Instance.RemovePageAsync(popup);
                }

                return;
            }

            if (Application.Current?.MainPage?.SendBackButtonPressed() != true)
            {
                Console.WriteLine("Nothing to go back to.");
            }
        }

        private static void Tap(Element element)
        {
            switch (element)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case SearchBar searchBar:
                    searchBar.OnSearchButtonPressed();
                    return;
                case ImageButton imageButton:
                    imageButton.SendClicked();
                    return;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    return;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                case RadioButton radio:
                    radio.IsChecked = true;
                    return;
            }

            // Only the first tap recognizer of the nearest view that has one is fired, and its
            // NumberOfTapsRequired is not checked; on UWP each tap recognizer on the tapped view
            // fires when the tap count matches.
            for (var item = element; item != null; item = item.Parent)
            {
                if (item is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                {
                    tap.SendTapped(view);
                    return;
                }
            }

            if (element.GetType().GetProperty("Command")?.GetValue(element) is ICommand command)
            {
                var parameter = element.GetType().GetProperty("CommandParameter")?.GetValue(element);
                if (command.CanExecute(parameter))
                {
                    command.Execute(parameter);
                }

                return;
            }

            Console.WriteLine("Nothing happens on a tap there.");
        }

        private static void Type(Element element, string text)
        {
            var visual = (VisualElement)element;
            // The whole text is set in one step, so TextChanged fires once and Completed never
            // fires, whereas UWP renderers update Text on each keystroke and send Completed on
            // Enter; focus is raised and dropped around the change as a visit to the field would.
            visual.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            switch (element)
            {
                case DatePicker datePicker:
                    datePicker.Date = DateTime.Parse(text);
                    break;
                case TimePicker timePicker:
                    timePicker.Time = TimeSpan.Parse(text);
                    break;
                case InputView _:
                    element.SetValueFromRenderer(BindablePropertyOf(element, "TextProperty"), text);
                    break;
                default:
                    Console.WriteLine("That is not a text field.");
                    break;
            }

            visual.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        private static void Pick(Element element, string index)
        {
            if (!(element is Picker picker) || !int.TryParse(index, out var selected) || selected < 0 || selected >= picker.Items.Count)
            {
                Console.WriteLine("Give a picker and the index of one of its choices.");
                return;
            }

            picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            picker.SelectedIndex = selected;
            picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        private static void Draw(Element element, string points)
        {
            var stroke = new List<Point>();
            foreach (var xy in points.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(point => point.Split(',')))
            {
                if (xy.Length != 2 || !double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) || !double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                {
                    stroke.Clear();
                    break;
                }

                stroke.Add(new Point(x, y));
            }

            if (!(element is SignaturePadView pad) || stroke.Count == 0)
            {
                Console.WriteLine("Give a signature pad and the stroke's points as X,Y X,Y ...");
                return;
            }

            pad.SignaturePadCanvas.AddStroke(stroke);
        }

        private static void SelectRow(Shown list, string index)
        {
            if (list.Rows == null || !int.TryParse(index, out var selected) || selected < 0 || selected >= list.Rows.Count)
            {
                Console.WriteLine("Give a list and the index of one of its rows.");
                return;
            }

            list.Rows[selected].Select();
        }

        private static BindableProperty BindablePropertyOf(Element element, string name)
        {
            return (BindableProperty)element.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        }

        private static Type ElementTypeOf(Type renderer)
        {
            for (var type = renderer; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ViewRenderer<,>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            // A renderer not built on ViewRenderer<,> is matched to every visual element here,
            // whereas Xamarin.Forms uses the element type named in the renderer's export
            // attribute.
            return typeof(VisualElement);
        }

        private void Render(Element element)
        {
            if (!(element is VisualElement visual) || _rendered.TryGetValue(element, out _))
            {
                return;
            }

            _rendered.Add(element, null);
            // Every matching renderer is created, given the element and then dropped, whereas the
            // UWP platform attaches one renderer per element and keeps it to draw and update the
            // control.
            foreach (var (elementType, rendererType) in _renderers.Where(item => item.Element.IsInstanceOfType(element)))
            {
                try
                {
                    ((IVisualElementRenderer)Activator.CreateInstance(rendererType)).SetElement(visual);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"[Host] {rendererType.Name} failed: {e.Message}");
                }
            }
        }

        private List<Row> RowsOf(Element list)
        {
            var rows = new List<Row>();
            if (list is ListView listView)
            {
                ITemplatedItemsList<Cell> cells = listView.TemplatedItems;
                for (var group = 0; group < (listView.IsGroupingEnabled ? cells.Count : 1); group++)
                {
                    var items = listView.IsGroupingEnabled ? cells.GetGroup(group) : cells;
                    for (var index = 0; index < items.Count; index++)
                    {
                        var cell = items[index];
                        int groupIndex = group, inGroup = index;
                        rows.Add(new Row(cell, () =>
                        {
                            if (listView.IsGroupingEnabled)
                            {
                                listView.NotifyRowTapped(groupIndex, inGroup, cell);
                            }
                            else
                            {
                                listView.NotifyRowTapped(inGroup, cell);
                            }
                        }));
                    }
                }
            }
            else if (list is ItemsView itemsView && itemsView.ItemsSource != null)
            {
                // Each item's view is built once from its template and cached per list and item,
                // so every row exists whether or not it would be visible, whereas UWP builds and
                // recycles containers as rows scroll into view.
                var views = _rowViews.GetOrCreateValue(itemsView);
                foreach (var item in itemsView.ItemsSource.Cast<object>())
                {
                    if (!views.TryGetValue(item, out var content))
                    {
                        var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
                        // An item with no template is shown as a label of its ToString text, as a
                        // UWP list shows an untemplated item.
                        content = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                        content.BindingContext = item;
                        content.Parent = itemsView;
                        views[item] = content;
                    }

                    rows.Add(new Row(content, () =>
                    {
                        if (itemsView is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
                        {
                            selectable.SelectedItem = item;
                        }
                        else
                        {
                            Console.WriteLine("The rows of this list are not selectable.");
                        }
                    }));
                }
            }

            return rows;
        }

        private static string Describe(Element element)
        {
            switch (element)
            {
                case Entry entry when entry.IsPassword:
                    return Quote(new string('*', entry.Text?.Length ?? 0)) + Placeholder(entry.Text, entry.Placeholder);
                case InputView input:
                    return Quote(input.Text) + Placeholder(input.Text, input.Placeholder);
                case Picker picker:
                    var choice = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : string.Empty;
                    return Quote(choice) + " choices: " + string.Join(", ", picker.Items.Select((item, index) => $"{index} {item}"));
                case DatePicker datePicker:
                    return Quote(datePicker.Date.ToString("d"));
                case TimePicker timePicker:
                    return Quote(timePicker.Time.ToString(@"hh\:mm"));
                case Switch toggle:
                    return toggle.IsToggled ? "on" : "off";
                case CheckBox checkBox:
                    return checkBox.IsChecked ? "checked" : "unchecked";
                case RadioButton radio:
                    return Quote(radio.Content?.ToString()) + (radio.IsChecked ? " checked" : string.Empty);
                case Slider slider:
                    return slider.Value.ToString();
                case Stepper stepper:
                    return stepper.Value.ToString();
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "busy" : null;
                case ProgressBar progress:
                    return progress.Progress.ToString("P0");
                case ImageButton imageButton:
                    return Quote(imageButton.Source?.ToString());
                case Button button:
                    return Quote(button.Text);
                case SignaturePadView pad:
                    return $"{pad.SignaturePadCanvas.Strokes.Count} strokes";
            }

            var text = element.GetType().GetProperty("Text")?.GetValue(element) as string;
            if (string.IsNullOrEmpty(text) && element.GetType().GetProperty("FormattedText")?.GetValue(element) is object formatted)
            {
                text = formatted.GetType().GetProperty("Spans")?.GetValue(formatted) is IEnumerable spans
                    ? string.Concat(spans.Cast<object>().Select(span => span.GetType().GetProperty("Text")?.GetValue(span) as string))
                    : formatted.ToString();
            }

            return string.IsNullOrEmpty(text) ? null : Quote(text);
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\n", "\\n") + "\"";
        }

        private static string Placeholder(string text, string placeholder)
        {
            return string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(placeholder) ? $" (placeholder \"{placeholder}\")" : string.Empty;
        }

        private sealed class Row
        {
            public Row(Element content, Action select)
            {
                Content = content;
                Select = select;
            }

            public Element Content { get; }

            public Action Select { get; }
        }

        private sealed class Shown
        {
            public string Key { get; set; }

            public string Text { get; set; }

            public Element Element { get; set; }

            public Action Action { get; set; }

            public List<Row> Rows { get; set; }

            public string Line { get; set; }
        }

        private sealed class Listing
        {
            private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

            public List<Shown> Items { get; } = new List<Shown>();

            public string Text => _text.ToString();

            public void Line(int depth, string line)
            {
                _text.Append(new string(' ', depth * 2)).AppendLine(line);
            }

            public void Add(int depth, string key, string text, Action action)
            {
                Items.Add(new Shown { Key = key, Text = text, Action = action });
                Line(depth, $"{key}: {Quote(text)}");
            }

            public void Add(int depth, Shown shown, string line)
            {
                shown.Line = line;
                Items.Add(shown);
                Line(depth, line);
            }

            public Shown Find(string name)
            {
                return Items.FirstOrDefault(item => string.Equals(item.Key, name, StringComparison.OrdinalIgnoreCase))
                    ?? Items.FirstOrDefault(item => item.Text != null && string.Equals(item.Text, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        private sealed class Walk
        {
            private readonly Screen _screen;
            private readonly Listing _view;
            private readonly string _prefix;
            private readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

            public Walk(Screen screen, Listing view, string prefix)
            {
                _screen = screen;
                _view = view;
                _prefix = prefix;
            }

            public List<string> Texts { get; } = new List<string>();

            public void Visit(Element element, int depth)
            {
                if (element is VisualElement visual && !visual.IsVisible)
                {
                    return;
                }

                _screen.Render(element);
                var isList = element is ListView || element is ItemsView;
                var name = element.StyleId ?? element.AutomationId;
                var text = element is Page ? null : Describe(element);
                var tappable = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
                if (text != null || isList || tappable)
                {
                    if (name == null && !isList && !tappable && element is Label && _prefix.Length > 0)
                    {
                        // Plain labels in a list row make up the row's line.
                        Texts.Add(text.Trim('"'));
                    }
                    else
                    {
                        Show(element, name, text, depth++, isList);
                    }
                }

                if (isList)
                {
                    // The platform shows a list's header and footer with its rows.
                    if (element is ListView listView)
                    {
                        foreach (var part in new[] { listView.HeaderElement, listView.FooterElement }.Where(part => part != null))
                        {
                            Visit(part, depth);
                        }
                    }

                    return;
                }

                foreach (var child in ((IElementController)element).LogicalChildren)
                {
                    Visit(child, depth);
                }
            }

            private void Show(Element element, string name, string text, int depth, bool isList)
            {
                var typeName = element.GetType().Name;
                // A repeated name is numbered from its second element on, as unnamed ones are by type.
                var counted = name ?? typeName + "#";
                _counts.TryGetValue(counted, out var count);
                _counts[counted] = ++count;
                var key = _prefix + (name != null && count == 1 ? name : (name ?? typeName) + "#" + count);
                var shown = new Shown { Key = key, Element = element, Text = text?.Trim('"') };
                var disabled = element is VisualElement visual && !IsEnabled(visual) ? " [disabled]" : string.Empty;
                var type = name == null ? string.Empty : $" ({typeName})";
                var ticked = element is CircleCheckbox box && box.IsChecked ? " [ticked]" : string.Empty;
                if (!isList)
                {
                    _view.Add(depth, shown, $"{key}{type}: {text ?? "(tappable)"}{ticked}{disabled}");
                    return;
                }

                shown.Rows = _screen.RowsOf(element);
                _view.Add(depth, shown, $"{key}{type}: {shown.Rows.Count} rows{disabled}");
                for (var index = 0; index < shown.Rows.Count; index++)
                {
                    var row = new Walk(_screen, new Listing(), $"{key}[{index}].");
                    row.Visit(shown.Rows[index].Content, 0);
                    _view.Line(depth + 1, $"[{index}] {string.Join(" | ", row.Texts)}");
                    foreach (var item in row._view.Items)
                    {
                        _view.Add(depth + 2, item, item.Line);
                    }
                }
            }
        }
    }
}
