/*
 * Preloader popup that resolves its single "card" control node during component initialization and
 * otherwise relies entirely on the base popup layout for its behavior.
 */
using Slots.Common.Scene.Resources;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Ext;
using Monosyne.Scene.V3;

using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;


namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	[SceneResource("GrowingFortunes/Preloader/scene.object", SceneAspect.None)]
	public class MemoryBoardGamePreloaderScreen : PopupV3Layout<Unit>
	{
		protected Monosyne.Scene.V3.ControlNode _card;

		public MemoryBoardGamePreloaderScreen(ContainerNode node) : base(node) { }

		protected override void InitializeComponents()
		{
			_card = _sceneObject.FindById<ControlNode>("card");

			base.InitializeComponents();
		}
	}
}
