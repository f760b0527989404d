/*
 * Runs an ICommand whenever a named CLR event fires on an element, set up through the Command and
 * EventName attached properties. Each property's change callback records its value in a static
 * per-element table. Once both a command and an event name are present, reflection finds the event
 * on the element's runtime type and subscribes a delegate built with expression trees to match
 * that event's handler signature. The two properties may be set in either order, because attaching
 * waits until both exist. For FrameworkElements, Unloaded unsubscribes and forgets the entry, and
 * Loaded rebuilds it from the current property values.
 */
namespace LordeNo.UI.Common
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Class is a hook class for executing Commands attached to any given Windows object.
    /// </summary>
    public class AttachedCommandForEvent : DependencyObject
    {
        /// <summary>
        /// Just Wrapping the Attached command - nothing too fholy here
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached
                                                ("Command",
                                                typeof(ICommand),
                                                typeof(AttachedCommandForEvent),
                                                new UIPropertyMetadata(CommandChanged));


        /// <summary>
        /// Holds the event's name as a string. It is looked up with Type.GetEvent on the element's
        /// runtime type, so it must name a public event of that type, spelled exactly.
        /// </summary>
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.RegisterAttached
                                                ("EventName",
                                                typeof(string),
                                                typeof(AttachedCommandForEvent),
                                                new UIPropertyMetadata(EventNameChanged));


        /// <summary>
        /// Per-element state: the command to run, the event name, and the delegate that was
        /// subscribed for them.
        /// </summary>
        private sealed class CommandParameter
        {
            /// <summary>
            /// Returns a fresh instance on every access, so no two elements share one state object.
            /// </summary>
            public static CommandParameter Default { get { return new CommandParameter(); } }
            public ICommand Command { get; set; }
            public string EventName { get; set; }
            /// <summary>
            /// Keeps the exact delegate handed to AddEventHandler, because RemoveEventHandler only
            /// detaches when it is given that same instance.
            /// </summary>
            public Delegate Callback { get; set; }
        }

        /// <summary>
        /// Shortcut for all Dependency Data Objects of our views 
        /// </summary>
        private static IDictionary<DependencyObject, CommandParameter> Parameter { get; set; }


        static AttachedCommandForEvent()
        {
            // One table for the whole process, keyed by element reference. An entry keeps its
            // element reachable until the command is cleared or, for FrameworkElements, the
            // element unloads.
            Parameter = new Dictionary<DependencyObject, CommandParameter>();
        }


        #region getter/setter functions of attached Parameters

        /// <summary>
        /// These four accessors follow the Get/Set naming that XAML needs in order to read and
        /// write attached properties.
        /// </summary>
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand) obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static string GetEventName(DependencyObject obj)
        {
            return (string) obj.GetValue(EventNameProperty);
        }

        public static void SetEventName(DependencyObject obj, string value)
        {
            obj.SetValue(EventNameProperty, value);
        }

        #endregion


        #region Callbacks

        /// <summary>
        /// At attaching new commands detaches possibly already attached Event-Handlers and attaches new onces.
        /// </summary>
        public static void CommandChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // Whichever of the two properties is set first creates the entry, and the other
            // callback later fills in its half.
            if (!Parameter.ContainsKey(dependencyObject))
                Parameter.Add(dependencyObject, CommandParameter.Default);  
            _HookLifetime(dependencyObject);

            // The old handler is detached, using the stored event name, before the command is
            // replaced. With no earlier command or no subscribed delegate there is nothing to
            // detach.
            if (Parameter[dependencyObject].Callback != null && args.OldValue != null)
                _RemoveEventHandler(dependencyObject);

            Parameter[dependencyObject].Command = args.NewValue as ICommand;

            // Clearing the command drops the whole entry, event name included, and leaves nothing
            // subscribed.
            if (Parameter[dependencyObject].Command == null) {
                Parameter.Remove(dependencyObject); 
                return; 
            }

            // Does nothing yet if EventName has not been set; EventNameChanged then completes the
            // subscription.
            _AttachEventHandler(dependencyObject);
        }

        /// <summary>
        /// When event changes, we need to reattach the command
        /// </summary>
        public static void EventNameChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!Parameter.ContainsKey(dependencyObject))
                Parameter.Add(dependencyObject, CommandParameter.Default);
            _HookLifetime(dependencyObject);

            // If no command is stored yet, the attach call below returns without subscribing, and
            // CommandChanged finishes the job later.
            Parameter[dependencyObject].EventName = args.NewValue as string;

            _AttachEventHandler(dependencyObject);
        }

        /// <summary>
        /// Drops the entry while the element is unloaded and rebuilds it when it is loaded again.
        /// </summary>
        private static void _HookLifetime(DependencyObject dependencyObject)
        {
            // Only FrameworkElements raise Loaded and Unloaded. Other objects keep their entry
            // until the command is set to null.
            var element = dependencyObject as FrameworkElement;
            if (element == null)
                return;
            // Removing before adding keeps exactly one subscription, even though both property
            // callbacks call this method. Removing a handler that is not subscribed has no effect.
            element.Loaded -= _OnLoaded;
            element.Loaded += _OnLoaded;
            element.Unloaded -= _OnUnloaded;
            element.Unloaded += _OnUnloaded;
        }

        /// <summary>
        /// Unsubscribes and removes the entry so the static table stops referencing the unloaded
        /// element.
        /// </summary>
        private static void _OnUnloaded(object sender, RoutedEventArgs e)
        {
            var dependencyObject = (DependencyObject) sender;
            if (!Parameter.ContainsKey(dependencyObject))
                return;
            if (Parameter[dependencyObject].Callback != null)
                _RemoveEventHandler(dependencyObject);
            Parameter.Remove(dependencyObject);
        }

        /// <summary>
        /// Rebuilds the entry from the attached property values after an unload removed it. If a
        /// delegate is already subscribed, for instance on the first load after both properties
        /// were set, it returns early so the event is not subscribed twice.
        /// </summary>
        private static void _OnLoaded(object sender, RoutedEventArgs e)
        {
            var dependencyObject = (DependencyObject) sender;
            if (!Parameter.ContainsKey(dependencyObject))
                Parameter.Add(dependencyObject, CommandParameter.Default);
            var parameter = Parameter[dependencyObject];
            if (parameter.Callback != null)
                return;
            parameter.Command = GetCommand(dependencyObject);
            parameter.EventName = GetEventName(dependencyObject);
            _AttachEventHandler(dependencyObject);
        }

        #endregion

        #region Reflection Helpers

        /// <summary>
        /// Detaches current event Handler
        /// </summary>
        private static void _RemoveEventHandler(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            // An element without an entry has nothing to detach, so this returns quietly.
            if (!Parameter.ContainsKey(dependencyObject))
                return;

            var parameter = Parameter[dependencyObject];

            if (parameter.Callback == null)
                throw new InvalidProgramException("Cannot remove Callback. Callback is null.");

            // The event is found again by name on the runtime type. A name the type lacks throws
            // below.
            var eventInfo = dependencyObject.GetType().GetEvent(parameter.EventName);
            if (eventInfo == null)
                throw new InvalidProgramException(string.Format("Cannot find am event with the name <{0}>.", parameter.EventName));

            eventInfo.RemoveEventHandler(dependencyObject, parameter.Callback);
        }

        /// <summary>
        /// Attaches an  event Handler
        /// </summary>
        private static void _AttachEventHandler(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
                throw new ArgumentNullException("dependencyObject");

            if (!Parameter.ContainsKey(dependencyObject))
                return;

            var parameter = Parameter[dependencyObject];

            // Both halves must be present. Until then this returns silently, which is what lets
            // the properties arrive in either order.
            if (parameter.Command == null || string.IsNullOrEmpty(parameter.EventName)) 
                return;

            var eventInfo = dependencyObject.GetType().GetEvent(parameter.EventName);
            // A misspelled or non-public event name fails here with an exception instead of being
            // ignored.
            if (eventInfo == null)
                throw new InvalidProgramException(string.Format("Cannot find am event with the name <{0}>.", parameter.EventName));

            // The lambda captures the state object, not the command, so it runs whichever command
            // is stored when the event fires. Execute gets null as its parameter, and CanExecute
            // is not consulted.
            parameter.Callback = _CreateHandler(eventInfo, new Action(() => { parameter.Command.Execute(null); }));

            eventInfo.AddEventHandler(dependencyObject, parameter.Callback);
        }

        /// <summary>
        /// rather nasty reflection magic... dynamically creates an event handler
        /// </summary>
        private static Delegate _CreateHandler(EventInfo eventInfo, Action method)
        {
            if (eventInfo == null)
                throw new ArgumentNullException("eventInfo");

            if (method == null)
                throw new ArgumentNullException("method");

            // The handler type's Invoke method gives the event's exact signature; for a
            // RoutedEventHandler that is (object, RoutedEventArgs).
            Type handlerType = eventInfo.EventHandlerType;
            var parameters = handlerType.GetMethod("Invoke").GetParameters();
            // Creates one expression parameter per delegate parameter, all named x and never read,
            // so the lambda accepts any event arguments and ignores them.
            var parametersAsExpression = parameters.Select(p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, "x"));
            // The body only calls Invoke on the Action, which is embedded as a constant.
            var body = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(method), method.GetType().GetMethod("Invoke"));
            var handler = System.Linq.Expressions.Expression.Lambda(body, parametersAsExpression.ToArray());
            // Compile yields a delegate of a type inferred from the parameters. CreateDelegate
            // then binds that delegate's Invoke as the target of a new delegate of the event's own
            // handler type, which AddEventHandler requires. The false argument is ignoreCase.
            return Delegate.CreateDelegate(handlerType, handler.Compile(), "Invoke", false);
        }

        #endregion
    }
}
