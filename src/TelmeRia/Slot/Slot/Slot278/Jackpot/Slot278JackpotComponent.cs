/*
 * Fills a jackpot panel with items built from the jackpot data provider and the slot scene when
 * the component initializes. After that, each Run refreshes the provider's data, but only while
 * the "JackpotUpdate" condition holds. Initialize must come before Run for the panel to hold any
 * items, and Dispose releases the panel before the base component.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Jackpot;

namespace TelmeRia.Slot.Slot.Slot278.Jackpot
{
	public class Slot278JackpotComponent : SlotComponent, IRunnerComponent
	{
		protected readonly IJackpotDataProvider _dataProvider;
		private readonly IJackpotPanel<Slot221JackpotPanelItem> _panel;
		private readonly ICondition _jackpotUpdateCondition;

		public Slot278JackpotComponent(IJackpotDataProvider dataProvider,
			IJackpotPanel<Slot221JackpotPanelItem> panel,
			IConditionProvider conditionProvider)
		{
			_dataProvider = dataProvider;
			_panel = panel;
			// The condition is looked up by key once, here, so Run only re-evaluates it and never
			// fetches it again.
			_jackpotUpdateCondition = conditionProvider.GetCondition<ICondition>("JackpotUpdate");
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

		public void Run(Awaiter<bool> awaiter)
		{
			if (_jackpotUpdateCondition.IsSatisfied())
			{
				_dataProvider.Update();
			}
		}

		public override void Dispose()
		{
			_panel?.Dispose();
			base.Dispose();
		}
	}
}
