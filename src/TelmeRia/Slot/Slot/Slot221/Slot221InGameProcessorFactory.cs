/*
 * Builds an in-game wheel bonus processor on each Create call. Each one is wired to the machine
 * environment's request facade, game service, event aggregator, cancellation token, UI control
 * factory and the scene's wheel_holder container. The bonus free spins counter controller is made
 * once in Initialize and given to every processor, so Initialize has to run before Create.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// Makes the wheel processor of each bonus level, in the scene's "wheel_holder" container, with
    /// the bonus free spins counter ("bonus_fs_counter") shared by every level.
    /// </summary>
    public class Slot221InGameProcessorFactory : SlotComponent, IInGameProcessorFactory<object, Slot221BonusItemResult>
    {
        private readonly Slot221CustomConfig _config;
        private readonly Slot221SpinAgainPopupController _popupController;
        private readonly IJackpotDataProvider _dataProvider;
        /// <summary>
        /// Set only in Initialize, so a processor created before it would receive null here.
        /// </summary>
        private Slot221BonusFreeSpinCounterController _counter;

        public Slot221InGameProcessorFactory(Slot221CustomConfig config, Slot221SpinAgainPopupController popupController, IJackpotDataProvider dataProvider)
        {
            _config = config;
            _popupController = popupController;
            _dataProvider = dataProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _counter = new Slot221BonusFreeSpinCounterController(MachineEnvironment.SlotScene.FindById<ControlNode>("bonus_fs_counter"));
        }

        public IInGameBonusProcessor<object, Slot221BonusItemResult> Create(MinigameStartParams startParams)
        {
            // Each call makes a new processor and looks up wheel_holder again. The config, popup
            // controller and jackpot provider are the same instances for all of them.
            return new Slot221InGameBonusProcessor(
                MachineEnvironment.SlotRequestFacade,
                MachineEnvironment.GameService,
                MachineEnvironment.EventAggregator,
                startParams,
                MachineEnvironment.CancellationTokenSource.Token,
                MachineEnvironment.SlotScene.FindById<ContainerNode>("wheel_holder"),
                _counter,
                MachineEnvironment.SlotUiControlFactory,
                _popupController,
                _dataProvider,
                _config);
        }
    }
}
