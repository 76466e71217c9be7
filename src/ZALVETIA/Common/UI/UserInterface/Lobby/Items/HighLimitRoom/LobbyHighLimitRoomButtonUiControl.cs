/*
 * Lobby button that hosts a separately created icon control and passes loading, locked,
 * maintenance and ready states on to it. InitializeIconControl supplies the icon; until then
 * Button is null and each forwarding setter does nothing because of its null-conditional call. A
 * jackpot container node is exposed for other code to fill.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
	using Monosyne.Scene.V3;
	using Monosyne.Scene.V3.Layout;
	using Monosyne.Scene.V3.Widgets;
	using Slots.Common.Scene.Resources;
	using Slots.Common.Screen;
	using System;

	[SceneResource("FeaturesIcons/HighRollersLoungeIcon/scene.object", SceneAspect.Canvas)]
	public class LobbyHighLimitRoomButtonUiControl : UiControl, IHighLimitRoomLobbyButton
    {
        #region Nodes

        protected ControlNode _fullContainer;
        protected ControlNode _iconContainer;
        protected ControlNode _jackpotContainer;
        protected LinearLayoutGroupNode _itemsHolder;

		#endregion

		public ContainerNode Node => this;

		/// <summary>
		/// Null until InitializeIconControl has supplied the icon.
		/// </summary>
		public ButtonNode Button => HighLimitRoomIcon?.Button;

		public LobbyHighLimitRoomIconUiControl HighLimitRoomIcon { get; private set; }

		public ContainerNode JackpotContainer => _jackpotContainer;

		public LobbyHighLimitRoomButtonUiControl(AbstractNode root) : base(root) { }

		/// <summary>
		/// Stores the icon, parents it under the icon container, and then copies the scene object's
		/// bounding rect onto this control.
		/// </summary>
		public void InitializeIconControl(LobbyHighLimitRoomIconUiControl iconControl)
		{
			HighLimitRoomIcon = iconControl;
            _iconContainer.AddChild(HighLimitRoomIcon);

			// Runs after the icon is added to the icon container.
			BoundingRect = _sceneObject.BoundingRect;
		}

        public void SetCompleteState()
        {
        }

        public void SetLoadingState()
        {
            HighLimitRoomIcon?.SetLoadingState();
		}

		public void SetLockedState()
		{
            HighLimitRoomIcon?.SetLockedState();
		}

		public void UpdateTimer(TimeSpan remainingTime) { }

        public void SetMaintenanceState()
        {
			HighLimitRoomIcon?.SetMaintenanceState();
		}

        public void SetReadyState()
        {
			HighLimitRoomIcon?.SetReadyState();
		}

		/// <summary>
		/// The three containers and the layout group are all looked up under fullContainer, so
		/// fullContainer must resolve first.
		/// </summary>
		protected override void InitializeComponents()
		{
			_fullContainer = _sceneObject.FindById<ControlNode>("fullContainer");
			_iconContainer = _fullContainer.FindById<ControlNode>("iconContainer");
			_jackpotContainer = _fullContainer.FindById<ControlNode>("jackpotContainer");
			_itemsHolder = _fullContainer.FindById<LinearLayoutGroupNode>("itemsHolder");

			base.InitializeComponents();
		}
	}
}
