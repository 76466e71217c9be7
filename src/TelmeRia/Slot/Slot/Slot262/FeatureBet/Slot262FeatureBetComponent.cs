/*
 * Extends the Slot221 feature-bet component for Slot262 with its own animated-icons holder name, a
 * bet-selection popup shown once on the first InitToIdle transition, and an indicator that follows
 * FeatureBetEvents.Enable messages.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using Monosyne.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;


namespace TelmeRia.Slot.Slot.Slot262.FeatureBet;

internal class Slot262FeatureBetComponent : Slot221FeatureBetComponent, IListener<FeatureBetEvents.Enable>
{
    /// <summary>
    /// Replaces the scene node name the base class uses for animated icons.
    /// </summary>
    protected override string AnimIconsHolderName => "anim_icons_holder_0";

    public Slot262FeatureBetComponent(IConditionProvider conditionProvider, SlotPopupController popupController, SlotUiControlFactory uiControlFactory, ISlotSceneProvider sceneProvider, IStageHolder stageHolder)
        : base(conditionProvider, popupController, uiControlFactory, sceneProvider, stageHolder)
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        // The handler detaches itself on its first call, so the popup is shown for the first
        // InitToIdle trigger only.
        GameStateMachine.InitToIdle.Triggered += ToIdleOnTriggered;
    }

    private async void ToIdleOnTriggered(Event @event)
    {
        GameStateMachine.InitToIdle.Triggered -= ToIdleOnTriggered;
        // Awaited inside an async void handler, so the code that raised the event does not wait
        // for ShowBetSelectionPopup to finish.
        await ShowBetSelectionPopup();
    }

    public void Handle(FeatureBetEvents.Enable e)
    {
        if (e.IsEnabled)
        {
            EnableIndicator();
            return;
        }

        DisableIndicator();
    }
}
