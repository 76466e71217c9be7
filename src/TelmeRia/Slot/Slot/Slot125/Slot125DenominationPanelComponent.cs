/*
 * Keeps a row of bet-tier icons (dimmed or active) in step with the bet, and swaps reel symbols
 * for golden variants when those icons apply. Initialize gathers the icon, effect and jackpot
 * nodes. The one-shot InitGame handler then loads each icon's bet threshold and reel symbol ids
 * before the first forced refresh. BetChanged refreshes the icons again, and a tier that turns on
 * briefly shows the fake golden symbol on the stopped reel cells that Run recorded.
 * GetReplacedIcon gives the symbol enumerator a golden id for each symbol of an enabled tier. The
 * last stored denomination, when defined, takes priority over the bet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.GameEssentials;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sound;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot125
{
    /// <summary>
    /// Gets bet, free-spin start, recovery and acceleration messages, and its Run is called when
    /// reels stop.
    /// </summary>
    class Slot125DenominationPanelComponent :
        ListenerSlotComponent, 
        IListener<StartFreeSpinsClose>, 
        IListener<Recovery>, 
        IListener<BetChanged>, 
        IListener<Accelerate>,
        IRunnerComponent
    {
        /// <summary>
        /// Both templates take the tier number, but sounds are zero-based: the tier whose scene
        /// node is icon_1 uses feature_ui_0.
        /// </summary>
        private const string IconTemplate = "icon_{0}";
        private const string SoundTemplate = "feature_ui_{0}";

        private readonly Slot125Config _slotConfig;
        private readonly IDenominationHelper _denominationHelper;

        private ReelEngine _reelEngine;
        private GameFeatureManager _betManager;
        
        /// <summary>
        /// Used in Run so that stop positions are not recorded for responses that start free spins.
        /// </summary>
        private readonly IActivityEngineDetector _freeSpinDetector = new FreeSpinsActivityEngineDetector();
        private readonly List<IconInfo> _icons = new List<IconInfo>();

        private GameComponent _panel;
        private GameComponent _popupButton;

        /// <summary>
        /// Set by Accelerate so that substitutions already queued do nothing, and cleared again at
        /// the next Run.
        /// </summary>
        private bool _doNotRunSubstitute = false;
        /// <summary>
        /// Index of the highest tier earned in the spin that led to the current free spins. While
        /// it is defined, it decides activation instead of the live bet. It goes back to
        /// UndefinedDenomination when free spins end.
        /// </summary>
        private int _lastDenomination;
        
        public Slot125DenominationPanelComponent(Slot125Config slotConfig, IDenominationHelper denominationHelper)
        {
            _slotConfig = slotConfig;
            _denominationHelper = denominationHelper;
            _lastDenomination = _denominationHelper.UndefinedDenomination;
        }

        public override void Initialize()
        {
            base.Initialize();

            var mme = (MultiEngineMachineEnvironment)MachineEnvironment;
            _reelEngine = mme.MultiReelEngines.ReelEngines[0];
            _betManager = MachineEnvironment.BetManager;

            _panel = MachineEnvironment.SlotScene.FindById("bottomUI");
            _popupButton = _panel.FindById("pt_button");
            var icons = _panel.FindById("bottom_icons");
            var effectNode = _panel.FindById("bottom_icons_video");
            var jackpotPanelNode = MachineEnvironment.SlotScene.FindById("jackpot_locked");
            
            // Tiers are numbered from 1 in the scene, so _icons[0] holds icon_1. Discovery stops
            // at the first number that lacks any of its three nodes.
            var index = 1;

            while (true)
            {
                var icon = icons.FindById(String.Format(IconTemplate, index));
                var effect = effectNode.FindById(String.Format(IconTemplate, index));
                var node = jackpotPanelNode.FindById(String.Format(IconTemplate, index));
                
                if (icon == null || effect == null || node == null) break;
                
                // Bet and reel symbol ids stay unset here and are only filled in when InitGame is
                // entered.
                var iconInfo = new IconInfo
                {
                    Icon = new AnimElement(icon.GetAnimation("active"), icon.GetAnimation("dimmed")), 
                    Effect = new AnimElement(effect.GetAnimation("active"), effect.GetAnimation("dimmed")),
                    Jackpot = new AnimElement(((GameComponent)node).GetAnimation("active"), ((GameComponent)node).GetAnimation("dimmed")),
                    Sound = MachineEnvironment.SoundsScene.FindById(String.Format(SoundTemplate, index - 1)).ToSoundWrapper(), 
                    ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null),
                    ReelIcons = new List<IconIndex>()
                };
                
                _icons.Add(iconInfo);
                
                index++;
            }
            
            MachineEnvironment.Footer.OnBigButtonsEnableChanged += EnablePopupButton;

            // Subscribed only once, because the handler unsubscribes itself on its first call.
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }
        
        public override void Unsubscribe()
        {
            if (MachineEnvironment.Footer != null)
            {
                MachineEnvironment.Footer.OnBigButtonsEnableChanged -= EnablePopupButton;
            }

            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }
            
            base.Unsubscribe();
        }

        /// <summary>
        /// The last tier is the top one, so this is false when there are no icons or that tier is
        /// dimmed.
        /// </summary>
        public bool IsMegaJackpotActive()
        {
            return _icons.Count > 0 && _icons[_icons.Count - 1].IsActive;
        }
        
        /// <summary>
        /// Called for each symbol that is generated while the reels spin. Free spins and regular
        /// spins map to golden ids through different tables and rules.
        /// </summary>
        public int GetReplacedIcon(int iconId)
        {
            if (!MachineEnvironment.SlotState.IsFreespins)
            {
                return GetRegularSpinReplacedIcon(iconId);
            }
            
            return GetFreeSpinReplacedIcon(iconId);
        }
        
        /// <summary>
        /// Tiers are checked from lowest to highest, and the walk stops at the first dimmed one. So
        /// if tier 1 is dimmed, tier 2's symbol is returned unchanged even when tier 2 matches.
        /// </summary>
        public int GetRegularSpinReplacedIcon(int iconId)
        {
            foreach (var icon in _icons)
            {
                // Не показываем иконку, если денег не хватает
                if (!icon.IsActive) break;

                // Возвращаем золотую иконку
                if (iconId == icon.RegularSpinReelIconsIds.RegularId)
                    return icon.RegularSpinReelIconsIds.GoldenId;
            }

            // A symbol that is no tier's regular id, or whose tier is not enabled, passes through
            // as is.
            return iconId;
        }
        
        /// <summary>
        /// Enables tiers 0 through _lastDenomination while it is defined (for example, 1 gives
        /// tiers 0 and 1). Otherwise it falls back to the current active flags.
        /// </summary>
        public int GetFreeSpinReplacedIcon(int iconId)
        {
            for (int i = 0; i < _icons.Count; i++)
            {
                // Определяем какие иконки следует заменить в FreeSpin с учетом ставки в том спине из
                // которого они были получены
                var icon = _icons[i];
                
                if (_lastDenomination != _denominationHelper.UndefinedDenomination)
                {
                    if (i > _lastDenomination)
                        break;
                }
                else if (!icon.IsActive)
                    break;
                
                // Возвращаем золотую иконку
                if (iconId == icon.FreeSpinReelIconsIds.RegularId)
                    return icon.FreeSpinReelIconsIds.GoldenId;
            }

            return iconId;
        }
        
        /// <summary>
        /// Runs once with the start-game data. RegularSpinRegularIcons sets how many tiers get
        /// symbol ids, and the other config arrays are read at the same indexes.
        /// </summary>
        private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
         
            var denominations = CurrentResponse.GetDenominationFeature();
            
            // A tier past the end of the denomination list keeps its default Bet.
            for (var i = 0; i < _icons.Count && i < denominations.Count; i++)
            {
                _icons[i].Bet = _betManager.GetBetValue(denominations[i]);
            }

            for (var i = 0; i < _icons.Count && i < _slotConfig.RegularSpinRegularIcons.Length; i++)
            {
                _icons[i].RegularSpinReelIconsIds = new ReelIconInfo(_slotConfig.RegularSpinRegularIcons[i], _slotConfig.RegularSpinGoldenIcons[i], _slotConfig.RegularSpinFakeGoldenIcons[i]);
                // Free-spin tiers have no fake golden symbol, so its slot holds 0.
                _icons[i].FreeSpinReelIconsIds = new ReelIconInfo(_slotConfig.FreeSpinRegularIcons[i], _slotConfig.FreeSpinGoldenIcons[i], 0);
            }
            
            _lastDenomination = _denominationHelper.GetLastDenomination(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
            
            // A forced refresh rebuilds every icon's animation with no sound and no reel
            // substitution, and sets the starting state from the current bet.
            UpdateIcons(_betManager.FeatureValue, true);
        }

        /// <summary>
        /// The panel is hidden and made untouchable when free spins start and after recovery.
        /// OnFreeSpinsEnded brings it back.
        /// </summary>
        public void Handle(StartFreeSpinsClose e)
        {
            _panel.Visible = false;
            _panel.SetIsTouchable(false);
        }

        public void Handle(Recovery e)
        {
            _panel.Visible = false;
            _panel.SetIsTouchable(false);
        }
        
        private void OnFreeSpinsEnded(Monosyne.Events.Event e)
        {
            _panel.Visible = true;
            _panel.SetIsTouchable(true);
            // After free spins the live bet decides which tiers are active again.
            _lastDenomination = _denominationHelper.UndefinedDenomination;
        }

        public void Handle(BetChanged e)
        {
            UpdateIcons(e.Count);
        }
        
        /// <summary>
        /// Cancels any queued substitutions and clears the substitute entities right away.
        /// </summary>
        public void Handle(Accelerate e)
        {
            _doNotRunSubstitute = true;
            RemoveSubstitutedIcons();
        }
        
        /// <summary>
        /// Tier 0 is always active. Example with tier bets [-, 10, 50, 100]: a change from 40 to 60
        /// turns tier 2 on, leaves tier 3 dimmed, and plays tier 2's sound.
        /// </summary>
        private void UpdateIcons(long bet, bool forced = false)
        {
            if (_icons.Count == 0) return;

            TurnIconToState(_icons[0], true, forced);
            
            IconInfo soundIcon = null;
            
            for (int i = 1; i < _icons.Count; i++)
            {
                // Определяем должна ли иконка стать активной с учетом ставки в том спине из
                // которого были получены иконки
                var isActive = _lastDenomination != _denominationHelper.UndefinedDenomination
                    ? i <= _lastDenomination
                    : bet >= _icons[i].Bet;

                var changingState = TurnIconToState(_icons[i], isActive, forced);

                // Only a tier that switches on during a non-forced update is a sound candidate.
                // The highest such tier overwrites any lower one.
                if (isActive && changingState && !forced)
                {
                    soundIcon = _icons[i];
                }
            }
            
            // The sound is stopped before it plays, so it starts over from the beginning if it is
            // already playing.
            soundIcon?.Sound?.Stop();
            soundIcon?.Sound?.Play();
        }   

        /// <summary>
        /// Returns false and does nothing when the state is unchanged, unless the call is forced. A
        /// forced call always rebuilds and restarts the animation.
        /// </summary>
        private bool TurnIconToState(IconInfo icon, bool active, bool forced)
        {
            if (!forced && icon.IsActive == active) return false;
            
            icon.IsActive = active;
            // The running animation is stopped before its action is replaced, so the two states
            // never play at once.
            icon.ActionActivator.Stop();
            icon.ActionActivator.Action = active
                ? new ParallelInterval(GetSubstituteAction(icon, true, forced), icon.Icon.ActiveAnimation, icon.Effect.ActiveAnimation, icon.Jackpot.ActiveAnimation)
                : new ParallelInterval(GetSubstituteAction(icon, false, forced), icon.Icon.DimmedAnimation, icon.Effect.DimmedAnimation, icon.Jackpot.DimmedAnimation);
            icon.ActionActivator.Start();
            
            return true;
        }

        private AbstractIntervalAction GetSubstituteAction(IconInfo info, bool toGolden, bool forced)
        {
            // An empty action is used for forced refreshes, and also when Run recorded no matching
            // cells for this tier.
            if (forced || info.ReelIcons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }
            
            var actions = new List<AbstractIntervalAction>();
            
            foreach (var icon in info.ReelIcons)
            {
                // The drawn index is read when the action is built, not when it runs.
                var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
                var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);

                // Each recorded cell gets one callback. Going golden first substitutes the entity,
                // then sets its drawable to the fake golden id. Going dimmed only resets the
                // drawable to the regular id.
                var action = new FuncIntervalAction(() =>
                {
                    if (_doNotRunSubstitute) return;
                    
                    MachineEnvironment.EventAggregator.SendMessage<Slot125Events.ReelIconsChanged>();

                    if (toGolden)
                    {
                        _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, info.RegularSpinReelIconsIds.FakeGoldenId);
                    }
                    
                    (_reelEngine.GetStopedEntity(icon.Reel, icon.Line))?.Set(drawableIndex,
                        toGolden ? info.RegularSpinReelIconsIds.FakeGoldenId : info.RegularSpinReelIconsIds.RegularId);
                });
                
                actions.Add(action);
            }

            // The series clears old substitutes, changes every cell at once, waits 1000, and
            // clears them again. Clearing at both ends means changes from back-to-back tier
            // updates do not pile up.
            var removeAction = new FuncIntervalAction(RemoveSubstitutedIcons);
            
            return new SeriesAction(
                removeAction,
                new ParallelInterval(actions), 
                new DelayAction(1000),
                removeAction);
        }
        
        /// <summary>
        /// Also called from Accelerate, so it stops all reel animations as well as the entities
        /// tagged as substitutes.
        /// </summary>
        private void RemoveSubstitutedIcons()
        {
            _reelEngine.StopAllAnimations();
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
        
        /// <summary>
        /// Records each cell that shows a tier's regular or golden id, with reel as the outer index
        /// and line as the inner one. It returns null, not an empty list, when no cell matches.
        /// </summary>
        private List<IconIndex> GetGoldenIcons(List<List<int>> viewReels, ReelIconInfo iconId)
        {
            List<IconIndex> icons = null;
            
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var icon = viewReels[i][j];
                    if (icon == iconId.RegularId || icon == iconId.GoldenId)
                    {
                        if (icons == null) icons = new List<IconIndex>();
                        icons.Add(new IconIndex(i, j, icon, true));
                    }
                }
            }

            return icons;
        }

        private void EnablePopupButton(bool enabled)
        {
            _popupButton.SetIsTouchable(enabled);
            // "up" and "dis" are the state events posted to the popup button, according to whether
            // the footer's big buttons are enabled.
            _popupButton.PostStateMachineEvent(enabled ? "up" : "dis");
        }
        
        /// <summary>
        /// Each tier's recorded cells are cleared first, so a tier with no match this spin keeps an
        /// empty list.
        /// </summary>
        private void CollectReelIcons(List<List<int>> viewReels)
        {
            foreach (var icon in _icons)
            {
                icon.ReelIcons.Clear();
                var reelIcons = GetGoldenIcons(viewReels, icon.RegularSpinReelIconsIds);
                if (reelIcons != null)
                {
                    icon.ReelIcons = reelIcons;
                }
            }
        }

        /// <summary>
        /// Records symbol positions only for responses that do not start free spins, then allows
        /// substitution again.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            if (_freeSpinDetector.IsActive(null, GameStateMachine.Stop.CurrentResponse, GameStateMachine.Stop.PreviousResponse) == false)
            {
                CollectReelIcons(GameStateMachine.Stop.CurrentResponse.ViewReels);
            }

            _doNotRunSubstitute = false;
        }
    }

    /// <summary>
    /// ReelIconsChanged carries no data and is sent just before each reel cell is substituted.
    /// </summary>
    public class Slot125Events
    {
        public class ReelIconsChanged
        {
        }
    }
}
