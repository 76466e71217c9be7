/*
 * Switches a logo panel between scene states for base game, free spins and bonus, and keeps a
 * free-spins counter text up to date. Every handler maps its event to a PanelState, and
 * SetPanelMode posts the matching state event only when the mode changes. Before free-spins mode
 * is set, the stop-scatter request writes the spin result's free-spins count into the counter. The
 * state machine hooks are added in Initialize and removed in Deinitialize.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs.FreeSpins;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Syntax;
using ReelsEngine.V2ToV3Migration;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144LogoComponent : ListenerSlotComponent,
                                          Slots.Common.IListener<Recovery>,
                                          Slots.Common.IListener<Start>,
                                          Slots.Common.IListener<End>,
                                          Slots.Common.IListener<UpdateCount>,
                                          Slots.Common.IListener<BonusFinished>
    {
        /// <summary>
        /// Last mode posted to the logo; set to Default in Initialize, and compared in SetPanelMode
        /// so no event is posted twice.
        /// </summary>
        private PanelState _panelState;
        private GameComponent _logoPanel;
        private GameComponent _freeSpinsCounter;
        private readonly string _logoPanelId;

        private const string FreeSpinsCounterId = "fs_counter";

        private const string DefaultLogoStateId = "default";
        private const string EmptyLogoStateId = "empty";
        private const string BaseGameLogoStateId = "base_game";
        private const string FreeSpinsLogoStateId = "free_spins";
        private enum PanelState
        {
            Default,
            FreeSpins,
            RegularSpins,
            Bonus
        }

        /// <summary>
        /// The logo's scene id defaults to "logo".
        /// </summary>
        public Slot144LogoComponent(string logoId = "logo")
        {
            _logoPanelId = logoId;
        }

        public override void Initialize()
        {
            base.Initialize();

            _panelState = PanelState.Default;
            _logoPanel = MachineEnvironment.SlotScene.FindById(_logoPanelId);

            _freeSpinsCounter = MachineEnvironment.SlotScene.FindById(FreeSpinsCounterId);

            GameStateMachine.Bonus.Entered += OnBonusEntered;
            GameStateMachine.BonusRecovery.Entered += OnBonusRecovery;

            GameStateMachine.MakeRequestToStopScatter.Triggered += InitFreeSpinsText;
        }

        private void InitFreeSpinsText(Monosyne.Events.Event obj)
        {
            // While the free-spins logo is showing, the counter is left to UpdateCount.
            if (_panelState == PanelState.FreeSpins) return; // Panel logo is already initialized

            _freeSpinsCounter.GetFormattedTextLine().Text = SpinResult.freeSpins.ToString();
        }

        public override void Deinitialize()
        {
            // GameStateMachine is checked for null in case the hooks were never added.
            if (GameStateMachine != null)
            {
                GameStateMachine.Bonus.Entered -= OnBonusEntered;
                GameStateMachine.BonusRecovery.Entered -= OnBonusRecovery;
                GameStateMachine.MakeRequestToStopScatter.Triggered -= InitFreeSpinsText;
            }

            base.Deinitialize();
        }

        private void OnBonusEntered()
        {
            SetPanelMode(PanelState.Bonus);
        }

        private void OnBonusRecovery()
        {
            SetPanelMode(PanelState.Bonus);
        }

        public void Handle(Recovery message)
        {
            SetPanelMode(PanelState.FreeSpins);
        }

        public async void Handle(Start message)
        {
            // The logo switches only after the start's awaiter task has completed.
            await message.Awaiter.Task;
            SetPanelMode(PanelState.FreeSpins);
        }

        public void Handle(End message)
        {
            SetPanelMode(PanelState.RegularSpins);
        }

        public void Handle(UpdateCount message)
        {
            SetPanelMode(PanelState.FreeSpins);
            // UpdateCount also forces free-spins mode before writing the remaining count.
            _freeSpinsCounter.GetFormattedTextLine().Text = message.CurrentFreeSpins.ToString();
        }

        public void Handle(BonusFinished message)
        {
            SetPanelMode(PanelState.RegularSpins);
        }

        private void SetPanelMode(PanelState state)
        {
            if (_panelState == state) return;

            _panelState = state;
            _logoPanel.PostStateMachineEvent(GetNewPanelState(state));
        }

        private string GetNewPanelState(PanelState state)
        {
            // Bonus shows the "empty" state; any value without its own case falls back to
            // "default".
            switch (state)
            {
                case PanelState.FreeSpins:
                    return FreeSpinsLogoStateId;
                case PanelState.RegularSpins:
                    return BaseGameLogoStateId;
                case PanelState.Bonus:
                    return EmptyLogoStateId;
                default:
                    return DefaultLogoStateId;
            }
        }
    }
}
