// Stand-in for Prism.Forms' EventToCommandBehavior (package not served here): when the named event
// of the control it is attached to fires, it runs Command. It takes the control's BindingContext, so
// {Binding} on it reaches the page's view model.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]

namespace Prism.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(
            nameof(EventName), typeof(string), typeof(EventToCommandBehavior),
            propertyChanged: (bindable, oldValue, newValue) => ((EventToCommandBehavior)bindable).Subscribe());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        private VisualElement _associatedObject;
        private EventInfo _event;
        private Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnAssociatedBindingContextChanged;
            Subscribe();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            bindable.BindingContextChanged -= OnAssociatedBindingContextChanged;
            _associatedObject = null;
            BindingContext = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnAssociatedBindingContextChanged(object sender, EventArgs e) => BindingContext = _associatedObject?.BindingContext;

        private void Subscribe()
        {
            Unsubscribe();
            if (_associatedObject == null || string.IsNullOrEmpty(EventName)) return;
            _event = _associatedObject.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{_associatedObject.GetType().Name} has no event named '{EventName}'.");
            // OnEvent's (object, EventArgs) takes any event's arguments, so it fits every handler type.
            _handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent))
                .CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(_associatedObject, _handler);
        }

        private void Unsubscribe()
        {
            if (_event != null && _associatedObject != null) _event.RemoveEventHandler(_associatedObject, _handler);
            _event = null;
            _handler = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var command = Command;
            // Only CommandParameter reaches the command; the event's arguments never do, whereas
            // Prism's behavior passes them when CommandParameter is null and offers converter and
            // path options that this stub lacks.
            var parameter = CommandParameter;
            if (command != null && command.CanExecute(parameter)) command.Execute(parameter);
        }
    }
}
