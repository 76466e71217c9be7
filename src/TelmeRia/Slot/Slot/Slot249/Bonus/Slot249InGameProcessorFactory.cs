/*
 * Creates one Slot249 wheel bonus processor per call. Each is wired to the machine environment's
 * request facade, game service, event aggregator, cancellation token and control factory, plus the
 * scene node "wheel_holder" and the config given at construction.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot249.Bonus
{
    public class Slot249InGameProcessorFactory : SlotComponent, IInGameProcessorFactory<object, Slot249BonusItemResult>
    {
        private readonly Slot249CustomConfig _config;

        public Slot249InGameProcessorFactory(Slot249CustomConfig config)
        {
            _config = config;
        }

        public IInGameBonusProcessor<object, Slot249BonusItemResult> Create(MinigameStartParams startParams)
        {
            return new Slot249InGameBonusProcessor(
                MachineEnvironment.SlotRequestFacade, 
                MachineEnvironment.GameService,
                MachineEnvironment.EventAggregator,
                startParams,
                MachineEnvironment.CancellationTokenSource.Token,
                MachineEnvironment.SlotScene.FindById<ContainerNode>("wheel_holder"), 
                MachineEnvironment.SlotUiControlFactory,
                _config);
        }
    }
}
