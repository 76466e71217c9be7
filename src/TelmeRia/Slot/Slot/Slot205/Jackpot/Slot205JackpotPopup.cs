/*
 * Jackpot popup that ignores touches and closes itself after a delay in milliseconds. The delay is
 * read from the static value set by Slot205JackpotHelper's constructor.
 */
using System;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot205.Jackpot
{
    /// <summary>
    /// Control for showing jackpot win after spin.
    /// </summary>
    public class Slot205JackpotPopup : AutoCloseInnerJackpotPopupWithMultipleStates
    {
        /// <inheritdoc />
        protected override TimeSpan AutoCloseTime => TimeSpan.FromMilliseconds(Slot205JackpotHelper.AutoClosePopupDelay);

        /// <inheritdoc />
        protected override bool IsCloseByTouch => false;

        public Slot205JackpotPopup(ContainerNode node) : base(node)
        {
        }
    }
}
