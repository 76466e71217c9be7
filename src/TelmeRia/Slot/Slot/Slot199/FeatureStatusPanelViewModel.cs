using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// The market popup's feature status panel, whose states ("feature_{id}") show a feature appearing.
	/// </summary>
	internal class FeatureStatusPanelViewModel
	{
		private readonly ControlNode _root;

		public FeatureStatusPanelViewModel(AbstractNode sceneObject)
		{
			_root = sceneObject.FindById<ControlNode>("feature_status_panel");
		}

		/// <summary>
		/// Posts the state and waits for it; null when the panel has no such state.
		/// </summary>
		public AbstractIntervalAction GetActionByName(string name)
		{
			return _root?.PostStateMachineEventAndWait(name);
		}
	}
}
