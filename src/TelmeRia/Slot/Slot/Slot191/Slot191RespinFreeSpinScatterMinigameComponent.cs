/*
 * Runs a choose-feature scatter minigame on top of the shared scatter selector. It opens a
 * two-button popup that shows how many free spins and respins the landed scatter count would
 * award, and turns the player's pick into respins. Both award lookups are keyed by the number of
 * scatter icons found in the current response.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot191
{
    internal class Slot191RespinFreeSpinScatterMinigameComponent : Shared.Slot.ScatterGameSelector.V3.ScatterGameSelectorComponent
    {
        private const string ScatterPopupPath = "slot/popups/choosefeature/scene.object";

        private readonly int _iconId;

        /// <summary>
        /// Both maps are keyed by scatter icon count; a count missing from either map makes
        /// CreateScatterPopup throw KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<int, int> _iconCountToFreeSpins;
        private readonly IDictionary<int, int> _iconCountToRespins;
        
        public Slot191RespinFreeSpinScatterMinigameComponent(int iconId, IDictionary<int,int> iconCountToFreeSpins,
            IDictionary<int, int> iconCountToRespins, IStageHolder stageHolder) : base(stageHolder)
        {
            _iconId = iconId;
            _iconCountToFreeSpins = iconCountToFreeSpins;
            _iconCountToRespins = iconCountToRespins;
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            var winningIcons = CurrentResponse.FindIcons(_iconId);
            
            var popup = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot191ScatterPopup>();
            popup.PostInitialize(_iconCountToFreeSpins[winningIcons.Count], _iconCountToRespins[winningIcons.Count]);
            return popup;
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            return new ScatterPopupConfigurationDto
            {
                ScenePath = ScatterPopupPath,
                ButtonNamePattern = "item_{0}",
                ButtonCount = 2
            };
        }

        protected override void StartReSpins(GameSelected gameSelected, SpinResponse response)
        {
            // The selected game's total win is cast to an int and becomes the respin count, so a
            // TotalWin of 5 gives five respins. The response is also flagged as a scatter before
            // the base starts the respins.
            response.ReSpinCount = (int)gameSelected.TotalWin;
            response.IsScatter = true;
            base.StartReSpins(gameSelected, response);
        }
    }
}
