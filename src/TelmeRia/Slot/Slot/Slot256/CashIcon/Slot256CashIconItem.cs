/*
 * A cash icon item that also tracks whether it is enabled. Each time the flag is set, it sends
 * "active" or "inactive" to its state nodes.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot256.CashIcon;

public class Slot256CashIconItem : CashIconItem
{
	private bool _isEnabled;

	private readonly IList<ControlNode> _stateNodes;

	public bool IsEnabled
	{
		get
		{
			return _isEnabled;
		}
		set
		{
			// The event is posted on every set, even when the value does not change.
			_isEnabled = value;
			SetNodesState();
		}
	}

	public Slot256CashIconItem(int iconId, IList<GameComponent> texts, IList<ControlNode> stateNodes, double price, string prefix)
		: base(iconId, texts, price, prefix)
	{
		_stateNodes = stateNodes;
	}

	private void SetNodesState()
	{
		string @event = (_isEnabled ? "active" : "inactive");
		foreach (ControlNode stateNode in _stateNodes)
		{
			// A node can be null, for example when an icon view has no "coins" child, so it is
			// skipped.
			stateNode?.PostStateMachineEvent(@event);
		}
	}
}
