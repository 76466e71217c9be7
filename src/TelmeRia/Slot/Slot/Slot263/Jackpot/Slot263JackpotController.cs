/*
 * Builds one jackpot display item per configured progressive id and keeps the item values in line
 * with the current bet. Initialize finds the panel in the slot scene, reads each progressive's
 * total-bet multiplier from the start-game spin response, creates items keyed by their position in
 * the config list, and then runs Update once. Update refreshes every item, and ShowWinAsync plays
 * one item's animation. Initialize must run before Update or ShowWinAsync, because both use the
 * dictionary it creates.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    internal class Slot263JackpotController : ISlot263JackpotController
    {
        private readonly ISlotSceneProvider _scene;
        private readonly ISlot263JackpotConfig _config;
        private readonly IBetManagerProvider _betProvider;
        private readonly IStartGameResponseProvider _startGame;
        private ControlNode _panel;
        private Dictionary<int, Slot263JackpotItem> _jackpotItems;

        private string JackpotPanelId => "jackpot_panel";

        public Slot263JackpotController(
            ISlotSceneProvider scene,
            IStartGameResponseProvider startGame,
            ISlot263JackpotConfig config,
            IBetManagerProvider betProvider)
        {
            _scene = scene;
            _config = config;
            _betProvider = betProvider;
            _startGame = startGame;
        }

        public void Initialize()
        {
            _panel = _scene.SlotScene.FindById<ControlNode>(JackpotPanelId);
            IList<ProgressiveState> progressiveStates = _startGame.Response.SpinResponse.GetProgressiveStates();

            _jackpotItems = new Dictionary<int, Slot263JackpotItem>();

            for (int i = 0; i < _config.JackpotProgressiveIds.Count; i++)
            {
                int id = _config.JackpotProgressiveIds[i];
                // The config id indexes the progressive-state list directly, so each id must be a
                // valid index into it; e.g. ids [2, 0] give item 0 the multiplier of state 2.
                double multiplier = progressiveStates[id].GetTotalBetMultiplier();
                var item = new Slot263JackpotItem(i, _panel, multiplier, _betProvider.BetManager);
                
                // Keys are config positions, not progressive ids, and the item finds its scene
                // node by this same position.
                _jackpotItems.Add(i, item);
            }

            Update();
        }

        public void Update()
        {
            foreach (Slot263JackpotItem item in _jackpotItems.Values)
            {
                item.Update();
            }
        }

        public Task ShowWinAsync(int jackpotId)
        {
            // jackpotId is a position key here; an unknown key makes the dictionary indexer throw
            // KeyNotFoundException.
            return _jackpotItems[jackpotId].ShowAnimAsync();
        }
    }
}
