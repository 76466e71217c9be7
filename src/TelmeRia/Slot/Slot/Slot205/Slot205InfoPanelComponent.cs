/*
 * Adds a wager display to the Slot197 info panel. On game init and on each request it writes the
 * total wager into every wager text node. On FreeSpinsModeUpdated it posts the announced mode to
 * the wager object, or "default" when the feature is inactive.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot197;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal class Slot205InfoPanelComponent : Slot197InfoPanelComponent,
        IListener<Slot205Events.FreeSpinsModeUpdated>
    {
        private const string WagerTextName = "wager_text";
        private const string WagerObjectName = "wager";

        /// <summary>
        /// Every node carrying the id gets the same text.
        /// </summary>
        private IList<BitmapTextNode> _wagerText;
        private ControlNode _wager;

        public override void Initialize()
        {
            base.Initialize();

            _wager = MachineEnvironment.SlotScene.FindById<ControlNode>(WagerObjectName);
            _wagerText = MachineEnvironment.SlotScene.FindAllById<BitmapTextNode>(WagerTextName);
        }

        protected override void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            base.OnInitGame(current, previous);

            UpdateWagerValue(current);
        }

        protected override void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            UpdateWagerValue(current);
        }

        /// <summary>
        /// A null response leaves the current text unchanged.
        /// </summary>
        private void UpdateWagerValue(SpinResponse response)
        {
            if (response == null)
            {
                return;
            }

            var averageBet = response.GetAverageBet();
            // A positive average bet takes precedence over the plain bet; for example, an average
            // of 0, a bet of 20 and 4 lines give 80.
            var wage = (averageBet > 0 ? averageBet : response.Bet.Value) * response.LinesCount;

            _wagerText.ForEach(x => x.TextRenderer.Text = wage.ToShortenedStringEx());
        }
        
        public void Handle(Slot205Events.FreeSpinsModeUpdated message)
        {
            _wager.PostStateMachineEvent(message.IsActive ? message.Mode : "default");
        }
    }
}
