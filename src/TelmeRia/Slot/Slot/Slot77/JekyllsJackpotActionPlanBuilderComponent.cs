/*
 * Installs the Jekyll's Jackpot action plan builder: ProcessEnvironment builds a fast-cash line
 * animator and the builder from the machine environment, then stores the builder in
 * MachineEnvironment.AbstractActionPlanBuilder.
 */
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot77
{
	internal class JekyllsJackpotActionPlanBuilderComponent : BaseActionPlanBuilderComponent
	{
		public override void ProcessEnvironment()
		{
			AbstractActionPlanBuilder actionPlanBuilder = CreateActionPlanBuilder( MachineEnvironment );
			MachineEnvironment.AbstractActionPlanBuilder = actionPlanBuilder;
		}

		private AbstractActionPlanBuilder CreateActionPlanBuilder( GameEnvironment environment )
		{
			JekyllsJackpotFastCashLineAnimator fastCashLineAnimator = new JekyllsJackpotFastCashLineAnimator( MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, MachineEnvironment.AnimationName, MachineEnvironment.LineRenderObject );

			// The graphics params are cast with as, so a params object that does not implement
			// ICustomBonusGraphicsSlotParams reaches the builder as null;
			// JekyllsJackpotGraphicsSlotParams does implement it.
			return new JekyllsJackpotActionPlanBuilder( MachineEnvironment.ReelEngine, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
														MachineEnvironment.AnimationName, MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator,
														_graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator, _graphicsSlotParams as ICustomBonusGraphicsSlotParams,
														fastCashLineAnimator );
		}
	}
}
