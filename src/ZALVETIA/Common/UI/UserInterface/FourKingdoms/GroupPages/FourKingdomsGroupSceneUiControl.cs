/*
 * Drives a four-page group scene. It exposes the content holder and swipe area, and it forwards
 * clicks on the left and right arrows through settable callbacks. Pressing one of four navigation
 * dots raises KingdomSetClicked with a fixed id. Every visual change is made by posting a named
 * event to a node's state machine, and each wrapper method posts one fixed string.
 * InitializeComponents looks up the nodes in the scene object, and OnInitialize then wires the
 * clicks and builds two tables that map group ids to actions. CheckForCurrentGroupSets selects the
 * highlighted page from a group id, and UpdateIndicators unlocks the lock icon of each listed
 * group.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms.GroupPages
{
    [DynamicSceneResource("{FourKingdoms}/GroupPages/groupScene.object")]
    public class FourKingdomsGroupSceneUiControl : LayoutUiControl, IAlbumGroupSceneUiControl
    {
        #region Dicts

        /// <summary>
        /// Maps a group id from 1 to 4 to the method that moves the dot strip to that page. It is
        /// built in InitializeBottomPanel, so it is null until OnInitialize has run.
        /// </summary>
        private Dictionary<int, Action> _kingdomsNavigation;
        /// <summary>
        /// Maps a group id from 1 to 4 to the method that sends unlock to that group's lock icon.
        /// Any other key is absent.
        /// </summary>
        private Dictionary<int, Action> _kingdomsState;

        #endregion

        protected BoundsLayoutElementNode _groupContentHolder;

        protected WidgetNode _swipeArea;
        protected ButtonNode _rightBtn;
        protected ControlNode _navDots;
        protected ButtonNode _leftBtn;
        protected ControlNode _transitionSound;
        protected ButtonNode _dot1;
        protected ButtonNode _dot2;
        protected ButtonNode _dot3;
        protected ButtonNode _dot4;
        protected ControlNode _lock1;
        protected ControlNode _lock2;
        protected ControlNode _lock3;
        protected ControlNode _lock4;

        public BoundsLayoutElementNode ContentHolder => _groupContentHolder;
        public WidgetNode SwipeArea => _swipeArea;
        /// <summary>
        /// The arrow click handlers read this property when the click happens, not when they are
        /// wired. It can therefore be assigned or replaced after initialization, and while it is
        /// null a click does nothing.
        /// </summary>
        public Action NextGroupClicked { get; set; }
        public Action PrevGroupClicked { get; set; }

        public event Action PowerItemTooltipClicked;

        public event Action<int> KingdomSetClicked;

        public FourKingdomsGroupSceneUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // These handlers dereference the buttons, so the fields filled in InitializeComponents
            // must already be set when OnInitialize runs.
            _leftBtn.Clicked += () => PrevGroupClicked?.Invoke();
            _rightBtn.Clicked += () => NextGroupClicked?.Invoke();

            InitializeBottomPanel();
            InitializeKingdomButtons();
        }

        private void InitializeBottomPanel()
        {
            _kingdomsNavigation = new Dictionary<int, Action>
            {
                {1, NavDots_Page1},
                {2, NavDots_Page2},
                {3, NavDots_Page3},
                {4, NavDots_Page4},
            };

            _kingdomsState = new Dictionary<int, Action>
            {
                {1, Lock1_Unlock},
                {2, Lock2_Unlock},
                {3, Lock3_Unlock},
                {4, Lock4_Unlock},
            };
        }

        protected void OnKingdomSetClicked(int kingdomId)
        {
            KingdomSetClicked?.Invoke(kingdomId);
        }
        
        /// <summary>
        /// Dot n reports kingdom set id 3n − 2: dot1 gives 1, dot2 gives 4, dot3 gives 7 and dot4
        /// gives 10. These ids are not the 1 to 4 keys used by the two dictionaries.
        /// </summary>
        private void InitializeKingdomButtons()
        {
            _dot1.Clicked += () => OnKingdomSetClicked(1);
            _dot2.Clicked += () => OnKingdomSetClicked(4);
            _dot3.Clicked += () => OnKingdomSetClicked(7);
            _dot4.Clicked += () => OnKingdomSetClicked(10);
        }

        /// <summary>
        /// Group id 0 changes nothing. Ids 1 to 4 switch the dots to that page; for example, 3
        /// posts page3. Any other id is missing from the dictionary, and the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void CheckForCurrentGroupSets(int groupId)
        {
            if (groupId != 0)
                _kingdomsNavigation[groupId].Invoke();
        }

        /// <summary>
        /// This only unlocks: a group that is not in the list keeps whatever lock state its icon
        /// already had. An empty list does nothing, and a repeated id posts unlock again. An id
        /// outside 1 to 4 throws KeyNotFoundException at that element, after the earlier ids have
        /// already been applied.
        /// </summary>
        public void UpdateIndicators(List<int> groupIds)
        {
            for (var i = 0; i < groupIds.Count; i++)
            {
                _kingdomsState[groupIds[i]].Invoke();
            }
        }
        public void UpdateItemsAmount(int itemsAmount, int collectedItemsAmount)
        {
        }

        public void ChangePowerItemsTooltipIconVisibility(bool visible)
        {
        }

        public void RightBtn_Up()
        {
            _rightBtn.StateMachine.SendEvent("up");
        }
        public void NavDots_Page1()
        {
            _navDots.StateMachine.SendEvent("page1");
        }
        public void NavDots_1to2()
        {
            _navDots.StateMachine.SendEvent("1to2");
        }
        public void NavDots_2to1()
        {
            _navDots.StateMachine.SendEvent("2to1");
        }
        public void NavDots_Page2()
        {
            _navDots.StateMachine.SendEvent("page2");
        }
        public void NavDots_2to3()
        {
            _navDots.StateMachine.SendEvent("2to3");
        }
        public void NavDots_3to2()
        {
            _navDots.StateMachine.SendEvent("3to2");
        }
        public void NavDots_Page3()
        {
            _navDots.StateMachine.SendEvent("page3");
        }
        public void NavDots_3to4()
        {
            _navDots.StateMachine.SendEvent("3to4");
        }
        public void NavDots_4to3()
        {
            _navDots.StateMachine.SendEvent("4to3");
        }
        public void NavDots_Page4()
        {
            _navDots.StateMachine.SendEvent("page4");
        }
        public void Dot1_Up()
        {
            _dot1.StateMachine.SendEvent("up");
        }
        public void Dot2_Up()
        {
            _dot2.StateMachine.SendEvent("up");
        }
        public void Dot3_Up()
        {
            _dot3.StateMachine.SendEvent("up");
        }
        public void Dot4_Up()
        {
            _dot4.StateMachine.SendEvent("up");
        }
        public void Lock1_Lock()
        {
            _lock1.StateMachine.SendEvent("lock");
        }
        public void Lock1_Unlock()
        {
            _lock1.StateMachine.SendEvent("unlock");
        }
        public void Lock2_Lock()
        {
            _lock2.StateMachine.SendEvent("lock");
        }
        public void Lock2_Unlock()
        {
            _lock2.StateMachine.SendEvent("unlock");
        }
        public void Lock3_Lock()
        {
            _lock3.StateMachine.SendEvent("lock");
        }
        public void Lock3_Unlock()
        {
            _lock3.StateMachine.SendEvent("unlock");
        }
        public void Lock4_Lock()
        {
            _lock4.StateMachine.SendEvent("lock");
        }
        public void Lock4_Unlock()
        {
            _lock4.StateMachine.SendEvent("unlock");
        }
        public void LeftBtn_Up()
        {
            _leftBtn.StateMachine.SendEvent("up");
        }
        public void TransitionSound_SoundStop()
        {
            _transitionSound.StateMachine.SendEvent("sound_stop");
        }
        public void TransitionSound_SoundPlay()
        {
            _transitionSound.StateMachine.SendEvent("sound_play");
        }
        /// <summary>
        /// Lists the event names that the wrappers above post. The wrappers use their own string
        /// literals, so editing a constant here does not change what is sent.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Page1 = "page1";
            public const string N1to2 = "1to2";
            public const string N2to1 = "2to1";
            public const string Page2 = "page2";
            public const string N2to3 = "2to3";
            public const string N3to2 = "3to2";
            public const string Page3 = "page3";
            public const string N3to4 = "3to4";
            public const string N4to3 = "4to3";
            public const string Page4 = "page4";
            public const string Lock = "lock";
            public const string Unlock = "unlock";
            public const string SoundStop = "sound_stop";
            public const string SoundPlay = "sound_play";
        }
        protected override void InitializeComponents()
        {
            _groupContentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("groupContentHolder");
            _swipeArea = _sceneObject.FindById<WidgetNode>("swipeArea");
            _rightBtn = _sceneObject.FindById<ButtonNode>("rightBtn");
            _navDots = _sceneObject.FindById<ControlNode>("navDots");
            _leftBtn = _sceneObject.FindById<ButtonNode>("leftBtn");
            _transitionSound = _sceneObject.FindById<ControlNode>("transitionSound");
            // The dots and locks are children of the navDots node, so _navDots must be found
            // before these lookups.
            _dot1 = _navDots.FindById<ButtonNode>("dot1");
            _dot2 = _navDots.FindById<ButtonNode>("dot2");
            _dot3 = _navDots.FindById<ButtonNode>("dot3");
            _dot4 = _navDots.FindById<ButtonNode>("dot4");
            _lock1 = _navDots.FindById<ControlNode>("lock1");
            _lock2 = _navDots.FindById<ControlNode>("lock2");
            _lock3 = _navDots.FindById<ControlNode>("lock3");
            _lock4 = _navDots.FindById<ControlNode>("lock4");
            // Base initialization runs only after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
