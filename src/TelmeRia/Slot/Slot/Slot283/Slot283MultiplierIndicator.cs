/*
 * Switches multiplier indicator nodes to a numbered state by posting the state name as an event to
 * each node. For example, a stateId of 2 posts "state_2". Inactive nodes are skipped.
 */
using TelmeRia.Slot.Slot.Slot283.MultiplierIndicator;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot283
{
	public class Slot283MultiplierIndicator : ISlotMultiplierIndicatorStateSwitcher
	{
		public void SwitchIndicatorState(IList<AbstractNode> indicatorObjectList, int stateId)
		{
			string state = $"state_{stateId}";
			indicatorObjectList.Where((AbstractNode i) => i.Active).ForEach(delegate(AbstractNode i)
			{
				GameComponentExtensions.PostStateMachineEvent(i, state);
			});
		}
	}
}
