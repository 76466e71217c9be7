namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
	using ZALVETIA.Common.UI.UserInterface.Popups;

	using Monosyne.Scene.V3;

	using Slots.Common.Scene.Resources.Slot;

	using Monosyne;
	using Monosyne.Ext;

	/// <summary>
	/// Domino feature complete board popup
	/// </summary>
	[SlotResource("slot/feature/domino/popups/complete_board/scene.object")]
	internal class DominoCompleteBoardPopup : PopupV3Layout<Unit>
	{
		/// <inheritdoc />
		public DominoCompleteBoardPopup(ContainerNode node) : base(node)
		{}

		/// <inheritdoc />
		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Fire-and-forget: the async void method runs on its own and its errors do not reach
			// the caller.
			this.AnimateAsync();
		}

		/// <summary>
		/// Plays show and hide animations and closes the popup
		/// </summary>
		private async void AnimateAsync()
		{
			// Hide is only posted once show has finished, and the popup closes itself after hide,
			// with no user input.
			await this._sceneObject.PostStateMachineEventAsync("show", this._cancelationToken);

			await this._sceneObject.PostStateMachineEventAsync("hide", this._cancelationToken);

			this.Close();
		}
	}
}
