/*
 * A reusable row control for one entry in the win-history popup, bound from its own scene
 * resource. It uses the same node layout as the category row, but with different content. The name
 * node shows a date and time, the counter shows a win amount, and the position node shows rank
 * styling. InitializeComponents binds the nodes under userCategoryInfo before the base
 * initialization runs. The setters then write text or send state-machine events.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup.Item
{
    [SceneResource("game272/leaderboard/winHistoryPopup/userInfo.object", SceneAspect.SD)]
    [NotUniquePerMoment(10)]
    public class Slot272LeaderBoardWinHistoryItemUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Date first, then time; each piece comes from the standard format strings in SetTime.
        /// </summary>
        private const string DateTemplate = "{0} - {1}";
        private const string PositionTemplate = "- #{0}";

        #region Binded fields
        protected ControlNode _userCategoryInfo;
        protected ControlNode _bgInfo;
        protected BitmapTextNode _userName;
        protected BitmapTextNode _userWinCounter;
        protected ControlNode _userNumberPosition;
        protected BitmapTextNode _positionTxt;
        #endregion

        public Slot272LeaderBoardWinHistoryItemUiControl(BoundsLayoutElementNode node) : base(node)
        {
        }

        /// <summary>
        /// "d" is the short date pattern and "t" the short time pattern, both taken from the
        /// current culture. The text therefore changes with locale, and the DateTime is shown as
        /// given, with no time zone conversion.
        /// </summary>
        public void SetTime(DateTime dateTime)
        {
            var date = dateTime.ToString("d");
            var time = dateTime.ToString("t");
            _userName.TextRenderer.Text = string.Format(DateTemplate, date,time);
        }

        /// <summary>
        /// The amount is written to the counter node through ToCommaSeparatedString.
        /// </summary>
        public void SetWinAmount(double winAmount)
        {
            _userWinCounter.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Traced for position 3: the position3 event is sent, the background gets bg1, and the
        /// label reads "- #3". Position 1, or anything below it, gets bg0. The background goes
        /// through BgInfo_Bg0 or BgInfo_Bg1, which use StateMachine.SendEvent.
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


            // Only values of 1 or below keep the bg0 background; every higher rank switches to
            // bg1.
            if(position > 1)
            {
                BgInfo_Bg1();
            }
            else
            {
                BgInfo_Bg0();
            }
            _positionTxt.TextRenderer.Text = string.Format(PositionTemplate, position);
        }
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

        #region Initialization

        /// <summary>
        /// Every node is found under _userCategoryInfo except _positionTxt, which needs
        /// _userNumberPosition bound first. The base initialization runs after all fields are set.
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
        /// Event names the bound state machines accept; they match the literals sent by the state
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
