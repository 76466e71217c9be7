/*
 * Starts the slot 100 minigame through the state-machine bonus component. It fills the start
 * parameters from the spin result, the feature manager and the slot parameters.
 */
using TelmeRia.Slot.Components;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanStartBonusComponent : StateMachineStartBonusComponent
    {
        public JackAndBeanStartBonusComponent() : base(true)
        {
        }

        /// <summary>
        /// StartRound comes from the spin result's chosen room, and ShowFooter takes the slot
        /// parameter, which JackAndBeanSlotParams sets to false.
        /// </summary>
        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            return new MinigameStartParams
            {
                IsRestored = isRestored,
                ClearScreen = _isClearScreen,
                StartRound = base.SpinResult.bonusChoosenRoom,
                LinesCount = _gameFeatureManager.LinesCount,
                Bet = _gameFeatureManager.Feature,
                SceneVersion = MachineEnvironment.SlotParams.SceneVersion,
                ShowFooter = MachineEnvironment.SlotParams.ShowFooterInMiniGame
            };
        }
    }
}
