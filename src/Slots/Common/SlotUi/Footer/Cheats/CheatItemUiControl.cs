using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace Slots.Common.SlotUi.Footer.Cheats
{
    /// <summary>
    /// One saved reel layout of the custom cheat's bottom row: a check box (checked for the active
    /// layout) whose text "MixTxt" shows the layout's icons.
    /// </summary>
    [SceneResource("Dev/CustomCheat/cheat_item.object")]
    public class CheatItemUiControl : UiControl
    {
        public CheatItemUiControl(AbstractNode sceneObject) : base(sceneObject)
        {
        }

        public CheckBoxNode CheckBox { get; private set; }

        public bool Checked
        {
            get => CheckBox.Checked;
            set => CheckBox.Checked = value;
        }

        protected override void InitializeComponents()
        {
            CheckBox = _sceneObject.FindById<CheckBoxNode>("CheckBox");
            base.InitializeComponents();
        }
    }
}
