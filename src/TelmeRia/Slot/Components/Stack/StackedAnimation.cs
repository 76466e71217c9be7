/*
 * Loads and plays one scene object per stack under a placeholder, offset by the stack's first cell
 * times the symbol size. Start loads the object for the stack's icon and size and places it. It
 * subscribes once to the exit of the object's play state, posts play, and raises AnimStarted. When
 * play exits, the object is removed and disposed and AnimEnded is raised. Abort stops the state
 * machine of every child that has one, and Dispose drops the placeholder and the AnimEnded
 * listeners.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components.Stack
{
    internal class StackedAnimation : IDisposable
    {
        #region Events
        
        public event Action<Stack> AnimStarted;
        public event Action<Stack> AnimEnded;
        
        #endregion
        #region Consts

        private const string STACK_ANIM_PATH_FORMAT = "stacked_anim/icon_{0:D2}_{1}x{2}.object";
        private const string ANIM_NAME = "play";

        #endregion
        #region Members

        private Vector2D _iconBounds;
        private readonly ContentSystem.Scenes.SceneVersion _sceneVersion;

        private GameComponent _placeholder;
        private readonly IResourceFactory _resourceFactory;

        #endregion
        #region Construct
        
        public StackedAnimation(IResourceFactory resourceFactory, GameComponent placeholder,
            Vector2D iconBounds, ContentSystem.Scenes.SceneVersion sceneVersion)
        {
            _resourceFactory = resourceFactory;
            _placeholder = placeholder;
            _iconBounds = iconBounds;
            _sceneVersion = sceneVersion;
        }
        
        #endregion
        #region Methods

        /// <summary>
        /// The icon id is shifted by one. Example: id 0 with a 2x3 stack gives
        /// stacked_anim/icon_01_2x3.object.
        /// </summary>
        protected virtual string GetStackAnimPath(int id, Size size)
        {
            return string.Format(STACK_ANIM_PATH_FORMAT, id + 1, size.Width, size.Height);
        }

        protected virtual GameComponent CreateStackedSceneObject(Stack stack)
        {
            var stackedObj = TelmeRia.Shared.Utils.Load(_resourceFactory, GetStackAnimPath(stack.IconId, stack.Size));
            if (stackedObj == null)
                return null;
                
            // Attached before Start positions it, so the position is set in the placeholder's
            // space.
            _placeholder.AddChild(stackedObj);
            
            return stackedObj;
        }

        public bool Start(Stack stack)
        {
            if(_placeholder == null)
                return false;
            
            var stackedObj = CreateStackedSceneObject(stack);
            if (stackedObj == null)
                return false;
            
            // Example: symbol size (200, 150) and first cell column 2, row 1 give an offset of
            // (400, 150).
            var iconPosition = new Vector2D(_iconBounds.X * stack.FirstIconPos.Width, 
                _iconBounds.Y * stack.FirstIconPos.Height);
            // The placeholder's world position, passed through its inverse transform, plus the
            // cell offset.
            stackedObj.GetTransformModel().Position =
                _placeholder.GetTransformModel().InvertTransformVector(_placeholder.GetTransformModel().WorldTransform.Position)
                + iconPosition;

            // Returning false here leaves the loaded object under the placeholder, with no exit
            // subscription.
            if (stackedObj.GetStateMachine() == null)
                return false;
            var state = stackedObj.GetStateMachine().FindStateById(ANIM_NAME);
            // Fire-once subscription, so OnFinished runs only on the first exit of the play state.
            EventUtils.SubscribeFireOnceEvent(
                a => state.Exited += a, 
                a => state.Exited -= a,
                OnFinished);

            stackedObj.PostStateMachineEventAsync(ANIM_NAME);
            
            // Raised right after posting play, without waiting for it, and before Start returns.
            if (AnimStarted != null)
                AnimStarted.Invoke(stack);
            
            return true;

            // Local function capturing this call's object and stack, so each running stack cleans
            // up only its own object.
            void OnFinished()
            {
                _placeholder.RemoveChild(stackedObj, ComponentRemoveMode.Dispose);
                if (AnimEnded != null)
                    AnimEnded.Invoke(stack);
            }
        }

        public void Abort()
        {
            if (_placeholder != null)
            {
                // Children are copied to a list before stopping, so stopping works from a fixed
                // set even if the placeholder's children change.
                var stackedObjList = new List<GameComponent>();
                foreach (var child in _placeholder.GetChildren())
                {
                    if (child != null && child.GetStateMachine() != null)
                        stackedObjList.Add(child);
                }
                for(var i = 0; i < stackedObjList.Count; i++)
                    stackedObjList[i].GetStateMachine().Stop();
            }
        }
        
        public void Dispose()
        {
            _placeholder = null;
            AnimEnded = null;
        }
        
        #endregion
    }
}
