// Stand-in for Xamarin.Forms.Platform.UWP: the renderer bases the UWP head's renderers derive from. A
// renderer gets its element through SetElement, makes its native control (a plain object that
// keeps what is set on it) and calls OnElementChanged; nothing is drawn. PlatformEffect attaches
// to nothing.
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Xamarin.Forms.Platform.UWP
{
    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : class
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class FormsTextBox : Control
    {
    }

    public class FormsComboBox : Control
    {
    }

    public abstract class ViewRenderer<TElement, TNativeElement> : IVisualElementRenderer
        where TElement : View
        where TNativeElement : Control, new()
    {
        public TElement Element { get; private set; }

        public TNativeElement Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            if (e.NewElement != null && Control == null)
            {
                Control = new TNativeElement();
            }
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsTextBox>
    {
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsTextBox>
    {
    }

    public class PickerRenderer : ViewRenderer<Picker, FormsComboBox>
    {
    }

    public class PlatformEffect : PlatformEffect<FrameworkElement, FrameworkElement>
    {
        protected override void OnAttached()
        {
        }

        protected override void OnDetached()
        {
        }
    }
}
