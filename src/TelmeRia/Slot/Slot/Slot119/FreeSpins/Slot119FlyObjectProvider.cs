/*
 * Keeps a reusable pool of coin nodes loaded from "slot/coins.object" and parented under the
 * scene's "fly_holder". Pop hands out a pooled node, creating and attaching a new one when the
 * pool is empty. Push returns a node to the pool. OnAllObjectsReturn fires when the pool again
 * holds every node ever created, i.e. no coin is still in flight.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.Utils;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    public class Slot119FlyObjectProvider
    {
        private const string SceneObjectName = "slot/coins.object";

        private readonly IResourceFactory _resourceFactory;        
        private readonly Stack<ControlNode> _flyingObjects = new Stack<ControlNode>();
        private readonly ContainerNode _animationHolder;
        /// <summary>
        /// Number of nodes created since the last RemoveFlyObjects, compared against the pool size
        /// in Push.
        /// </summary>
        private int _flyObjectsCount;

        public event Action OnAllObjectsReturn;

        public Slot119FlyObjectProvider(GameComponent scene, IResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
            _animationHolder = scene.FindById<ContainerNode>("fly_holder");
        }

        private ControlNode CreateFlyingObject()
        {
            var inst = _resourceFactory.Load<AbstractNode>(SceneObjectName);
            return inst as ControlNode;
        }

        /// <summary>
        /// With 3 nodes created, the event fires on the push that brings the pool back to 3.
        /// </summary>
        public void Push(ControlNode obj)
        {
            _flyingObjects.Push(obj);
            if (_flyingObjects.Count == _flyObjectsCount)
            {
                OnAllObjectsReturn?.Invoke();
            }
        }

        public ControlNode Pop()
        {
            // A new node is pushed and popped straight back out, so creation and reuse share one
            // return path.
            if(_flyingObjects.Count == 0)
            {
                var flyObject = CreateFlyingObject();
                _animationHolder.AddChild(flyObject);
                _flyingObjects.Push(flyObject);
                ++_flyObjectsCount;
            }

            return _flyingObjects.Pop();
        }

        /// <summary>
        /// Only nodes currently in the pool are detached and removed; the created count resets to
        /// zero afterwards.
        /// </summary>
        public void RemoveFlyObjects(ComponentRemoveMode mode = ComponentRemoveMode.Dispose)
        {
            _flyingObjects.ForEach(x => _animationHolder.RemoveChild(x, mode));
            _flyingObjects.Clear();
            _flyObjectsCount = 0;
        }
    }
}
