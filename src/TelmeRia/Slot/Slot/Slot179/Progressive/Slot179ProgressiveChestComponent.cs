/*
 * Runs a ladder of progressive chests, one per denomination listed in the start-game spin
 * response, and keeps one of them active in step with the current bet. The active chest is chosen
 * from the last saved denomination at start-up, from the bet whenever a BetChanged message
 * arrives, or by stepping one chest up when the upgrade button is clicked, which also sets the bet
 * to that chest's BetId. After each spin stop outside free spins, Run records where denomination
 * icons landed. When the active chest changes, those cells briefly show the new chest's icon with
 * the upgrade "show" animation. Bonus, free-spin and footer events only change the chest's enabled
 * state and the upgrade button's state.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon.Slot179;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.Components;
using Slots.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    class Slot179ProgressiveChestComponent : ListenerSlotComponent, 
        IListener<BetChanged>, IListener<Accelerate>, 
        IListener<StartFreeSpinsClose>, IListener<OnBonus>, IListener<BonusCanceled>, IListener<ProgressiveBonusCompleted>,
        IRunnerComponent
    {
        /// <summary>
        /// Ordered by denomination position: index i is built from denomination i and
        /// DenominationIcons[i], so _currentChestIndex doubles as that index.
        /// </summary>
        private readonly List<Slot179Chest> _chests = new List<Slot179Chest>();
        private readonly Slot179Config _config;
        private readonly IDenominationHelper _denominationHelper;
        /// <summary>
        /// Used by Run to skip icon collection while free spins are active.
        /// </summary>
        private readonly IActivityEngineDetector _freeSpinDetector = new FreeSpinsActivityEngineDetector();
        /// <summary>
        /// Reel/line cells holding a denomination icon on the last collected stop;
        /// GetSubstituteAction swaps only these cells.
        /// </summary>
        private readonly List<IconIndex> _icons = new List<IconIndex>();

        private GameFeatureManager _betManager;
        private ActionActivator _actionActivator;
        private ReelEngine _reelEngine;
        private ButtonNode _upgradeButton;
        private ControlNode _upgradeAnimation;

        private int _currentChestIndex;
        
        /// <summary>
        /// Throws if no chests were built or the index is out of range, so callers depend on
        /// Initialize having filled _chests.
        /// </summary>
        private Slot179Chest CurrentChest => _chests[_currentChestIndex];
        
        /// <summary>
        /// False when _chests is empty, since the index 0 never equals -1.
        /// </summary>
        private bool IsLastChest => _currentChestIndex == _chests.Count - 1;
        
        /// <summary>
        /// Before any spin has stopped there is no current response, so the start-game spin
        /// response is used instead.
        /// </summary>
        private SpinResponse SpinResponse => GameStateMachine.Stop.CurrentResponse
                                             ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;

        public Slot179ProgressiveChestComponent(Slot179Config config, IDenominationHelper denominationHelper)
        {
            _config = config;
            _denominationHelper = denominationHelper;
        }
        
        public override void Initialize()
        {
            base.Initialize();

            var multiEngine = (MultiEngineMachineEnvironment) MachineEnvironment;
            _reelEngine = multiEngine.MultiReelEngines.ReelEngines[0];
            _betManager = MachineEnvironment.BetManager;
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);
            _upgradeAnimation = MachineEnvironment.SlotScene.FindById<ControlNode>("chest_upgrade");

            _upgradeButton = MachineEnvironment.SlotScene.FindById<ButtonNode>("btn_upgrade");
            _upgradeButton.Clicked += OnUpgradeButtonClicked;
            MachineEnvironment.Footer.OnBigButtonsEnableChanged += OnFooterBigButtonsEnableChanged;
            
            var progressiveChest = MachineEnvironment.SlotScene.FindById<ControlNode>("progressive_chest");
            var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            var denominations = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetDenominationFeature();

            // One chest per denomination; DenominationIcons must have at least as many entries as
            // there are denominations.
            for (int i = 0; i < denominations.Count; i++)
            {
                var denomIconId = _config.Progressive.DenominationIcons[i];
                var chestPrize = DenominationHelper.GetIconPrice(MachineEnvironment.ResponseWrapper.GameResponse.payTable, denomIconId);
                var chest = CreateChest(i, denominations[i], progressiveChest);
                
                chest.SetChestPrize(chestPrize);
                _chests.Add(chest);
            }
            
            // Must run after the loop, because it indexes into the filled _chests list.
            ActivateChestAccordingToLastDenomination(response);
            // When the game resumes inside free spins, the chest is disabled and the button goes
            // to "dis" (or "hide" on the last chest).
            UpdateChestAndUpgradeButtonState(IsLastChest, response.FreeSpins.Count > 0);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Free spins ending re-enables the chest and brings the button back to "up" unless the
            // last chest is active.
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Unsubscribe()
        {
            // Unsubscribe may run when these objects are already gone, so each detach is guarded.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }

            if (MachineEnvironment.Footer != null)
            {
                MachineEnvironment.Footer.OnBigButtonsEnableChanged -= OnFooterBigButtonsEnableChanged;
            }

            base.Unsubscribe();
        }

        private Slot179Chest CreateChest(int chestId, int betId, ControlNode chestHolder)
        {
            return new Slot179Chest(chestId, betId, chestHolder, _betManager);
        }

        private void OnFreeSpinsEnded(Monosyne.Events.Event e)
        {
            UpdateChestAndUpgradeButtonState(IsLastChest);
        }
        
        private void OnFooterBigButtonsEnableChanged(bool value)
        {
            // The footer reports enabled; the upgrade button takes the opposite as its disabled
            // flag.
            DisableUpgradeButton(!value);
        }

        private void DisableUpgradeButton(bool value)
        {
            // The last chest has nothing to upgrade to, so the button stays disabled there
            // whatever the footer says.
            _upgradeButton.Disabled = IsLastChest || value;
        }

        private void ActivateChestAccordingToLastDenomination(SpinResponse response)
        {
            var index = _denominationHelper.GetLastDenomination(response);
            
            _currentChestIndex = index;
            // Clearing every chest first leaves exactly one active.
            _chests.ForEach(x => x.IsActive = false);
            CurrentChest.IsActive = true;

            // During free spins the bet is left alone, so only the active chest display follows
            // the saved denomination.
            if (response.FreeSpins.Count == 0)
            {
                SetBet(CurrentChest.BetId);
            }

            DisableUpgradeButton(IsLastChest);
        }

        private void ActivateChestAccordingToBet()
        {
            var chestIndex = 0;
            var bet = _betManager.FeatureValue;
            // Scans from the top chest down and takes the first one whose Bet the current bet
            // reaches. Example: chest bets 10, 50, 200 and a bet of 75 give index 1. A bet below
            // every chest leaves index 0.
            for (var i = _chests.Count - 1; i >= 0; --i)
            {
                if (bet >= _chests[i].Bet)
                {
                    chestIndex = i;
                    break;
                }
            }
            
            // No change means no animation replay. This also covers the BetChanged sent by SetBet
            // after an upgrade click, when that bet maps back to the chest already chosen.
            if (chestIndex == _currentChestIndex)
            {
                return;
            }
            _currentChestIndex = chestIndex;
            _chests.ForEach(x => x.IsActive = false);
            CurrentChest.IsActive = true;
            
            // Stops any substitution or animation still running before the new one starts.
            _actionActivator.Stop();
            _actionActivator.Action = new ParallelInterval(new List<AbstractIntervalAction>
            {
                GetSubstituteAction(),
                _upgradeAnimation.GetAnimation("show")
            });
            
            _actionActivator.Start();
            
            DisableUpgradeButton(IsLastChest);
            UpdateChestAndUpgradeButtonState(IsLastChest, SpinResponse.FreeSpins.Count > 0);
        }

        public int GetCurrentDenominationIcon()
        {
            if (_chests.Count > 0)
            {
                // The chest's ChestId is its list position, so it selects the matching
                // DenominationIcons entry.
                return _config.Progressive.DenominationIcons[CurrentChest.ChestId];
            }
            
            // With no chests, a random regular icon is returned instead.
            return GetRandomRegularIcon();
        }

        private int GetCurrentFakeDenominationIcon()
        {
            return _config.Progressive.DenominationFakeIcons[CurrentChest.ChestId];
        }

        private int GetRandomRegularIcon()
        {
            return RandomUtils.RandomElement(_config.Progressive.RegularIcons);
        }

        public void Handle(BetChanged message)
        {
            ActivateChestAccordingToBet();
        }

        public void Handle(Accelerate e)
        {
            // Clears any substituted icons left on the reels when play is sped up.
            RemoveSubstitutedIcons();
        }

        public void Handle(StartFreeSpinsClose message)
        {
            UpdateChestAndUpgradeButtonState(IsLastChest, true);
        }

        public void Handle(OnBonus message)
        {
            // Passing true hides the upgrade button for the whole bonus; the chest stays enabled
            // because isFreeSpins defaults to false.
            UpdateChestAndUpgradeButtonState(true);
        }

        public void Handle(BonusCanceled message)
        {
            UpdateChestAndUpgradeButtonState(IsLastChest);
        }

        public void Handle(ProgressiveBonusCompleted message)
        {
            UpdateChestAndUpgradeButtonState(IsLastChest);
        }

        /// <summary>
        /// Button state precedence: "hide" wins over free spins, then "dis", otherwise "up".
        /// Example: (false, true) disables the chest and posts "dis".
        /// </summary>
        private void UpdateChestAndUpgradeButtonState(bool isHide, bool isFreeSpins = false)
        {
            CurrentChest.EnableChest(!isFreeSpins);
            _upgradeButton.PostStateMachineEvent(isHide ? "hide" : isFreeSpins ? "dis" : "up");
        }

        private void OnUpgradeButtonClicked()
        {
            // Steps one chest up and clamps at the last, so repeated clicks stay on the top chest.
            _currentChestIndex++;

            if (_currentChestIndex >= _chests.Count)
            {
                _currentChestIndex = _chests.Count - 1;
            }

            _chests.ForEach(x => x.IsActive = false);
            CurrentChest.IsActive = true;

            _actionActivator.Stop();
            _actionActivator.Action = new ParallelInterval(new List<AbstractIntervalAction>
            {
                GetSubstituteAction(),
                _upgradeAnimation.GetAnimation("show")
            });
            
            _actionActivator.Start();

            // Unlike a manual bet change, an upgrade drives the bet: it moves to the chosen
            // chest's BetId.
            SetBet(CurrentChest.BetId);
            UpdateChestAndUpgradeButtonState(IsLastChest);
        }

        private void SetBet(int betId)
        {
            // Sets the feature id first, so the BetChanged message carries the new FeatureValue
            // and TotalFeatureValue.
            _betManager.SetFeatureId(betId);
            MachineEnvironment.EventAggregator.SendMessage(new BetChanged(
                _betManager.FeatureValue,
                _betManager.TotalFeatureValue,
                false
            ));
        }

        private AbstractIntervalAction GetSubstituteAction()
        {
            // Nothing was collected, so an empty action keeps the animation timing without
            // touching the reels.
            if (_icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }
            
            var substituteId = GetCurrentDenominationIcon();
            var substituteFakeId = GetCurrentFakeDenominationIcon();
            var intervalActions = new List<AbstractIntervalAction>();

            foreach (var icon in _icons)
            {
                // Read now, while building the action, so the substitution later uses the icon
                // that was on that cell when the action was created.
                var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
                Monosyne.Entities.Index drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

                var action = new FuncIntervalAction(() =>
                {
                    // Places a substitute entity using the fake icon id, then points the stopped
                    // entity's drawable at the real denomination icon.
                    _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, substituteFakeId);
                    _reelEngine.GetStopedEntity(icon.Reel, icon.Line)
                        ?.Set(drawableIndex, substituteId);
                }, true);
                
                intervalActions.Add(action);
            }

            var removeIcons = new FuncIntervalAction(RemoveSubstitutedIcons, true);
            
            // Clears earlier substitutes, swaps all cells together, holds for a DelayAction of
            // 1000, then removes the substitutes again so the reels return to their stopped icons.
            return new SequenceInterval(new List<AbstractIntervalAction>
            {
                removeIcons,
                new ParallelInterval(intervalActions),
                new DelayAction(1000),
                removeIcons,
            });
        }

        private void RemoveSubstitutedIcons()
        {
            // Animations are stopped before substitute-marked entities are removed, so none keep
            // playing on entities that are about to go.
            _reelEngine.StopAllAnimations();
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }

        private void CollectReelIcons(List<List<int>> viewReels)
        {
            // Clearing first keeps only the latest stop's cells; viewReels is indexed
            // [reel][line].
            _icons.Clear();

            for (var reel = 0; reel < viewReels.Count; ++reel)
            {
                for (var line = 0; line < viewReels[reel].Count; ++line)
                {
                    var icon = viewReels[reel][line];
                    
                    if (_config.Progressive.DenominationIcons.Contains(icon))
                    {
                        _icons.Add(new IconIndex(reel, line, icon, true));
                    }
                }
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // During free spins this returns before touching _icons, so the cells from the last
            // collected stop stay in the list.
            if (_freeSpinDetector.IsActive(null, GameStateMachine.Stop.CurrentResponse, GameStateMachine.Stop.PreviousResponse))
            {
                return;
            }
            
            CollectReelIcons(GameStateMachine.Stop.CurrentResponse.ViewReels);
        }
    }
}
