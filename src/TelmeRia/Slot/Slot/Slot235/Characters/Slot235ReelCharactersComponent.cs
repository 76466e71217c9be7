/*
 * Drives the four hunter characters of slot 235 around each spin: it tracks which hunters are
 * active and in the party from the spin responses, shows them on or near the reels, plays their
 * abilities and swaps reel icons through the reel engine. Initialize builds the controllers and
 * restores the party from the start-game response. Each Run then follows a fixed order: dawn
 * check, new-adventure event, activity update, new characters, respin darkness, the
 * first-free-spin popup and the after-spin abilities. The _hunters list and the _isDark flag carry
 * state from spin to spin, and the End handler resets the hunters when free spins finish.
 */
using ReelsEngine.Components;
using ReelsEngine.Generation.RulesGen.FinalCommon;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Slots.Common.Helpers;
using Monosyne;
using ZALVETIA.Common.UserInterface;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon;
using Slots.Common;
using StagesBase = Slots.Common.StagesBase;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class Slot235ReelCharactersComponent : ListenerSlotComponent, IRunnerComponent,
        IListener<End>, IListener<ReelsEvents.Accelerate>
    {
        /// <summary>
        /// Each hunter's HeroId also serves as its reel index (ViewReels[hero.HeroId]) and as the
        /// index of its character node in the start popup, so the ids must match those reel and
        /// node positions.
        /// </summary>
        private readonly IList<Hunter> _hunters = new List<Hunter>();
        private readonly Slot235Config _config;

        private readonly StagesBase.IStageHolder _stageHolder;
        private ReelCharactersController _charactersController;
        private WildCellsController _wildCellsController;
        private SlotPopupController _popupController;
        private ReplaceableIconFactory _iconFactory;
        /// <summary>
        /// Set when a respin darkens the reels and cleared by CheckDawn on the next response
        /// without respins, so MakeDawn runs only once per darkness.
        /// </summary>
        private bool _isDark;

        /// <summary>
        /// Abilities and popups are cancelled through the current stage's token, and each async
        /// path below swallows the resulting OperationCanceledException.
        /// </summary>
        private CancellationToken StageToken => _stageHolder.CurrentStage.StageCancellationToken;

        public int ReelCount => MachineEnvironment.ReelConfig.ReelCount;

        /// <summary>
        /// True only on the response that begins free spins when the previous response had none;
        /// Run reads it twice, to show the start popup and to resume the state machine.
        /// </summary>
        public bool IsFirstFreeSpin => CurrentResponse.FreeSpins.IsBegin && PreviousResponse.FreeSpins.Count == 0;

        public Slot235ReelCharactersComponent(Slot235Config config, StagesBase.IStageHolder stageHolder)
        {
            _config = config;
            _stageHolder = stageHolder;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            // Guards against a missing state machine so unsubscribing does not throw.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            _iconFactory = new ReplaceableIconFactory(ReelCount);
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _wildCellsController = new WildCellsController(MachineEnvironment.SlotScene);
            _charactersController = new ReelCharactersController(MachineEnvironment.SlotScene, "characters");
            // Hunters must exist before RestoreExistParty reads their activity from the start-game
            // response.
            CreateCharacters();
            RestoreExistParty(StartGameResponse);
        }

        private void CreateCharacters()
        {
            // Hero ids are used by number elsewhere: 0 in the start popup, 1 for the elven
            // ability, 2 in OnMakeRequest and 3 for the knight ability.
            _hunters.Add(new Hunter(0, 12));
            _hunters.Add(new Hunter(1, 13));
            _hunters.Add(new Hunter(2, 14));
            _hunters.Add(new Hunter(3, 15));
        }

        private async void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Only a request made while the previous response had free spins can trigger the
            // ability of hero 2.
            if (previous.FreeSpins.Count == 0)
            {
                return;
            }

            var doSapper = _hunters.First(x => x.HeroId == 2).IsActive;

            if (!doSapper)
            {
                return;
            }

            // This handler is async void, so cancellation is swallowed here because nothing awaits
            // the method to observe it.
            try
            {
                await _charactersController.ShowHunterAbilityAsync(2, StageToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // AddRef keeps the runner's awaiter open through the async work, and Release in
            // finally balances it on success, cancellation or early return.
            awaiter.AddRef();
            // CheckDawn runs before CheckRespinReels, so a response that is still a respin sets
            // darkness again while one without respins lifts it.
            CheckDawn(CurrentResponse);
            CheckNewAdventure();
            // Activity is refreshed from the current response before anything is displayed, so
            // every later check reads this spin's state.
            UpdateCharacters(CurrentResponse);

            try
            {
                await CheckNewCharactersAsync(StageToken);
                CheckRespinReels(CurrentResponse);

                if (IsFirstFreeSpin)
                {
                    // Waits a configured delay on the scene's frame pulse, then hides the hunters
                    // so that only the party list is shown again after the popup.
                    await GameTimer.Wait(_config.BeforeStartPopupDelay, MachineEnvironment.SlotScene.GetFramePulse(), StageToken);
                    _charactersController.HideHunters();
                    await ShowAdventureStartPopupAsync(StageToken);
                    // Only hunters whose IsInPary flag was set, which CheckNewCharactersAsync has
                    // just updated, appear in free-spins mode.
                    _charactersController.ShowHuntersOnFreeSpins(_hunters
                        .Where(x => x.IsInPary)
                        .Select(x => x.HeroId)
                        .ToList()
                    );
                }

                // Cancelling the machine-wide token skips the after-spin abilities but still
                // releases the awaiter through finally.
                if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                await CheckCharactersActionsAterSpinAsync(StageToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                awaiter.Release();
            }

            // Runs after Release; the state machine is resumed only on the first free spin, once
            // the start popup has been handled.
            if (IsFirstFreeSpin)
            {
                GameStateMachine.Resume();
            }
        }

        private void CheckDawn(SpinResponse response)
        {
            // Example: a respin response sets _isDark; the next response with ReSpinCount 0 calls
            // MakeDawn and clears the flag, while a further respin keeps it dark.
            if (_isDark && response.ReSpinCount == 0)
            {
                _charactersController.MakeDawn();
                _isDark = false;
            }
        }

        private void UpdateCharacters(SpinResponse response)
        {
            foreach (Hunter hunter in _hunters)
            {
                hunter.UpdateCharacterActivity(response);
            }
        }

        /// <summary>
        /// Called from Initialize with the start-game response, so a resumed session shows active
        /// hunters and marks them IsInPary, which stops CheckNewCharactersAsync from replaying
        /// their appearance.
        /// </summary>
        private void RestoreExistParty(SpinResponse response)
        {
            UpdateCharacters(response);
            _charactersController.SetFreeSpinsMode(response.CurrentFreeSpins > 0);

            foreach (Hunter hero in _hunters)
            {
                if (!hero.IsActive)
                {
                    continue;
                }

                _charactersController.RestoreHunterAppearance(hero.HeroId);
                hero.IsInPary = true;
            }
        }

        private void CheckNewAdventure()
        {
            // Sends NewAdventureStarted only on the transition from a response with neither free
            // spins nor respins to one that has either.
            if (CurrentResponse.FreeSpins.Count > 0 || CurrentResponse.ReSpinCount > 0)
            {
                if (PreviousResponse.FreeSpins.Count == 0 && PreviousResponse.ReSpinCount == 0)
                {
                    MachineEnvironment.EventAggregator.SendMessage<Slot235Events.NewAdventureStarted>();
                }
            }
        }

        private async Task CheckNewCharactersAsync(CancellationToken token)
        {
            // show new characters near the reels
            foreach (Hunter hero in _hunters)
            {
                // The loop keeps the last matching row, and the cell index is row * ReelCount +
                // reel; with ReelCount 5, the icon in row 2 of reel 1 gives 2 * 5 + 1 = 11, while
                // -1 means the icon did not land.
                var columId = -1;
                var column = CurrentResponse.ViewReels[hero.HeroId];
                for (int columnId = 0; columnId < column.Count; columnId++)
                {
                    if (column[columnId] == hero.IconId)
                    {
                        columId = columnId * ReelCount + hero.HeroId;
                    }
                }

                // The character is shown on its reel only when its icon landed and the hunter is
                // active for this response.
                if (columId >= 0 && hero.IsActive)
                {
                    _charactersController.ShowCharacterOnReels(hero.HeroId, columId);
                }
            }

            // show poster
            List<int> lastReel = CurrentResponse.ViewReels[4];
            for (int cell = 0; cell < lastReel.Count; cell++)
            {
                // Reel 4 is scanned for icon 16, and each occurrence becomes a poster only if at
                // least one hunter is active.
                if (lastReel[cell] != 16)
                {
                    continue;
                }

                bool anyHunter = _hunters.Any(x => x.IsActive);
                if (anyHunter)
                {
                    // Shows the poster at cell row * ReelCount + 4, replaces that reel-4 icon with
                    // icon 8, then clears the substituted entities.
                    ReplaceableIcon scatter = _iconFactory.Create(4, cell, 8);
                    _charactersController.ShowPoster(cell * ReelCount + 4);
                    SubstituteIcon(scatter);
                    RemoveSubstitutedIcons();
                }
            }

            // Appearances play one at a time in hero order and only for active hunters not yet in
            // the party, so each hunter appears once until End resets the flags.
            foreach (Hunter hunter in _hunters)
            {
                if (!hunter.IsActive || hunter.IsInPary)
                {
                    continue;
                }

                await _charactersController.ShowHunterAppearanceAsync(hunter.HeroId, token);
                hunter.IsInPary = true;
            }
        }

        public void Handle(ReelsEvents.Accelerate message)
        {
            _charactersController.HideCharacters();
            _charactersController.HideBanners();
        }


        //async means that the function could be stop while waiting
        private async Task CheckCharactersActionsAterSpinAsync(CancellationToken token)
        {
            // Party here means the hunters active for this response, not those with the IsInPary
            // flag.
            var party = _hunters
                .Where(x => x.IsActive)
                .Select(x => x.HeroId)
                .ToList();

            // do elven ability
            if (party.Contains(1))
            {
                await ShowElvenAbilityAsync(token);
            }

            //do knight ability
            var win = CurrentResponse.WinLines.Sum(x => x.WinAmount);
            if (party.Contains(3) && win > 0)
            {
                _charactersController.ShowHunterAbilityAsync(3, token);
            }
        }

        private async Task ShowElvenAbilityAsync(CancellationToken token)
        {
            // Throws before any icon lookup if the stage is already cancelled, and Run's catch
            // absorbs it.
            token.ThrowIfCancellationRequested();

            // Every icon 17 in the current response becomes a replaceable icon 27 at the same reel
            // and line.
            var replaceableIcons = CurrentResponse
                .FindIcons(17)
                .Select(x => _iconFactory.Create(x.Reel, x.Line, 27))
                .ToList();

            // With no such icons, neither the ability nor the wild animation plays.
            if (replaceableIcons.Count == 0)
            {
                return;
            }

            var characterTask = _charactersController.ShowHunterAbilityAsync(1, token);
            var wildTask = _wildCellsController.ShowAnimationsAsync(replaceableIcons);

            // Continues as soon as either the ability or the wild animation task finishes, or
            // throws if the token is cancelled first; then all icons are substituted in one pass.
            await Task.WhenAny(characterTask, wildTask)
                .WithCancellation(token);

            foreach (ReplaceableIcon icons in replaceableIcons)
            {
                SubstituteIcon(icons);
            }

            RemoveSubstitutedIcons();
        }

        public void Handle(End message)
        {
            // Ends the adventure: hides the free-spin hunters and clears activity and party flags
            // so the next adventure replays appearances, then sends a balance update with the
            // totals from the End message.
            _charactersController.HideFreeSpinHunters();
            foreach (Hunter hero in _hunters)
            {
                hero.IsActive = false;
                hero.IsInPary = false;
            }

            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.UpdateUserBalance(message.TotalFreeSpins, message.WinAmount));
        }

        private void CheckRespinReels(SpinResponse response)
        {
            // Without respins the reels stay lit and no banners are shown.
            if (response.ReSpinCount == 0)
            {
                return;
            }

            _isDark = true;
            _charactersController.MakeDarkness();
            // Active hunters get a banner on their reel and inactive ones show the respin state;
            // reel 4 always gets a banner after the respin sound.
            foreach (var hero in _hunters)
            {
                if (hero.IsActive)
                {
                    _charactersController.ShowBannerOnReel(hero.HeroId);
                }
                else
                {
                    _charactersController.ShowRespinState(hero.HeroId);
                }
            }

            _charactersController.PlayRespinSound();
            _charactersController.ShowBannerOnReel(4);
        }

        private async Task ShowAdventureStartPopupAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // When hero 0 is active, the popup starts from the count minus its progress value and
            // later changes to the full count; example: 10 free spins with progress value 3 show 7
            // first, then 10.
            var originalSpinsCount = CurrentResponse.FreeSpins.Count;
            var updatedSpinCount = originalSpinsCount;

            var witch = _hunters.First(x => x.HeroId == 0);
            if (witch.IsActive)
            {
                var newSpinsCount = CurrentResponse.GetProgressValue(0);
                originalSpinsCount = updatedSpinCount - newSpinsCount;
            }

            // Creating or showing the popup may be cancelled; PopupIsClosed is still sent after
            // the catch, so listeners do not keep waiting.
            try
            {
                var popup = await MachineEnvironment.SlotUiControlFactory
                    .CreateAndInitializeAsync<Slot235StartAdventurePopup>(token);
                popup.SetFreeSpinsCount(originalSpinsCount);
                popup.UpdateHuntersActivity(_hunters);
                popup.SetCountValues(originalSpinsCount, updatedSpinCount);
                await _popupController.ShowAsyncV3(popup);
            }
            catch (OperationCanceledException)
            {
            }

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }

        private void SubstituteIcon(ReplaceableIcon substitutedIcon)
        {
            var reelEngine = MachineEnvironment.ReelEngine;
            // Reads the stopped entity and its icon index before substituting, then sets the
            // entity's drawable index component to the new icon id so the drawn icon matches the
            // substitution.
            var entity = reelEngine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
            int iconIndex = reelEngine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);
            reelEngine.SubstituteEntity(substitutedIcon.ReelId, substitutedIcon.LineId,
                iconIndex, substitutedIcon.IconId);
            var piglet = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            entity.Set(piglet, substitutedIcon.IconId);
        }

        private void RemoveSubstitutedIcons()
        {
            // Stops all reel animations, then removes entities carrying the substitute marker;
            // each batch of substitutions above ends with this call.
            MachineEnvironment.ReelEngine.StopAllAnimations();
            MachineEnvironment.ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
