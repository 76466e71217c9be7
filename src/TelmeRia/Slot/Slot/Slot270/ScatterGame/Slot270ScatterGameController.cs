/*
 * Runs the scatter pick round and then starts free spins. PlayAsync shows the pick component and
 * loads one item per scatter icon. It waits for a click, asks the service for the scatter result,
 * reveals the won watermarks on the chosen item and the possible wins on the rest, and advances
 * the sticky watermark progress. It then rewrites the current spin response with the awarded free
 * spins and mode id, shows the start or retrigger popup, and passes that response to the game
 * state machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Utils;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Slot.Actions.Spin;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot270.Popups;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot270.ScatterGame
{
    using System.Threading.Tasks;

    public class Slot270ScatterGameController
    {
        private readonly IMachineServiceFacade _serviceFacade;

        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStickyWatermarkController _stickyWatermarkController;
        private readonly IDenominationFeatureStateProvider _featureStateProvider;
        /// <summary>
        /// Both scene lookups are deferred through Lazy until the first Value read, so the
        /// constructor never touches the scenes.
        /// </summary>
        private readonly Lazy<ControlNode> _scatterPickComponentObject;
        private readonly IScatterGameObjectLoader _scatterIconObjectLoader;
        private readonly ISlot270StartFreeSpinsPopupController _freeSpinsPopupController;
        private readonly Lazy<AbstractNode> _soundObject;
        private readonly int _gameId;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        public Slot270ScatterGameController(
            int gameId,
            IMachineServiceFacade serviceFacade,
            IGameStateMachine<SpinResponse> stm,
            IResponseProvider<SpinResponse> responseProvider,
            IScatterGameObjectLoader scatterIconObjectLoader,
            IStartGameResponseProvider startGameResponseProvider,
            ISlotSceneProvider slotSceneProvider,
            IStickyWatermarkController stickyWatermarkController,
            IDenominationFeatureStateProvider featureStateProvider,
            ISlot270StartFreeSpinsPopupController freeSpinsPopupController,
            IGraphicsSlotParams slotParams,
            Slot270FreeSpinsModeIdConfig modeIdConfig
        )
        {
            _gameId = gameId;
            _serviceFacade = serviceFacade;
            _stm = stm;
            _responseProvider = responseProvider;
            _scatterIconObjectLoader = scatterIconObjectLoader;
            _startGameResponseProvider = startGameResponseProvider;
            _stickyWatermarkController = stickyWatermarkController;
            _featureStateProvider = featureStateProvider;
            _freeSpinsPopupController = freeSpinsPopupController;
            _slotParams = slotParams;
            _modeIdConfig = modeIdConfig;
            _scatterPickComponentObject = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("ScatterPickComponent"));
            _soundObject = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<ControlNode>("scatter_pick_sounds"));
        }

        public async Task PlayAsync(CancellationToken token)
        {
            // The round is played when the denomination feature is active or when restoring with
            // no previous response; otherwise free spins start directly with zero watermarks.
            if (!_featureStateProvider.IsDenominationFeatureActive() && !IsRestore)
            {
                await StartFreeSpinsAsync(token);
                return;
            }

            await _scatterPickComponentObject.Value.PostStateMachineEventAsync("show", token);
            _soundObject.Value.PostStateMachineEvent("idle_1");
            var iconsToLoad = GetIconsToLoad();
            var scatterPickObjects = await _scatterIconObjectLoader.LoadScatterGameObjectAsync<Slot270ScatterGameItemUiControl>(iconsToLoad);
            token.ThrowIfCancellationRequested();
            // All items play their landing together; the loaded list keeps the order of
            // iconsToLoad, which the loop below relies on when it pairs items with icons by
            // position.
            await Task.WhenAll(scatterPickObjects.Select((i) => i.SetStateAsync("landing", token)));

            for (int i = 0; i < iconsToLoad.Count; i++)
            {
                var iconItem = scatterPickObjects[i];
                var reelOffset = iconsToLoad[i].Reel;
                // Index holds the reel number and the click handler captures it, so Selected
                // reports the reel of the clicked item.
                iconItem.Index = reelOffset;
                iconItem.Clicked += () => Selected?.Invoke(reelOffset);
            }

            // Waits, with the token, for a Selected raise; the private event is attached and
            // detached through the two lambdas.
            var userSelection = await TaskUtils.FromEvent<int>(a => Selected += a, a => Selected -= a, token);

            var response = await _serviceFacade.GetScatterAsync<ScatterMiniGameMessage, ScatterResponse>(ScatterRequestParams.FromSelection(0, _gameId), token);
            
            // The match is made by reel, so if two items share a reel, the first one in the list
            // is taken.
            var selectedIndicator = scatterPickObjects.Find(i => i.Index == userSelection);
            var winWatermarksAmount = (int)response.TotalWin;            
            selectedIndicator.SetValue(winWatermarksAmount);
            
            _soundObject.Value.PostStateMachineEvent("win");
            await selectedIndicator.SetStateAsync("win", token);
            
            // For example, 12 watermarks already collected in the current response plus 5 won
            // gives 17; an empty collection counts as 0.
            var totalCollectedCount = _responseProvider.Current.GetCollectedWatermarksAmount().FirstOrDefault() + winWatermarksAmount;
            await _stickyWatermarkController.UpdateIndicatorProgressAsync(totalCollectedCount);
            await PlayLooseItemsAnimationsAsync(scatterPickObjects, userSelection, response, token);
            await _scatterPickComponentObject.Value.PostStateMachineEventAsync("hide", token);
            scatterPickObjects.ForEach(i => i.SetStateAsync("empty", token));
            // Only the first scatter info's free spin count is used.
            var freeSpinsCount = response.ScatterInfos.First().FreeSpinCount;            
            // This must run before StartFreeSpinsAsync, which hands the mutated current response
            // to the state machine.
            ChangeResponse(freeSpinsCount);
            token.ThrowIfCancellationRequested();
            await StartFreeSpinsAsync(token, winWatermarksAmount);
            // Items are disposed only after the free-spins popup has finished.
            scatterPickObjects.ForEach(i => i.RemoveFromParentAndDispose());
        }

        /// <summary>
        /// Raised with a reel number by item clicks and awaited once per round in PlayAsync.
        /// </summary>
        private event Action<int> Selected;

        private Task PlayLooseItemsAnimationsAsync(List<Slot270ScatterGameItemUiControl> scatterPickObjects, int userSelection, ScatterResponse response, CancellationToken token)
        {
            _soundObject.Value.PostStateMachineEvent("lose");
            // Each non-picked item, in list order, gets the PossibleWins entry at the same
            // position, so PossibleWins needs at least as many entries as there are losing items.
            // For example, a pick on reel 3 among reels 1, 3 and 5 gives reel 1 PossibleWins[0]
            // and reel 5 PossibleWins[1].
            var looseItems = scatterPickObjects.FindAll(i => i.Index != userSelection);
            for (int i = 0; i < looseItems.Count; i++)
            {
                looseItems[i].SetValue((int)response.PossibleWins[i]);
            }
            return Task.WhenAll(looseItems.Select((i) => i.SetStateAsync("lose", token)));
        }

        private void ChangeResponse(int freeSpinsCount)
        {
            var response = _responseProvider.Current;
            // For example, CurrentFreeSpins 3 and an award of 10 leave CurrentFreeSpins at 10 and
            // FreeSpins.Count at 13; the mode id comes from entry 1 of the config's dependency
            // table.
            var allFreeSpins = response.CurrentFreeSpins + freeSpinsCount;
            response.CurrentFreeSpins = freeSpinsCount;
            response.FreeSpins.Count = allFreeSpins;
            response.freeSpinModeId = _modeIdConfig.StartFreeSpinsModeIdDependencies[1];
            response.IsScatter = true;
        }

        private async Task StartFreeSpinsAsync(CancellationToken token, int winWatermarksAmount = 0)
        {
            // A retrigger shows the retrigger popup and anything else shows the start popup;
            // either popup is awaited before the state machine starts.
            if (IsRetrigger)
            {
                await _freeSpinsPopupController.ShowRetriggerPopupAsync(winWatermarksAmount, token);
            }
            else
            {
                await _freeSpinsPopupController.ShowStartFreeSpinsPopupAsync(winWatermarksAmount, token);
            }

            _stm.DoStart(_responseProvider.Current);
        }

        private IList<IconIndex> GetIconsToLoad()
        {
            var scatterIconTypes = _slotParams
                .ScatterIcons
                .ToConvertedList(i => i.IconIndex);

            // When a previous response exists, the icons come from the current spin; on restore
            // they come from the start-game response.
            if (_responseProvider.Previous != null)
            {
                return _responseProvider.Current.FindIcons(scatterIconTypes);
            }

            return _startGameResponseProvider.Response.SpinResponse.FindIcons(scatterIconTypes);
        }

        private bool IsRetrigger
        {
            get
            {
                // On restore it compares total free spins with the current count, so 15 total over
                // 10 counted means a retrigger; otherwise it checks whether the previous response
                // still had free spins.
                if (_responseProvider.Previous == null)
                {
                    return _responseProvider.Current.TotalFreeSpins > _responseProvider.Current.FreeSpins.Count;
                }

                return _responseProvider.Previous.FreeSpins.Count > 0;
            }
        }

        /// <summary>
        /// True when there is no previous response, which this class treats as restoring the game.
        /// </summary>
        private bool IsRestore => _responseProvider.Previous == null;
    }
}
