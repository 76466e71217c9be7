/*
 * Wraps the tiger preloader popup scene, which carries no result (Unit). It finds the message text
 * under preloaderStates and lets callers replace that text.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [DynamicSceneResource("{PetTiger}/Preloader/preloader.object")]
	public class PetTigerPreloaderUiControl : PopupV3Layout<Unit>
	{
		protected ControlNode _preloaderStates;
		protected BitmapTextNode _messageText;

        public PetTigerPreloaderUiControl(ContainerNode node)
			: base(node)
        {
        }

		/// <summary>
		/// Replaces the whole displayed message with value.
		/// </summary>
		public void SetPreloaderMessage(string value)
		{
			_messageText.TextRenderer.Text = value;
		}

		protected override void InitializeComponents()
		{
			// messageText is searched under preloaderStates, so that node must be resolved first.
			_preloaderStates = _sceneObject.FindById<ControlNode>("preloaderStates");
			_messageText = _preloaderStates.FindById<BitmapTextNode>("messageText");
			base.InitializeComponents();
		}
	}
}
