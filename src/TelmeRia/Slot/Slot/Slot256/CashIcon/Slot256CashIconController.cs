/*
 * Creates the Slot256 cash icon items and toggles them all at once. Each item holds the "coins"
 * node from two views of its icon so both can be switched together.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot256.CashIcon;

public class Slot256CashIconController : CashIconsController<Slot256CashIconItem>
{
	private readonly IIconModel _iconModel;

	public Slot256CashIconController(IIconModel iconModel)
	{
		_iconModel = iconModel;
	}

	protected override Slot256CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix)
	{
		// Reads the icon from the injected model rather than the iconModel parameter. The second
		// lookup passes true to get the icon's other view.
		GameComponent g = _iconModel.Icon(iconId);
		GameComponent g2 = _iconModel.Icon(iconId, true);
		return new Slot256CashIconItem(iconId, text, new ControlNode[2]
		{
			g.FindById<ControlNode>("coins"),
			g2.FindById<ControlNode>("coins")
		}, price, prefix);
	}

	/// <summary>
	/// Applies the same value to every registered item, and each item pushes the matching state
	/// event to its nodes.
	/// </summary>
	public void EnableIcons(bool value)
	{
		foreach (Slot256CashIconItem icon in base.Icons)
		{
			icon.IsEnabled = value;
		}
	}
}
