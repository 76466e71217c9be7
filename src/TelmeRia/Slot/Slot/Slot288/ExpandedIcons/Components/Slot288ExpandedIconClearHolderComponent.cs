/*
 * Resets expanded icons whenever the game state machine enters the make-request state or the
 * begin-respins state. On each entry it first tells the appearing controller to show the icons
 * under expanded ones, then empties the expanded icon holder. Subscribe and Unsubscribe attach and
 * detach the same handler on both states, so they must be called in pairs to avoid double clearing
 * or a handler left attached.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using JetBrains.Annotations;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Components
{
    public class Slot288ExpandedIconClearHolderComponent : SlotComponent 
    {
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;
        private readonly Slot288IconsAppearingController _iconsAppearingController;
        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;

        public Slot288ExpandedIconClearHolderComponent(
            Slot288ExpandedIconHolder expandedIconHolder,
            Slot288IconsAppearingController iconsAppearingController,
            IGameStateMachine<SpinResponse> gameStateMachine
        )
        {
            _expandedIconHolder = expandedIconHolder;
            _iconsAppearingController = iconsAppearingController;
            _gameStateMachine = gameStateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Both states share one handler, so a new request and the start of respins reset the
            // same way.
            _gameStateMachine.GetMakeRequest().Entering += ClearIcons;
            _gameStateMachine.GetBeginReSpins().Entering += ClearIcons;
        }

        public override void Unsubscribe()
        {
            // Detaches in the reverse order of Subscribe, before the base class tears down its own
            // subscriptions.
            _gameStateMachine.GetMakeRequest().Entering -= ClearIcons;
            _gameStateMachine.GetBeginReSpins().Entering -= ClearIcons;
            base.Unsubscribe();
        }

        private void ClearIcons()
        {
            // Restores the covered icons while the holder still has its entries, then clears the
            // holder.
            _iconsAppearingController.ShowIconsUnderExpanded();
            _expandedIconHolder.ClearIcons();
        }
    }
}
