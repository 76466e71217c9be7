/*
 * Installs this slot's action plan builder in the machine environment. Load records the reel count
 * and the sounds scene, then ProcessEnvironment builds the anticipator borders from the last
 * anticipator activator and hands them to the new builder, and Run stops the borders. Load must
 * run before ProcessEnvironment, and ProcessEnvironment before Run, which otherwise finds _borders
 * null.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot96
{
	internal class Slot96ActionPlanBuilderComponent : BaseActionPlanBuilderComponent, IRunnerComponent
	{
		private int _slotColumns;

		private Slot96SpecificAnticipatorBorders _borders;

		private AbstractNode _soundsScene;

		public override void Load(LoadContext context)
		{
			base.Load(context);
			_slotColumns = context.SlotParams.ReelCount;
			_soundsScene = context.SoundsScene;
		}

		public override void ProcessEnvironment()
		{
			_borders = new Slot96SpecificAnticipatorBorders(base.MachineEnvironment.AnticipatorActivator.Last(), _slotColumns, _soundsScene);
			base.MachineEnvironment.AbstractActionPlanBuilder = new Slot96ActionPlanBuilder(base.MachineEnvironment.ReelEngine, base.MachineEnvironment.LineModel, base.MachineEnvironment.LineRenderObject, base.MachineEnvironment.AnimationName, base.MachineEnvironment.AnticipatorActivator, base.MachineEnvironment.WildActivator, base.MachineEnvironment.FeatureActivator, _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _borders);
		}

		public void Run(Awaiter<bool> awaiter)
		{
			_borders.Stop();
		}
	}
}
