/*
 * Abstract base for curtain controls, each of which reports its curtain's dimensions through
 * CurtainSize.
 */
namespace ZALVETIA.Common.UI.UserInterface.Curtains {
    using Monosyne;
    using Monosyne.Scene.V3;
    using Slots.Common.Screen;

    public abstract class CurtainUiControlBase : UiControl {
        #region Properties
        public abstract Size CurtainSize { get; }

        #endregion Properties

        protected CurtainUiControlBase(AbstractNode rootNode) : base(rootNode) {
        }
    }
}
