// Stand-in for the engine's Monosyne.Scene.V3.AbstractNode: a node of the V3 scene tree with a name (Id),
// a parent, children, a position, a size and visibility. A node of a loaded scene (Blank) has no file behind
// it: looking up a child that is not there creates it, of the asked type and name, as a placeholder of a plain size
// beside the placeholders made before it.
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Models;

namespace Monosyne.Scene.V3
{
    public class AbstractNode : GameComponent
    {
        private readonly List<AbstractNode> _children = new List<AbstractNode>();

        // A placeholder's world place, and the position that puts it there under its parent while no code moved it.
        private Vector2D? _place;
        private Vector2D _placedAt;

        public AbstractNode(Game game) : base(game)
        {
            TransformModel.WorldCalculator = CalculateTransformModel;
        }

        public AbstractNode(Game game, int capacity) : this(game)
        {
        }

        public AbstractNode Parent { get; private set; }

        public IReadOnlyList<AbstractNode> Children => _children;

        /// <summary>True for the nodes of a loaded scene: a missing child is made when first looked up.</summary>
        public bool Blank { get; set; }

        public AbstractNode Root => Parent == null ? this : Parent.Root;

        public AbstractNode GetParent() => Parent;

        public TransformModel TransformModel { get; } = new TransformModel();

        /// <summary>The size of the node; a field, so that its width and height can be set one by one.</summary>
        public Rectangle BoundingRect;

        public override Size GetSize() => BoundingRect.Size();

        public bool BlockEvents { get; set; }

        /// <summary>The models handed down when there are none: an array with no model set.</summary>
        public static readonly AbstractModel[] EmptyModelCollection = new AbstractModel[ModelsRegistrator.DefaultModelsRegistrator.ModelsCount];

        /// <summary>A frame of the node as a top component of the game: its subtree is updated with no parent models.</summary>
        public override void Update(GameTime gameTime)
        {
            Update(gameTime, null, new AbstractModel[ModelsRegistrator.DefaultModelsRegistrator.ModelsCount]);
        }

        /// <summary>A frame of the node under its parent, whose transform and models it is handed: the active
        /// children are updated with this node's transform, then its world transform is worked out anew.</summary>
        public virtual void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            foreach (var child in ChildrenCopy())
            {
                if (child.Active) child.Update(time, TransformModel, customModels);
            }
            TransformModel.CalculateWorldParams();
        }

        /// <summary>A frame of the node under its parent with no models handed down.</summary>
        public void Update(GameTime time, TransformModel transformModel)
        {
            Update(time, transformModel, EmptyModelCollection);
        }

        /// <summary>The children as an array, a copy that stays put while the tree changes.</summary>
        internal AbstractNode[] ChildrenCopy() => _children.ToArray();

        /// <summary>The transform from this node's space to the world's, through every parent.</summary>
        public TransformModel CalculateTransformModel()
        {
            var world = Parent == null ? TransformModel.Then(new TransformModel()) : TransformModel.Then(Parent.CalculateTransformModel());
            TransformModel.WorldTransform = world;
            world.WorldTransform = world;
            return world;
        }

        public Vector2D CalculateLocalToWorld(Vector2D point) => CalculateTransformModel().TransformVector(point);

        /// <summary>Maps a world point into the node's space, through every parent from the root down.</summary>
        public Vector2D CalculateWorldToLocal(Vector2D point)
        {
            return TransformModel.InvertTransformVector(Parent == null ? point : Parent.CalculateWorldToLocal(point));
        }

        /// <summary>Hangs the node under this one, taking it from its old parent.</summary>
        public void AddChild(AbstractNode child)
        {
            AttachChild(child);
        }

        /// <summary>Wraps the node: a new container takes it from its parent as its only child and is returned, so that
        /// the node is drawn only where its wrapper is placed; its state machine is reached as the wrapper's first child.</summary>
        public AbstractNode Wrap()
        {
            var wrapper = new ContainerNode(Game) {Id = Id};
            wrapper.AttachChild(this);
            return wrapper;
        }

        /// <summary>Takes the child out; with Dispose it is disposed too. False when it was not a child.</summary>
        public bool RemoveChild(AbstractNode child, ComponentRemoveMode mode = ComponentRemoveMode.ByReparent)
        {
            var removed = DetachChild(child, mode);
            if (removed && mode == ComponentRemoveMode.Dispose) child.Dispose();
            return removed;
        }

        protected void AttachChild(AbstractNode child)
        {
            child.Parent?.DetachChild(child, ComponentRemoveMode.ByReparent);
            child.Parent = this;
            _children.Add(child);
            child.KeepPlaces();
            OnChildAdded(child);
        }

        /// <summary>A placeholder hung under another parent, itself or with its ancestors, stays at its own world place
        /// until code moves it; the nodes under one that code moved go with it.</summary>
        private void KeepPlaces()
        {
            if (_place != null)
            {
                if (TransformModel.Position != _placedAt) return;
                TransformModel.Position = _placedAt = Parent.CalculateWorldToLocal(_place.Value);
            }
            foreach (var child in _children) child.KeepPlaces();
        }

        protected bool DetachChild(AbstractNode child, ComponentRemoveMode mode)
        {
            if (!_children.Remove(child)) return false;
            child.Parent = null;
            OnChildRemoved(child, mode);
            return true;
        }

        protected virtual void OnChildAdded(AbstractNode child)
        {
        }

        protected virtual void OnChildRemoved(AbstractNode child, ComponentRemoveMode mode)
        {
        }

        /// <summary>The first node of the subtree (depth first, this node excluded) with the id and type. A node that
        /// holds a loaded scene (a control made on one) has the scene make a missing node.</summary>
        public T FindById<T>(string id) where T : GameComponent
        {
            return Descendants().Where(n => n.Id == id).OfType<T>().FirstOrDefault() ??
                   (Blank ? CreateBlankChild<T>(id) : _children.FirstOrDefault(c => c.Blank)?.FindById<T>(id));
        }

        public AbstractNode FindById(string id) => FindById<AbstractNode>(id);

        public List<T> FindAllById<T>(string id) where T : class
        {
            var found = Descendants().Where(n => n.Id == id).OfType<T>().ToList();
            if (found.Count == 0 && Blank)
            {
                var made = CreateBlankChild<T>(id);
                if (made != null) found.Add(made);
            }
            return found;
        }

        /// <summary>Every node of the subtree (this node excluded) of the type, depth first.</summary>
        public List<T> FindByType<T>() where T : class => Descendants().OfType<T>().ToList();

        public IEnumerable<AbstractNode> Descendants()
        {
            foreach (var child in _children)
            {
                yield return child;
                foreach (var deeper in child.Descendants()) yield return deeper;
            }
        }

        /// <summary>The node's place in its parent's space (its transform's position).</summary>
        public Vector2D Position
        {
            get => TransformModel.Position;
            set => TransformModel.Position = value;
        }

        public IFramePulse GetFramePulse() => Game.FramePulse;

        /// <summary>Sends the event to the node's state machine (a ControlNode's; other nodes have none).</summary>
        public void PostStateMachineEvent(string eventName)
        {
            (this as ControlNode)?.StateMachine.SendEvent(eventName);
        }

        /// <summary>Whether the node lays out its own elements (a layout group), so that it need not be placed by hand.</summary>
        public bool IsLayoutBased() => this is Layout.AbstractLayoutGroupNode;

        /// <summary>The node's sound player: the node itself or the first one beneath it (made in a blank scene).</summary>
        public SoundPlayerNode GetSound()
        {
            return this as SoundPlayerNode ?? Descendants().OfType<SoundPlayerNode>().FirstOrDefault() ??
                   (Blank ? FindById<SoundPlayerNode>(Id) : null);
        }

        /// <summary>The nearest node of the subtree (breadth first) with the id and type; missing, one made as FindById
        /// makes it (by a blank scene, or the loaded scene of a control made on one).</summary>
        public T BfSearch<T>(string id) where T : GameComponent
        {
            return Search<T>(id) ?? FindById<T>(id);
        }

        public AbstractNode BfSearch(string id) => BfSearch<AbstractNode>(id);

        /// <summary>The nodes pattern_0, pattern_1, ... (the pattern holds {0}) from the first index up to the first missing
        /// one; a blank scene that has none makes the first, as FindAllById makes one.</summary>
        public List<T> FindAllByPattern<T>(string pattern, int firstIndex = 0) where T : AbstractNode
        {
            var found = new List<T>();
            for (var i = firstIndex; ; i++)
            {
                var child = Search<T>(string.Format(pattern, i));
                if (child == null) return found.Count > 0 ? found : FindAllById<T>(string.Format(pattern, firstIndex));
                found.Add(child);
            }
        }

        public List<AbstractNode> FindAllByPattern(string pattern, int firstIndex = 0) => FindAllByPattern<AbstractNode>(pattern, firstIndex);

        private T Search<T>(string id) where T : GameComponent
        {
            var queue = new Queue<AbstractNode>(_children);
            while (queue.Count > 0)
            {
                var next = queue.Dequeue();
                if (next.Id == id && next is T found) return found;
                foreach (var child in next._children) queue.Enqueue(child);
            }
            return null;
        }

        private T CreateBlankChild<T>(string id) where T : class
        {
            var type = typeof(T);
            // A node asked for by a type that is no node (GameComponent) is made as a scene file has it: a button or a
            // sound player by its name (the footer's spin_button, an icon's icon_3_sound or icon_3_sound_1x2), else a
            // holder that takes V2 children too (icons_holder and anticipators, where the reels put their V2 objects).
            // A node asked for as an abstract button (Slot4's line buttons, which its footer casts to ButtonNode) is a
            // scene's button.
            if (type == typeof(Widgets.AbstractButtonNode) || !typeof(AbstractNode).IsAssignableFrom(type) && id.EndsWith("button", StringComparison.OrdinalIgnoreCase))
                type = typeof(Widgets.ButtonNode);
            else if (!typeof(AbstractNode).IsAssignableFrom(type) && id.Contains("_sound", StringComparison.OrdinalIgnoreCase))
                type = typeof(SoundPlayerNode);
            else if (!typeof(AbstractNode).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(V2ToV3Migration.Node2SceneObject)))
                return AttachBlank(new V2ToV3Migration.Node2SceneObject(Game, new V2.SceneObject(Game) {Blank = true}), id) as T;
            else if (type.IsAbstract || !typeof(AbstractNode).IsAssignableFrom(type))
                type = typeof(ControlNode).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(ControlNode))
                    ? typeof(ControlNode)
                    : null;
            var ctor = type?.GetConstructor(new[] {typeof(Game)});
            if (ctor == null) return null;
            return AttachBlank((AbstractNode) ctor.Invoke(new object[] {Game}), id) as T;
        }

        /// <summary>Hangs a placeholder under this node: of the plain size (a widget is touchable all over it), placed
        /// beside the placeholder made before it, where it stays when hung elsewhere; it draws nothing, and code or a
        /// layout may still move it.</summary>
        private AbstractNode AttachBlank(AbstractNode node, string id)
        {
            node.Id = id;
            node.Blank = true;
            node.BoundingRect = new Rectangle(Game.PlaceholderSize);
            if (node is Widgets.WidgetNode widget) widget.TouchableArea = node.BoundingRect;
            node._place = Game.NextPlaceholderPlace(Game, _children.LastOrDefault()?._place, node as Widgets.WidgetNode);
            node._placedAt = node.Position;
            AttachChild(node);
            return node;
        }
    }
}
