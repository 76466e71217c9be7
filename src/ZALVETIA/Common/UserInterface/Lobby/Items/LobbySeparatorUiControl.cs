using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Monosyne.MVC;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    /// <summary>
    /// A UiControl for separator in lobby
    /// </summary>
    [NotUniquePerMoment(40)]
#if ASIN
    [XScene("Lobby/sceneSeparator.object", SceneAspect.V16x9)]
#else
    [SceneResource("Lobby/sceneSeparator.object", SceneAspect.H16x9)]
#endif
    public class LobbySeparatorUiControl : LobbyUiControl, IDataView<IconSeparatorModel>
    {
        protected ControlNode _separator;

        /// <summary>
        /// UiControl container
        /// </summary>
        public override AbstractNode Container
        {
            get { return _sceneObject;}
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LobbySeparatorUiControl(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Set the UI control data
        /// </summary>
        /// <param name="model">The UI control data</param>
        public void SetData(IconSeparatorModel model)
        {
        }

        protected override void InitializeComponents()
        {
            _separator = _sceneObject.FindById<ControlNode>("Separator");
            base.InitializeComponents();
        }
    }
}
