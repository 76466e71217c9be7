/*
 * Starts slot 135's progressive bonus minigame with a round id taken from one of three sources.
 * These are the last spin's chosen room at initialization, the bonus state's number on a fresh
 * start, and the bonus room from a start-game response. The tracked id, not the bonusId argument,
 * builds the progressive bonus and sets the start round.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.Machines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot135.ProgressBonus;

namespace TelmeRia.Slot.Slot.Slot135.ProgressBonus
{
    class Slot135StartBonusComponent : ProgressiveStateMachineStartBonusComponent
    {
        private int _bonusId;

        public Slot135StartBonusComponent(bool isClearScreen = true) : base(isClearScreen) { }

        public override void Initialize()
        {
            base.Initialize();
            _bonusId = _responseWrapper.GameResponse.lastSpinResult.bonusChoosenRoom;
        }

        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            if (!isRestored)
            {
                _bonusId = GameStateMachine.Bonus.CurrentResponse.BonusNumber;
            }

            // The bonusId argument is still passed on to the base start parameters.
            var startParams = base.GetStartParams(isRestored, bonusId);
            startParams.ProgressiveBonus = new Slot135ProgressiveBonus(_gameInfo.gameSubTypeId, _bonusId);
            startParams.StartRound = _bonusId;
            return startParams;
        }

        protected override void ProcessStartGameResponse()
        {
            _bonusId = StartGameWithBonusResponse.SpinResponse.BonusRoom;
        }
    }
}
