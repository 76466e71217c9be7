/*
 * Binds a ten-wedge wheel scene to the wheel base type. InitializeComponents looks up the scene
 * nodes by id into protected fields, and OnInitialize then packs those fields into a PrizeWheel
 * and a WeaponWheel, whose lists line up by position with one entry per wedge. The Prize and
 * Weapon methods each send one named event to one node's state machine. The PrizeN_On and
 * WeaponNshotType_* methods are also handed to the two wheel models as delegates, so the models
 * can switch nodes without touching the fields. The fields are shared state: they must be filled
 * before OnInitialize builds the wheels, or the models would capture null entries.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.MiniGame.Wheels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.GuardianGame;
    using Slots.Common.Scene.Resources;
    
    /// <summary>
    /// The attribute names the scene object file this control is built from, and every id searched
    /// for in InitializeComponents refers to a node of that scene.
    /// </summary>
    [DynamicSceneResource("{FourKingdoms}/MiniGame/sceneWheel10.object")]
    public class Wheel10UiControl : WheelBase
    {
        /// <summary>
        /// Returns the control itself, so the base sees this whole control as the wheel's node
        /// rather than one of its inner nodes such as _prizeWheel or _weaponWheel.
        /// </summary>
        public override AbstractNode WheelNode => this;

        /// <summary>
        /// Passes the root node to the base unchanged; no node lookup happens here, because the
        /// fields are filled later by InitializeComponents.
        /// </summary>
        public Wheel10UiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Builds the two wheel models from fields that InitializeComponents has already assigned,
        /// and only then lets the base finish its own initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // Wedges, PrizeNodes and PrizeStates use collection initializers without new, so each
            // item is passed to Add on the collection PrizeWheel already holds, and that
            // collection must not be null. Their positions must stay aligned. For example, index 0
            // holds _prizeWheelwedge_1, _prize_1 and Prize1_On, and index 9 holds wedge 10, prize
            // 10 and Prize10_On. Only the On methods are registered here.
            PrizeWheel = new PrizeWheel
            {
                Wedges =
                {
                    _prizeWheelwedge_1,
                    _prizeWheelwedge_2,
                    _prizeWheelwedge_3,
                    _prizeWheelwedge_4,
                    _prizeWheelwedge_5,
                    _prizeWheelwedge_6,
                    _prizeWheelwedge_7,
                    _prizeWheelwedge_8,
                    _prizeWheelwedge_9,
                    _prizeWheelwedge_10
                },
                PrizeNodes =
                {
                    _prize_1,
                    _prize_2,
                    _prize_3,
                    _prize_4,
                    _prize_5,
                    _prize_6,
                    _prize_7,
                    _prize_8,
                    _prize_9,
                    _prize_10
                },
                PrizeStates =
                {
                    Prize1_On,
                    Prize2_On,
                    Prize3_On,
                    Prize4_On,
                    Prize5_On,
                    Prize6_On,
                    Prize7_On,
                    Prize8_On,
                    Prize9_On,
                    Prize10_On
                },
                Node = _prizeWheel
            };
            // SegmentNodes gets a new list, and the segments are added in the order weapon 1 to
            // weapon 10. Position i therefore pairs _weaponWheelwedge_(i+1) with
            // _weapon_(i+1)multiplierTxt, which matches the prize lists, where the same position
            // means the same wedge number.
            WeaponWheel = new WeaponWheel
            {
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>
                {
                    new WeaponWheelSegmentNode
                    {
                        // The index initializer assigns each key in turn, so a repeated key would
                        // overwrite the earlier entry instead of throwing. Any is mapped to the
                        // Water method, so a segment asked to show Any sends "water". For example,
                        // segment 3 given Fire invokes Weapon3shotType_Fire, which sends "fire" to
                        // _weapon_3shotType.
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon1shotType_Earth,
                            [GuardianNameType.Air] = Weapon1shotType_Air,
                            [GuardianNameType.Fire] = Weapon1shotType_Fire,
                            [GuardianNameType.Water] = Weapon1shotType_Water,
                            [GuardianNameType.Any] = Weapon1shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_1,
                        ShotCounTextNode = _weapon_1multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon2shotType_Earth,
                            [GuardianNameType.Air] = Weapon2shotType_Air,
                            [GuardianNameType.Fire] = Weapon2shotType_Fire,
                            [GuardianNameType.Water] = Weapon2shotType_Water,
                            [GuardianNameType.Any] = Weapon2shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_2,
                        ShotCounTextNode = _weapon_2multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon3shotType_Earth,
                            [GuardianNameType.Air] = Weapon3shotType_Air,
                            [GuardianNameType.Fire] = Weapon3shotType_Fire,
                            [GuardianNameType.Water] = Weapon3shotType_Water,
                            [GuardianNameType.Any] = Weapon3shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_3,
                        ShotCounTextNode = _weapon_3multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon4shotType_Earth,
                            [GuardianNameType.Air] = Weapon4shotType_Air,
                            [GuardianNameType.Fire] = Weapon4shotType_Fire,
                            [GuardianNameType.Water] = Weapon4shotType_Water,
                            [GuardianNameType.Any] = Weapon4shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_4,
                        ShotCounTextNode = _weapon_4multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon5shotType_Earth,
                            [GuardianNameType.Air] = Weapon5shotType_Air,
                            [GuardianNameType.Fire] = Weapon5shotType_Fire,
                            [GuardianNameType.Water] = Weapon5shotType_Water,
                            [GuardianNameType.Any] = Weapon5shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_5,
                        ShotCounTextNode = _weapon_5multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon6shotType_Earth,
                            [GuardianNameType.Air] = Weapon6shotType_Air,
                            [GuardianNameType.Fire] = Weapon6shotType_Fire,
                            [GuardianNameType.Water] = Weapon6shotType_Water,
                            [GuardianNameType.Any] = Weapon6shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_6,
                        ShotCounTextNode = _weapon_6multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon7shotType_Earth,
                            [GuardianNameType.Air] = Weapon7shotType_Air,
                            [GuardianNameType.Fire] = Weapon7shotType_Fire,
                            [GuardianNameType.Water] = Weapon7shotType_Water,
                            [GuardianNameType.Any] = Weapon7shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_7,
                        ShotCounTextNode = _weapon_7multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon8shotType_Earth,
                            [GuardianNameType.Air] = Weapon8shotType_Air,
                            [GuardianNameType.Fire] = Weapon8shotType_Fire,
                            [GuardianNameType.Water] = Weapon8shotType_Water,
                            [GuardianNameType.Any] = Weapon8shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_8,
                        ShotCounTextNode = _weapon_8multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon9shotType_Earth,
                            [GuardianNameType.Air] = Weapon9shotType_Air,
                            [GuardianNameType.Fire] = Weapon9shotType_Fire,
                            [GuardianNameType.Water] = Weapon9shotType_Water,
                            [GuardianNameType.Any] = Weapon9shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_9,
                        ShotCounTextNode = _weapon_9multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, Action>
                        {
                            [GuardianNameType.Earth] = Weapon10shotType_Earth,
                            [GuardianNameType.Air] = Weapon10shotType_Air,
                            [GuardianNameType.Fire] = Weapon10shotType_Fire,
                            [GuardianNameType.Water] = Weapon10shotType_Water,
                            [GuardianNameType.Any] = Weapon10shotType_Water
                        },
                        WedgeNode = _weaponWheelwedge_10,
                        ShotCounTextNode = _weapon_10multiplierTxt
                    }
                }
            };
            // Called after both models are assigned, so any base logic that runs during
            // initialization already finds PrizeWheel and WeaponWheel set.
            base.OnInitialize();
        }

        /// <summary>
        /// Returns the task from posting "show" to the win-sector node, so a caller that awaits it
        /// waits on that posted event. WinSectorAnim_Show sends the same event through SendEvent
        /// and returns nothing.
        /// </summary>
        protected override Task ShowSpotedAnimation()
        {
            return _winSectorAnim.PostStateMachineEventAsync("show");
        }

        /// <summary>
        /// Event names used by the scene's state machines. The methods below pass string literals
        /// with the same text rather than these constants, so renaming a value here does not change
        /// what they send.
        /// </summary>
        public static class States
        {
            public const string Off = "off";

            public const string On = "on";

            /// <summary>
            /// Earth, Air, Fire and Water are the events each weapon's shotType node receives.
            /// There is no constant for Any, because Any reuses the water event.
            /// </summary>
            public const string Earth = "earth";

            public const string Air = "air";

            public const string Fire = "fire";

            public const string Water = "water";

            /// <summary>
            /// Sent only by WinSectorAnim_Default in this class.
            /// </summary>
            public const string Default = "default";

            /// <summary>
            /// The same text is sent by WinSectorAnim_Show and posted by ShowSpotedAnimation.
            /// </summary>
            public const string Show = "show";
        }

        #region Actions

        /// <summary>
        /// Each prize node has an Off/On pair that sends "off" or "on" to its own state machine.
        /// The pairs are declared in the order 1, 6, 2, 7, 3, 8, 4, 9, 5, 10, but that order has no
        /// effect because OnInitialize lists the prizes 1 to 10.
        /// </summary>
        public void Prize1_Off()
        {
            _prize_1.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Registered as PrizeStates[0], next to _prizeWheelwedge_1 and _prize_1.
        /// </summary>
        public void Prize1_On()
        {
            _prize_1.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Acts only on _prize_6, which PrizeWheel holds at index 5.
        /// </summary>
        public void Prize6_Off()
        {
            _prize_6.StateMachine.SendEvent("off");
        }

        public void Prize6_On()
        {
            // Registered as PrizeStates[5].
            _prize_6.StateMachine.SendEvent("on");
        }

        public void Prize2_Off()
        {
            _prize_2.StateMachine.SendEvent("off");
        }

        public void Prize2_On()
        {
            // Registered as PrizeStates[1].
            _prize_2.StateMachine.SendEvent("on");
        }

        public void Prize7_Off()
        {
            _prize_7.StateMachine.SendEvent("off");
        }

        public void Prize7_On()
        {
            // Registered as PrizeStates[6].
            _prize_7.StateMachine.SendEvent("on");
        }

        public void Prize3_Off()
        {
            _prize_3.StateMachine.SendEvent("off");
        }

        public void Prize3_On()
        {
            // Registered as PrizeStates[2].
            _prize_3.StateMachine.SendEvent("on");
        }

        public void Prize8_Off()
        {
            _prize_8.StateMachine.SendEvent("off");
        }

        public void Prize8_On()
        {
            // Registered as PrizeStates[7].
            _prize_8.StateMachine.SendEvent("on");
        }

        public void Prize4_Off()
        {
            _prize_4.StateMachine.SendEvent("off");
        }

        public void Prize4_On()
        {
            // Registered as PrizeStates[3].
            _prize_4.StateMachine.SendEvent("on");
        }

        public void Prize9_Off()
        {
            _prize_9.StateMachine.SendEvent("off");
        }

        public void Prize9_On()
        {
            // Registered as PrizeStates[8].
            _prize_9.StateMachine.SendEvent("on");
        }

        public void Prize5_Off()
        {
            _prize_5.StateMachine.SendEvent("off");
        }

        public void Prize5_On()
        {
            // Registered as PrizeStates[4].
            _prize_5.StateMachine.SendEvent("on");
        }

        public void Prize10_Off()
        {
            _prize_10.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Registered as PrizeStates[9], the last prize entry.
        /// </summary>
        public void Prize10_On()
        {
            _prize_10.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Each weapon has four methods, and each sends one element name to the shotType child of
        /// that weapon node. They are the values of that segment's ShotTypeStates dictionary in
        /// OnInitialize.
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
        /// Used for both Water and Any in segment 1's dictionary.
        /// </summary>
        public void Weapon1shotType_Water()
        {
            _weapon_1shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Targets the shotType child of _weapon_6, which is segment index 5 in WeaponWheel.
        /// </summary>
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

        /// <summary>
        /// Used for both Water and Any in segment 6.
        /// </summary>
        public void Weapon6shotType_Water()
        {
            _weapon_6shotType.StateMachine.SendEvent("water");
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

        /// <summary>
        /// Used for both Water and Any in segment 2.
        /// </summary>
        public void Weapon2shotType_Water()
        {
            _weapon_2shotType.StateMachine.SendEvent("water");
        }

        public void Weapon7shotType_Earth()
        {
            _weapon_7shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon7shotType_Air()
        {
            _weapon_7shotType.StateMachine.SendEvent("air");
        }

        public void Weapon7shotType_Fire()
        {
            _weapon_7shotType.StateMachine.SendEvent("fire");
        }

        /// <summary>
        /// Used for both Water and Any in segment 7.
        /// </summary>
        public void Weapon7shotType_Water()
        {
            _weapon_7shotType.StateMachine.SendEvent("water");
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

        /// <summary>
        /// Used for both Water and Any in segment 3.
        /// </summary>
        public void Weapon3shotType_Water()
        {
            _weapon_3shotType.StateMachine.SendEvent("water");
        }

        public void Weapon8shotType_Earth()
        {
            _weapon_8shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon8shotType_Air()
        {
            _weapon_8shotType.StateMachine.SendEvent("air");
        }

        public void Weapon8shotType_Fire()
        {
            _weapon_8shotType.StateMachine.SendEvent("fire");
        }

        /// <summary>
        /// Used for both Water and Any in segment 8.
        /// </summary>
        public void Weapon8shotType_Water()
        {
            _weapon_8shotType.StateMachine.SendEvent("water");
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

        /// <summary>
        /// Used for both Water and Any in segment 4.
        /// </summary>
        public void Weapon4shotType_Water()
        {
            _weapon_4shotType.StateMachine.SendEvent("water");
        }

        public void Weapon9shotType_Earth()
        {
            _weapon_9shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon9shotType_Air()
        {
            _weapon_9shotType.StateMachine.SendEvent("air");
        }

        public void Weapon9shotType_Fire()
        {
            _weapon_9shotType.StateMachine.SendEvent("fire");
        }

        /// <summary>
        /// Used for both Water and Any in segment 9.
        /// </summary>
        public void Weapon9shotType_Water()
        {
            _weapon_9shotType.StateMachine.SendEvent("water");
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

        /// <summary>
        /// Used for both Water and Any in segment 5.
        /// </summary>
        public void Weapon5shotType_Water()
        {
            _weapon_5shotType.StateMachine.SendEvent("water");
        }

        public void Weapon10shotType_Earth()
        {
            _weapon_10shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon10shotType_Air()
        {
            _weapon_10shotType.StateMachine.SendEvent("air");
        }

        public void Weapon10shotType_Fire()
        {
            _weapon_10shotType.StateMachine.SendEvent("fire");
        }

        /// <summary>
        /// Used for both Water and Any in segment 10, the last segment of WeaponWheel.
        /// </summary>
        public void Weapon10shotType_Water()
        {
            _weapon_10shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Sends "default" to the win-sector node's state machine.
        /// </summary>
        public void WinSectorAnim_Default()
        {
            _winSectorAnim.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Sends the same "show" event as ShowSpotedAnimation, but directly through the state
        /// machine and with no task to await.
        /// </summary>
        public void WinSectorAnim_Show()
        {
            _winSectorAnim.StateMachine.SendEvent("show");
        }

        #endregion

        #region UI Initialization

        /// <summary>
        /// Fills every node field. Top-level nodes come from _sceneObject, and each child lookup is
        /// scoped to a parent found earlier, so the parent lines must stay above their children.
        /// The base implementation runs last, after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The four top-level nodes are searched from the whole scene object. The other lookups
            // start from one of these nodes or from a weapon node.
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            // Prize nodes are searched only under _prizeWheel, so _prizeWheel must already be
            // assigned.
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_6 = _prizeWheel.FindById<ControlNode>("prize_6");
            _prize_2 = _prizeWheel.FindById<ControlNode>("prize_2");
            _prize_7 = _prizeWheel.FindById<ControlNode>("prize_7");
            _prize_3 = _prizeWheel.FindById<ControlNode>("prize_3");
            _prize_8 = _prizeWheel.FindById<ControlNode>("prize_8");
            _prize_4 = _prizeWheel.FindById<ControlNode>("prize_4");
            _prize_9 = _prizeWheel.FindById<ControlNode>("prize_9");
            _prize_5 = _prizeWheel.FindById<ControlNode>("prize_5");
            _prize_10 = _prizeWheel.FindById<ControlNode>("prize_10");
            // Weapon nodes are searched only under _weaponWheel. Their shotType and multiplierTxt
            // children are found from these nodes further down.
            _weapon_1 = _weaponWheel.FindById<ControlNode>("weapon_1");
            _weapon_6 = _weaponWheel.FindById<ControlNode>("weapon_6");
            _weapon_2 = _weaponWheel.FindById<ControlNode>("weapon_2");
            _weapon_7 = _weaponWheel.FindById<ControlNode>("weapon_7");
            _weapon_3 = _weaponWheel.FindById<ControlNode>("weapon_3");
            _weapon_8 = _weaponWheel.FindById<ControlNode>("weapon_8");
            _weapon_4 = _weaponWheel.FindById<ControlNode>("weapon_4");
            _weapon_9 = _weaponWheel.FindById<ControlNode>("weapon_9");
            _weapon_5 = _weaponWheel.FindById<ControlNode>("weapon_5");
            _weapon_10 = _weaponWheel.FindById<ControlNode>("weapon_10");
            // Found under _winSectorAnim and typed as ContainerNode, unlike the ControlNode
            // lookups around it.
            _chargeFx = _winSectorAnim.FindById<ContainerNode>("chargeFx");
            // Both wheels contain a node with the id "wedge_1". Scoping the search to _prizeWheel
            // or _weaponWheel is what gives each field its own wheel's wedge, and the same holds
            // for wedges 2 to 10.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
            // Same id as the line above, resolved under the weapon wheel instead.
            _weaponWheelwedge_1 = _weaponWheel.FindById<ControlNode>("wedge_1");
            _prizeWheelwedge_6 = _prizeWheel.FindById<ControlNode>("wedge_6");
            _weaponWheelwedge_6 = _weaponWheel.FindById<ControlNode>("wedge_6");
            _prizeWheelwedge_2 = _prizeWheel.FindById<ControlNode>("wedge_2");
            _weaponWheelwedge_2 = _weaponWheel.FindById<ControlNode>("wedge_2");
            _prizeWheelwedge_7 = _prizeWheel.FindById<ControlNode>("wedge_7");
            _weaponWheelwedge_7 = _weaponWheel.FindById<ControlNode>("wedge_7");
            _prizeWheelwedge_3 = _prizeWheel.FindById<ControlNode>("wedge_3");
            _weaponWheelwedge_3 = _weaponWheel.FindById<ControlNode>("wedge_3");
            _prizeWheelwedge_8 = _prizeWheel.FindById<ControlNode>("wedge_8");
            _weaponWheelwedge_8 = _weaponWheel.FindById<ControlNode>("wedge_8");
            _prizeWheelwedge_4 = _prizeWheel.FindById<ControlNode>("wedge_4");
            _weaponWheelwedge_4 = _weaponWheel.FindById<ControlNode>("wedge_4");
            _prizeWheelwedge_9 = _prizeWheel.FindById<ControlNode>("wedge_9");
            _weaponWheelwedge_9 = _weaponWheel.FindById<ControlNode>("wedge_9");
            _prizeWheelwedge_5 = _prizeWheel.FindById<ControlNode>("wedge_5");
            _weaponWheelwedge_5 = _weaponWheel.FindById<ControlNode>("wedge_5");
            _prizeWheelwedge_10 = _prizeWheel.FindById<ControlNode>("wedge_10");
            _weaponWheelwedge_10 = _weaponWheel.FindById<ControlNode>("wedge_10");
            // Every weapon node has a child with the id "shotType", and searching from _weapon_n
            // picks the one under weapon n. These are the nodes the WeaponNshotType_* methods send
            // events to.
            _weapon_1shotType = _weapon_1.FindById<ControlNode>("shotType");
            _weapon_6shotType = _weapon_6.FindById<ControlNode>("shotType");
            _weapon_2shotType = _weapon_2.FindById<ControlNode>("shotType");
            _weapon_7shotType = _weapon_7.FindById<ControlNode>("shotType");
            _weapon_3shotType = _weapon_3.FindById<ControlNode>("shotType");
            _weapon_8shotType = _weapon_8.FindById<ControlNode>("shotType");
            _weapon_4shotType = _weapon_4.FindById<ControlNode>("shotType");
            _weapon_9shotType = _weapon_9.FindById<ControlNode>("shotType");
            _weapon_5shotType = _weapon_5.FindById<ControlNode>("shotType");
            _weapon_10shotType = _weapon_10.FindById<ControlNode>("shotType");
            // The multiplier text nodes are found the same way, one per weapon, and are given to
            // WeaponWheel as each segment's ShotCounTextNode.
            _weapon_1multiplierTxt = _weapon_1.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_6multiplierTxt = _weapon_6.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_2multiplierTxt = _weapon_2.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_7multiplierTxt = _weapon_7.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_3multiplierTxt = _weapon_3.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_8multiplierTxt = _weapon_8.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_4multiplierTxt = _weapon_4.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_9multiplierTxt = _weapon_9.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_5multiplierTxt = _weapon_5.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_10multiplierTxt = _weapon_10.FindById<MultilineBitmapTextNode>("multiplierTxt");
            // Called after every field is assigned, so anything the base does here can already
            // rely on them.
            base.InitializeComponents();
        }
        
        #endregion
        
        /// <summary>
        /// Parent nodes of the two wheels, as found by InitializeComponents. They become the Node
        /// values of PrizeWheel and WeaponWheel.
        /// </summary>
        protected ControlNode _prizeWheel;
        protected ControlNode _weaponWheel;
        /// <summary>
        /// Target of ShowSpotedAnimation and of the WinSectorAnim methods, and the parent searched
        /// for _chargeFx.
        /// </summary>
        protected ControlNode _winSectorAnim;
        protected ControlNode _wheelSound;
        /// <summary>
        /// Prize nodes found under _prizeWheel, whose state machines receive "on" and "off". They
        /// are declared in interleaved order, but their list positions in PrizeWheel follow the
        /// number in the name.
        /// </summary>
        protected ControlNode _prize_1;
        protected ControlNode _prize_6;
        protected ControlNode _prize_2;
        protected ControlNode _prize_7;
        protected ControlNode _prize_3;
        protected ControlNode _prize_8;
        protected ControlNode _prize_4;
        protected ControlNode _prize_9;
        protected ControlNode _prize_5;
        protected ControlNode _prize_10;
        /// <summary>
        /// Weapon nodes found under _weaponWheel. Each is only a search root for its shotType and
        /// multiplierTxt children and is not passed to WeaponWheel itself.
        /// </summary>
        protected ControlNode _weapon_1;
        protected ControlNode _weapon_6;
        protected ControlNode _weapon_2;
        protected ControlNode _weapon_7;
        protected ControlNode _weapon_3;
        protected ControlNode _weapon_8;
        protected ControlNode _weapon_4;
        protected ControlNode _weapon_9;
        protected ControlNode _weapon_5;
        protected ControlNode _weapon_10;
        /// <summary>
        /// The only ContainerNode field, found under _winSectorAnim.
        /// </summary>
        protected ContainerNode _chargeFx;
        /// <summary>
        /// Wedge nodes come in pairs with the same id, one pair per number: the prize-wheel wedge
        /// goes into PrizeWheel.Wedges, and the weapon-wheel wedge becomes a segment's WedgeNode.
        /// </summary>
        protected ControlNode _prizeWheelwedge_1;
        protected ControlNode _weaponWheelwedge_1;
        protected ControlNode _prizeWheelwedge_6;
        protected ControlNode _weaponWheelwedge_6;
        protected ControlNode _prizeWheelwedge_2;
        protected ControlNode _weaponWheelwedge_2;
        protected ControlNode _prizeWheelwedge_7;
        protected ControlNode _weaponWheelwedge_7;
        protected ControlNode _prizeWheelwedge_3;
        protected ControlNode _weaponWheelwedge_3;
        protected ControlNode _prizeWheelwedge_8;
        protected ControlNode _weaponWheelwedge_8;
        protected ControlNode _prizeWheelwedge_4;
        protected ControlNode _weaponWheelwedge_4;
        protected ControlNode _prizeWheelwedge_9;
        protected ControlNode _weaponWheelwedge_9;
        protected ControlNode _prizeWheelwedge_5;
        protected ControlNode _weaponWheelwedge_5;
        protected ControlNode _prizeWheelwedge_10;
        protected ControlNode _weaponWheelwedge_10;
        /// <summary>
        /// The shotType child of each weapon, whose state machine receives earth, air, fire or
        /// water.
        /// </summary>
        protected ControlNode _weapon_1shotType;
        protected ControlNode _weapon_6shotType;
        protected ControlNode _weapon_2shotType;
        protected ControlNode _weapon_7shotType;
        protected ControlNode _weapon_3shotType;
        protected ControlNode _weapon_8shotType;
        protected ControlNode _weapon_4shotType;
        protected ControlNode _weapon_9shotType;
        protected ControlNode _weapon_5shotType;
        protected ControlNode _weapon_10shotType;
        /// <summary>
        /// Multiplier text node of each weapon, assigned to that segment's ShotCounTextNode.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_1multiplierTxt;
        protected MultilineBitmapTextNode _weapon_6multiplierTxt;
        protected MultilineBitmapTextNode _weapon_2multiplierTxt;
        protected MultilineBitmapTextNode _weapon_7multiplierTxt;
        protected MultilineBitmapTextNode _weapon_3multiplierTxt;
        protected MultilineBitmapTextNode _weapon_8multiplierTxt;
        protected MultilineBitmapTextNode _weapon_4multiplierTxt;
        protected MultilineBitmapTextNode _weapon_9multiplierTxt;
        protected MultilineBitmapTextNode _weapon_5multiplierTxt;
        /// <summary>
        /// Last text node, used by segment index 9 of WeaponWheel.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_10multiplierTxt;
    }
}
