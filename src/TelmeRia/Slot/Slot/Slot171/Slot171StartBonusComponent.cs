/*
 * Start-bonus component that takes the base minigame start parameters, for a restored bonus or a
 * new one. It always attaches a progressive bonus built from the game's subtype id, with 0 as the
 * second argument.
 */
using TelmeRia.Core.Json;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot171;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot171
{
    internal class Slot171StartBonusComponent : ProgressiveStateMachineStartBonusComponent
    {
        public Slot171StartBonusComponent(bool isClearScreen = false)
            : base(isClearScreen)
        {
        }

        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            var sp = base.GetStartParams(isRestored, bonusId);
            // This overwrites any progressive bonus the base parameters may have set.
            sp.ProgressiveBonus = new ProgressiveBonus(_gameInfo.gameSubTypeId, 0);
            return sp;
        }
    }
}
