/*
 * Adds a shared multiplier label to the stacked animation component for stacks flagged with a
 * multiplier. CreateStack records each flagged stack's multiplier. When that stack's animation
 * starts, the label is moved to the corner just past the stack, shown, and sent an x<multiplier>
 * state. When any stack animation ends, the label is hidden and that stack's entry is dropped.
 * Symbol size and the placeholder position are read at Initialize.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.Stack
{
    internal class MultiplierStackedAnimComponent : StackedAnimationComponent
    {
        private const string MULTIPLIER_NAME = "multiplier";
        
        private GameComponent _multiplier;
        private Vector2D _iconBounds;
        private Vector2D _startPosition;
        
        /// <summary>
        /// Only stacks with a multiplier are added. Stack is built from default(Stack), a value
        /// type, so keys compare by field values.
        /// </summary>
        private Dictionary<Stack, int> _stackedMultipliers = new Dictionary<Stack, int>();

        #region Overrides

        public override void Initialize()
        {
            base.Initialize();

            // Each lookup is guarded separately, so a missing piece leaves that field at its
            // default: zero size, zero start, or no label.
            if(_loadContext != null)
            {
                if (_loadContext.ReelsGame != null 
                    && _loadContext.ReelsGame.ReelEngine != null
                    && _loadContext.ReelsGame.ReelEngine.ReelConfig != null)
                    _iconBounds = _loadContext.ReelsGame.ReelEngine.ReelConfig.SymbolSize;

                if (_loadContext.GameScene != null)
                {
                    _multiplier = _loadContext.GameScene.FindById<GameComponent>(MULTIPLIER_NAME);
                    var placeholder = _loadContext.GameScene.FindById<GameComponent>(PLACEHOLDER_NAME);
                    if (placeholder != null)
                        _startPosition = placeholder.GetTransformModel().Position;
                }
            }
        }

        protected override Stack CreateStack(SuperStack servStack)
        {
            var stack = base.CreateStack(servStack);

            if(servStack.withMultiplier)
                _stackedMultipliers.Add(stack, servStack.multiplier);

            return stack;
        }
        
        protected override void OnAnimStarted(Stack stack)
        {
            base.OnAnimStarted(stack);

            if(_multiplier == null)
                return;
            int multiplier;
            if (_stackedMultipliers.TryGetValue(stack, out multiplier))
            {
                // Cell just past the stack's last column and row. Example: a 2x3 stack starting at
                // column 1, row 0 gives (3, 3), and the label sits at the placeholder start plus
                // the symbol size scaled by (3, 3).
                var iconPos = new Vector2D(stack.FirstIconPos.Width + stack.Size.Width,
                    stack.FirstIconPos.Height + stack.Size.Height);
                
                _multiplier.GetTransformModel().Position = _startPosition + _iconBounds * iconPos;
                _multiplier.Visible = true;
                // Not awaited, so the label state runs alongside the stack animation.
                _multiplier.PostStateMachineEventAsync($@"x{multiplier}");
            }
        }

        protected override void OnAnimEnded(Stack stack)
        {
            base.OnAnimEnded(stack);
            
            // Hidden whenever any stack ends, because a single label object serves every stack.
            if(_multiplier != null)
                _multiplier.Visible = false;
            
            _stackedMultipliers.Remove(stack);
        }
        
        public override void Dispose()
        {
            base.Dispose();
            
            _multiplier = null;
            _stackedMultipliers = null;
        }
        
        #endregion
    }
}
