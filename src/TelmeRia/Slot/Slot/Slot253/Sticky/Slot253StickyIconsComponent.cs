/*
 * Connects game state machine phases to the sticky icons controller. Subscribe attaches four
 * handlers, for init, make-request and Stop entry and exit, and Unsubscribe removes the same four
 * before calling the base. On init the controller is initialized. After a request that ends a
 * respin series or carries free spins, fly icons are prepared. On entering or leaving Stop after
 * respin spins, newly sticky icons are shown. An End message unsticks all icons.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    public class Slot253StickyIconsComponent : ListenerSlotComponent, IListener<End>
    {
        private readonly IStickyIconsController _controller;
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot253StickyIconsComponent(
            IGameStateMachine<SpinResponse> stm,
            IStickyIconsController controller)
        {
            _stm = stm;
            _controller = controller;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stm.GetInitGame().ParamedEntered += OnInitGame;
            _stm.GetMakeRequest().ParamedEntered += AfterMakeRequest;
            _stm.GetStop().ParamedEntered += OnSlotStop;
            _stm.GetStop().ParamedExited += AfterSlotStop;
        }

        public override void Unsubscribe()
        {
            _stm.GetInitGame().ParamedEntered -= OnInitGame;
            _stm.GetMakeRequest().ParamedEntered -= AfterMakeRequest;
            _stm.GetStop().ParamedEntered -= OnSlotStop;
            _stm.GetStop().ParamedExited -= AfterSlotStop;
            base.Unsubscribe();
        }

        private void AfterMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // && binds tighter than ||, so this holds when respins just went from positive to
            // zero, or whenever the current response has free spins, whatever the respin counts
            // are.
            if (previous.ReSpinCount > 0 && current.ReSpinCount == 0 || current.TotalFreeSpins > 0)
            {
                _controller.PrepareFlyIcons();
            }
        }

        private void OnSlotStop(SpinResponse current, SpinResponse previous)
        {
            // Fires only on the spin that ends a respin series, when Stop is entered.
            if (previous.ReSpinCount > 0 && current.ReSpinCount == 0)
            {
                _controller.ShowStickyIcons();
            }
        }

        private void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            _controller.Initialize();
        }

        private void AfterSlotStop(SpinResponse current, SpinResponse previous)
        { 
            // Needs only a previous respin count above zero, so it runs after every respin stop.
            // When a series ends, both this and OnSlotStop run, and ShowStickyIcons is called
            // twice for that stop.
            if (previous.ReSpinCount > 0)
            {
                _controller.ShowStickyIcons();
            }
        }

        public void Handle(End message)
        {
            _controller.UnstickIcons();
        }
    }
}
