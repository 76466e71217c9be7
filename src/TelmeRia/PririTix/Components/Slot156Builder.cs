/*
 * Builds one machine's component list on the dynamic base builder. After the base fills the list,
 * one chain removes the common wild activator, re-places the anticipators activator and moves the
 * footer. Most inserts then form a run after ReelsTouchAreaComponent, each anchoring on the step
 * before it: sounds, total-win animation, the two progress panels, then a draw-order component.
 * The win moves come last and anchor on RegularSpinAnimationComponent, where Slot155 anchors on
 * FreeSpinAnimationComponent.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot156.BaseGame;
using TelmeRia.Slot.Slot.Slot156.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.PririTix.Components;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Builds the component list on the dynamic base, with its own anticipator position and
    /// progress panels.
    /// </summary>
    public class Slot156Builder : DynamicGameStateMachineIocBuilder<TelmeRia.Slot.BootstrapperModules.Slot156BuilderModule>
    {
        /// <summary>
        /// Hands the bootstrapper to the base builder and keeps no state of its own.
        /// </summary>
        public Slot156Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        /// <summary>
        /// Final positions follow from the order of calls. Reordering the chain can change the list
        /// even when the same components are named.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            // Must run first, because SpinGameLogicComponentListener, ScaleComponent,
            // ReelsTouchAreaComponent, RegularSpinAnimationComponent and the footer components all
            // come from the base list. MegaWin is moved before BigWin because BigWin then anchors
            // on MegaWin's new position.
            base.AddComponentsInternal();
            // AnticipatorsActivatorComponent is removed and then inserted again after
            // SpinGameLogicComponentListener. This moves it to a new position in the list.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<AnticipatorsActivatorComponent, SpinGameLogicComponentListener>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<WelcomeSoundComponent, ReelsTouchAreaComponent>()
                .InsertAfter<RandomSlotSoundsComponent, WelcomeSoundComponent>()
                .InsertAfter<TotalWinAnimationComponent, RandomSlotSoundsComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot156BaseGameProgressPanelComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot156FreeSpinProgressPanelComponent, Slot156BaseGameProgressPanelComponent>()
                .InsertAfter<UpperOrderedIconsDrawOrderComponent, Slot156FreeSpinProgressPanelComponent>()
                .MoveAfter<MegaWinComponent, RegularSpinAnimationComponent>()
                .MoveAfter<BigWinComponent, MegaWinComponent>();
        }
    }
}
