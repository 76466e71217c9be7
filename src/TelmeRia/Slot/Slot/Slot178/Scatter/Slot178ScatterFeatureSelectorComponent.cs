/*
 * Runs the scatter pick popup for this slot and rewrites the scatter response so the state machine
 * continues into free spins, new respins or respin recovery. Whether the current miniGameId is in
 * the configured list decides the popup class, its configuration and which respin path applies.
 * After a pick, ParseResponse moves the server's choice under the clicked button and then calls
 * the three Set methods in order. The WinType values they write are what the ScatterToBeginRespins
 * and ScatterToRespinsRecovery transitions test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.Slot.Slot178;
using Slots.Common;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot178.Scatter
{
    internal class Slot178ScatterFeatureSelectorComponent : TelmeRia.Shared.Slot.ScatterGameSelector.V3.ScatterGameSelectorComponent
    {
        private const string PathToMainScatterMiniGame = "slot/popups/choosefeature/scene.object";
        private const int MainMiniButtonCount = 2;
        
        private readonly IRespinHelper _respinHelper;
        private readonly Slot178RegularAnimationIconComponent _regularSpinAnimationIconComponent;
        private readonly IList<int> _scatterMiniGameIds;
        /// <summary>
        /// Entity component index for drawables, looked up in Initialize; it must be set before
        /// SetEmptyRespinIcons runs.
        /// </summary>
        private Monosyne.Entities.Index _drawIndex;
        
        public Slot178ScatterFeatureSelectorComponent(
            IRespinHelper respinHelper,
            Slot178RegularAnimationIconComponent regularSpinAnimationIconComponent,
            IList<int> scatterMiniGameIds,
            IStageHolder stageHolder)
            : base(stageHolder)
        {
            _respinHelper = respinHelper;
            _regularSpinAnimationIconComponent = regularSpinAnimationIconComponent;
            _scatterMiniGameIds = scatterMiniGameIds;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            _drawIndex = MachineEnvironment.ReelEngine.EntitiesEngine
                .GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
        }

        protected sealed override async Task ShowPopupAsync(CancellationToken token)
        {
            await base.ShowPopupAsync(token);
            // The state machine resumes only after the base popup flow finishes, and because the
            // method is sealed, subclasses cannot skip this.
            GameStateMachine.Resume();
        }

        protected override ScatterGameSelectorPopup CreateScatterPopup()
        {
            int miniGameId = GameStateMachine.Stop.CurrentResponse.miniGameId;
            // Mini games outside the list get the plain respin-count popup, and listed ones get
            // the feature-choice popup.
            if (!_scatterMiniGameIds.Contains(miniGameId))
            {
                return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot178ScatterPopup>();
            }

            return CreateFeatureSelectPopup();
        }

        protected override ScatterPopupConfigurationDto GetPopupConfiguration()
        {
            var miniGameId = GameStateMachine.Stop.CurrentResponse.miniGameId;
            var configurationDto = new ScatterPopupConfigurationDto
            {
                ButtonNamePattern = "item_{0}",
                TotalBet = MachineEnvironment.BetManager.TotalFeatureValue
            };

            // Unlisted mini games keep the default button count and scene path.
            if (!_scatterMiniGameIds.Contains(miniGameId))
            {
                return configurationDto;
            }

            configurationDto.ButtonCount = MainMiniButtonCount;
            // This path matches the resource attribute on Slot178SelectFeatureScatterPopup.
            configurationDto.ScenePath = PathToMainScatterMiniGame;
            return configurationDto;
        }

        protected virtual ScatterGameSelectorPopup CreateFeatureSelectPopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot178SelectFeatureScatterPopup>();
        }

        protected override GameSelected ParseResponse(ScatterResponse response, int selectedId)
        {
            // Swaps the clicked entry with the server's Choose entry. For example, a click on 0
            // with Choose 2 puts info 2 at index 0 and info 0 at index 2; equal indexes leave the
            // list unchanged.
            var originSelectedInfo = response.ScatterInfos[selectedId];
            response.ScatterInfos[selectedId] = response.ScatterInfos[response.Choose];
            response.ScatterInfos[response.Choose] = originSelectedInfo;
            var gameSelected = new GameSelected(response.ScatterInfos, selectedId);
            
            var currentResponse = GameStateMachine.Scatter.CurrentResponse;
            var previousResponse = GameStateMachine.Scatter.PreviousResponse;

            // Free spins are applied first, then respin start for listed mini games or recovery
            // for unlisted ones. The two respin calls never both act because their list checks are
            // opposite.
            SetResponseToFreeSpinStart(currentResponse, gameSelected);
            SetResponseToReSpinStart(currentResponse, previousResponse, gameSelected.SelectedInfo.ReSpinCount);
            SetResponseToRespinRecovery(currentResponse, gameSelected.SelectedInfo.ReSpinCount);
            // ScatterType is cleared, and BonusFinished is sent without awaiting, once the
            // response has been rewritten.
            currentResponse.ScatterType = null;
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.BonusFinished());
            return gameSelected;
        }

        void SetResponseToFreeSpinStart(SpinResponse response, GameSelected gameSelected)
        {
            // A zero or negative free spin count leaves the response untouched.
            if (gameSelected.SelectedInfo.FreeSpinCount <= 0)
            {
                return;
            }

            SetWinType(response, ExtraWinType.NoWin);
            int freeSpinCount = gameSelected.SelectedInfo.FreeSpinCount;
            response.freeSpinModeId = gameSelected.SelectedInfo.Id;
            response.CurrentFreeSpins = freeSpinCount;
            response.TotalFreeSpins = freeSpinCount;
            response.FreeSpins.Count = freeSpinCount;
            response.FreeSpins.IsBegin = true;

            // Fired without waiting: control returns here at the first await inside
            // StartFreeSpinPopup.
            StartFreeSpinPopup(response);
        }

        async void StartFreeSpinPopup(SpinResponse response)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(
                new Start(awaiter, 0, response.TotalFreeSpins, response.CurrentFreeSpins, response.freeSpinModeId));
            // The count update is sent only after the awaiter's task completes, passing
            // TotalFreeSpins twice and 0.
            await awaiter.Task;
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new UpdateCount(response.TotalFreeSpins, response.TotalFreeSpins, 0));
        }

        void SetResponseToReSpinStart(SpinResponse current, SpinResponse previous, int reSpinCount)
        {
            if (reSpinCount <= 0 || !_scatterMiniGameIds.Contains(current.miniGameId))
            {
                return;
            }

            // Zeroing the previous count means a previous response no longer reports running
            // respins, since checks such as IsFirstReSpin read previous.ReSpinCount.
            if (previous != null)
            {
                previous.ReSpinCount = 0;
            }

            // Sticky frames on the regular animation component are released before the respin
            // cells are reset; the component may be null.
            _regularSpinAnimationIconComponent?.UnStickIconsFrames();
            SetEmptyRespinIcons(current);
            
            // The NewRespins win type is what Slot178ScatterToBeginRespins requires.
            current.ReSpinCount = reSpinCount;
            SetWinType(current, ExtraWinType.NewRespins);
        }

        void SetEmptyRespinIcons(SpinResponse current)
        {
            // Requires the environment to be a MultiEngineMachineEnvironment; otherwise the cast
            // throws.
            var reelEngines = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines;
            for (var j = 0; j < reelEngines.Count; j++)
            {
                if (!_respinHelper.IsRespinEngine(j))
                {
                    continue;
                }

                var reelEngine = reelEngines[j];
                for (var i = 0; i < current.ViewReels.Count; i++)
                {
                    for (var k = 0; k < current.ViewReels[i].Count; k++)
                    {
                        // Writes the same drawable value to every visible cell of each respin
                        // engine, with the grid sized by the response's ViewReels. Cells with no
                        // stopped entity are skipped.
                        reelEngine.GetStopedEntity(i, k)?.Set(_drawIndex, 28);
                    }
                }
            }
        }

        void SetResponseToRespinRecovery(SpinResponse response, int reSpinCount)
        {
            // Recovery applies only to mini games outside the list with a positive count, and
            // NoWin then routes the response to Slot178ScatterToRespinsRecovery.
            if (reSpinCount <= 0 || _scatterMiniGameIds.Contains(response.miniGameId))
            {
                return;
            }

            response.ReSpinCount = reSpinCount;
            SetWinType(response, ExtraWinType.NoWin);
        }

        void SetWinType(SpinResponse response, ExtraWinType value)
        {
            response.WinType = value;
        }
    }
}
