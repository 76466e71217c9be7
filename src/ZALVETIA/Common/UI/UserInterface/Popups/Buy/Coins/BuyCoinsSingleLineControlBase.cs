/*
 * Holds what all purchase lines share: the abstract members of the line contract and two helpers
 * that put the amounts container into a line mode. The double-line helper also fits the green line
 * to the amount text once the state change has finished.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    public abstract class BuyCoinsSingleLineControlBase : UiControl, IBuyCoinsSingleLineControl
    {
        /// <summary>
        /// Fraction of the text width used for the line's overhang; the result is truncated to
        /// whole pixels.
        /// </summary>
        const double LineShiftPercent = 0.05f;

        protected BuyCoinsSingleLineControlBase(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        AbstractNode IBuyCoinsSingleLineControl.Root => base.Root;

        public abstract string Price { set; }
        public abstract string Amount { set; }
        public abstract string AmountWithDiscount { set; }
        public abstract string Multiplier { set; }

        public virtual event Action BuyButtonClicked;
        public virtual event Action IconsTooltipClicked;
        public abstract CheckBoxNode CheckBox { get; }

        public abstract ContainerNode BenefitContainer { get; }

        public abstract Task SetDoubleLinesModeAsync(CancellationToken token);
        public abstract void SetSingleLineMode();
        public abstract void FloatingAnimations();
        public abstract void AmountsContainerFloating();

        protected async Task SetDoubleLinesModeAsync(
            ControlNode amountsContainer,
            NinePatchNode greenLineSprite,
            BitmapTextNode amountText,
            string state,
            CancellationToken token)
        {
            // Keeps the green line at zero width, with its height unchanged, until the event has
            // completed.
            amountsContainer.StateMachine.Restart();
            greenLineSprite.SpriteRenderer.Size = new Size(0, greenLineSprite.SpriteRenderer.Size.Height);

            await amountsContainer.PostStateMachineEventAsync(state, token);

            // On cancellation the line stays at zero width.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Example: a text width of 200 gives a shift of 10, so the line starts 10 left of the
            // text and is 230 wide, reaching 20 past its right end. Widths under 20 give a shift
            // of 0, and the line is exactly as wide as the text.
            var width = (int)amountText.TextLineRenderer.TextBounds.Width;
            var shift = (int)(width * LineShiftPercent);
            greenLineSprite.Position = new Vector2D(amountText.Position.X - shift, greenLineSprite.Position.Y);
            greenLineSprite.SpriteRenderer.Size = new Size(width + (shift * 3), greenLineSprite.SpriteRenderer.Size.Height);
        }

        internal void SetSingleLineMode(ControlNode amountsContainer, string state)
        {
            // The machine is restarted first, and the event is posted without being awaited, so
            // the method returns before the change completes.
            amountsContainer.StateMachine.Restart();
            amountsContainer.PostStateMachineEvent(state);
        }
    }
}
