using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// A feature on the machine's market panel, with how many of it the player holds and its states.
	/// </summary>
	internal class FeaturePanelItemViewModel : IActionStateProvider
	{
		public ControlNode Root { get; }

		public FeaturePanelItemViewModel(ControlNode root)
		{
			Root = root;
		}

		public void SetFeatureAmount(int count)
		{
			Root.FindById<AbstractNode>("amount").ChangeText(count);
		}

		public AbstractIntervalAction GetActionByState(string state)
		{
			return Root.PostStateMachineEventAndWait(state);
		}
	}
}
