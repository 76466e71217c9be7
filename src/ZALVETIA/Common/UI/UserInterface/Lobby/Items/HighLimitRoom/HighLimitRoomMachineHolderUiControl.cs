/*
 * Lobby control built from a canvas scene resource. It exposes a sticky background node as its
 * Container and a nested machine holder node where machine content can be placed.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
	using Monosyne.Scene.V3;
	using Slots.Common.Scene.Resources;

    [SceneResource("Lobby/sceneHighLimitRoom.object", SceneAspect.Canvas), NotUniquePerMoment(7)]
    public class HighLimitRoomMachineHolderUiControl : LobbyUiControl
    {
        #region Nodes
        protected ControlNode _stickyBgContainer;
        protected ControlNode _machineHolder; 
        #endregion

        public override AbstractNode Container => _stickyBgContainer;

        public ControlNode MachineHolder => _machineHolder;

        public HighLimitRoomMachineHolderUiControl(ContainerNode rootNode) : base(rootNode) {}

        protected override void InitializeComponents()
        {
            // MachineHolder is looked up inside StickyBgContainer, so the outer node resolves
            // first; both fields are set before base initialization runs.
            _stickyBgContainer = _sceneObject.FindById<ControlNode>("StickyBgContainer");
            _machineHolder = _stickyBgContainer.FindById<ControlNode>("MachineHolder");

            base.InitializeComponents();
        }
    }
}
