using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace Slots.Common.SlotUi.Footer.Cheats
{
    /// <summary>
    /// The custom cheat panel: two tab buttons (every icon, the current layout), the holders of
    /// the two icon grids, the "no icon" mark, and the state machine of the icons placeholder that
    /// shows one grid or the other.
    /// </summary>
    [SceneResource("Dev/CustomCheat/cheat_panel.object")]
    public class CheatPanelUiControl : UiControl
    {
        public static class States
        {
            public const string AllIcons = "all_icons";
            public const string CurrentCheat = "current_cheat";
        }

        private ControlNode _iconsPlaceholder;

        public CheatPanelUiControl(AbstractNode sceneObject) : base(sceneObject)
        {
        }

        public CheckBoxNode AllIconsButton { get; private set; }
        public CheckBoxNode CurrentCheatButton { get; private set; }
        public ContainerNode IconsHolder { get; private set; }
        public ContainerNode CheatHolder { get; private set; }
        public AbstractNode NoIcon { get; private set; }

        public void IconsPlaceholder_AllIcons()
        {
            _iconsPlaceholder.StateMachine.SendEvent(States.AllIcons);
        }

        public void IconsPlaceholder_CurrentCheat()
        {
            _iconsPlaceholder.StateMachine.SendEvent(States.CurrentCheat);
        }

        protected override void InitializeComponents()
        {
            AllIconsButton = _sceneObject.FindById<CheckBoxNode>("AllIconsBtn");
            CurrentCheatButton = _sceneObject.FindById<CheckBoxNode>("CurrentCheatBtn");
            _iconsPlaceholder = _sceneObject.FindById<ControlNode>("IconsPlaceholder");
            IconsHolder = _iconsPlaceholder.FindById<ContainerNode>("IconsHolder");
            CheatHolder = _iconsPlaceholder.FindById<ContainerNode>("CheatHolder");
            NoIcon = _sceneObject.FindById<AbstractNode>("NoIcon");
            base.InitializeComponents();
        }
    }
}
