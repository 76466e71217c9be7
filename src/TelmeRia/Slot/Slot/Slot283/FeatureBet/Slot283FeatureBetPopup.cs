/*
 * Extends the feature-bet popup with one line object per button, lit cumulatively: choosing an id
 * enables that button and every lower one and activates their lines, while the rest are disabled
 * and set inactive. Line objects are found the first time they are needed, by the ids "line0",
 * "line1" and so on, one per button.
 */
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace TelmeRia.Slot.Slot.Slot283.FeatureBet
{
	public class Slot283FeatureBetPopup : Slot273FeatureBetPopup
	{
		private readonly List<AbstractNode> _lineObjectList = new List<AbstractNode>();

		public Slot283FeatureBetPopup(ControlNode node)
			: base(node)
		{
		}

		public override void SetSelectedValue(int id)
		{
			if (_lineObjectList.IsNullOrEmpty())
			{
				FindLineObject();
			}
			_buttonNodes.ForEach(delegate(ButtonNode i)
			{
				i.PostStateMachineEvent("disable");
			});
			_lineObjectList.ForEach(delegate(AbstractNode i)
			{
				i.PostStateMachineEvent("inactive");
			});
			for (int index = id; index >= 0; index--)
			{
				_lineObjectList[index].PostStateMachineEvent("active");
				_buttonNodes[index].PostStateMachineEvent("enable");
			}
		}

		protected override Task SelectButtonAsync(int id)
		{
			SetSelectedValue(id);
			// The chosen button's animation and its line's upgrade run together, and the task
			// completes when both have finished.
			return Task.WhenAll(_buttonNodes[id].PostStateMachineEventAsync("anim", _cancelationToken), _lineObjectList[id].PostStateMachineEventAsync("upgrade", _cancelationToken));
		}

		private void FindLineObject()
		{
			for (int i = 0; i < _buttonNodes.Count; i++)
			{
				AbstractNode abstractNode = _sceneObject.FindById<AbstractNode>($"line{i}");
				_lineObjectList.Add(abstractNode);
			}
		}
	}
}
