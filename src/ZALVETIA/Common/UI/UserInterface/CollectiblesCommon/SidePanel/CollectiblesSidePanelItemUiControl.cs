/*
 * Wraps one side-panel item scene object and drives its nested state machines by sending them
 * named events. InitializeComponents resolves the child nodes by id before the base initialization
 * runs. OnInitialize then builds a table that maps rarity levels 1 to 5 to the matching
 * star-animation method. SetItemInfo switches the new indicator on or off and stores the rarity,
 * and StartRarityAnimation later reads that stored rarity, so SetItemInfo has to come first for
 * the right stars to play. The item and power-item containers are exposed so callers can place
 * images into them.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SidePanel
{
    using System;
    using System.Collections.Generic;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [NotUniquePerMoment(20)]
    [SceneResource("CollectiblesCommon/SidePanel/resourceItem@.object", SceneAspect.Widescreen)]
    public class CollectiblesSidePanelItemUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Maps a rarity level to the method that sends that level's star-animation event. It is
        /// filled in OnInitialize and stays null until then.
        /// </summary>
        private Dictionary<Int32, Action> _rarityLevelStates;
        /// <summary>
        /// Set only by SetItemInfo. Its default of 0 is not a key in the table, so
        /// StartRarityAnimation falls back to level 1 until a rarity is stored.
        /// </summary>
        private Int32 _rarityLevel;
        #region Fields
        protected ControlNode _resourceItemStates;
        protected ContainerNode _item;
        protected  ContainerNode _powerItem;
        protected ControlNode _stars;
        protected  ButtonNode _itembtn;
        protected ButtonNode _starsBtn;
        protected ControlNode _newIndicator;
        protected SpriteNode _bgItem;
        protected ControlNode _badgeNew;
        #endregion

        #region Properties
        /// <summary>
        /// Container for the item image, resolved in InitializeComponents. It is null before that
        /// runs.
        /// </summary>
        public ContainerNode ItemImageHolder => _item;
        public ContainerNode PowerItemImageHolder => _powerItem;
        #endregion

        #region Constructors
        public CollectiblesSidePanelItemUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        #endregion

        #region Protected methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Only keys 1 to 5 exist. Any other rarity is handled by the fallback in
            // StartRarityAnimation.
            _rarityLevelStates = new Dictionary<Int32, Action>
            {
                {1, Stars_1StarsAnim},
                {2, Stars_2StarsAnim},
                {3, Stars_3StarsAnim},
                {4, Stars_4StarsAnim},
                {5, Stars_5StarsAnim}
            };
        }
        #endregion
        
        
        #region Methods
        /// <summary>
        /// Sends "on" or "off" to the new-indicator state machine right away, but only stores the
        /// rarity; no star animation plays until StartRarityAnimation is called.
        /// </summary>
        public void SetItemInfo(Boolean isNew, Int32 rarity)
        {
            if (isNew)
            {
                NewIndicator_On();
            }
            else
            {
                NewIndicator_Off();
            }

            // The value is not range-checked here.
            _rarityLevel = rarity;
        }

        /// <summary>
        /// Plays the animated star event for the stored rarity. Example: rarity 3 sends
        /// "3_stars_anim", while rarity 0, 6 or -1 falls back to the level-1 entry and sends
        /// "1_stars_anim". This needs OnInitialize to have filled the table.
        /// </summary>
        public void StartRarityAnimation()
        {
            if (!_rarityLevelStates.ContainsKey(_rarityLevel))
            {
                _rarityLevelStates[1].Invoke();
                return;
            }
            
            _rarityLevelStates[_rarityLevel].Invoke();
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Event names that the methods below send unchanged to the nested state machines. Static
        /// star events such as "3_stars" exist alongside the animated ones but are not used by the
        /// rarity table.
        /// </summary>
        public static class States
        {
            public const string Static = "static";
            public const string Anim = "anim";
            public const string Default = "default";
            public const string N1Stars = "1_stars";
            public const string N1StarsAnim = "1_stars_anim";
            public const string N2StarsAnim = "2_stars_anim";
            public const string N2Stars = "2_stars";
            public const string N3StarsAnim = "3_stars_anim";
            public const string N3Stars = "3_stars";
            public const string N4StarsAnim = "4_stars_anim";
            public const string N4Stars = "4_stars";
            public const string N5StarsAnim = "5_stars_anim";
            public const string N5Stars = "5_stars";
            public const string Up = "up";
            public const string Off = "off";
            public const string On = "on";
            public const string Init = "init";
            public const string Idle = "idle";
        }
        #endregion
        
        public void ResourceItemStates_Static()
        {
            _resourceItemStates.StateMachine.SendEvent (States.Static);
        }

        public void ResourceItemStates_Anim()
        {
            _resourceItemStates.StateMachine.SendEvent (States.Anim);
        }

        public void Stars_Default()
        {
            _stars.StateMachine.SendEvent (States.Default);
        }

        public void Stars_1Stars()
        {
            _stars.StateMachine.SendEvent (States.N1Stars);
        }

        public void Stars_1StarsAnim()
        {
            _stars.StateMachine.SendEvent (States.N1StarsAnim);
        }

        public void Stars_2StarsAnim()
        {
            _stars.StateMachine.SendEvent (States.N2StarsAnim);
        }

        public void Stars_2Stars()
        {
            _stars.StateMachine.SendEvent (States.N2Stars);
        }

        public void Stars_3StarsAnim()
        {
            _stars.StateMachine.SendEvent (States.N3StarsAnim);
        }

        public void Stars_3Stars()
        {
            _stars.StateMachine.SendEvent (States.N3Stars);
        }

        public void Stars_4StarsAnim()
        {
            _stars.StateMachine.SendEvent (States.N4StarsAnim);
        }

        public void Stars_4Stars()
        {
            _stars.StateMachine.SendEvent (States.N4Stars);
        }

        public void Stars_5StarsAnim()
        {
            _stars.StateMachine.SendEvent (States.N5StarsAnim);
        }

        public void Stars_5Stars()
        {
            _stars.StateMachine.SendEvent (States.N5Stars);
        }

        public void Itembtn_Up()
        {
            _itembtn.StateMachine.SendEvent (States.Up);
        }

        public void StarsBtn_Up()
        {
            _starsBtn.StateMachine.SendEvent (States.Up);
        }

        public void NewIndicator_Off()
        {
            _newIndicator.StateMachine.SendEvent (States.Off);
        }

        public void NewIndicator_On()
        {
            _newIndicator.StateMachine.SendEvent (States.On);
        }


        public void BadgeNew_Init()
        {
            _badgeNew.StateMachine.SendEvent (States.Init);
        }

        public void BadgeNew_Idle()
        {
            _badgeNew.StateMachine.SendEvent (States.Idle);
        }
        
        /// <summary>
        /// The lookups are nested. Most nodes are searched under resourceItemStates, bgItem under
        /// item, and BadgeNew under newIndicator, so each parent must be resolved before its
        /// children. The base call comes last, after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _resourceItemStates = _sceneObject.FindById<ControlNode>("resourceItemStates");
            _item = _resourceItemStates.FindById<ContainerNode>("item");
            _powerItem = _resourceItemStates.FindById<ContainerNode>("powerItem");
            _stars = _resourceItemStates.FindById<ControlNode>("stars");
            _itembtn = _resourceItemStates.FindById<ButtonNode>("Itembtn");
            _starsBtn = _resourceItemStates.FindById<ButtonNode>("starsBtn");
            _newIndicator = _resourceItemStates.FindById<ControlNode>("newIndicator");
            _bgItem = _item.FindById<SpriteNode>("bgItem");
            _badgeNew = _newIndicator.FindById<ControlNode>("BadgeNew");


            base.InitializeComponents ( );
        }
        }
}
