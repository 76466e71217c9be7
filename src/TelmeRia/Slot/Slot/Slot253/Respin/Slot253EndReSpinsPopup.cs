/*
 * Popup loaded from the endrespins scene resource. It writes the respins' total win into every
 * text node with id totalWin_text, posts a state to the popup scene, and closes with Unit.Nothing
 * when the back button is clicked. InitializeComponents locates these nodes, so it has to run
 * before Init.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot253.Respin;

[SlotResource("slot/popups/endrespins/scene.object")]
internal class Slot253EndReSpinsPopup : PopupV3Layout<Unit>
{
	private const string TotalWinTextId = "totalWin_text";

	private const string BackButtonId = "back_button";

	private ButtonNode _backButton;

	private IList<AbstractTextRendererNode> _totalWinTexts;

	public Slot253EndReSpinsPopup(ContainerNode node) : base(node)
	{
	}

	protected override void InitializeComponents()
	{
		_backButton = _sceneObject.FindById<ButtonNode>(BackButtonId);
		_totalWinTexts = _sceneObject.FindAllById<AbstractTextRendererNode>(TotalWinTextId);
	}

	/// <summary>
	/// Shows the respins' total win; when free spins remain after the respins the popup goes to its
	/// free_spins state.
	/// </summary>
	public void Init(double winAmount, bool isFreeOnSpins)
	{
		foreach (var text in _totalWinTexts)
		{
			// Each matching node receives the same comma-separated amount string.
			text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
		}

		_sceneObject.PostStateMachineEvent(isFreeOnSpins ? "free_spins" : "default");
		_backButton.Clicked += () => Close(Unit.Nothing);
	}
}
