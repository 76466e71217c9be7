/*
 * Binds the nodes of a tournament how-to panel and exposes a feature icon holder and a layout
 * group for callers to fill. It relays the button click through ClaimBtnClicked. Node lookups in
 * InitializeComponents go from content down to btn before the base runs, and OnInitialize relies
 * on _btn having been found.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/Popup/howTo.object")]
    public class TournamentsHowToCollectPointsUiControl : UiControl, ITournamentsHowToScorePoints
    {
        protected ControlNode _content;
        protected ControlNode _btnStates;
        protected LinearLayoutGroupNode _contentHowHolder;
        protected RenderStatesNode _iconSPTHHolder;
        protected ButtonNode _btn;

        /// <summary>
        /// The iconSPTHHolder render-states node is handed out under the ContainerNode type.
        /// </summary>
        public ContainerNode FeatureIconHolder => _iconSPTHHolder;
        public LinearLayoutGroupNode TriggersHolder => _contentHowHolder;
        public event Action ClaimBtnClicked;

        public TournamentsHowToCollectPointsUiControl(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _btn.Clicked += () => ClaimBtnClicked?.Invoke();
        }

        /// <summary>
        /// Drives two state machines in one call: content gets show, then btnStates gets showBtn.
        /// </summary>
        public void ShowIntroAnimation()
        {
            Content_Show();
            BtnStates_ShowBtn();
        }

        public void Content_Show()
        {
            _content.StateMachine.SendEvent("show");
        }

        public void Content_Hide()
        {
            _content.StateMachine.SendEvent("hide");
        }

        public void BtnStates_Default()
        {
            _btnStates.StateMachine.SendEvent("default");
        }

        public void BtnStates_ShowBtn()
        {
            _btnStates.StateMachine.SendEvent("showBtn");
        }

        public void BtnStates_Hide()
        {
            _btnStates.StateMachine.SendEvent("hide");
        }

        public void Btn_Up()
        {
            _btn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _content = _sceneObject.FindById<ControlNode>("content");
            _btnStates = _content.FindById<ControlNode>("btnStates");
            _contentHowHolder = _content.FindById<LinearLayoutGroupNode>("contentHowHolder");
            _iconSPTHHolder = _content.FindById<RenderStatesNode>("iconSPTHHolder");
            // btn is searched under btnStates, so _btnStates must be assigned on an earlier line.
            _btn = _btnStates.FindById<ButtonNode>("btn");
            base.InitializeComponents();
        }
        /// <summary>
        /// Event names matching the literals sent by the methods above.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Default = "default";
            public const string ShowBtn = "showBtn";
            public const string Up = "up";
        }
    }
}
