using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace TelmeRia.Shared.Slot.Wheel
{
    /// <summary>
    /// A wheel popup scene with nodes "wheel" (the rotating part) and "cursor". Reset hides it and puts the
    /// cursor back to idle before a new spin; Show makes it visible again.
    /// </summary>
    public abstract class WheelUiControlBase : UiControl
    {
        protected WheelUiControlBase(AbstractNode rootNode) : base(rootNode)
        {
        }

        public ContainerNode WheelObject { get; private set; }

        public WheelCursorControllerBase CursorController { get; private set; }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            WheelObject = _sceneObject.FindById<ContainerNode>("wheel");
            CursorController = new WheelCursorControllerBase(_sceneObject.FindById<ControlNode>("cursor"));
        }

        /// <summary>
        /// Shows the wheel of the given level: posts "show_{level}" to the wheel node.
        /// </summary>
        public virtual void SetLevel(int level)
        {
            WheelObject.PostStateMachineEvent($"show_{level}");
        }

        public void Show()
        {
            Visible = true;
        }

        public virtual void Reset()
        {
            Visible = false;
            CursorController.ToIdle();
        }
    }
}
