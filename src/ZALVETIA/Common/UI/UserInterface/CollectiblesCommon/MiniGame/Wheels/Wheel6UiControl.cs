/*
 * Drives a six-sector double wheel for a mini-game: an outer prize wheel and a weapon wheel, each
 * with six wedges. InitializeComponents finds the two wheels, the win animation and the per-sector
 * nodes by id, and each child lookup goes through its parent. OnInitialize packs these nodes into
 * a PrizeWheel and a WeaponWheel for the WheelBase base class, always ordered by sector 1 to 6. It
 * also passes several of this class's own methods in as delegates. Every public method sends one
 * fixed event to one node's state machine. ShowSpotedAnimation is the asynchronous hook the base
 * class overrides for the win-sector animation.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.MiniGame.Wheels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.Scene.Resources;
    using UserInterface.MonsterMiniGame;
    /// <summary>
    /// At its top level the scene object at this path must hold nodes with ids prizeWheel,
    /// weaponWheel, winSectorAnim and wheelSound.
    /// </summary>
    [DynamicSceneResource("{FourKingdoms}/MiniGame/sceneWheel6.object")]
    public class Wheel6UiControl : WheelBase
    {
        /// <summary>
        /// The six-entry fields are declared in the order 1, 4, 2, 5, 3, 6, but every list built in
        /// OnInitialize uses the order 1 to 6.
        /// </summary>
        protected ControlNode _prizeWheel;
        protected ControlNode _weaponWheel;
        protected ControlNode _winSectorAnim;
        protected ControlNode _wheelSound;
        /// <summary>
        /// Looked up inside _prizeWheel; switched by the PrizeN_On and PrizeN_Off methods.
        /// </summary>
        protected ControlNode _prize_1;
        protected ControlNode _prize_4;
        protected ControlNode _prize_2;
        protected ControlNode _prize_5;
        protected ControlNode _prize_3;
        protected ControlNode _prize_6;
        /// <summary>
        /// Each weapon node is the parent under which its shotType and multiplierTxt nodes are
        /// found.
        /// </summary>
        protected ControlNode _weapon_1;
        protected ControlNode _weapon_4;
        protected ControlNode _weapon_2;
        protected ControlNode _weapon_5;
        protected ControlNode _weapon_3;
        protected ControlNode _weapon_6;
        /// <summary>
        /// Found inside _winSectorAnim as a ContainerNode, not a ControlNode.
        /// </summary>
        protected ContainerNode _chargeFx;
        /// <summary>
        /// The prize wheel and the weapon wheel both use the ids wedge_1 to wedge_6, so the parent
        /// each was searched under is all that tells a prize wedge from a weapon wedge.
        /// </summary>
        protected ControlNode _prizeWheelwedge_1;
        protected ControlNode _weaponWheelwedge_1;
        protected ControlNode _prizeWheelwedge_4;
        protected ControlNode _weaponWheelwedge_4;
        protected ControlNode _prizeWheelwedge_2;
        protected ControlNode _weaponWheelwedge_2;
        protected ControlNode _prizeWheelwedge_5;
        protected ControlNode _weaponWheelwedge_5;
        protected ControlNode _prizeWheelwedge_3;
        protected ControlNode _weaponWheelwedge_3;
        protected ControlNode _prizeWheelwedge_6;
        protected ControlNode _weaponWheelwedge_6;
        /// <summary>
        /// Receives the element events earth, air, fire or water from the WeaponNshotType methods.
        /// </summary>
        protected ControlNode _weapon_1shotType;
        protected ControlNode _weapon_4shotType;
        protected ControlNode _weapon_2shotType;
        protected ControlNode _weapon_5shotType;
        protected ControlNode _weapon_3shotType;
        protected ControlNode _weapon_6shotType;
        /// <summary>
        /// Handed to the weapon wheel as ShotCounTextNode for its segment.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_1multiplierTxt;
        protected MultilineBitmapTextNode _weapon_4multiplierTxt;
        protected MultilineBitmapTextNode _weapon_2multiplierTxt;
        protected MultilineBitmapTextNode _weapon_5multiplierTxt;
        protected MultilineBitmapTextNode _weapon_3multiplierTxt;
        protected MultilineBitmapTextNode _weapon_6multiplierTxt;
        /// <summary>
        /// The control itself, not one of its child nodes, is given to the base class as the wheel
        /// node.
        /// </summary>
        public override AbstractNode WheelNode => this;
        public Wheel6UiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        /// <summary>
        /// PrizeWheel and WeaponWheel are assigned before base.OnInitialize is called, so both are
        /// set by the time the base initialization runs.
        /// </summary>
        protected override void OnInitialize()
        {
            // The `Wedges = { ... }` form calls Add on collections that PrizeWheel already holds
            // rather than assigning new ones. Index k of Wedges, PrizeNodes and PrizeStates all
            // refer to sector k + 1; for example index 3 holds wedge_4, prize_4 and Prize4_On.
            PrizeWheel = new PrizeWheel
            {
                Wedges = { _prizeWheelwedge_1
                    , _prizeWheelwedge_2
                    , _prizeWheelwedge_3
                    , _prizeWheelwedge_4
                    , _prizeWheelwedge_5
                    , _prizeWheelwedge_6 },
                PrizeNodes = { _prize_1
                    , _prize_2
                    , _prize_3
                    , _prize_4
                    , _prize_5
                    , _prize_6 },
                PrizeStates = {Prize1_On
                    ,Prize2_On
                    ,Prize3_On
                    ,Prize4_On
                    ,Prize5_On
                    ,Prize6_On },
                Node = _prizeWheel
            };

            // SegmentNodes is a new list of six segments, and its index k describes weapon sector
            // k + 1 with that sector's wedge, shot-type actions and multiplier text.
            WeaponWheel = new WeaponWheel
            {
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>
                {
                    new WeaponWheelSegmentNode
                    {
                        // Maps each guardian type to the method that shows its shot type on this
                        // segment. HiddenWeapon reuses the Water method, so five keys lead to four
                        // distinct events, and a hidden weapon shows as water.
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon1shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon1shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon1shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon1shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon1shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_1,
                        ShotCounTextNode = _weapon_1multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon2shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon2shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon2shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon2shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon2shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_2,
                        ShotCounTextNode = _weapon_2multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon3shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon3shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon3shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon3shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon3shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_3,
                        ShotCounTextNode = _weapon_3multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon4shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon4shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon4shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon4shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon4shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_4,
                        ShotCounTextNode = _weapon_4multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon5shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon5shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon5shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon5shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon5shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_5,
                        ShotCounTextNode = _weapon_5multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<Slots.Common.GuardianGame.GuardianNameType, Action>
                        {
                            {Slots.Common.GuardianGame.GuardianNameType.Earth,Weapon6shotType_Earth},
                            {Slots.Common.GuardianGame.GuardianNameType.Air,Weapon6shotType_Air},
                            {Slots.Common.GuardianGame.GuardianNameType.Fire,Weapon6shotType_Fire},
                            {Slots.Common.GuardianGame.GuardianNameType.Water,Weapon6shotType_Water},
                            {Slots.Common.GuardianGame.GuardianNameType.HiddenWeapon,Weapon6shotType_Water}
                        },
                        WedgeNode = _weaponWheelwedge_6,
                        ShotCounTextNode = _weapon_6multiplierTxt
                    }
                }
            };

            // Base initialization runs last, after both wheel descriptions exist.
            base.OnInitialize();
        }
        /// <summary>
        /// Posts the same "show" event as WinSectorAnim_Show, but asynchronously, and returns the
        /// posting task so the base class can await it.
        /// </summary>
        protected override Task ShowSpotedAnimation()
        {
            return _winSectorAnim.PostStateMachineEventAsync("show");
        }
        /// <summary>
        /// Each prize has an On/Off pair that sends "on" or "off" to its own node; the pairs appear
        /// in the same 1, 4, 2, 5, 3, 6 order as the fields.
        /// </summary>
        public void Prize1_Off()
        {
            _prize_1.StateMachine.SendEvent("off");
        }
        public void Prize1_On()
        {
            _prize_1.StateMachine.SendEvent("on");
        }
        public void Prize4_Off()
        {
            _prize_4.StateMachine.SendEvent("off");
        }
        public void Prize4_On()
        {
            _prize_4.StateMachine.SendEvent("on");
        }
        public void Prize2_Off()
        {
            _prize_2.StateMachine.SendEvent("off");
        }
        public void Prize2_On()
        {
            _prize_2.StateMachine.SendEvent("on");
        }
        public void Prize5_Off()
        {
            _prize_5.StateMachine.SendEvent("off");
        }
        public void Prize5_On()
        {
            _prize_5.StateMachine.SendEvent("on");
        }
        public void Prize3_Off()
        {
            _prize_3.StateMachine.SendEvent("off");
        }
        public void Prize3_On()
        {
            _prize_3.StateMachine.SendEvent("on");
        }
        public void Prize6_Off()
        {
            _prize_6.StateMachine.SendEvent("off");
        }
        public void Prize6_On()
        {
            _prize_6.StateMachine.SendEvent("on");
        }
        /// <summary>
        /// Sends one lowercase element name to one segment's shotType node. These methods are the
        /// values stored in each segment's ShotTypeStates.
        /// </summary>
        public void Weapon1shotType_Earth()
        {
            _weapon_1shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon1shotType_Air()
        {
            _weapon_1shotType.StateMachine.SendEvent("air");
        }
        public void Weapon1shotType_Fire()
        {
            _weapon_1shotType.StateMachine.SendEvent("fire");
        }
        /// <summary>
        /// Also the action stored for HiddenWeapon in segment 1.
        /// </summary>
        public void Weapon1shotType_Water()
        {
            _weapon_1shotType.StateMachine.SendEvent("water");
        }
        public void Weapon4shotType_Earth()
        {
            _weapon_4shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon4shotType_Air()
        {
            _weapon_4shotType.StateMachine.SendEvent("air");
        }
        public void Weapon4shotType_Fire()
        {
            _weapon_4shotType.StateMachine.SendEvent("fire");
        }
        public void Weapon4shotType_Water()
        {
            _weapon_4shotType.StateMachine.SendEvent("water");
        }
        public void Weapon2shotType_Earth()
        {
            _weapon_2shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon2shotType_Air()
        {
            _weapon_2shotType.StateMachine.SendEvent("air");
        }
        public void Weapon2shotType_Fire()
        {
            _weapon_2shotType.StateMachine.SendEvent("fire");
        }
        public void Weapon2shotType_Water()
        {
            _weapon_2shotType.StateMachine.SendEvent("water");
        }
        public void Weapon5shotType_Earth()
        {
            _weapon_5shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon5shotType_Air()
        {
            _weapon_5shotType.StateMachine.SendEvent("air");
        }
        public void Weapon5shotType_Fire()
        {
            _weapon_5shotType.StateMachine.SendEvent("fire");
        }
        public void Weapon5shotType_Water()
        {
            _weapon_5shotType.StateMachine.SendEvent("water");
        }
        public void Weapon3shotType_Earth()
        {
            _weapon_3shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon3shotType_Air()
        {
            _weapon_3shotType.StateMachine.SendEvent("air");
        }
        public void Weapon3shotType_Fire()
        {
            _weapon_3shotType.StateMachine.SendEvent("fire");
        }
        public void Weapon3shotType_Water()
        {
            _weapon_3shotType.StateMachine.SendEvent("water");
        }
        public void Weapon6shotType_Earth()
        {
            _weapon_6shotType.StateMachine.SendEvent("earth");
        }
        public void Weapon6shotType_Air()
        {
            _weapon_6shotType.StateMachine.SendEvent("air");
        }
        public void Weapon6shotType_Fire()
        {
            _weapon_6shotType.StateMachine.SendEvent("fire");
        }
        public void Weapon6shotType_Water()
        {
            _weapon_6shotType.StateMachine.SendEvent("water");
        }
        /// <summary>
        /// Sends "default" to the win-sector animation, the counterpart of the "show" event used by
        /// WinSectorAnim_Show and ShowSpotedAnimation.
        /// </summary>
        public void WinSectorAnim_Default()
        {
            _winSectorAnim.StateMachine.SendEvent("default");
        }
        public void WinSectorAnim_Show()
        {
            _winSectorAnim.StateMachine.SendEvent("show");
        }
        /// <summary>
        /// Top-level nodes are found first because every later lookup searches beneath one of them;
        /// moving a child lookup above its parent's assignment would search a null parent.
        /// </summary>
        protected override void InitializeComponents()
        {
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            // Prize nodes are searched only under the prize wheel.
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_4 = _prizeWheel.FindById<ControlNode>("prize_4");
            _prize_2 = _prizeWheel.FindById<ControlNode>("prize_2");
            _prize_5 = _prizeWheel.FindById<ControlNode>("prize_5");
            _prize_3 = _prizeWheel.FindById<ControlNode>("prize_3");
            _prize_6 = _prizeWheel.FindById<ControlNode>("prize_6");
            // Weapon nodes are searched only under the weapon wheel.
            _weapon_1 = _weaponWheel.FindById<ControlNode>("weapon_1");
            _weapon_4 = _weaponWheel.FindById<ControlNode>("weapon_4");
            _weapon_2 = _weaponWheel.FindById<ControlNode>("weapon_2");
            _weapon_5 = _weaponWheel.FindById<ControlNode>("weapon_5");
            _weapon_3 = _weaponWheel.FindById<ControlNode>("weapon_3");
            _weapon_6 = _weaponWheel.FindById<ControlNode>("weapon_6");
            _chargeFx = _winSectorAnim.FindById<ContainerNode>("chargeFx");
            // The same id is looked up under both wheels in turn, giving one prize wedge and one
            // weapon wedge per sector.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
            _weaponWheelwedge_1 = _weaponWheel.FindById<ControlNode>("wedge_1");
            _prizeWheelwedge_4 = _prizeWheel.FindById<ControlNode>("wedge_4");
            _weaponWheelwedge_4 = _weaponWheel.FindById<ControlNode>("wedge_4");
            _prizeWheelwedge_2 = _prizeWheel.FindById<ControlNode>("wedge_2");
            _weaponWheelwedge_2 = _weaponWheel.FindById<ControlNode>("wedge_2");
            _prizeWheelwedge_5 = _prizeWheel.FindById<ControlNode>("wedge_5");
            _weaponWheelwedge_5 = _weaponWheel.FindById<ControlNode>("wedge_5");
            _prizeWheelwedge_3 = _prizeWheel.FindById<ControlNode>("wedge_3");
            _weaponWheelwedge_3 = _weaponWheel.FindById<ControlNode>("wedge_3");
            _prizeWheelwedge_6 = _prizeWheel.FindById<ControlNode>("wedge_6");
            _weaponWheelwedge_6 = _weaponWheel.FindById<ControlNode>("wedge_6");
            // Every weapon node has a child with id shotType, so which node is found depends on
            // the parent used.
            _weapon_1shotType = _weapon_1.FindById<ControlNode>("shotType");
            _weapon_4shotType = _weapon_4.FindById<ControlNode>("shotType");
            _weapon_2shotType = _weapon_2.FindById<ControlNode>("shotType");
            _weapon_5shotType = _weapon_5.FindById<ControlNode>("shotType");
            _weapon_3shotType = _weapon_3.FindById<ControlNode>("shotType");
            _weapon_6shotType = _weapon_6.FindById<ControlNode>("shotType");
            // The multiplier text nodes use the same id under each weapon node, so each is found
            // through its own parent.
            _weapon_1multiplierTxt = _weapon_1.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_4multiplierTxt = _weapon_4.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_2multiplierTxt = _weapon_2.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_5multiplierTxt = _weapon_5.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_3multiplierTxt = _weapon_3.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_6multiplierTxt = _weapon_6.FindById<MultilineBitmapTextNode>("multiplierTxt");
            // Base component setup runs only after every field has been assigned.
            base.InitializeComponents();
        }
        /// <summary>
        /// Mirrors the literal event names used above; the methods send literals and do not read
        /// these constants.
        /// </summary>
        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string Earth = "earth";
            public const string Air = "air";
            public const string Fire = "fire";
            public const string Water = "water";
            public const string Default = "default";
            public const string Show = "show";
        }
    }
}
