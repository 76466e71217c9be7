/*
 * Provides progress-panel components and panels for this slot. The component loads the panel scene
 * into the holder node after the base environment setup. It listens for the free-spins start and
 * stop events and calls abstract handlers for the current mode when the slot starts. The panel
 * base caches the reel engine, symbol size and icon holder position, starts an action launcher,
 * and sets up the icons finder, all of which subclasses use to place effects over grid cells.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using ReelsEngine;
using ReelsEngine.Render;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using TelmeRia.Core.BaseGame;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot156
{
    /// <summary>
    /// This non-generic form fixes the panel type to IProgressPanel.
    /// </summary>
    internal abstract class Slot156ProgressPanelComponent : Slot156ProgressPanelComponent<IProgressPanel>
    {
        protected Slot156ProgressPanelComponent(IProgressPanel progressPanel, ISlotBonus progressBonus) : base(progressPanel, progressBonus)
        { }
    }

    internal abstract class Slot156ProgressPanelComponent<TProgressPanel> : ProgressPanelComponent<TProgressPanel> where TProgressPanel : IProgressPanel
    {
        protected Slot156ProgressPanelComponent(TProgressPanel progressPanel, ISlotBonus progressBonus) : base(progressPanel, progressBonus)
        {   
        }

        protected abstract string ProgressPanelSceneName { get; }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            // The scene is loaded after base.ProcessEnvironment, so the environment's resource
            // factory and slot scene must already be in place.
            LoadProgressPanel();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.SlotState.StartFreeSpins += OnFreeSpinsStarted;
            // The end of free spins is treated as a return to the base game.
            MachineEnvironment.SlotState.StopFreeSpins += OnBaseGameStarted;
        }

        public override void Unsubscribe()
        {
            // Handlers are removed before base.Unsubscribe, the reverse of the order used in
            // Subscribe.
            MachineEnvironment.SlotState.StartFreeSpins -= OnFreeSpinsStarted;
            MachineEnvironment.SlotState.StopFreeSpins -= OnBaseGameStarted;
            base.Unsubscribe();
        }

        private void LoadProgressPanel()
        {
            var progressPanel = MachineEnvironment.ResourceFactory.Load<AbstractNode>(ProgressPanelSceneName);
            // The loaded node is attached under the container with id "progress_bar_holder", so
            // that node must exist in the slot scene.
            MachineEnvironment.SlotScene.FindById<ContainerNode>(Slot156Constants.ProgressPanelHolderName).AddChild(progressPanel);
        }

        /// <summary>
        /// Both handlers may get null from OnSlotStarted, so implementations must not assume a
        /// response is present.
        /// </summary>
        protected abstract void OnBaseGameStarted(SpinResponse spinResponse);
        protected abstract void OnFreeSpinsStarted(SpinResponse spinResponse);

        public override void OnSlotStarted()
        {
            base.OnSlotStarted();

            // The starting mode is read from the slot state because no start event has arrived yet
            // when the slot first shows.
            if (MachineEnvironment.SlotState.IsFreespins)
            {
                OnFreeSpinsStarted(null);
            }
            else
            {
                OnBaseGameStarted(null);
            }
        }
    }

    internal abstract class Slot156ProgressPanelBase : Slot156ProgressPanelBase<Slot156ProgressPanelViewBase>
    {
        protected Slot156ProgressPanelBase(Slot156ProgressPanelViewBase view, List<int> progressIcons, IIconsFinder iconsFinder) : base(view, progressIcons, iconsFinder)
        {
        }
    }

    internal abstract class Slot156ProgressPanelBase<TProgressPanelView> : ProgressPanel<TProgressPanelView> where TProgressPanelView : Slot156ProgressPanelViewBase
    {
        protected const int PauseBeforeFallDynamites = 1000;

        protected readonly IIconsFinder IconsFinder;
        protected TelmeRia.Core.ReelEngine ReelEngine;
        protected ActionLauncher ActionLauncher;

        protected int ExplodingAnimationDuration;

        private Vector2D _iconsHolderWorldPosition;
        private Vector2D _symbolSize;

        protected Slot156ProgressPanelBase(TProgressPanelView view, List<int> progressIcons, IIconsFinder iconsFinder) : base(view, progressIcons)
        {
            IconsFinder = iconsFinder;
        }

        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            base.Initialize(progressiveState, machineEnvironment);
            ReelEngine = machineEnvironment.ReelEngine;
            _symbolSize = ReelEngine.ReelConfig.SymbolSize;
            // The holder position is stored already shifted by one symbol size.
            // GetIconCenterPosition adds its cell offset to this shifted point.
            _iconsHolderWorldPosition = machineEnvironment.SlotScene.FindById<ControlNode>(machineEnvironment.SlotParams.ResourceConvention.IconsHolderName).TransformModel.Position + _symbolSize;
            // The finder gets the environment here, and it must be initialized before FindIcons
            // reads the spin result.
            IconsFinder.Initialize(machineEnvironment);

            // The launcher runs on the game's frame pulse and uses the environment's cancellation
            // token source.
            ActionLauncher = new ActionLauncher (machineEnvironment.Game.FramePulse, machineEnvironment.CancellationTokenSource);
        }

        protected Vector2D GetIconCenterPosition(IconIndex icon)
        {
            return _iconsHolderWorldPosition + new Vector2D(icon.Reel * _symbolSize.X, icon.Line * _symbolSize.Y);
        }
    }
}
