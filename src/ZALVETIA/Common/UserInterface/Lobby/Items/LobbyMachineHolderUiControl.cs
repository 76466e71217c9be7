using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using Monosyne.Scene.V3;
using Slots.Common.Models;
using System.Collections.Generic;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    /// <summary>
    /// A UiControl for lobby game icon holder
    /// </summary>
    [NotUniquePerMoment(150)]
#if ASIN
    [XScene("Lobby/sceneMachineHolder@V.object", SceneAspect.V16x9)]
#else
    [SceneResource("Lobby/sceneMachineHolder@.object", SceneAspect.V16x9)]
#endif
    public class LobbyMachineHolderUiControl : LobbyUiControl, IDataView<GameIconModel>, IDynamicIconsHolder
    {
        /// <summary>
        /// The slot machine icon
        /// </summary>
        private ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems.LobbyIconDownloadingUiControl _icon1;
        /// <summary>
        /// The slot machine icon
        /// </summary>
        private ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems.LobbyIconDownloadingUiControl _icon2;

        protected ControlNode _machines;
        protected WidgetNode _upperButton;
        protected WidgetNode _lowerButton;

        /// <summary>
        /// UiControl container
        /// </summary>
        public override AbstractNode Container
        {
            get { return _machines; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LobbyMachineHolderUiControl(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Set the slot machine icon
        /// </summary>
        public ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems.LobbyIconDownloadingUiControl Icon1
        {
            get { return _icon1; }
            set
            {
                _icon1 = value;
                _upperButton.RemoveAllChildren();
                _upperButton.AddChild(_icon1);
            }
        }
        /// <summary>
        /// Set the slot machine icon
        /// </summary>
        public ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems.LobbyIconDownloadingUiControl Icon2
        {
            get { return _icon2; }
            set
            {
                _icon2 = value;
                _lowerButton.SetSingleChild(_icon2);
            }
        }

        /// <summary>
        /// Set the UI control data
        /// </summary>
        /// <param name="model">The UI control data</param>
        public void SetData(GameIconModel model)
        {
            Icon1.SetData(model.Machine1);
            Icon2.SetData(model.Machine2);
        }

        public IEnumerable<IDynamicIcon> Icons
        {
            get
            {
                yield return _icon1;
                yield return _icon2;
            }
        }

        protected override void InitializeComponents()
        {
            _machines       = _sceneObject.FindById<ControlNode>("Machines");
            _upperButton    = _machines.FindById<WidgetNode>("upperButton");
            _lowerButton    = _machines.FindById<WidgetNode> ("lowerButton");
            
            base.InitializeComponents();
        }
    }
}
