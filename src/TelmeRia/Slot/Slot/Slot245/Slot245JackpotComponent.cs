/*
 * Builds the jackpot panel once during Initialize, using the Slot221 panel builder with the data
 * provider and the slot scene. After that, each Run call refreshes the provider's jackpot data.
 * Dispose releases the panel before the base component is disposed.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot221;

namespace TelmeRia.Slot.Slot.Slot245
{
    public class Slot245JackpotComponent : SlotComponent, IRunnerComponent
    {
        protected readonly IJackpotDataProvider _dataProvider;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _panel;

        public Slot245JackpotComponent(
            IJackpotDataProvider dataProvider,
            IJackpotPanel<Slot221JackpotPanelItem> panel)
        {
            _dataProvider = dataProvider;
            _panel = panel;
        }

        public override void Initialize()
        {
            base.Initialize();

            var builder = new Slot221JackpotPanelBuilder(_dataProvider, MachineEnvironment.SlotScene);
            foreach (var item in builder.Build())
            {
                _panel.AddItem(item);
            }
        }

        /// <summary>
        /// Run does not use the awaiter argument. Each call only asks the provider to update its
        /// data.
        /// </summary>
        public void Run(Awaiter<bool> awaiter)
        {
            _dataProvider.Update();
        }

        public override void Dispose()
        {
            _panel?.Dispose();
            base.Dispose();
        }
    }
}
