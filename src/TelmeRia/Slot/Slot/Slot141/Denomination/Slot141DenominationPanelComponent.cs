/*
 * Drives the denomination panel, a row of icons with paired video effects and optional sounds that
 * light up when the bet reaches each icon's threshold. Initialize looks up the panel, its popup
 * button and the item pairs. On the first entry to InitGame, the thresholds are read from the
 * response's denomination feature and every icon is set. Later bet changes re-animate only the
 * icons whose state flips and replay the sound of the last one switched on. Free-spin start or
 * recovery hides the panel, leaving EndOfFreeSpins shows it again, and the footer's big-button
 * flag drives the popup button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.References;
using TelmeRia.Core.EventArgs;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot122.Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot141.Denomination
{
    internal class Slot141DenominationPanelComponent : ListenerSlotComponent,
        IListener<FreeSpins.Start>,
        IListener<FreeSpins.Recovery>,
        IListener<BetChanged>
    {
        #region ATTRIBUTES
        /// <summary>
        /// Scene ids looked up in Initialize: the panel itself and the popup button inside it.
        /// </summary>
        protected string FeatureTemplate = "denomination";
        protected string ButtonTemplate = "btn_jackpot";

        protected readonly List<DenominationItem> _denominationItems = new List<DenominationItem>();
        private const string ItemsTemplate = "items";
        private const string VideoTemplate = "items_video";
        /// <summary>
        /// Formatted with a zero-based index, so item_1 plays feature_ui_0.
        /// </summary>
        private const string SoundTemplate = "feature_ui_{0}";

        protected GameComponent _panel;
        private GameComponent _popupButton;

        private GameFeatureManager _betManager;

        #endregion
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.Footer.OnBigButtonsEnableChanged += EnablePopupButton;
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
            GameStateMachine.EndOfFreeSpins.ParamedExited += EndOfFreeSpins_ParamedExited;
        }

        public override void Initialize()
        {
            base.Initialize();
            _betManager = MachineEnvironment.BetManager;
            _panel = MachineEnvironment.SlotScene.FindById<GameComponent>(FeatureTemplate);
            _popupButton = _panel.FindById<GameComponent>(ButtonTemplate);
            InitializeDenominationItems();
        }

        public override void Unsubscribe()
        {
            if (MachineEnvironment.Footer != null)
            {
                MachineEnvironment.Footer.OnBigButtonsEnableChanged -= EnablePopupButton;
            }
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
                GameStateMachine.EndOfFreeSpins.ParamedExited -= EndOfFreeSpins_ParamedExited;
            }
            base.Unsubscribe();
        }

        public virtual void Handle(BetChanged e)
        {
            UpdateIcons(e.Count);
        }

        public void Handle(FreeSpins.Start e)
        {
            SwitchPanelVisibility(false);
        }

        public virtual void Handle(FreeSpins.Recovery e)
        {
            SwitchPanelVisibility(false);
        }

        public virtual void EndOfFreeSpins_ParamedExited(SpinResponse current, SpinResponse previous)
        {
            SwitchPanelVisibility(true);
        }

        private void SwitchPanelVisibility(bool isActive)
        {
            _panel.PostStateMachineEvent(isActive ? "on" : "off");
        }

        protected virtual void InitializeDenominationItems()
        {
            var items = _panel.FindById<GameComponent>(ItemsTemplate);
            var itemsVideo=_panel.FindById<GameComponent>(VideoTemplate);
            // Numbering starts at 1 and stops at the first index where either the icon or its
            // video effect is missing, so both lists must be numbered without gaps; an icon past a
            // gap is ignored.
            var count = 1;
            while (true)
            {
                var icon = items.FindById<GameComponent>($"item_{count}");
                var effect = itemsVideo.FindById<GameComponent>($"item_{count}");
                if (icon == null || effect == null)
                {
                    break;
                }

                // Sound is null when no sound component matches the id. Each item gets its own
                // activator, so its animation can be stopped and swapped independently.
                var item = new DenominationItem
                {
                    Icon = new AnimElement(icon.GetAnimation("anim"), icon.GetAnimation("dimmed")),
                    Effect=new AnimElement(effect.GetAnimation("anim"), effect.GetAnimation("dimmed")),
                    Sound = MachineEnvironment.SoundsScene.FindById<GameComponent>(string.Format(SoundTemplate, count - 1))?.GetChildren()[0].ToSoundWrapper(),
                    ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse)
                };
                _denominationItems.Add(item);
                count++;
            }
        }

        private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // Unhooks itself first, so thresholds and icon states are set only on the first
            // InitGame entry.
            GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
            var denominationFeature = CurrentResponse.GetDenominationFeature();
            // Items and feature values are paired by index. The loop stops at the shorter list,
            // and items past that point keep whatever Bet they already had.
            for (var i = 0; i < _denominationItems.Count && i < denominationFeature.Count; i++)
            {
                _denominationItems[i].Bet = _betManager.GetBetValue(denominationFeature[i]);
            }

            InitIcons(current, _betManager.FeatureValue);
        }

        protected virtual void InitIcons(SpinResponse current, long bet)
        {
            // The effect animation is suppressed only when Slot141Helper.IsWalkingWildMinigame is
            // true for the free-spin mode id and FreeSpins is not empty; the icons themselves
            // still play their active animation.
            var isShowAnimation = !Slot141Helper.IsWalkingWildMinigame(current.freeSpinModeId) || current.FreeSpins.Count == 0;
            foreach (var denominationItem in _denominationItems)
            {
                // An icon is active when the bet is at least its threshold; for example, a bet of
                // 200 lights items with Bet 100 and 200 but not 400.
                var isActive = bet >= denominationItem.Bet;
                TurnIconToState(denominationItem, isActive, isShowAnimation);
            }
        }

        protected virtual void UpdateIcons(long bet)
        {
            DenominationItem lastActivateItem = null;
            // Starts at 1, so the first item is never changed here and keeps the state set by
            // InitIcons.
            for (var i = 1; i < _denominationItems.Count; ++i)
            {
                var denominationItem = _denominationItems[i];
                var isActive = bet >= denominationItem.Bet;
                // Only icons whose state flips are re-animated. With thresholds 100, 200 and 400
                // and a bet raised from 100 to 500, the 200 and 400 items switch on, and only the
                // 400 item's sound plays because later items overwrite lastActivateItem.
                if (denominationItem.IsActive != isActive)
                {
                    var result = TurnIconToState(denominationItem, isActive);
                    if (isActive && result)
                    {
                        lastActivateItem = denominationItem;
                    }
                }

            }
            // Calling Stop before Play makes the sound start over if it was still playing from an
            // earlier change.
            lastActivateItem?.Sound?.Stop();
            lastActivateItem?.Sound?.Play();
        }

        private bool TurnIconToState(DenominationItem icon, bool active, bool isShowAnimation = true)
        {
            icon.IsActive = active;
            // The running action is stopped before it is replaced, so the old animation does not
            // keep running alongside the new one.
            icon.ActionActivator.Stop();
            icon.ActionActivator.Action = active ? GetActiveAction(icon, isShowAnimation) : GetDimmedAction(icon);
            icon.ActionActivator.Start();
            // Always returns true, so the result check in UpdateIcons filters nothing.
            return true;
        }

        protected AbstractIntervalAction GetActiveAction(DenominationItem icon, bool isShowAnimation)
        {
            var denominationAnimationAction = isShowAnimation
                ? icon.Effect.ActiveAnimation
                : new EmptyIntervalAction();

            return new ParallelInterval(
                icon.Icon.ActiveAnimation
                ,denominationAnimationAction);
        }

        protected AbstractIntervalAction GetDimmedAction(DenominationItem icon)
        {
            return new ParallelInterval(
                icon.Icon.DimmedAnimation
                ,icon.Effect.DimmedAnimation);
        }

        private void EnablePopupButton(bool enabled)
        {
            _popupButton.SetIsTouchable(enabled);
            _popupButton.PostStateMachineEvent(enabled ? "up" : "dis");
        }
    }
}
