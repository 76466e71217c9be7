/*
 * Plugs the Slot115 stacked animation and stacked-addition animation into the base component and
 * converts server super stacks into Stack layouts. StartAnimations checks the first stack's lead
 * id. It then passes the response to the addition animation, which rewrites the view ids. Finally
 * it starts one animation per super stack and reports whether any of them started.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics;
using TelmeRia.Core;
using TelmeRia.Slot.Components.Stack;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot115.Components
{
    class Slot115StackedAnimationComponent : StackedAnimationComponent
    {
        protected override StackedAnimation CreateStackedAnimation(Game game, IResourceFactory resourceFactory, GameComponent placeholder, Size slotSize, Vector2D iconBounds)
        {
            return new Slot115StackedAnimation(resourceFactory, placeholder, iconBounds, MachineEnvironment.SlotParams.SceneVersion);
        }

        protected override StackedAdditionAnim CreateStackedAdditionAnimation(ReelEngine reelsEngine, List<int> wilds)
        {
            return new Slot115StackedAdditionAnim(reelsEngine, wilds);
        }

        public override bool StartAnimations(SpinResult response)
        {
            // Stacks whose first lead id is above the highest high icon are not animated. The
            // check reads only the first entry, and an empty stack list is not animated.
            if(response.superStacks == null || _stackedAnimation == null || !response.superStacks.Any() || response.superStacks[0].leadIconId > Slot115Constants.MaxHighIconId)
            {
                return false;
            }
            // At this point superStacks is non-null and non-empty, which is what the addition
            // animation's read of superStacks[0] needs. It runs before stacks are built.
            _additionAnim?.SetLastResponse(response);
            var hasAnims = false;
            foreach (var servStack in response.superStacks)
            {
                var stack = CreateStack(servStack);
                // The non-short-circuit |= starts every stack even after an earlier one has
                // returned true.
                hasAnims |= _stackedAnimation.Start(stack);
            }
            return hasAnims;
        }

        protected override Stack CreateStack(SuperStack servStack)
        {
            Stack stack = new Stack();
            // Positions are flat indexes, and the column is position modulo slot width: with width
            // 5, position 7 gives column 2. The row is fixed at StackedAnimPositionHeight (0),
            // whatever row the first position lies in.
            int item = servStack.positions.First();
            stack.FirstIconPos.Width = item % _slotSize.Width;
            stack.FirstIconPos.Height = Slot115Constants.StackedAnimPositionHeight;
            int width = 0;
            // Width is the index of the first gap in the run. For positions 2, 3, 7, 8 the gap is
            // at i = 2, so width is 2 and height is 4 / 2 = 2. A gapless run takes the slot width.
            // A single position skips the loop and gets height 1 / width.
            for (int i = 1; i < servStack.positions.Count; i++)
            {
                if(servStack.positions[i]-1 != servStack.positions[i-1])
                {
                    width = i;
                    break;
                }
            }
            if(width == 0)
            {
                width = _slotSize.Width;
            }
            stack.Size = new Size(width, servStack.positions.Count / width);
            stack.IconId = servStack.leadIconId;
            // Stacks without a multiplier get 1.
            stack.Multiplier = servStack.withMultiplier ? servStack.multiplier : 1;
            return stack;
        }
    }
}
