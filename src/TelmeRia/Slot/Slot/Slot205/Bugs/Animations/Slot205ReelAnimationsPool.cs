/*
 * Keeps reusable jackpot and multiplier animation controls on two stacks, each guarded by a lock
 * on the stack itself. Get pops a free control or, when the stack is empty, creates one through
 * the factory outside the lock. Free pushes controls back. Capacity only sizes the stacks at the
 * start, and Dispose disposes every control currently free.
 */
using System.Collections.Generic;
using TelmeRia.Shared;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot205.Bugs.Animations
{
    public class Slot205ReelAnimationsPool
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly Stack<Slot205JackpotAnimationControl> _jackpotAnimationsStack;
        private readonly Stack<Slot205MultiplierAnimationControl> _multiplierAnimationsStack;

        public Slot205ReelAnimationsPool(SlotUiControlFactory controlFactory, int capacity)
        {
            _controlFactory = controlFactory;
            _jackpotAnimationsStack = new Stack<Slot205JackpotAnimationControl>(capacity);
            _multiplierAnimationsStack = new Stack<Slot205MultiplierAnimationControl>(capacity);
        }

        public Slot205JackpotAnimationControl GetJackpotAnimation()
        {
            lock (_jackpotAnimationsStack)
            {
                if (_jackpotAnimationsStack.Count > 0)
                {
                    return _jackpotAnimationsStack.Pop();
                }
            }

            // Reached when the stack is empty; the new control is unknown to the pool until it is
            // freed.
            return _controlFactory.CreateAndInitialize<Slot205JackpotAnimationControl>();
        }

        public void FreeJackpotAnimation(Slot205JackpotAnimationControl animation)
        {
            lock (_jackpotAnimationsStack)
            {
                // There is no duplicate check, so freeing the same control twice lets two callers
                // receive it.
                _jackpotAnimationsStack.Push(animation);
            }
        }

        /// <summary>
        /// Pushes the whole batch under one lock, so no Get interleaves with it.
        /// </summary>
        public void FreeJackpotAnimations(IReadOnlyList<Slot205JackpotAnimationControl> animations)
        {
            lock (_jackpotAnimationsStack)
            {
                foreach (var animation in animations)
                {
                    _jackpotAnimationsStack.Push(animation);
                }
            }
        }

        public Slot205MultiplierAnimationControl GetMultiplierAnimation()
        {
            lock (_multiplierAnimationsStack)
            {
                if (_multiplierAnimationsStack.Count > 0)
                {
                    return _multiplierAnimationsStack.Pop();
                }
            }

            return _controlFactory.CreateAndInitialize<Slot205MultiplierAnimationControl>();
        }

        public void FreeMultiplierAnimation(Slot205MultiplierAnimationControl animation)
        {
            lock (_multiplierAnimationsStack)
            {
                _multiplierAnimationsStack.Push(animation);
            }
        }

        public void FreeMultiplierAnimations(IReadOnlyList<Slot205MultiplierAnimationControl> animations)
        {
            lock (_multiplierAnimationsStack)
            {
                foreach (var animation in animations)
                {
                    _multiplierAnimationsStack.Push(animation);
                }
            }
        }

        public void Dispose()
        {
            lock (_jackpotAnimationsStack)
            {
                // Controls still handed out are not disposed here; whoever holds them must dispose
                // them.
                _jackpotAnimationsStack.ForEach(animation => animation.Dispose());
                _jackpotAnimationsStack.Clear();
            }

            lock (_multiplierAnimationsStack)
            {
                _multiplierAnimationsStack.ForEach(animation => animation.Dispose());
                _multiplierAnimationsStack.Clear();
            }
        }
    }
}
