/*
 * After each slot stop, turns the spin result's superstacks into Stack values and hands each to a
 * StackedAnimation, and it aborts running animations when a new spin request is entered. Load
 * stores the context and must come before Initialize, or Initialize does nothing. Initialize
 * builds the animation under the stack_anim_pos placeholder along with the addition animation for
 * win-line icons, then subscribes to the spin and stop events. Unload removes those subscriptions.
 * Stack start and end events pass through OnAnimStarted and OnAnimEnded, which subclasses
 * override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components.Layered;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.Stack
{
    //
    //
    // This class is a wrapper for all stacked icon animations.
    // It plays the 'play' state of the stacked icon animation for every stack of the spin result.
    //
    //
    internal class StackedAnimationComponent : SlotComponent
    {
        #region Events
        
        /// <summary>
        /// Raised once per finished stack, not once per spin.
        /// </summary>
        public event Action OnAnimationEnded;
        
        #endregion
        #region Members        
        
        protected StackedAnimation _stackedAnimation;
        protected TelmeRia.Slot.SlotCommon.LoadContext _loadContext;
        /// <summary>
        /// Width is the reel count and height is the line count; CreateStack uses the width to turn
        /// flat positions into cells.
        /// </summary>
        protected Size _slotSize;
        
        protected StackedAdditionAnim _additionAnim;
        
        #endregion
        #region Consts

        protected const string PLACEHOLDER_NAME = "stack_anim_pos";
        
        #endregion
        #region Methods

        public override void Load(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            base.Load(context);
            
            _loadContext = context;
        }

        /// <summary>
        /// The default implementation ignores game and slotSize.
        /// </summary>
        protected virtual StackedAnimation CreateStackedAnimation(Monosyne.Game game, Slots.Common.Machines.IResourceFactory resourceFactory, GameComponent placeholder, Size slotSize, Vector2D iconBounds)
        {
            return new StackedAnimation(resourceFactory, placeholder, iconBounds, MachineEnvironment.SlotParams.SceneVersion);
        }
        
        protected virtual StackedAdditionAnim CreateStackedAdditionAnimation(TelmeRia.Core.ReelEngine reelsEngine, List<int> wilds)
        {
            return new StackedAdditionAnim(reelsEngine, wilds);
        }
        
        #region Overrides
        
        public override void Initialize()
        {
            base.Initialize();

            // Any missing piece leaves the component inert, with no animation object and no spin
            // or stop handlers.
            if(_loadContext == null 
               || _loadContext.GameScene == null 
               || _loadContext.ReelsGame == null
               || _loadContext.ReelsGame.ReelEngine == null
               || _loadContext.ReelsGame.ReelEngine.ReelConfig == null
               || _loadContext.ReelsGame.GameLogic == null)
                return;
            
            var placeholder = _loadContext.GameScene.FindById<GameComponent>(PLACEHOLDER_NAME);
            // Without the placeholder, _stackedAnimation stays null; the spin and stop handlers
            // are still attached and then start nothing.
            if (placeholder != null)
            {
                // Set only here, so without a placeholder _slotSize stays zero.
                _slotSize = new Size(_loadContext.ReelsGame.ReelEngine.ReelConfig.ReelCount, _loadContext.ReelsGame.ReelEngine.ReelConfig.LineCount);
                _stackedAnimation = CreateStackedAnimation (
                        _loadContext.Game,
                        _loadContext.ResourceFactory, 
                        placeholder, 
                        _slotSize,
                        _loadContext.ReelsGame.ReelEngine.ReelConfig.SymbolSize);
                _stackedAnimation.AnimEnded += OnAnimEnded;
                _stackedAnimation.AnimStarted += OnAnimStarted;

                // Receives the index of each wild icon from the slot parameters.
                _additionAnim = CreateStackedAdditionAnimation(_loadContext.ReelsGame.ReelEngine, 
                    _loadContext.SlotParams.WildIcons.Select(x => x.IconIndex).ToList());
            }

            // A spin request aborts running animations, and a slot stop starts new ones.
            _loadContext.ReelsGame.GameLogic.MakeRequest.Entering += OnSpin;
            _loadContext.ReelsGame.OnSlotStop += OnSlotStop;
        }

        public override void Unload(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            if (_stackedAnimation != null)
            {
                _stackedAnimation.AnimEnded -= OnAnimEnded;
                _stackedAnimation.AnimStarted -= OnAnimStarted;
            }

            // Subscriptions are removed only when the context still holds the reels game and its
            // logic.
            if(_loadContext != null 
               && _loadContext.ReelsGame != null 
               && _loadContext.ReelsGame.GameLogic != null)
            {
                _loadContext.ReelsGame.OnSlotStop -= OnSlotStop;
                _loadContext.ReelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
            }

            // With the context cleared, any later OnSlotStop call returns at once.
            _loadContext = null;
        }
        
        #endregion
        #region EventHandlers

        protected void OnSlotStop()
        {
            if (_loadContext == null)
                return;
            if(_loadContext.ResponseWrapper == null || _loadContext.ResponseWrapper.SpinResult == null)
                return;
            
            var response = _loadContext.ResponseWrapper.SpinResult;

            StartAnimations(response);
        }
        
        /// <summary>
        /// Stops the state machines of objects left from the previous spin before the next request.
        /// </summary>
        private void OnSpin()
        {
            if (_stackedAnimation != null)
                _stackedAnimation.Abort();
        }
        
        #endregion
        #region Helpers

        #region Factories
        
        protected virtual Stack CreateStack(SuperStack servStack)
        {
            var stack = default(Stack);
            
            // Setup icon position
            var firstPos = servStack.positions.First();
            // Example: with 5 reels, first position 7 gives column 2, row 1.
            stack.FirstIconPos.Width = firstPos % _slotSize.Width;
            stack.FirstIconPos.Height = firstPos / _slotSize.Width;
            
            // Setup stack size
            var firstWidth = 0;
            // The width is the index of the first break in consecutive positions. Example:
            // positions 1, 2, 6, 7, 11, 12 break at index 2 because 6 does not follow 2, giving
            // width 2 and height 6 / 2 = 3.
            for (var i = 1; i < servStack.positions.Count; i++)
            {
                if (servStack.positions[i] - 1 != servStack.positions[i - 1])
                {
                    firstWidth = i;
                    break;
                }
            }
            
            // With no break the positions form one run, taken as the full reel width. The height
            // then uses integer division: 10 positions on 5 reels give 5x2.
            if(firstWidth == 0)
                firstWidth = _slotSize.Width;
            
            stack.Size = new Size(firstWidth, servStack.positions.Count / firstWidth);
            
            // Setup stack lead icon
            stack.IconId = servStack.leadIconId;
            
            // Setup multiplier
            stack.Multiplier = servStack.withMultiplier ? servStack.multiplier : 1;
            
            return stack;
        }

        #endregion
        /// <summary>
        /// Returns true if at least one stack started. Returns false when there are no superstacks
        /// or no animation object.
        /// </summary>
        public virtual bool StartAnimations(SpinResult response)
        {
            if(response.superStacks == null || _stackedAnimation == null)
                return false;
            
            // Fed before any stack starts, because Start raises AnimStarted synchronously and the
            // addition animation reads this response in that handler.
            if(_additionAnim != null)
                _additionAnim.SetLastResponse(response);
            
            var result = false;
            foreach (var servStack in response.superStacks)
            {
                var stack = CreateStack(servStack);
                // The |= keeps the loop going through every stack even after one fails.
                result |= _stackedAnimation.Start(stack);
            }

            return result;
        }

        protected virtual void OnAnimStarted(Stack stack)
        {
            if(_additionAnim != null)
                _additionAnim.OnAnimStarted(stack);
        }
        
        /// <summary>
        /// OnAnimationEnded fires before the addition icons are stopped.
        /// </summary>
        protected virtual void OnAnimEnded(Stack stack)
        {
            if (OnAnimationEnded != null)
                OnAnimationEnded.Invoke();
            
            if(_additionAnim != null)
                _additionAnim.OnAnimEnded(stack);
        }
        
        #endregion
        #region Dispose
        
        /// <summary>
        /// Event handlers on the reels game are not touched here; Unload removes them.
        /// </summary>
        public override void Dispose()
        {
            if (_stackedAnimation != null)
            {
                _stackedAnimation.Dispose();
                _stackedAnimation = null;
            }
            
            if (_additionAnim != null)
            {
                _additionAnim.Dispose();
                _additionAnim = null;
            }
            
            base.Dispose();
        }
        
        #endregion

        #endregion
    }
}
