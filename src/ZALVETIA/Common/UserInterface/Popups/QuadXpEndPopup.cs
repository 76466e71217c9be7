/*
 * Tells the player that the quad-XP level-up boost has ended. OK closes the popup with
 * Unit.Nothing. The close button has a state helper but no click handler in this class.
 * InitializeComponents resolves all nodes under the QuadXpLevelUpFasterEnd root.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/PopupsXp/QuadXpLevelUpFasterEnd.object")]
    public class QuadXpEndPopup : PopupV3<Unit>
    {        
        public QuadXpEndPopup(ContainerNode node)
            : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();             
            // Unit.Nothing carries no data, so closing only tells listeners that the notice was
            // dismissed.
            _okBtn.Clicked += () => Close(Unit.Nothing);
        }

        public static class States
        {
            public const string Up = "up";
        }

        #region SceneObject

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void OkBtn_Up()
        {
            _okBtn.StateMachine.SendEvent("up");
        }

        protected ControlNode _quadXpLevelUpFasterEnd;
        protected ButtonNode _closeBtn;
        protected ButtonNode _okBtn;
        protected ControlNode _popup_bounds;

        /// <summary>
        /// The close button, OK button and bounds are found under the QuadXpLevelUpFasterEnd root.
        /// Base initialization runs after the fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _quadXpLevelUpFasterEnd = _sceneObject.FindById<ControlNode>("QuadXpLevelUpFasterEnd");
            _closeBtn = _quadXpLevelUpFasterEnd.FindById<ButtonNode>("CloseBtn");
            _okBtn = _quadXpLevelUpFasterEnd.FindById<ButtonNode>("OkBtn");
            _popup_bounds = _quadXpLevelUpFasterEnd.FindById<ControlNode>("popup_bounds");
            base.InitializeComponents();

        }

        #endregion SceneObject
    }
}
