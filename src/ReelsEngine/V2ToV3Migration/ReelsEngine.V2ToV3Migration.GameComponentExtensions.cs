namespace ReelsEngine.V2ToV3Migration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Events;
    using Monosyne.Events.Filters;
    using Monosyne.Ext;
    using Monosyne.Ext.Exceptions;
    using Monosyne.Ext.Utils;
    using Monosyne.Fsm;
    using Monosyne.Models;
    using Monosyne.Renderers;
    using Monosyne.Scene.Components;
    using Monosyne.Scene.V2ToV3Migration;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Monosyne.Utils;

    using SceneObject = Monosyne.Scene.V2.SceneObject;
    using MoveToObject = MinigameEngine.Infrastructure.Executor.CustomAction.MoveToObject;

    /// <summary>
    ///     Extensions that work on both V2 scene objects and V3 nodes.
    /// </summary>
    public static class GameComponentExtensions
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Gets IsTouchable.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public static bool GetIsTouchable(this GameComponent gameComponent)
        {
            // On V2 the flag is read directly. On V3, touchable means the widget is not Disabled.
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).IsTouchable;
            }

            // Only WidgetNode has this notion on V3; other nodes throw.
            if (gameComponent is WidgetNode)
            {
                return !(gameComponent as WidgetNode).Disabled;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetIsTouchable'");
        }

        /// <summary>
        ///     Set down to true or false
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="isDown">
        ///     True or false.
        /// </param>
        public static void SetDown(this GameComponent gameComponent, bool isDown)
        {
            // V2 buttons use Down. On V3 the same pressed state is kept in Checked.
            if (gameComponent is Monosyne.Scene.V2.Widgets.AbstractButton)
            {
                (gameComponent as Monosyne.Scene.V2.Widgets.AbstractButton).Down = isDown;
                return;
            }

            if (gameComponent is AbstractButtonNode)
            {
                (gameComponent as AbstractButtonNode).Checked = isDown;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetDown'");
        }

        /// <summary>
        ///     Find all by id.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <typeparam name="T">
        ///     T must be AbstractNode or AbstractSceneObject
        /// </typeparam>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        public static List<T> FindAllById<T>(this GameComponent gameComponent, string id) where T : class
        {
            // Adapters under this component are searched before the component itself, so a match
            // across a V2/V3 seam wins over a plain match. The first adapter with a non-empty
            // result ends the search, so the order in which FindByType returns them decides which
            // match comes back.
            var findScene2Objects = gameComponent.FindByType<SceneObject2Node>();

            foreach (var node in findScene2Objects)
            {
                var list = FindAllByIdInternal<T>(node, id);
                if (!list.IsNullOrEmpty())
                {
                    return list;
                }
            }

            // Node2SceneObject adapters are tried only after every SceneObject2Node adapter has
            // come back empty.
            var findNodes = gameComponent.FindByType<Node2SceneObject>();

            foreach (var node in findNodes)
            {
                var list = FindAllByIdInternal<T>(node, id);
                if (!list.IsNullOrEmpty())
                {
                    return list;
                }
            }

            // If no adapter produced a match, the search falls back to the component's own tree.
            // This may return an empty list or null; callers should check with IsNullOrEmpty, as
            // the loops above do.
            return FindAllByIdInternal<T>(gameComponent, id);
        }

        /// <summary>
        ///     Find by id.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <returns>
        ///     The <see cref="GameComponent" />.
        /// </returns>
        public static GameComponent FindById(this GameComponent gameComponent, string id)
        {
            return FindById<GameComponent>(gameComponent, id);
        }

        /// <summary>
        ///     Gets the event filters.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        public static List<AbstractEventFilter> GetEventFilters(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).EventFilters;
            }

            if (gameComponent is ContainerNode)
            {
                return (gameComponent as ContainerNode).EventFilters;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetEventFilters' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Posts the state machine event (processing)
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="msg">
        ///     The msg.
        /// </param>
        /// <returns>
        ///     The <see cref="Task" />.
        /// </returns>
        public static Task PostStateMachineEventAsync(this GameComponent gameComponent, string msg)
        {
            if (gameComponent is SceneObject)
            {
                    return (gameComponent as SceneObject).PostStateMachineEventAsync(msg);
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).PostStateMachineEventAsync(msg, default(CancellationToken));
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'PostStateMachineEventAsync' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     The find by id.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <typeparam name="T">
        ///     T must be derived from GameComponent.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="GameComponent" />.
        /// </returns>
        public static T FindById<T>(this GameComponent gameComponent, string id) where T : GameComponent
        {
            // This uses the same order as FindAllById: SceneObject2Node adapters first, then
            // Node2SceneObject adapters, then the component itself. The first non-null hit is
            // returned.
            var findScene2Objects = gameComponent.FindByType<SceneObject2Node>();

            foreach (var node in findScene2Objects)
            {
                T component = FindByIdInternal<T>(node, id);
                if (component != null)
                {
                    return component;
                }

            }

            var findNodes = gameComponent.FindByType<Node2SceneObject>();

            foreach (var node in findNodes)
            {
                T component = FindByIdInternal<T>(node, id);
                if (component != null)
                {
                    return component;
                }

            }

            // This returns null when nothing matches, so the result must be null-checked.
            return FindByIdInternal<T>(gameComponent, id);
        }

        /// <summary>
        ///     The find by type.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <typeparam name="T">
        ///     T must be derived from GameComponent.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        public static List<T> FindByType<T>(this GameComponent gameComponent) where T : GameComponent
        {
            // Adapter types are checked before their base types, because SceneObject2Node is a
            // SceneObject and Node2SceneObject is an AbstractNode.
            if (gameComponent is SceneObject2Node)
            {
                var list = (gameComponent as SceneObject2Node).FindByType<T>();
                // When the adapter's own tree holds no T, the result comes from the wrapped side
                // instead. The two lists are never merged.
                if (list.Count <= 0)
                {
                    return (gameComponent as SceneObject2Node).Node.FindByType<T>();
                }

                return list;
            }

            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).FindByType<T>();
            }

            // This must stay above the AbstractNode branch, because Node2SceneObject is an
            // AbstractNode.
            if (gameComponent is Node2SceneObject)
            {
                var list = (gameComponent as Node2SceneObject).FindByType<T>();
                if (list.Count <= 0)
                {
                    return (gameComponent as Node2SceneObject).SceneObject.FindByType<T>();
                }

                return list;
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).FindByType<T>();
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'FindByType<T>' {(gameComponent == null ? " Component is null" : string.Empty)}");

        }

        /// <summary>
        ///     Adds an action.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="key">
        ///     The key.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        public static void AddAction(this GameComponent gameComponent, string key, AbstractIntervalAction value)
        {
            // For a V2 SceneObject the action is stored in its Actions dictionary. It is then also
            // passed to the general overload, which adds it to ActionsCollection if the component
            // is an IControlComponentHolder.
            var sceneObject2Node = gameComponent as SceneObject;
            // A key that is already present is left untouched, so the first action added under a
            // key is kept and later duplicates are silently dropped.
            if (sceneObject2Node != null && !sceneObject2Node.Actions.ContainsKey(key))
            {
                sceneObject2Node.Actions.Add(key, value);
            }

            // The cast to AbstractAction selects the other overload rather than recursing into
            // this one.
            AddAction(gameComponent, key, (AbstractAction)value);
        }

        /// <summary>
        ///     Adds an action.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="key">
        ///     The key.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        public static void AddAction(this GameComponent gameComponent, string key, AbstractAction value)
        {
            // Components that are not IControlComponentHolder are ignored with no exception,
            // unlike most methods here.
            var sceneObject2Node = gameComponent as IControlComponentHolder;
            // Adding a duplicate key is a silent no-op, so existing actions are never replaced.
            // Remove the key first to swap an action.
            if (sceneObject2Node != null && !sceneObject2Node.ActionsCollection.ContainsKey(key))
            {
                sceneObject2Node.ActionsCollection.Add(key, value);
            }
        }

        /// <summary>
        ///     Removes an action.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="key">
        ///     The key.
        /// </param>
        public static void RemoveAction(this GameComponent gameComponent, string key)
        {
            if (gameComponent is SceneObject)
            {
                var sceneObject2 = gameComponent as SceneObject;

                // Removing a key that is absent is a no-op.
                if (sceneObject2.Actions.ContainsKey(key))
                {
                    sceneObject2.Actions.Remove(key);
                }

                return;
            }

            if (gameComponent is ControlNode)
            {
                var node = gameComponent as ControlNode;

                if (node.Actions.ContainsKey(key))
                {
                    node.Actions.Remove(key);
                }

                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'RemoveAction' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Sets Touchable area.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="rectangle">
        ///     The rectangle.
        /// </param>
        public static void SetTouchableArea(this GameComponent gameComponent, Rectangle rectangle)
        {
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).TouchableArea = rectangle;
                return;
            }

            if (gameComponent is WidgetNode)
            {
                (gameComponent as WidgetNode).TouchableArea = rectangle;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetTouchableArea' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Gets Touchable area.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="Rectangle" />.
        /// </returns>
        public static Rectangle GetTouchableArea(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).TouchableArea;
            }

            if (gameComponent is WidgetNode)
            {
                return (gameComponent as WidgetNode).TouchableArea;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetTouchableArea' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Sets size.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        public static void SetSize(this GameComponent gameComponent, Size value)
        {
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).BoundingRect.Width = value.Width;
                (gameComponent as SceneObject).BoundingRect.Height = value.Height;
                return;
            }

            if (gameComponent is AbstractNode)
            {
                (gameComponent as AbstractNode).BoundingRect.Width = value.Width;
                (gameComponent as AbstractNode).BoundingRect.Height = value.Height;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetSize' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Gets size.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="Size" />.
        /// </returns>
        public static Size GetSize(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).BoundingRect.Size();
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).BoundingRect.Size();
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'GetSize' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Gets the actions.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="IReadOnlyDictionary{TKey,TValue}" />.
        /// </returns>
        public static IReadOnlyDictionary<string, AbstractIntervalAction> GetActions(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).Actions;
            }

            // V3 nodes store AbstractAction values, so the result is a fresh copy with each value
            // cast to AbstractIntervalAction. Changes to the returned dictionary do not reach the
            // node.
            if (gameComponent is ControlNode)
            {
                var node = gameComponent as ControlNode;
                if (node.Actions != null)
                {
                    var dictionary = new Dictionary<string, AbstractIntervalAction>();
                    foreach (var action in node.Actions)
                    {
                        // This throws InvalidCastException if any stored action is not an interval
                        // action.
                        dictionary.Add(action.Key, (AbstractIntervalAction)action.Value);
                    }

                    return dictionary;
                }
            }

            // This is also reached for a ControlNode whose Actions is null.
            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetActions' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Performs a breadth-first search on the game component hierarchy, searching for the
        ///     component starting at the given component along with it's set of children.
        /// </summary>
        /// <param name="gameComponent">
        ///     The game component.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <returns>
        ///     The component found or null if the search term couldn't be found.
        /// </returns>
        public static GameComponent BfSearch(this GameComponent gameComponent, string id)
        {
            return BfSearch<GameComponent>(gameComponent, id);
        }

        /// <summary>
        ///     Performs a breadth-first search on the game component hierarchy, searching for the
        ///     component starting at the given component along with it's set of children.
        /// </summary>
        /// <typeparam name="T">
        ///     Return type.
        /// </typeparam>
        /// <param name="gameComponent">
        ///     The game component.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <returns>
        ///     The component found or null if the search term couldn't be found.
        /// </returns>
        public static T BfSearch<T>(this GameComponent gameComponent, string id) where T : GameComponent
        {
            // For a SlotNode the children are searched one by one, each through the public
            // BfSearch. If none matches, control falls through to the type checks below, where
            // SlotNode, being a ControlNode, ends in the AbstractNode branch.
            if (gameComponent is SlotNode)
            {
                var node = gameComponent as SlotNode;

                foreach (var component in GetChildren(node))
                {
                    T component3 = BfSearch<T>(component, id);
                    if (component3 != null)
                    {
                        return component3;
                    }
                }
            }

            // SceneObject2Node is checked before SceneObject because it derives from it. The
            // wrapped node is searched only when the adapter's own search returns null.
            if (gameComponent is SceneObject2Node)
            {
                T component = (gameComponent as SceneObject2Node).BfSearch<T>(id);
                if (component == null)
                {
                    component = (gameComponent as SceneObject2Node).Node.BfSearch<T>(id);
                }

                return component;
            }

            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).BfSearch<T>(id);
            }

            // This must come before the AbstractNode branch, because Node2SceneObject is an
            // AbstractNode.
            if (gameComponent is Node2SceneObject)
            {
                T component2 = (gameComponent as Node2SceneObject).BfSearch<T>(id);
                if (component2 == null)
                {
                    component2 = (gameComponent as Node2SceneObject).SceneObject.BfSearch<T>(id);
                }

                return component2;
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).BfSearch<T>(id);
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'BfSearch<T>' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Get children.
        /// </summary>
        /// <param name="gameComponent">
        ///     GameComponent.
        /// </param>
        /// <returns>
        ///     List of GameComponent.
        /// </returns>
        public static IReadOnlyList<GameComponent> GetChildren(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).Children;
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).Children;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetChildren' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Get state machine.
        /// </summary>
        /// <param name="gameComponent">
        ///     GameCompoment
        /// </param>
        /// <returns>
        ///     BaseState.
        /// </returns>
        public static BaseState GetStateMachine(this GameComponent gameComponent)
        {
            // An adapter has no state machine of its own here; the one on its wrapped V3 node is
            // returned.
            var idBinder = gameComponent as SceneObject2Node;

            if (idBinder != null)
            {
                return GetStateMachine(idBinder.Node);
            }

            var sceneObject = gameComponent as SceneObject;

            if (sceneObject != null)
            {
                return sceneObject.StateMachine;
            }

            var node = gameComponent as ControlNode;

            if (node != null)
            {
                return node.StateMachine;
            }

            // This returns null, rather than throwing, for components without a state machine.
            // Callers such as GetAnimation rely on that.
            return null;
        }

        /// <summary>
        ///     Sets BlockEvents.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="isBlockEvents">
        ///     The is block events.
        /// </param>
        public static void SetBlockEvents(this GameComponent gameComponent, bool isBlockEvents)
        {
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).BlockEvents = isBlockEvents;
                return;
            }

            if (gameComponent is AbstractNode)
            {
                (gameComponent as AbstractNode).BlockEvents = isBlockEvents;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetBlockEvents' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Sets IsTouchble.
        /// </summary>
        /// <param name="gameComponent">
        ///     The game component.
        /// </param>
        /// <param name="isTouch">
        ///     Whether the component is touchable.
        /// </param>
        public static void SetIsTouchable(this GameComponent gameComponent, bool isTouch)
        {
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).IsTouchable = isTouch;
                return;
            }

            if (gameComponent is WidgetNode)
            {
                (gameComponent as WidgetNode).Disabled = !isTouch;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetIsTouchable' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        #region RemoveAndChild

        /// <summary>
        ///     Remove all children.
        /// </summary>
        /// <param name="gameComponent">
        ///     The GameComponent.
        /// </param>
        /// <param name="mode">
        ///     The component removal mode.
        /// </param>
        public static void RemoveAllChildren(
            this GameComponent gameComponent,
            ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).RemoveAllChildren(mode);
                return;
            }

            if (gameComponent is ContainerNode)
            {
                (gameComponent as ContainerNode).RemoveAllChildren(mode);
                return;
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'RemoveAllChildren' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Remove child.
        /// </summary>
        /// <param name="gameComponent">
        ///     The parent.
        /// </param>
        /// <param name="child">
        ///     The child.
        /// </param>
        /// <param name="mode">
        ///     The component removal mode.
        /// </param>
        public static void RemoveChild(
            this GameComponent gameComponent,
            GameComponent child,
            ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            // A null child is ignored, so it is safe to pass the result of a failed lookup.
            if (child == null)
            {
                return;
            }

            // Parent and child must belong to the same scene system. The only cross case handled
            // is a Node2SceneObject parent, whose wrapped scene object receives the V2 child.
            if (gameComponent is SceneObject && child is SceneObject)
            {
                (gameComponent as SceneObject).RemoveChild(child as SceneObject, mode);
                return;
            }

            if (gameComponent is Node2SceneObject && child is SceneObject)
            {
                (gameComponent as Node2SceneObject).SceneObject.RemoveChild(child as SceneObject, mode);
                return;
            }

            if (gameComponent is ContainerNode && child is AbstractNode)
            {
                (gameComponent as ContainerNode).RemoveChild(child as AbstractNode, mode);
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'AddContent' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Creates adapter.
        /// </summary>
        /// <param name="source">
        ///     The source.
        /// </param>
        /// <param name="target">
        ///     The target.
        /// </param>
        /// <returns>
        ///     The <see cref="GameComponent" />.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///     The exception.
        /// </exception>
        public static GameComponent CreateAdapter(this GameComponent source, GameComponent target)
        {
            // When both sides belong to the same system, the target is returned unchanged and no
            // wrapper is made.
            if (source is SceneObject)
            {
                if (target is SceneObject)
                {
                    return target as SceneObject;
                }

                if (target is AbstractNode)
                {
                    // A new adapter is created on every call, so calling twice for the same target
                    // yields two distinct wrappers. The fixed Id means every adapter made here
                    // shares the same id.
                    return new SceneObject2Node(((GameComponent)source).Game, target as AbstractNode) { Id = "CreateAdapter.SceneObject2Node" };
                }
            }

            // A component that is neither SceneObject nor AbstractNode, or an unmatched pair,
            // falls through to the exception.
            if (source is AbstractNode)
            {
                if (target is AbstractNode)
                {
                    return target as AbstractNode;
                }

                if (target is SceneObject)
                {
                    return new Node2SceneObject(((GameComponent)source).Game, target as SceneObject) { Id = "CreateAdapter.Node2SceneObject" };
                }
            }

            throw new ArgumentException($"Can not cast.{source} or {target} in 'CreateAdapter' {(source == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Add child.
        /// </summary>
        /// <param name="gameComponent">
        ///     The parent.
        /// </param>
        /// <param name="child">
        ///     The child.
        /// </param>
        /// <exception cref="ArgumentException">
        ///     The exception.
        /// </exception>
        public static void AddChild(this GameComponent gameComponent, GameComponent child)
        {
            // A null parent is ignored, but a child whose type fits no branch below still throws.
            if (gameComponent == null)
            {
                return;
            }

            if (gameComponent is SceneObject && child is SceneObject)
            {
                (gameComponent as SceneObject).AddChild(child as SceneObject);
                return;
            }

            // A V2 child under a Node2SceneObject goes into its wrapped scene object, which keeps
            // it in the V2 tree.
            if (gameComponent is Node2SceneObject && child is SceneObject)
            {
                (gameComponent as Node2SceneObject).SceneObject.AddChild(child as SceneObject);
                return;
            }

            if (gameComponent is ContainerNode && child is AbstractNode)
            {
                (gameComponent as ContainerNode).AddChild(child as AbstractNode);
                return;
            }

            // A V3 container placed under a SceneObject2Node is attached to the adapter's wrapped
            // node through a recursive call. Its V3 children therefore stay in a V3 tree.
            if (gameComponent is SceneObject2Node && child is ContainerNode)
            {
                AddChild((gameComponent as SceneObject2Node).Node, child as ContainerNode);
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'AddChild' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }
        #endregion

        /// <summary>
        ///     The change text.
        /// </summary>
        /// <param name="obj">
        ///     The scene object.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        // ReSharper disable once MethodOverloadWithOptionalParameter
        public static void ChangeText(this GameComponent obj, long value)
        {
            // Numbers are shown via ToCommaSeparatedString and then go through the string
            // overload.
            ChangeText(obj, value.ToCommaSeparatedString());
        }

        /// <summary>
        ///     The change text.
        /// </summary>
        /// <param name="obj">
        ///     The scene object.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        public static void ChangeText(this GameComponent obj, int value)
        {
            ChangeText(obj, value.ToCommaSeparatedString());
        }

        /// <summary>
        ///     The change text.
        /// </summary>
        /// <param name="obj">
        ///     The scene object.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        // ReSharper disable once MethodOverloadWithOptionalParameter
        public static void ChangeText(this GameComponent obj, double value)
        {
            ChangeText(obj, value.ToCommaSeparatedString());
        }

        /// <summary>
        ///     The change text.
        /// </summary>
        /// <param name="gameComponent">
        ///     The scene object.
        /// </param>
        /// <param name="value">
        ///     The value.
        /// </param>
        // ReSharper disable once MethodOverloadWithOptionalParameter
        public static void ChangeText(this GameComponent gameComponent, string value)
        {
            // Text changes are handed to TextHelpers for either scene system; other types throw.
            if (gameComponent is SceneObject)
            {
                TextHelpers.ChangeText(gameComponent as SceneObject, value);
                return;
            }

            if (gameComponent is AbstractNode)
            {
                TextHelpers.ChangeText(gameComponent as AbstractNode, value);
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'ChangeText' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     The start listening for the event denoting that the form is being clicked.
        /// </summary>
        /// <param name="gameComponent">
        ///     The scene object.
        /// </param>
        /// <param name="clicked">
        ///     The clicked.
        /// </param>
        public static void SubscribeOnClicked(this GameComponent gameComponent, Action clicked)
        {
            // Subscribing the same handler twice adds it twice, as with any C# event. Each
            // subscription needs its own UnsubscribeOnClicked.
            if (gameComponent is Monosyne.Scene.V2.Widgets.AbstractButton)
            {
                (gameComponent as Monosyne.Scene.V2.Widgets.AbstractButton).Clicked += clicked;
                return;
            }

            if (gameComponent is AbstractButtonNode)
            {
                (gameComponent as AbstractButtonNode).Clicked += clicked;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SubscribeOnClicked' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     The stop listening for the event denoting that the form is being clicked.
        /// </summary>
        /// <param name="gameComponent">
        ///     The scene object.
        /// </param>
        /// <param name="clicked">
        ///     The action to unsubscribe.
        /// </param>
        public static void UnsubscribeOnClicked(this GameComponent gameComponent, Action clicked)
        {
            if (gameComponent is Monosyne.Scene.V2.Widgets.AbstractButton)
            {
                (gameComponent as Monosyne.Scene.V2.Widgets.AbstractButton).Clicked -= clicked;
                return;
            }

            if (gameComponent is AbstractButtonNode)
            {
                (gameComponent as AbstractButtonNode).Clicked -= clicked;
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'UnsubscribeOnClicked' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Gets FramePulse.
        /// </summary>
        /// <param name="gameComponent">
        ///     The game component.
        /// </param>
        /// <returns>
        ///     The <see cref="IFramePulse" />.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///     The exception.
        /// </exception>
        public static IFramePulse GetFramePulse(this GameComponent gameComponent)
        {
            // SceneObject2Node is checked before SceneObject because it derives from it. Its pulse
            // comes from the Game of the wrapped node.
            if (gameComponent is SceneObject2Node)
            {
                 return ((GameComponent)(gameComponent as SceneObject2Node).Node).Game.FramePulse;
            }

            if (gameComponent is SceneObject)
            {
                return ((SceneObject)gameComponent).FramePulse;
            }

            // Node2SceneObject takes the pulse of its wrapped scene object, and this branch must
            // come before the AbstractNode branch.
            if (gameComponent is Node2SceneObject)
            {
                return (gameComponent as Node2SceneObject).SceneObject.FramePulse;
            }

            if (gameComponent is AbstractNode)
            {
                return ((GameComponent)gameComponent).Game.FramePulse;
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'GetFramePulse' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Sets the touchability of a button.
        /// </summary>
        /// <param name="button">
        ///     The button.
        /// </param>
        /// <param name="isTouchable">
        ///     The isTouchable.
        /// </param>
        /// <exception cref="ArgumentException">
        ///     The exception.
        /// </exception>
        public static void SetButtonsTouchability(this GameComponent button, bool isTouchable)
        {
            if (button is SceneObject)
            {
                ((SceneObject)button).IsTouchable = isTouchable;
                return;
            }

            // V3 widgets store the inverse flag, so touchable true sets Disabled to false.
            if (button is WidgetNode)
            {
                ((WidgetNode)button).Disabled = !isTouchable;
                return;
            }

            throw new ArgumentException(
                $"Can not cast.{button} in 'SetButtonsTouchability' {(button == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     The calculate transform model.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="TransformModel" />.
        /// </returns>
        public static TransformModel CalculateTransformModel(this GameComponent gameComponent)
        {
            if (gameComponent is SceneObject)
            {
                var sceneObject2 = gameComponent as SceneObject;
                return sceneObject2.CalculateTransformModel();
            }

            if (gameComponent is AbstractNode)
            {
                var node = gameComponent as AbstractNode;
                return node.CalculateTransformModel();
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'CalculateTransformModel' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     The isTextComponent.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        public static bool IsTextComponent(this GameComponent gameComponent)
        {
            // This is true only for text renderer types of either system and never throws,
            // including on null.
            return (gameComponent is Monosyne.Scene.V2.AbstractTextRendererSceneObject) || (gameComponent is AbstractTextRendererNode);
        }

        /// <summary>
        ///     Get FormattedTextRenderer.
        /// </summary>
        /// <param name="gameComponent">
        ///     GameComponent.
        /// </param>
        /// <returns>
        ///     ITextRenderer.
        /// </returns>
        public static ITextRenderer GetFormattedTextLine(this GameComponent gameComponent)
        {
            if (gameComponent is Monosyne.Scene.V2.AbstractTextRendererSceneObject)
            {
                return (gameComponent as Monosyne.Scene.V2.AbstractTextRendererSceneObject).TextRenderer;
            }

            if (gameComponent is AbstractTextRendererNode)
            {
                return ((AbstractTextRendererNode)gameComponent).TextRenderer;
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'GetFormattedTextLine' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Gets TextLineRenderer.
        /// </summary>
        /// <param name="gameComponent">
        ///     GameComponent.
        /// </param>
        /// <returns>
        ///     ITextLineRenderer.
        /// </returns>
        public static ITextLineRenderer GetTextLineRenderer(this GameComponent gameComponent)
        {
            // Only bitmap text components have a line renderer. Other text components throw here
            // even though IsTextComponent is true for them.
            if (gameComponent is Monosyne.Scene.V2.BitmapTextSceneObject)
            {
                return (gameComponent as Monosyne.Scene.V2.BitmapTextSceneObject).TextLineRenderer;
            }

            if (gameComponent is BitmapTextNode)
            {
                return (gameComponent as BitmapTextNode).TextLineRenderer;
            }

            throw new ArgumentException(
                $"Can not cast.{gameComponent} in 'GetFormattedTextLine' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Moves to a state using the specified event id. Also verifies that the given state id is active
        ///     or that action is performed
        ///     if the state id parameter is null.
        /// </summary>
        /// <param name="gameComponent">
        ///     The scene object.
        /// </param>
        /// <param name="eventId">
        ///     The event id to fire in order to transition to the given state.
        /// </param>
        /// <param name="fromStateId">
        ///     [Optional] The state it should only work to move from, specifying the state id will verify that
        ///     the current state machine state is that state id before sending the event to transition.
        /// </param>
        public static void ToState(this GameComponent gameComponent, string eventId, string fromStateId = null)
        {
            // The eventId is looked up as a state id, so the event name and the target state id
            // must be the same string. If no such state exists, this throws before any event is
            // sent.
            if (gameComponent is SceneObject)
            {
                var sceneObject = gameComponent as SceneObject;
                if (sceneObject.StateMachine.FindStateById(eventId) == null)
                {
                    throw new StateNotFoundException($"Can not find state with id \"{eventId}\"");
                }

                // When fromStateId is given and that state is not active, the call returns without
                // sending the event or throwing.
                if (fromStateId != null)
                {
                    var fromState = sceneObject.StateMachine.FindStateById<BaseState>(fromStateId);
                    if (!sceneObject.StateMachine.GetActiveStates().Contains(fromState))
                    {
                        return;
                    }
                }

                // The event carries the same string as the state id checked above.
                sceneObject.StateMachine.SendEvent(new ParamEvent<string>(eventId));
                return;
            }

            // This has the same rules as the V2 branch, applied to the ControlNode state machine.
            if (gameComponent is ControlNode)
            {
                var sceneObject = gameComponent as ControlNode;
                if (sceneObject.StateMachine.FindStateById(eventId) == null)
                {
                    throw new StateNotFoundException($"Can not find state with id \"{eventId}\"");
                }

                if (fromStateId != null)
                {
                    var fromState = sceneObject.StateMachine.FindStateById<BaseState>(fromStateId);
                    if (!sceneObject.StateMachine.GetActiveStates().Contains(fromState))
                    {
                        return;
                    }
                }

                sceneObject.StateMachine.SendEvent(new ParamEvent<string>(eventId));
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'ToState'");
        }

        /// <summary>
        ///     Gets numeric.
        /// </summary>
        /// <param name="gameComponent">
        ///     GameComponent.
        /// </param>
        /// <returns>
        ///     The <see cref="Numeric" />.
        /// </returns>
        public static Numeric GetNumeric(this GameComponent gameComponent)
        {
            if (gameComponent is ProgressBarNode)
            {
                return (gameComponent as ProgressBarNode).Numeric;
            }

            if (gameComponent is Monosyne.Scene.V2.Widgets.ProgressBar)
            {
                return (gameComponent as Monosyne.Scene.V2.Widgets.ProgressBar).Numeric;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetNumeric'");
        }

        /// <summary>
        ///     Moves object to placeholder.
        /// </summary>
        /// <param name="obj">
        ///     The scene object.
        /// </param>
        /// <param name="placeholder">
        ///     The place holder.
        /// </param>
        /// <returns>
        ///     The <see cref="AbstractIntervalAction" />.
        /// </returns>
        public static InterpolateIntervalAction<Vector2D> MoveToObject(this GameComponent obj, GameComponent placeholder)
        {
            var objSceneObject = obj as SceneObject;
            var placeholderSceneObject = placeholder as SceneObject;

            // Dispatch depends only on obj. The placeholder is cast to the same system, so a
            // placeholder from the other system arrives as null.
            if (objSceneObject != null)
            {
                return new MoveToObject(objSceneObject, placeholderSceneObject);
            }

            var objNode = obj as AbstractNode;
            var placeholderNode = placeholder as AbstractNode;

            if (objNode != null)
            {
                return new MoveToObjectV3(objNode, placeholderNode);
            }

            throw new ArgumentException($"Can not cast.{obj} in 'MoveToObject'");
        }

        /// <summary>
        ///     Gets animation by state.
        /// </summary>
        /// <param name="scene">
        ///     The scene.
        /// </param>
        /// <param name="state">
        ///     The state.
        /// </param>
        /// <returns>
        ///     The <see cref="AbstractIntervalAction" />.
        /// </returns>
        public static AbstractIntervalAction GetAnimation(this GameComponent scene, string state)
        {
            // A missing component, state machine or state yields a zero-length empty action rather
            // than null, so the result can always be put into a sequence.
            if (scene == null || scene.GetStateMachine() == null)
            {
                return new EmptyIntervalAction(0f);
            }

            var eventState = scene.GetStateMachine().FindStateById(state);

            if (eventState == null)
            {
                return new EmptyIntervalAction(0f);
            }

            // This is the state's own enter action, not a copy.
            return eventState.EnterAction;
        }

        /// <summary>
        ///     Gets active state id.
        /// </summary>
        /// <param name="scene">
        ///     The scene.
        /// </param>
        /// <returns>
        ///     The id of the first active state.
        /// </returns>
        public static string GetActiveStateId(this GameComponent scene)
        {
            // This takes the first active state only, and needs at least one to be active.
            return scene.GetStateMachine().GetActiveStates()[0].Id;
        }

        /// <summary>
        ///     The post state machine event and wait.
        /// </summary>
        /// <param name="obj">
        ///     The obj.
        /// </param>
        /// <param name="actionName">
        ///     The action name.
        /// </param>
        /// <param name="duration">
        ///     The optional custom duration.
        /// </param>
        /// <returns>
        ///     SequenceInterval event with empty wait point
        /// </returns>
        public static AbstractIntervalAction PostStateMachineEventAndWait(this GameComponent obj, string actionName, float duration = 0f)
        {
            // If the component has no state machine, GetStateMachine returns null and this line
            // throws.
            var state = obj.GetStateMachine().FindStateById(actionName);

            // The result is null when the state does not exist, unlike GetAnimation, which returns
            // an empty action.
            if (state != null)
            {
                // The post runs as the first step, and the empty action then holds the sequence
                // for the wait time. The duration is rounded to whole milliseconds; a positive
                // result overrides the state's enter-action length. For example, 1499.6 gives 1500
                // ms, while 0.4 rounds to 0 and falls back to the enter action's duration.
                return new SequenceInterval(
                    new FuncIntervalAction(() => obj.PostStateMachineEvent(actionName), true),
                    new EmptyIntervalAction(0f) { DurationInMilliseconds = (int)Math.Round(duration) > 0 ? (int)Math.Round(duration) : state.EnterAction.DurationInMilliseconds });
            }

            return null;
        }

        public static void RestartStateMachineExt(this GameComponent gameComponent)
        {
            // A ControlNode is restarted through its AbstractNode base.
            if (gameComponent is ControlNode)
            {
                (gameComponent as AbstractNode).RestartStateMachine();
                return;
            }

            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).RestartStateMachine();
                return;
            }
            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetNumeric'");

        }

        public static void Update(this GameComponent gameComponent, GameTime gameTime, TransformModel transformModel, ColorCorrectionModel colorCorrectionModel)
        {
            // V3 nodes take no colour correction argument here, so colorCorrectionModel is ignored
            // for them.
            if (gameComponent is AbstractNode)
            {
                (gameComponent as AbstractNode).Update(gameTime, transformModel,
                    SceneObject.EmptyModelCollection);
                return;
            }
            if (gameComponent is SceneObject)
            {
                (gameComponent as SceneObject).Update(gameTime, transformModel, colorCorrectionModel,
                    SceneObject.EmptyModelCollection);
                return;
            }
            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetNumeric'");
        }

        public static ColorCorrectionModel GetColorCorrectionModel(this GameComponent gameComponent)
        {
            // Only these two types carry a model. For any other component a new default model is
            // returned each call, so changes to it have no effect on the component.
            if (gameComponent is ColorCorrectionNode)
            {
                return (gameComponent as ColorCorrectionNode).ColorCorrectionModel;
            }
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).ColorCorrectionModel;
            }

            return new ColorCorrectionModel();
        }

        public static RenderStatesComponent GetRenderStates(this GameComponent gameComponent)
        {
            // RenderStatesNode and RenderStatesControlNode are separate types, so both must be
            // checked before the SceneObject case.
            if (gameComponent is RenderStatesNode)
            {
                return (gameComponent as RenderStatesNode).RenderStates;
            }
            if (gameComponent is RenderStatesControlNode)
            {
                return (gameComponent as RenderStatesControlNode).RenderStates;
            }
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).RenderStates;
            }
            throw new ArgumentException($"Can not cast.{gameComponent} in 'GetRenderStates'");
        }

        public static Vector2D CalculateWorldToLocal(this GameComponent gameComponent, Vector2D worldPos)
        {
            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).CalculateWorldToLocal(worldPos);
            }
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).CalculateWorldToLocal(worldPos);
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'TransformWorldToLocal'");
        }

        public static bool IsInPointExt(this GameComponent gameComponent, Point worldPoint)
        {
            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).IsInPoint(worldPoint);
            }
            if (gameComponent is WidgetNode)
            {
                return (gameComponent as WidgetNode).IsInPoint(worldPoint);
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'IsInPoint'");
        }

        /// <summary>
        ///     Removes component from parent and call dispose
        /// </summary>
        /// <param name="scene">
        ///     GameComponent
        /// </param>
        public static void RemoveFromParentAndDispose(this GameComponent scene)
        {
            // The component is first detached with DelayedDisposeOnly and then disposed directly.
            // Null input is ignored.
            if (scene != null)
            {
                var parent = scene.GetParent();

                if (parent != null)
                {
                    RemoveChild(parent, scene, ComponentRemoveMode.Dispose);
                }
            }

            scene?.Dispose();
        }

        public static void SetSingleChild(this GameComponent gameComponent, GameComponent child, ComponentRemoveMode removeMode = ComponentRemoveMode.Dispose, Vector2D pos = default(Vector2D))
        {
            // The child must belong to the same system as the parent. The as-cast turns a child of
            // the other system into null before it reaches the helper.
            if (gameComponent is SceneObject)
            {
                SceneObjectExtensions.SetSingleChild(gameComponent as SceneObject, child as SceneObject, removeMode, pos);
                return;
            }
            if (gameComponent is ContainerNode)
            {
                NodeExtensions.SetSingleChild(gameComponent as ContainerNode, child as AbstractNode, removeMode, pos);
                return;
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'SetSingleChild'");
        }
        #endregion

        /// <summary>
        ///     Finds all components with the given id within a single component.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <typeparam name="T">
        ///     The type of the components.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="List" />.
        /// </returns>
        private static List<T> FindAllByIdInternal<T>(this GameComponent gameComponent, string id) where T : class
        {
            // A SlotNode's own children are searched first, each through the public FindAllById so
            // that any adapters below them are bridged too. If none of them match, the method
            // falls through to the checks below, and since SlotNode derives from ControlNode it
            // reaches the AbstractNode branch.
            if (gameComponent is SlotNode)
            {
                var node = gameComponent as SlotNode;

                foreach (var component in GetChildren(node))
                {
                    var childList = FindAllById<T>(component, id);
                    if (!childList.IsNullOrEmpty())
                    {
                        return childList;
                    }
                }
            }

            // SceneObject2Node must be tested before SceneObject because it is itself a
            // SceneObject, as the cast below shows. Put the other way round, the wrapped V3 node
            // would never be searched.
            if (gameComponent is SceneObject2Node)
            {
                var list = ((SceneObject)(gameComponent as SceneObject2Node)).FindAllById<T>(id);
                if (list.IsNullOrEmpty())
                {
                    // Only when the V2 side finds nothing is the wrapped V3 node searched, so a V2
                    // match hides a V3 match with the same id.
                    list = (gameComponent as SceneObject2Node).Node.FindAllById<T>(id);
                }

                return list;
            }

            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).FindAllById<T>(id);
            }

            // Node2SceneObject is an AbstractNode, so this test must stay ahead of the plain
            // AbstractNode branch, or the wrapped V2 object would be skipped.
            if (gameComponent is Node2SceneObject)
            {
                var list = ((AbstractNode)(gameComponent as Node2SceneObject)).FindAllById<T>(id);
                if (list.IsNullOrEmpty())
                {
                    list = (gameComponent as Node2SceneObject).SceneObject.FindAllById<T>(id);
                }

                return list;
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).FindAllById<T>(id);
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'FindAllById<T>' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        ///     Finds a component with the given id within a single component.
        /// </summary>
        /// <param name="gameComponent">
        ///     The gameComponent.
        /// </param>
        /// <param name="id">
        ///     The id.
        /// </param>
        /// <typeparam name="T">
        ///     T must be derived from GameComponent.
        /// </typeparam>
        /// <returns>
        ///     The component found or null.
        /// </returns>
        private static T FindByIdInternal<T>(this GameComponent gameComponent, string id) where T : GameComponent
        {
            // This mirrors FindAllByIdInternal: SlotNode children are searched first through the
            // public FindById, and on no match the SlotNode falls through to the AbstractNode
            // branch.
            if (gameComponent is SlotNode)
            {
                var node = gameComponent as SlotNode;

                foreach (var component in GetChildren(node))
                {
                    T childComponent = FindById<T>(component, id);
                    if (childComponent != null)
                    {
                        return childComponent;
                    }
                }
            }

            // SceneObject2Node is tested before SceneObject because it derives from it. Its V2
            // side is searched first and the wrapped node only on a miss.
            if (gameComponent is SceneObject2Node)
            {
                T found = ((SceneObject)(gameComponent as SceneObject2Node)).FindById<T>(id);
                if (found == null)
                {
                    found = (gameComponent as SceneObject2Node).Node.FindById<T>(id);
                }

                return found;
            }

            if (gameComponent is SceneObject)
            {
                return (gameComponent as SceneObject).FindById<T>(id);
            }

            // This must precede the AbstractNode branch because Node2SceneObject is an
            // AbstractNode. Its V3 side is searched first and the wrapped scene object only on a
            // miss.
            if (gameComponent is Node2SceneObject)
            {
                T found = ((AbstractNode)(gameComponent as Node2SceneObject)).FindById<T>(id);
                if (found == null)
                {
                    found = (gameComponent as Node2SceneObject).SceneObject.FindById<T>(id);
                }

                return found;
            }

            if (gameComponent is AbstractNode)
            {
                return (gameComponent as AbstractNode).FindById<T>(id);
            }

            throw new ArgumentException($"Can not cast.{gameComponent} in 'FindById<T>' {(gameComponent == null ? " Component is null" : string.Empty)}");
        }

        /// <summary>
        /// This is a ControlNode type whose children the search helpers above descend into before
        /// searching the node itself.
        /// </summary>
        public class SlotNode : ControlNode
        {
            public SlotNode(Game game)
                : base(game)
            {
            }
        }
    }
}
