using Monosyne.Ext;
using Slots.Common.Models;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems
{
    /// <summary>
    /// A machine's regular icon in the lobby, bound to its slot model: a click runs the model's click action;
    /// the icon's image, downloaded by the dynamic icon manager, goes into the icon holder.
    /// </summary>
    [NotUniquePerMoment(40)]
    [SceneResource("Lobby/sceneIcon.object", SceneAspect.H16x9)]
    public class LobbyIconDownloadingUiControl : UiControl, IDataView<SlotModel>, IDynamicIcon
    {
        private ButtonNode _button;
        private ContainerNode _iconHolder;
        private SlotModel _model;

        public LobbyIconDownloadingUiControl(ContainerNode root) : base(root)
        {
        }

        public int SlotId => _model?.MachineId ?? 0;

        public bool IsFeatured => false;

        public void SetData(SlotModel model)
        {
            _model = model;
            Id = $"Game{model?.MachineId}";
        }

        public void SetIcon(AbstractNode icon)
        {
            _iconHolder.SetSingleChild(icon);
        }

        protected override void InitializeComponents()
        {
            _button = _sceneObject.FindById<ButtonNode>("IconButton");
            _iconHolder = _sceneObject.FindById<ContainerNode>("IconHolder");
            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _button.Clicked += OnIconClick;
        }

        private void OnIconClick()
        {
            _model?.ClickAction?.Invoke(null, _model.MachineId, GameIconLocation.Page);
        }
    }
}
