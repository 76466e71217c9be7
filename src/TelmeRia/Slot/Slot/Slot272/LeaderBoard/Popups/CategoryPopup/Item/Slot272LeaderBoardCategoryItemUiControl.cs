/*
 * A reusable row control showing one leaderboard entry in the category popup, built from its own
 * scene resource. InitializeComponents binds the child nodes by id under userCategoryInfo before
 * the base initialization runs. After that, the setters write text into bitmap text nodes or send
 * events to the bound state machines. SetPosition gives ranks 1 to 3 their own styles and any
 * other value a generic one. It also switches the background and prints the rank.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup.Item
{
    [SceneResource("game272/leaderboard/categoryPopup/userInfo.object", SceneAspect.SD)]
    [NotUniquePerMoment(100)]
    public class Slot272LeaderBoardCategoryItemUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Format for the rank label; position 7 becomes "- #7".
        /// </summary>
        private const string PositionTemplate = "- #{0}";
        #region Binded fields
        protected ControlNode _userCategoryInfo;
        protected ControlNode _bgInfo;
        protected BitmapTextNode _userName;
        protected BitmapTextNode _userWinCounter;
        protected ControlNode _userNumberPosition;
        protected BitmapTextNode _positionTxt;
        #endregion

        public Slot272LeaderBoardCategoryItemUiControl(BoundsLayoutElementNode node) : base(node)
        {
        }

        public void SetName(string name)
        {
            _userName.TextRenderer.Text = name;
        }

        public void SetScore(string score)
        {
            _userWinCounter.TextRenderer.Text = score;
        }

        /// <summary>
        /// Traced for position 2: the position2 event is sent, the background gets bg1, and the
        /// text reads "- #2". Zero or a negative value falls to otherPosition and bg0.
        /// </summary>
        public void SetPosition(int position)
        {
            switch (position)
            {
                case 1:
                    UserNumberPosition_Position1();
                    break;
                case 2:
                    UserNumberPosition_Position2();
                    break;
                case 3:
                    UserNumberPosition_Position3();
                    break;
                default:
                    UserNumberPosition_OtherPosition();
                    break;
            }

            // Only values of 1 or below get bg0; every higher rank gets bg1. This call goes
            // through PostStateMachineEvent rather than StateMachine.SendEvent, which BgInfo_Bg0
            // and BgInfo_Bg1 use.
            _bgInfo.PostStateMachineEvent(position > 1 ? "bg1" : "bg0");

            _positionTxt.TextRenderer.Text = string.Format(PositionTemplate, position);
        }

        #region Binded states

        public void BgInfo_Bg0()
        {
            _bgInfo.StateMachine.SendEvent("bg0");
        }

        public void BgInfo_Bg1()
        {
            _bgInfo.StateMachine.SendEvent("bg1");
        }

        public void UserNumberPosition_Position1()
        {
            _userNumberPosition.StateMachine.SendEvent("position1");
        }

        public void UserNumberPosition_Position2()
        {
            _userNumberPosition.StateMachine.SendEvent("position2");
        }

        public void UserNumberPosition_Position3()
        {
            _userNumberPosition.StateMachine.SendEvent("position3");
        }

        public void UserNumberPosition_OtherPosition()
        {
            _userNumberPosition.StateMachine.SendEvent("otherPosition");
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Each lookup needs its parent bound first: everything is found under _userCategoryInfo,
        /// and _positionTxt lives under _userNumberPosition. So keep this order when adding nodes.
        /// </summary>
        protected override void InitializeComponents()
        {
            _userCategoryInfo = _sceneObject.FindById<ControlNode>("userCategoryInfo");

            _bgInfo =
                _userCategoryInfo.FindById<ControlNode>("bgInfo");
            _userName =
               _userCategoryInfo.FindById<BitmapTextNode>("userName");
            _userWinCounter =
               _userCategoryInfo.FindById<BitmapTextNode>("userWinCounter");
            _userNumberPosition =
               _userCategoryInfo.FindById<ControlNode>("userNumberPosition");
            _positionTxt =
               _userNumberPosition.FindById<BitmapTextNode>("positionTxt");
            base.InitializeComponents();
        }

        #endregion

        #region Helper types

        /// <summary>
        /// Event names the bound state machines accept; they match the string literals sent by the
        /// methods above, so a rename must change both.
        /// </summary>
        public static class States
        {
            public const string Bg0 = "bg0";
            public const string Bg1 = "bg1";
            public const string Position1 = "position1";
            public const string Position2 = "position2";
            public const string Position3 = "position3";
            public const string OtherPosition = "otherPosition";
        }
        #endregion
    }
}
