/*
 * Fills the scatter selection popup from the current spin response once it is created.
 * PostInitialize sets the bonus item to locked or unlocked and shows the new free-spin count, the
 * jackpot progress and its size, and the count feature value. When the bonus is locked, it also
 * plays the locked voice-over. The final animation waits a configured delay before the base class
 * shows it.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.SlotCommon.Slot203;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils.Machines;
using System.Collections;

namespace TelmeRia.Slot.Slot.Slot203.ScatterGame
{
	internal class Slot203ScatterPopup : ScatterGameSelectorPopup
	{
		private Slot203Config _slotConfig;
	    private Slot203Helper _slotHelper;

        public Slot203ScatterPopup (ContainerNode node)
		    : base(node)
		{
		}

		public void PostInitialize(SpinResponse current, Slot203Config slotConfig, Slot203Helper slotHelper)
		{
			_slotConfig = slotConfig;
		    _slotHelper = slotHelper;
		    var goblinNode = _sceneObject.FindById<GameComponent>("item_bonus");
            // The helper treats GameStage 0 as locked, which posts "lock_bonus"; any other stage
            // posts "unlock_bonus".
            goblinNode.PostStateMachineEvent(_slotHelper.IsGoblinBonusLocked(current) ? "lock_bonus" : "unlock_bonus");

			var freeSpinsCountNode = _sceneObject.FindById<BitmapTextNode>("freespin_text");
			freeSpinsCountNode.TextRenderer.Text = current.NewFreeSpinsCount.ToString();

            var jackpotTextNode = _sceneObject.FindById<BitmapTextNode>("prize_txt");
		    // Uses the first progressive state whose id is in JackpotProgressiveId; First throws
		    // InvalidOperationException when none match.
		    var jackpotState = GetJackpotProgressState(current.ProgressiveStates);
		    // Placeholder 0 receives the current progress and placeholder 1 the progressive size.
		    jackpotTextNode.TextRenderer.Text = string.Format(_slotConfig.FreeSpins.CollectCompletedTemplate,
		        jackpotState.currentProgress, jackpotState.progressiveSize);

		    var goblinTextNode = _sceneObject.FindById<BitmapTextNode>("prize_txt_bonus");
		    goblinTextNode.TextRenderer.Text = jackpotState.progressiveSize.ToString();

            var goblinFreeSpinsNode = _sceneObject.FindById<BitmapTextNode>("goblin_txt");
            goblinFreeSpinsNode.TextRenderer.Text = current.GetCountFeature().count.ToString();

            if (_slotHelper.IsGoblinBonusLocked(current))
		    {
                _sceneObject.FindById<AbstractNode>("vo_bonus_locked").GetSound().Play();
            }
		}

	    private ProgressiveState GetJackpotProgressState(IList states)
	    {
	        return _slotHelper.GetProgressStates(states, _slotConfig.FreeSpins.JackpotProgressiveId).First();
	    }

	    public override async void ShowFinalAnimation(GameSelected gameSelected)
		{
			await GameTimer.Wait(_slotConfig.FreeSpins.DelayAfterSelectionInScatterGame);
			base.ShowFinalAnimation(gameSelected);
        }
	}
}
