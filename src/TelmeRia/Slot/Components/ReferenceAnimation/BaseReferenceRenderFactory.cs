/*
 * Draws a list of reference scene objects each frame from one render node, where each object runs
 * a timed step on a shared template node. The factory returns a BaseReferenceRenderNode typed as
 * IBaseReferenceRenderObject. Callers Add objects and later Remove them by start position. Each
 * object's TryDrawSelf draws the node while its own action runs, and once that action is done it
 * hands the call to its successor, so a chain such as a delay followed by a move plays in order.
 * Objects update the node with the render node's transform and color correction as parent, so they
 * appear relative to where the render node sits.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
    public static class BaseReferenceRenderFactory
    {
        public static IBaseReferenceRenderObject CreateBaseReferenceRenderObject(Monosyne.Game game)
        {
            return new BaseReferenceRenderNode(game);
        }
    }
    
    public class BaseReferenceRenderNode : AbstractNode, IBaseReferenceRenderObject
    {
        /// <summary>
        /// Returns the node itself, so callers can attach it to the scene tree and to the tick list
        /// as a plain GameComponent.
        /// </summary>
        public GameComponent RendererComponent
        {
            get { return this; }
        }
        
        /// <summary>
        /// Drawn in insertion order on every Draw. Nothing in this class removes a finished chain;
        /// only Remove does.
        /// </summary>
        private readonly List<IReferenceSceneObject> _renderedObjects = new List<IReferenceSceneObject>();
        
        public BaseReferenceRenderNode(Monosyne.Game game) : base(game)
        { }

        public void Add(IReferenceSceneObject renderedObject)
        {
            _renderedObjects.Add(renderedObject);
        }

        /// <summary>
        /// Removes the first entry whose start position matches on both coordinates by exact
        /// equality, so callers must pass the same value that was stored. Nothing happens if no
        /// entry matches, and any later duplicates stay.
        /// </summary>
        public void Remove(Vector2D start)
        {
            var item = _renderedObjects.FirstOrDefault(i => i.StartPosition.X == start.X && i.StartPosition.Y == start.Y);
            if (item != null)
                _renderedObjects.Remove(item);
        }

        public override void Draw(RenderContext renderContext)
        {
            if (_renderedObjects.Count == 0) return;
            
            // Every entry is asked to draw on each frame. The result of TryDrawSelf is ignored, so
            // a fully finished chain simply draws nothing.
            foreach (var item in _renderedObjects)
            {
                item.TryDrawSelf(Game, renderContext, this);
            }
        }
    }
    
    /// <summary>
    /// Holds the node still at StartPosition for _duration milliseconds, then defers every call to
    /// the successor.
    /// </summary>
    public class DelayedReferenceSceneObject : IReferenceSceneObject
    {
        public Vector2D StartPosition { get; }
        
        private readonly AbstractNode _sceneObject;
        private readonly int _duration = 0;
        
        private Monosyne.Actions.Interval.DelayAction _waitAction;
        private readonly IReferenceSceneObject _successor;

        /// <summary>
        /// True while there is a node and the delay has not started or has not finished. Once the
        /// delay is done, every call goes straight to the successor.
        /// </summary>
        private bool CanHandle
        {
            get { return _sceneObject != null && (_waitAction == null || !_waitAction.IsDone); }
        }

        public DelayedReferenceSceneObject(AbstractNode sceneObject, Vector2D startPosition,
            int duration, IReferenceSceneObject successor = null)
        {
            _sceneObject = sceneObject;
            StartPosition = startPosition;
            _duration = duration;
            _successor = successor;
        }

        public bool TryDrawSelf(Monosyne.Game game, RenderContext renderContext, IBaseReferenceRenderObject render)
        {
            // Returns false when no link left in the chain can draw.
            if (!CanHandle)
                return _successor != null && _successor.TryDrawSelf(game, renderContext, render);
            // The delay is created on the first draw, so the wait counts from the first frame this
            // object is drawn, not from construction.
            if (_waitAction == null)
            {
                _waitAction = new Monosyne.Actions.Interval.DelayAction(_duration);
                _waitAction.Begin();
            }
            // Advances by the frame's elapsed milliseconds. The frame that completes the delay
            // still draws below.
            _waitAction.Step((float) game.GameTime.ElapsedTime.TotalMilliseconds);

            // Set on every frame because in the chain built by StartAnimation the successor moves
            // this same node.
            _sceneObject.GetTransformModel().Position = StartPosition;
            
            // The render node's transform and color correction act as the parent, so the node
            // draws relative to the render node.
            _sceneObject.Update(game.GameTime, render.RendererComponent.GetTransformModel(),
                render.RendererComponent.GetColorCorrectionModel());
            _sceneObject.Draw(renderContext);
            
            return true;
        }
    }
    
    /// <summary>
    /// Moves the node linearly from StartPosition to _endPosition over _duration milliseconds, then
    /// defers to its successor.
    /// </summary>
    public class MovableReferenceSceneObject : IReferenceSceneObject
    {
        public Vector2D StartPosition { get; }
        
        private readonly AbstractNode _sceneObject;
        private readonly Vector2D _endPosition;
        private readonly int _duration;

        private MovePositionAction _moveAction;
        private readonly IReferenceSceneObject _successor;

        private bool CanHandle
        {
            get { return _sceneObject != null && (_moveAction == null || !_moveAction.IsDone); }
        }
        public MovableReferenceSceneObject(AbstractNode sceneObject, Vector2D startPosition, Vector2D endPosition,
            int duration, IReferenceSceneObject successor = null)
        {
            _sceneObject = sceneObject;
            StartPosition = startPosition;
            _endPosition = endPosition;
            _duration = duration;
            _successor = successor;
        }

        public bool TryDrawSelf(Monosyne.Game game, RenderContext renderContext, IBaseReferenceRenderObject render)
        {
            if (!CanHandle)
                return _successor != null && _successor.TryDrawSelf(game, renderContext, render);

            // The move starts on the first frame this object draws, which in a delay chain is the
            // first frame after the delay finished. The node is snapped to the start so that frame
            // begins there.
            if (_moveAction == null)
            {
                _moveAction = GetMoveAction();
                _moveAction.Begin();
                _sceneObject.GetTransformModel().Position = StartPosition;
            }
            // Each step advances by frame time. Once the action reports IsDone, CanHandle turns
            // false and later frames go to the successor.
            _moveAction.Step((float) game.GameTime.ElapsedTime.TotalMilliseconds);
            
            _sceneObject.GetTransformModel().Position = _moveAction.Value;
            
            _sceneObject.Update(game.GameTime, render.RendererComponent.GetTransformModel(),
                render.RendererComponent.GetColorCorrectionModel());
            _sceneObject.Draw(renderContext);
            
            return true;
        }
        
        /// <summary>
        /// Builds a move between the two points with the configured duration and linear
        /// interpolation.
        /// </summary>
        private MovePositionAction GetMoveAction()
        {
            return (MovePositionAction)new MovePositionAction(StartPosition, _endPosition) 
            { 
                DurationInMilliseconds = _duration
            }
            .WithInterpolateFunction(Vector2D.LinearInterpolation);
        }
    }
    
    /// <summary>
    /// Interpolating action over Vector2D positions. Value is set to the start point before the
    /// first step.
    /// </summary>
    public class MovePositionAction : Monosyne.Actions.Interval.InterpolateIntervalAction<Vector2D>
    {
        public MovePositionAction(Vector2D start, Vector2D dest)
        {
            StartValue = start;
            EndValue = dest;
            Value = start;
        }
        
        /// <summary>
        /// Forwards the elapsed time but always passes 0 as the last update time to the base
        /// update.
        /// </summary>
        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            return base.Update(elapsedtime, 0f);
        }
    }
}
