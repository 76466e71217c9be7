// Stand-in for the engine's Monosyne.Scene.V2.SceneObject: an object of the V2 scene tree with a name (Id), a
// parent, children, a place, a size, a touchable area, event filters, a state machine and named actions. An object
// of a loaded scene (Blank) has no file behind it: looking up a child that is not there creates it, of the asked
// type and name, as a placeholder of a plain size beside the placeholders made before it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Events.Filters;
using Monosyne.Fsm;
using Monosyne.Graphics.States;
using Monosyne.Scene.Components;
using Monosyne.Models;

namespace Monosyne.Scene.V2
{
    public class SceneObject : GameComponent, IEventListener
    {
        private readonly List<SceneObject> _children = new List<SceneObject>();

        /// <summary>The size of the object; a field, so that its width and height can be set one by one.</summary>
        public Rectangle BoundingRect;

        public SceneObject(Game game) : base(game)
        {
            StateMachine = new BaseState {FramePulse = game?.FramePulse};
            TransformModel.WorldCalculator = CalculateTransformModel;
        }

        /// <summary>The models handed down when there are none: an array with no model set.</summary>
        public static readonly AbstractModel[] EmptyModelCollection = new AbstractModel[ModelsRegistrator.DefaultModelsRegistrator.ModelsCount];

        public SceneObject(Game game, int capacity) : this(game)
        {
        }

        public event Action<SceneObject> ComponentAdded;

        public event Action<SceneObject, ComponentRemoveMode> ComponentRemoved;

        public SceneObject Parent { get; private set; }

        /// <summary>The V3 node that holds this object when it is the root of a V2 subtree hung in a V3 tree.</summary>
        public V3.AbstractNode Holder { get; internal set; }

        public IReadOnlyList<SceneObject> Children => _children;

        /// <summary>True for the objects of a loaded scene: a missing child is made when first looked up.</summary>
        public bool Blank { get; set; }

        public SceneObject Root => Parent == null ? this : Parent.Root;

        public TransformModel TransformModel { get; } = new TransformModel();

        public Rectangle TouchableArea { get; set; }

        public bool IsTouchable { get; set; }

        public bool BlockEvents { get; set; }

        public List<AbstractEventFilter> EventFilters { get; } = new List<AbstractEventFilter>();

        public BaseState StateMachine { get; }

        public Dictionary<string, AbstractIntervalAction> Actions { get; } = new Dictionary<string, AbstractIntervalAction>();

        public RenderStatesComponent RenderStates { get; } = new RenderStatesComponent();

        public ColorCorrectionModel ColorCorrectionModel { get; } = new ColorCorrectionModel();

        /// <summary>A frame of the object as a top component of the game: its subtree is updated with no parent models.</summary>
        public override void Update(GameTime gameTime)
        {
            Update(gameTime, null, null, EmptyModelCollection);
        }

        /// <summary>A frame of the object under its parent: its tint is put over the parent's, then the active
        /// children are updated with this object's transform and tint, then its world transform is worked out anew.</summary>
        public virtual void Update(GameTime gameTime, TransformModel transformModel, ColorCorrectionModel colorCorrectionModel, AbstractModel[] customModels)
        {
            ColorCorrectionModel.Parent = colorCorrectionModel;
            ColorCorrectionModel.CalculateWorldParams();
            foreach (var child in _children.ToArray())
            {
                if (child.Active) child.Update(gameTime, TransformModel, ColorCorrectionModel, customModels);
            }
            TransformModel.CalculateWorldParams();
        }

        public void AddChild(SceneObject child)
        {
            child.Parent?.RemoveChild(child);
            child.Parent = this;
            _children.Add(child);
            ComponentAdded?.Invoke(child);
        }

        public bool RemoveChild(SceneObject child, ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            if (!_children.Remove(child)) return false;
            child.Parent = null;
            ComponentRemoved?.Invoke(child, mode);
            if (mode == ComponentRemoveMode.Dispose) child.Dispose();
            return true;
        }

        public void RemoveAllChildren(ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            foreach (var child in _children.ToArray()) RemoveChild(child, mode);
        }

        public IEnumerable<SceneObject> Descendants()
        {
            foreach (var child in _children)
            {
                yield return child;
                foreach (var deeper in child.Descendants()) yield return deeper;
            }
        }

        /// <summary>The first object of the subtree (depth first, this one excluded) with the id and type.</summary>
        public T FindById<T>(string id) where T : GameComponent
        {
            var found = Descendants().Where(o => o.Id == id).OfType<T>().FirstOrDefault();
            return found ?? (Blank ? CreateBlankChild<T>(id) : null);
        }

        public SceneObject FindById(string id) => FindById<SceneObject>(id);

        /// <summary>Every object of the subtree (this one excluded) with the id and type; a blank scene makes one if none.</summary>
        public List<T> FindAllById<T>(string id) where T : class
        {
            var found = Descendants().Where(o => o.Id == id).OfType<T>().ToList();
            if (found.Count == 0 && Blank && CreateBlankChild<T>(id) is T made) found.Add(made);
            return found;
        }

        /// <summary>The object of the subtree nearest to this one (breadth first, this one included) with the id and type.</summary>
        public T BfSearch<T>(string id) where T : GameComponent
        {
            var queue = new Queue<SceneObject>();
            queue.Enqueue(this);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (current.Id == id && current is T found) return found;
                foreach (var child in current._children) queue.Enqueue(child);
            }
            return Blank ? CreateBlankChild<T>(id) : null;
        }

        /// <summary>Every object of the subtree (this one excluded) of the type.</summary>
        public List<T> FindByType<T>() where T : GameComponent => Descendants().OfType<T>().ToList();

        /// <summary>Sends the event through the filters to the state machine; one a filter swallows goes no further.</summary>
        public void SendEvent(Event e)
        {
            foreach (var filter in EventFilters.ToArray())
            {
                if (filter.FilterEvent(this, e)) return;
            }
            StateMachine.SendEvent(e);
        }

        /// <summary>Sends the named event to the state machine; done when the machine has settled.</summary>
        public Task PostStateMachineEventAsync(string eventName)
        {
            StateMachine.SendEvent(eventName);
            return StateMachine.WaitIdleAsync();
        }

        public void RestartStateMachine() => StateMachine.Restart();

        /// <summary>The transform from this object's space to the world's, through every parent (and the V3 node that
        /// holds the subtree).</summary>
        public TransformModel CalculateTransformModel()
        {
            var world = TransformModel.Then(Parent?.CalculateTransformModel() ?? Holder?.CalculateTransformModel() ?? new TransformModel());
            TransformModel.WorldTransform = world;
            world.WorldTransform = world;
            return world;
        }

        public Vector2D CalculateLocalToWorld(Vector2D point) => CalculateTransformModel().TransformVector(point);

        public Vector2D CalculateWorldToLocal(Vector2D point) => CalculateTransformModel().InvertTransformVector(point);

        /// <summary>Whether the world point falls in the object's touchable area.</summary>
        public bool IsInPoint(Point worldPoint)
        {
            var local = CalculateWorldToLocal(new Vector2D(worldPoint.X, worldPoint.Y));
            var area = TouchableArea;
            return local.X >= area.X && local.X < area.X + area.Width && local.Y >= area.Y && local.Y < area.Y + area.Height;
        }

        private T CreateBlankChild<T>(string id) where T : class
        {
            var type = typeof(T);
            if (type.IsAbstract || !typeof(SceneObject).IsAssignableFrom(type))
                type = type.IsAssignableFrom(typeof(SceneObject)) ? typeof(SceneObject) : null;
            var ctor = type?.GetConstructor(new[] {typeof(Game)});
            if (ctor == null) return null;
            var child = (SceneObject) ctor.Invoke(new object[] {Game});
            child.Id = id;
            child.Blank = true;
            child.BoundingRect = child.TouchableArea = new Rectangle(Game.PlaceholderSize);
            child.TransformModel.Position = CalculateWorldToLocal(Game.NextPlaceholderPlace(Game));
            AddChild(child);
            return child as T;
        }
    }
}
