using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// A bought feature in the market popup: how many the player holds and its win animation (null when its
	/// node has no "win" state).
	/// </summary>
	internal class FeatureViewModel
	{
		public ControlNode Root { get; }

		public FeatureViewModel(ControlNode root)
		{
			Root = root;
		}

		public void SetCount(int count)
		{
			Root.FindById<AbstractNode>("count").ChangeText(count);
		}

		public AbstractIntervalAction GetWinAction()
		{
			return Root.PostStateMachineEventAndWait("win");
		}
	}
}
