/*
 * Progressive map popup that fills one prize label for each jackpot of a stage and drives a state
 * node for each stage. Configure writes the labels and can set the current stage to its static
 * state. AnimateProgress marks the previous stage complete and animates the current one.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot184.ProgressiveMap
{
    [SlotResource("slot/popups/progressive_map/scene.object")]
    internal class Slot184ProgressiveMapPopup : PopupV3Layout<Unit>
    {
        #region State Ids

        private const string CompleteStateId = "complete";

        #endregion

        #region Node Ids

        private const string StatePatternId = "state_{0}";

        #endregion

        private List<ControlNode> _statesList;

        public Slot184ProgressiveMapPopup(ContainerNode node)
            : base(node)
        {
            _statesList = new List<ControlNode>();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The nodes matching state_{0} are indexed by game stage in Configure and
            // AnimateProgress.
            _statesList = _sceneObject.FindAllByPattern<ControlNode>(StatePatternId).ToList();
        }

        public void Configure(SpinResult spinResult, List<int> jackpotIds, Dictionary<int, double> multipliers, long betValue, bool needToAnimate)
        {
            for (int index = 0; index < jackpotIds.Count; ++index)
            {
                int jackpotId = jackpotIds[index];
                double multiplier = multipliers[jackpotId];
                double prize = spinResult.progressiveStates.Find(item => item.id == jackpotId).coinsPrizePool;
                // The last jackpot uses averageBet times linesCount as its bet and the others use
                // betValue: with multiplier 250, a bet of 100 and a pool of 5000, a label shows
                // 30000.
                double prizePool = (index == (jackpotIds.Count - 1) ? spinResult.averageBet * spinResult.linesCount : betValue) * multiplier + prize;

                _sceneObject.FindById<BitmapTextNode>(string.Format("jackpot_{0}", index)).TextRenderer.Text = prizePool.ToCommaSeparatedString();
            }

            // Without animation, the current stage's node goes straight to its static state.
            if (!needToAnimate)
                _statesList[spinResult.gameStage].PostStateMachineEvent("static");
        }

        public void AnimateProgress(int currentStage)
        {
            // Stage 0 has no earlier stage to mark complete.
            if (currentStage > 0)
                _statesList[currentStage - 1].PostStateMachineEvent(CompleteStateId);

            _statesList[currentStage].PostStateMachineEvent("anim");
        }
    }
}
