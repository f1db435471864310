/*
 * Attaching stores the view, copies its binding context and follows later context changes, then
 * hooks the event named by EventName through reflection, with OnEvent as the handler. When the
 * event fires, OnEvent picks the parameter and runs the command only if CanExecute allows it.
 * Changing EventName while attached moves the handler from the old event to the new one. Detaching
 * unhooks the handler and drops the view. A name the view has no event for throws
 * ArgumentException.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Behavior
{
    /// <summary>
    /// Runs Command when the attached view raises the event named by EventName. The command gets
    /// CommandParameter if set, else the event args passed through Converter, else the event args.
    /// The behavior takes the view's binding context so its bindings resolve against the view
    /// model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null, propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty ConverterProperty =
            BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// Kept so the same delegate instance can be removed from the event later.
        /// </summary>
        private Delegate _eventHandler;

        public View AssociatedObject { get; private set; }

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IValueConverter Converter
        {
            get { return (IValueConverter)GetValue(ConverterProperty); }
            set { SetValue(ConverterProperty, value); }
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            if (bindable.BindingContext != null)
            {
                // A context already present at attach time is taken now, since no change event
                // will come for it.
                BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += OnBindingContextChanged;
            // If EventName was set before attaching, OnEventNameChanged returned early, so the
            // event is hooked here.
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Unhooked before AssociatedObject is cleared, since deregistering needs the view.
            DeregisterEvent(EventName);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Takes the view's current context, or null when there is no attached view.
            BindingContext = AssociatedObject?.BindingContext;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        private void RegisterEvent(string name)
        {
            // With no name or no view yet there is nothing to hook; the name is hooked later, on
            // attach.
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null)
            {
                return;
            }

            // GetRuntimeEvent finds the type's public events by exact name, inherited ones
            // included.
            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo == null)
            {
                throw new ArgumentException($"EventToCommandBehavior: can't register the '{name}' event.");
            }

            var methodInfo = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // OnEvent takes (object, object), so it can be bound to any event handler type whose
            // sender and args are reference types.
            _eventHandler = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(AssociatedObject, _eventHandler);
        }

        private void DeregisterEvent(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || _eventHandler == null || AssociatedObject == null)
            {
                return;
            }

            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo == null)
            {
                throw new ArgumentException($"EventToCommandBehavior: can't de-register the '{name}' event.");
            }

            eventInfo.RemoveEventHandler(AssociatedObject, _eventHandler);
            // Cleared so that a second deregistration does nothing.
            _eventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            // Events that fire before a command is bound do nothing.
            if (Command == null)
            {
                return;
            }

            object resolvedParameter;
            if (CommandParameter != null)
            {
                resolvedParameter = CommandParameter;
            }
            else if (Converter != null)
            {
                // The converter gets no parameter and no culture.
                resolvedParameter = Converter.Convert(eventArgs, typeof(object), null, null);
            }
            else
            {
                resolvedParameter = eventArgs;
            }

            // The command decides using the resolved parameter, and a false CanExecute drops the
            // event silently.
            if (Command.CanExecute(resolvedParameter))
            {
                Command.Execute(resolvedParameter);
            }
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            // Before attaching there is nothing to move, because OnAttachedTo hooks the name then.
            if (behavior.AssociatedObject == null)
            {
                return;
            }

            // The old name is unhooked first, so the handler is never on two events at once.
            behavior.DeregisterEvent((string)oldValue);
            behavior.RegisterEvent((string)newValue);
        }
    }
}
