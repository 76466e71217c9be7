/*
 * Serves as the view for the leaderboard win-history popup, driven by the category popup
 * controller base in this document. InitializeComponents binds every node field by scene id, and
 * the other methods work on those fields. The controller subscribes to the two click events, then
 * rebuilds each page through AddItem, RemoveItem and GetItems, and finishes with UpdateScrollArea.
 * The title, number-position, button and sound-arrow nodes change look only through named events
 * sent to their state machines, so the scene decides what each event shows.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup.Item;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Linq;
using SceneResourceAttribute = Slots.Common.Scene.Resources.SceneResourceAttribute;
using SceneAspect = Slots.Common.Scene.Resources.SceneAspect;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup
{
    /// <summary>
    /// Bound to its scene file for the 16:9 aspect.
    /// </summary>
    [SceneResource(k_SceneName, SceneAspect.R16X9)]
    public class Slot272LeaderBoardWinHistoryPopup : PopupV3Layout<Monosyne.Unit>, ISlot272LeaderBoardCategoryPopup

    {
        /// <summary>
        /// Resource path handed to the SceneResource attribute above, which loads this scene for
        /// the popup.
        /// </summary>
        private const string k_SceneName = "game272/leaderboard/winHistoryPopup/scene.object";

        /// <summary>
        /// Private because only UpdateScrollArea and ScrollToStart use it, through its ContentSize
        /// and ContentOffset.
        /// </summary>
        private ScrollAreaNode _scrollArea;
        
        /// <summary>
        /// Every node field stays null until InitializeComponents runs, so calling any method below
        /// earlier would fail on a null reference.
        /// </summary>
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
        protected BitmapTextNode _userWinCounter;
        protected ControlNode _userNumberPosition;
        protected ControlNode _bgInfo;
        protected BitmapTextNode _userName;
        protected ControlNode _scrollBarBg;
        protected ControlNode _scrollBarContainer;
        protected BitmapTextNode _positionTxt;
        protected NinePatchScrollBarNode _scrollBar;

        /// <summary>
        /// The base controller attaches its handlers to these in OnInitializeAsync and detaches
        /// them in OnDispose before disposing the popup.
        /// </summary>
        public event Action PrevButtonClicked;
        public event Action NextButtonClicked;

        public Slot272LeaderBoardWinHistoryPopup(ContainerNode node) : base(node)
        { }

        /// <summary>
        /// The null-conditional call skips the raise when no handler is attached, for example after
        /// the controller has unsubscribed.
        /// </summary>
        private void OnPrevButtonClicked()
        {
            PrevButtonClicked?.Invoke();
        }

        private void OnNextButtonClicked()
        {
            NextButtonClicked?.Invoke();
        }

        /// <summary>
        /// A category that matches no case sends nothing, so the title keeps its previous state;
        /// Title0, Title1 and Title2 follow the enum order used here.
        /// </summary>
        public void SetCategory(Slot272LeaderBoardCategory category)
        {
            switch (category)
            {
                case Slot272LeaderBoardCategory.MostFreeSpins:
                    TitleCategory_Title0();
                    return;
                case Slot272LeaderBoardCategory.TopFreeSpinsWin:
                    TitleCategory_Title1();
                    return;
                case Slot272LeaderBoardCategory.MostBattlesWon:
                    TitleCategory_Title2();
                    return;
            }
        }

        /// <summary>
        /// Writes the text straight to the node's renderer; no trimming or length check is done
        /// here.
        /// </summary>
        public void SetName(string name)
        { 
            _userName.TextRenderer.Text = name;
        }

        /// <summary>
        /// Rows are added to the linear layout group, which lays them out in child order, so their
        /// positions follow the order they were added.
        /// </summary>
        public void AddItem(LayoutElementUiControl item)
        {
            _userInfoHolderPlace.AddLayoutElementAsChild(item);
        }

        /// <summary>
        /// Removing only detaches the row from the holder and does not dispose it; the controller
        /// keeps it in its free stack for reuse.
        /// </summary>
        public void RemoveItem(LayoutElementUiControl item)
        {
            _userInfoHolderPlace.RemoveChild(item);
        }

        /// <summary>
        /// ToList copies the children into a new list, so later adds or removes do not change a
        /// list already returned.
        /// </summary>
        public IList<T> GetItems<T>()
        {
            // The cast assumes every child of the holder is a T; any other child throws.
            return _userInfoHolderPlace.Children.Cast<T>().ToList();
        }

        public void UpdateScrollArea()
        {
            // The layout's minimum height is the full content height of all rows.
            _userInfoHolderPlace.LinearLayoutGroup.GetElementInfo(out var elementInfo);
            // The visible height is the holder's own bounding rectangle, measured against the
            // rows' total minimum height.
            var holderSize = _userInfoHolderPlace.BoundingRect.Height;
            // How far the content overflows the visible holder; 900 tall content in a 600 tall
            // holder gives 300 of scroll.
            var contentDiffSize = elementInfo.Height.MinimumSize - holderSize;
            // The scroll range is never set below 1, even when the rows fit or fall short of the
            // holder.
            _scrollArea.ContentSize = new Monosyne.Size(0, contentDiffSize < 1 ? 1 : contentDiffSize);

            // The scroll bar shows only when the rows actually overflow.
            _scrollBarVertical.Visible = contentDiffSize > 0;
            // After rows are removed the old offset can lie past the new range, so the view jumps
            // back to the top.
            if (contentDiffSize < _scrollArea.ContentOffset.Y)
            {
                // Resets both axes to zero rather than clamping, so with 100 of new range and an
                // offset of 250 the view goes fully back to the top.
                ScrollToStart();
            }
        }

        /// <summary>
        /// The controller calls this before every page switch, so each newly shown category opens
        /// at its first row.
        /// </summary>
        public void ScrollToStart()
        {
            _scrollArea.ContentOffset = Monosyne.Vector2D.Zero;
        }

        /// <summary>
        /// Passing true shows the note and hides the player's own category details; false does the
        /// reverse, while the note's variant is still chosen by category.
        /// </summary>
        public void SetInfoVisible(Slot272LeaderBoardCategory category, bool isVisible)
        {
            // Most battles won uses its own "show1" variant of the empty-history note; the other
            // categories share "show".
            if (category == Slot272LeaderBoardCategory.MostBattlesWon)
            {
                UpdateInfo_Show1();
            }
            else
            {
                UpdateInfo_Show();
            }

            // The empty note and the player's category info swap: exactly one of the two is
            // visible.
            _updateInfo.Hidden = !isVisible;
            _userCategoryInfo.Hidden = isVisible;
        }

        /// <summary>
        /// Event names sent to the scene node state machines; they must match the names defined in
        /// the scene.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Position1 to Position3 and OtherPosition are used only by the UserNumberPosition
            /// helpers below.
            /// </summary>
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
        /// <summary>
        /// Each helper sends one fixed event to one node's state machine and returns at once; any
        /// resulting animation runs inside the scene.
        /// </summary>
        public void UserNumberPosition_Position1()
        {
            _userNumberPosition.StateMachine.SendEvent(States.Position1);
        }
        public void UserNumberPosition_Position2()
        {
            _userNumberPosition.StateMachine.SendEvent(States.Position2);
        }
        public void UserNumberPosition_Position3()
        {
            _userNumberPosition.StateMachine.SendEvent(States.Position3);
        }
        public void UserNumberPosition_OtherPosition()
        {
            _userNumberPosition.StateMachine.SendEvent(States.OtherPosition);
        }
        /// <summary>
        /// Up and Dis form the pair sent to the previous and next buttons; nothing here stops
        /// clicks on its own, as that depends on what the scene does with Dis.
        /// </summary>
        public void PrevButton_Up()
        {
            _prevButton.StateMachine.SendEvent(States.Up);
        }
        public void PrevButton_Dis()
        {
            _prevButton.StateMachine.SendEvent(States.Dis);
        }
        public void NextButton_Up()
        {
            _nextButton.StateMachine.SendEvent(States.Up);
        }
        public void NextButton_Dis()
        {
            _nextButton.StateMachine.SendEvent(States.Dis);
        }
        /// <summary>
        /// The back button gets only the Up event; this class defines no disabled helper for it.
        /// </summary>
        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent(States.Up);
        }
        public void TitleCategory_Title0()
        {
            _titleCategory.StateMachine.SendEvent(States.Title0);
        }
        public void TitleCategory_Title1()
        {
            _titleCategory.StateMachine.SendEvent(States.Title1);
        }
        public void TitleCategory_Title2()
        {
            _titleCategory.StateMachine.SendEvent(States.Title2);
        }
        public void UpdateInfo_Default()
        {
            _updateInfo.StateMachine.SendEvent(States.Default);
        }
        public void UpdateInfo_Show()
        {
            _updateInfo.StateMachine.SendEvent(States.Show);
        }
        public void UpdateInfo_Show1()
        {
            _updateInfo.StateMachine.SendEvent(States.Show1);
        }
        /// <summary>
        /// Mute and Play go to the left and right arrow sound nodes separately, so each arrow can
        /// be set on its own.
        /// </summary>
        public void SoundsArrowRight_Mute()
        {
            _soundsArrowRight.StateMachine.SendEvent(States.Mute);
        }
        public void SoundsArrowRight_Play()
        {
            _soundsArrowRight.StateMachine.SendEvent(States.Play);
        }
        public void SoundsArrowLeft_Mute()
        {
            _soundsArrowLeft.StateMachine.SendEvent(States.Mute);
        }
        public void SoundsArrowLeft_Play()
        {
            _soundsArrowLeft.StateMachine.SendEvent(States.Play);
        }
        /// <summary>
        /// Node ids must match the scene; the parent nodes are looked up first because children are
        /// searched inside them.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Only page is looked up from the scene object itself; every other node is searched
            // under page or under one of its children.
            _page = _sceneObject.FindById<ControlNode>("page");
            _userInfoHolder = _page.FindById<ControlNode>("userInfoHolder");
            _userCategoryInfo = _page.FindById<ControlNode>("userCategoryInfo");
            _prevButton = _page.FindById<ButtonNode>("prevButton");
            _nextButton = _page.FindById<ButtonNode>("nextButton");
            _back_button = _page.FindById<ButtonNode>("back_button");
            _scrollBarVertical = _page.FindById<ControlNode>("scrollBarVertical");
            _titleCategory = _page.FindById<ControlNode>("titleCategory");
            _updateInfo = _page.FindById<ControlNode>("updateInfo");
            _soundsArrowRight = _page.FindById<ControlNode>("soundsArrowRight");
            _soundsArrowLeft = _page.FindById<ControlNode>("soundsArrowLeft");
            // The rows holder sits inside userInfoHolder and is the single node that the add,
            // remove, list and scroll-size methods all work on.
            _userInfoHolderPlace = _userInfoHolder.FindById<LinearLayoutGroupNode>("userInfoHolderPlace");
            // The scroll area is searched under page, not under the rows holder, so the two are
            // separate nodes and both ids must exist under page.
            _scrollArea = _page.FindById<ScrollAreaNode>("scrollArea");
            _userWinCounter = _userCategoryInfo.FindById<BitmapTextNode>("userWinCounter");
            _userNumberPosition = _userCategoryInfo.FindById<ControlNode>("userNumberPosition");
            _bgInfo = _userCategoryInfo.FindById<ControlNode>("bgInfo");
            _userName = _userCategoryInfo.FindById<BitmapTextNode>("userName");
            _scrollBarBg = _scrollBarVertical.FindById<ControlNode>("scrollBarBg");
            _scrollBarContainer = _scrollBarVertical.FindById<ControlNode>("scrollBarContainer");
            _positionTxt = _userNumberPosition.FindById<BitmapTextNode>("positionTxt");
            _scrollBar = _scrollBarContainer.FindById<NinePatchScrollBarNode>("scrollBar");
            // Called after the lookups so the base sees fields already set.
            base.InitializeComponents();
        }
    }
}
