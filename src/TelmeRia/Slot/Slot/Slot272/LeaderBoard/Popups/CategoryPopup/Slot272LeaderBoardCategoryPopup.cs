/*
 * A popup for one leaderboard category. It holds a scrolling list of entry rows plus a fixed block
 * showing the current player's own name, score and rank. InitializeComponents binds nodes from the
 * "page" subtree by id. Callers then set the title, fill the player block, and add or remove row
 * controls in the linear layout group. After changing rows, they call UpdateScrollArea so the
 * scroll range and scrollbar match the new content. Prev and next clicks are passed on as events.
 * SetInfoVisible switches between an update-info message and the list holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Layouts.Elements;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup
{
    [SceneResource("game272/leaderboard/categoryPopup/scene.object", SceneAspect.SD)]
    public class Slot272LeaderBoardCategoryPopup : PopupV3Layout<Unit>, ISlot272LeaderBoardCategoryPopup
    {
        #region Binded fields
        /// <summary>
        /// The scroll area that moves the row list. UpdateScrollArea sets its content size, and
        /// ScrollToStart resets its offset.
        /// </summary>
        private ScrollAreaNode _scrollArea;
        protected ControlNode _page;
        protected ControlNode _userInfoHolder;
        protected ControlNode _userCategoryInfo;
        protected ButtonNode _prevButton;
        protected ButtonNode _nextButton;
        protected ButtonNode _back_button;
        protected ControlNode _scrollBarVertical;
        protected ControlNode _titleCategory;
        protected ControlNode _updateInfo;
        protected ControlNode _soundsArrowRight;
        protected ControlNode _soundsArrowLeft;
        protected LinearLayoutGroupNode _userInfoHolderPlace;
        protected ControlNode _bgInfo;
        protected BitmapTextNode _userName;
        protected BitmapTextNode _userWinCounter;
        protected ControlNode _userNumberPosition;
        protected ControlNode _scrollBarBg;
        protected ControlNode _scrollBarContainer;
        protected BitmapTextNode _positionTxt;
        protected NinePatchScrollBarNode _scrollBar;
        #endregion

        /// <summary>
        /// Raised by the private click handlers below; the ?.Invoke calls mean a click with no
        /// subscriber does nothing.
        /// </summary>
        public event Action PrevButtonClicked;
        public event Action NextButtonClicked;

        public Slot272LeaderBoardCategoryPopup(ContainerNode node) : base(node)
        {
        }

        private void OnPrevButtonClicked()
        {
            PrevButtonClicked?.Invoke();
        }

        private void OnNextButtonClicked()
        {
            NextButtonClicked?.Invoke();
        }

        /// <summary>
        /// MostFreeSpins maps to title0, TopFreeSpinsWin to title1 and MostBattlesWon to title2.
        /// Any other value sends nothing and leaves the previous title showing.
        /// </summary>
        public void SetCategory(Slot272LeaderBoardCategory category)
        {
            switch (category)
            {
                case Slot272LeaderBoardCategory.MostFreeSpins:
                    TitleCategory_Title0();
                    break;
                case Slot272LeaderBoardCategory.TopFreeSpinsWin:
                    TitleCategory_Title1();
                    break;
                case Slot272LeaderBoardCategory.MostBattlesWon:
                    TitleCategory_Title2();
                    break;
            }
        }

        /// <summary>
        /// SetName, SetScore and SetPosition write into the player's own block under
        /// userCategoryInfo, not into the list rows.
        /// </summary>
        public void SetName(string name)
        {
            _userName.TextRenderer.Text = name;
        }

        public void SetScore(string score)
        {
            _userWinCounter.TextRenderer.Text = score;
        }

        /// <summary>
        /// Same rank styling as the row control, but the background is left untouched. The label is
        /// built by concatenation, so 12 gives "- #12".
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

            _positionTxt.TextRenderer.Text = "- #" + position;   
        }

        /// <summary>
        /// Rows become children of the linear layout group; call UpdateScrollArea afterwards so the
        /// scroll range includes them.
        /// </summary>
        public void AddItem(LayoutElementUiControl item)
        {
            _userInfoHolderPlace.AddLayoutElementAsChild(item);
        }

        public void RemoveItem(LayoutElementUiControl item)
        {
            _userInfoHolderPlace.RemoveChild(item);
        }

        /// <summary>
        /// The returned list is a new snapshot, so changing it does not add or remove rows. Cast
        /// throws while the list is built if any child is not a T.
        /// </summary>
        public IList<T> GetItems<T>()
        {
            return _userInfoHolderPlace.Children.Cast<T>().ToList();
        }

        /// <summary>
        /// Worked example: a minimum content height of 900 in a visible height of 600 gives a range
        /// of 300, so the scrollbar shows. Content of 500 gives -100: the size is clamped to 1 and
        /// the scrollbar is hidden.
        /// </summary>
        public void UpdateScrollArea()
        {
            _userInfoHolderPlace.LinearLayoutGroup.GetElementInfo(out var elementInfo);
            var actualHeight = _userInfoHolderPlace.BoundingRect.Height;
            // The scrollable range is how far the rows' minimum height exceeds the visible height
            // of the holder.
            var contentHeight = elementInfo.Height.MinimumSize - actualHeight;
            // The clamp keeps the content size at 1 or more even when everything fits.
            _scrollArea.ContentSize = new Size(0, contentHeight < 1 ? 1 : contentHeight);
            _scrollBarVertical.Visible = contentHeight > 0;
            // After rows are removed the old offset can lie past the new range; for example, an
            // offset Y of 350 against a range of 300 sends the view back to the start.
            if (contentHeight < _scrollArea.ContentOffset.Y)
            {
                ScrollToStart();
            }
        }

        public void ScrollToStart()
        {
            _scrollArea.ContentOffset = Vector2D.Zero;
        }

        /// <summary>
        /// Passing true shows the update-info message and hides the list holder; false does the
        /// opposite. MostBattlesWon uses the show1 state and every other category uses show. The
        /// state is sent even when the message ends up hidden.
        /// </summary>
        public void SetInfoVisible(Slot272LeaderBoardCategory category, bool isVisible)
        {
            if (category == Slot272LeaderBoardCategory.MostBattlesWon)
            {
                UpdateInfo_Show1();
            }
            else
            {
                UpdateInfo_Show();
            }

            _updateInfo.Hidden = !isVisible;
            _userInfoHolder.Hidden = isVisible;
        }

        #region Binded states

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

        public void PrevButton_Up()
        {
            _prevButton.StateMachine.SendEvent("up");
        }

        public void PrevButton_Dis()
        {
            _prevButton.StateMachine.SendEvent("dis");
        }

        public void NextButton_Up()
        {
            _nextButton.StateMachine.SendEvent("up");
        }

        public void NextButton_Dis()
        {
            _nextButton.StateMachine.SendEvent("dis");
        }

        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent("up");
        }

        public void TitleCategory_Title0()
        {
            _titleCategory.StateMachine.SendEvent("title0");
        }

        public void TitleCategory_Title1()
        {
            _titleCategory.StateMachine.SendEvent("title1");
        }

        public void TitleCategory_Title2()
        {
            _titleCategory.StateMachine.SendEvent("title2");
        }

        public void UpdateInfo_Default()
        {
            _updateInfo.StateMachine.SendEvent("default");
        }

        public void UpdateInfo_Show()
        {
            _updateInfo.StateMachine.SendEvent("show");
        }

        public void UpdateInfo_Show1()
        {
            _updateInfo.StateMachine.SendEvent("show1");
        }

        public void SoundsArrowRight_Mute()
        {
            _soundsArrowRight.StateMachine.SendEvent("mute");
        }

        public void SoundsArrowRight_Play()
        {
            _soundsArrowRight.StateMachine.SendEvent("play");
        }

        public void SoundsArrowLeft_Mute()
        {
            _soundsArrowLeft.StateMachine.SendEvent("mute");
        }

        public void SoundsArrowLeft_Play()
        {
            _soundsArrowLeft.StateMachine.SendEvent("play");
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Lookups start from _page, and nested nodes are found through their parents (the holder
        /// place, scrollbar parts and position text). A parent must therefore be bound before its
        /// children. The base initialization runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");

            _userInfoHolder =
                _page.FindById<ControlNode>("userInfoHolder");
            _userCategoryInfo =
                _page.FindById<ControlNode>("userCategoryInfo");
            _prevButton =
                _page.FindById<ButtonNode>("prevButton");
            _nextButton =
                _page.FindById<ButtonNode>("nextButton");
            _back_button =
                _page.FindById<ButtonNode>("back_button");
            _scrollBarVertical =
                _page.FindById<ControlNode>("scrollBarVertical");
            _titleCategory =
                _page.FindById<ControlNode>("titleCategory");
            _updateInfo =
                _page.FindById<ControlNode>("updateInfo");
            _soundsArrowRight =
                _page.FindById<ControlNode>("soundsArrowRight");
            _soundsArrowLeft =
                _page.FindById<ControlNode>("soundsArrowLeft");
            _userInfoHolderPlace =
                _userInfoHolder.FindById<LinearLayoutGroupNode>("userInfoHolderPlace");
            _bgInfo =
                _userCategoryInfo.FindById<ControlNode>("bgInfo");
            _userName =
                _userCategoryInfo.FindById<BitmapTextNode>("userName");
            _userWinCounter =
                _userCategoryInfo.FindById<BitmapTextNode>("userWinCounter");
            _userNumberPosition =
                _userCategoryInfo.FindById<ControlNode>("userNumberPosition");
            _scrollBarBg =
                _scrollBarVertical.FindById<ControlNode>("scrollBarBg");
            _scrollBarContainer =
                _scrollBarVertical.FindById<ControlNode>("scrollBarContainer");
            _positionTxt =
                _userNumberPosition.FindById<BitmapTextNode>("positionTxt");
            _scrollBar = _scrollBarContainer.FindById<NinePatchScrollBarNode>("scrollBar");
            _scrollArea =
                _page.FindById<ScrollAreaNode>("scrollArea");

            base.InitializeComponents();
        }

        #endregion

        #region Helper types

        /// <summary>
        /// Event names used by the bound state machines, matching the literals in the state methods
        /// above.
        /// </summary>
        public static class States
        {
            public const string Position1 = "position1";
            public const string Position2 = "position2";
            public const string Position3 = "position3";
            public const string OtherPosition = "otherPosition";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Title0 = "title0";
            public const string Title1 = "title1";
            public const string Title2 = "title2";
            public const string Default = "default";
            public const string Show = "show";
            public const string Show1 = "show1";
            public const string Mute = "mute";
            public const string Play = "play";
        }
        #endregion
    }
}
