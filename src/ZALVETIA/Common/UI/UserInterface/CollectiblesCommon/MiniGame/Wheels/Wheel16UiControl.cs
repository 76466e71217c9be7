/*
 * Binds a two-ring, sixteen-sector wheel scene (a prize ring and a weapon ring) to code and passes
 * both rings to WheelBase as data objects. InitializeComponents looks up every named node. Ids
 * that repeat, such as wedge_N, shotType and multiplierTxt, are searched inside the correct parent
 * node. OnInitialize then packs those fields into a PrizeWheel and a WeaponWheel whose lists run
 * in sector order 1 to 16. The many small public methods each send one fixed string from States to
 * one node's state machine; the wheel objects store them as delegates, so a sector index or
 * GuardianNameType selects the call. OnInitialize reads the fields that InitializeComponents
 * fills, so the lookups have to run before it.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3.Processing;
using Monosyne.Scene.V3;
using Monosyne.V3.Scene.Controllers;
using Monosyne.Ext;
using Monosyne.Scene.V3.Control;
using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;
using Slots.Common.GuardianGame;
using Slots.Common.Scene.Resources;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.MiniGame.Wheels
{
    /// <summary>
    /// Ties this control to a scene object resource path; the ids searched for in
    /// InitializeComponents are expected to exist in that scene, and the braced segment of the path
    /// is kept exactly as written.
    /// </summary>
    [DynamicSceneResource("{FourKingdoms}/MiniGame/sceneWheel16.object")]
    public class Wheel16UiControl : WheelBase
    {
        /// <summary>
        /// Event names sent to node state machines: Off and On go to the prize nodes, the four
        /// elements go to each weapon sector's shotType node, and Default and Show go to
        /// _winSectorAnim. The strings are passed to SendEvent unchanged, so renaming one changes
        /// which event the scene's state machine receives.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Off is only sent by the PrizeN_Off methods, none of which are stored in the
            /// PrizeWheel built in OnInitialize.
            /// </summary>
            public const string Off = "off";
            public const string On = "on";
            /// <summary>
            /// Earth, Air, Fire and Water are only sent to the sixteen shotType nodes; there is no
            /// event here for GuardianNameType.Player, which reuses Water in every segment.
            /// </summary>
            public const string Earth = "earth";
            public const string Air = "air";
            public const string Fire = "fire";
            public const string Water = "water";
            /// <summary>
            /// Default and Show are only used with _winSectorAnim; Show is sent both by
            /// WinSectorAnim_Show and by ShowSpotedAnimation.
            /// </summary>
            public const string Default = "default";
            public const string Show = "show";
        }

        /// <summary>
        /// Ring roots, found directly on the scene object and then used as search roots for their
        /// prize, weapon and wedge children, so both must be resolved before any child lookup.
        /// </summary>
        protected ControlNode _prizeWheel;
        protected ControlNode _weaponWheel;
        /// <summary>
        /// Receives the Default and Show events and is also the parent searched for _chargeFx.
        /// </summary>
        protected ControlNode _winSectorAnim;
        protected ControlNode _wheelSound;
        /// <summary>
        /// Prize fields are declared in the interleaved order 1, 9, 2, 10 through 8, 16; that order
        /// has no effect on behaviour, because OnInitialize lists them 1 to 16 explicitly and each
        /// field is bound to its number by id.
        /// </summary>
        protected ControlNode _prize_1;
        protected ControlNode _prize_9;
        protected ControlNode _prize_2;
        protected ControlNode _prize_10;
        protected ControlNode _prize_3;
        protected ControlNode _prize_11;
        protected ControlNode _prize_4;
        protected ControlNode _prize_12;
        protected ControlNode _prize_5;
        protected ControlNode _prize_13;
        protected ControlNode _prize_6;
        protected ControlNode _prize_14;
        protected ControlNode _prize_7;
        protected ControlNode _prize_15;
        protected ControlNode _prize_8;
        protected ControlNode _prize_16;
        /// <summary>
        /// Weapon sector roots. Their own state is not changed in this class; they serve as search
        /// roots for the shotType and multiplierTxt children, whose ids are the same in every
        /// sector.
        /// </summary>
        protected ControlNode _weapon_1;
        protected ControlNode _weapon_9;
        protected ControlNode _weapon_2;
        protected ControlNode _weapon_10;
        protected ControlNode _weapon_3;
        protected ControlNode _weapon_11;
        protected ControlNode _weapon_4;
        protected ControlNode _weapon_12;
        protected ControlNode _weapon_5;
        protected ControlNode _weapon_13;
        protected ControlNode _weapon_6;
        protected ControlNode _weapon_14;
        protected ControlNode _weapon_7;
        protected ControlNode _weapon_15;
        protected ControlNode _weapon_8;
        protected ControlNode _weapon_16;
        /// <summary>
        /// Typed as ContainerNode rather than ControlNode and found inside _winSectorAnim, so its
        /// lookup depends on _winSectorAnim being resolved first.
        /// </summary>
        protected ContainerNode _chargeFx;
        /// <summary>
        /// Wedge fields come in pairs because both rings use the same ids wedge_1 to wedge_16; the
        /// prize or weapon prefix records which ring root each one was found under.
        /// </summary>
        protected ControlNode _prizeWheelwedge_1;
        protected ControlNode _weaponWheelwedge_1;
        protected ControlNode _prizeWheelwedge_9;
        protected ControlNode _weaponWheelwedge_9;
        protected ControlNode _prizeWheelwedge_2;
        protected ControlNode _weaponWheelwedge_2;
        protected ControlNode _prizeWheelwedge_10;
        protected ControlNode _weaponWheelwedge_10;
        protected ControlNode _prizeWheelwedge_3;
        protected ControlNode _weaponWheelwedge_3;
        protected ControlNode _prizeWheelwedge_11;
        protected ControlNode _weaponWheelwedge_11;
        protected ControlNode _prizeWheelwedge_4;
        protected ControlNode _weaponWheelwedge_4;
        protected ControlNode _prizeWheelwedge_12;
        protected ControlNode _weaponWheelwedge_12;
        protected ControlNode _prizeWheelwedge_5;
        protected ControlNode _weaponWheelwedge_5;
        protected ControlNode _prizeWheelwedge_13;
        protected ControlNode _weaponWheelwedge_13;
        protected ControlNode _prizeWheelwedge_6;
        protected ControlNode _weaponWheelwedge_6;
        protected ControlNode _prizeWheelwedge_14;
        protected ControlNode _weaponWheelwedge_14;
        protected ControlNode _prizeWheelwedge_7;
        protected ControlNode _weaponWheelwedge_7;
        protected ControlNode _prizeWheelwedge_15;
        protected ControlNode _weaponWheelwedge_15;
        protected ControlNode _prizeWheelwedge_8;
        protected ControlNode _weaponWheelwedge_8;
        protected ControlNode _prizeWheelwedge_16;
        protected ControlNode _weaponWheelwedge_16;
        /// <summary>
        /// Per-sector element indicator: each receives Earth, Air, Fire or Water from its own four
        /// WeaponNshotType methods.
        /// </summary>
        protected ControlNode _weapon_1shotType;
        protected ControlNode _weapon_9shotType;
        protected ControlNode _weapon_2shotType;
        protected ControlNode _weapon_10shotType;
        protected ControlNode _weapon_3shotType;
        protected ControlNode _weapon_11shotType;
        protected ControlNode _weapon_4shotType;
        protected ControlNode _weapon_12shotType;
        protected ControlNode _weapon_5shotType;
        protected ControlNode _weapon_13shotType;
        protected ControlNode _weapon_6shotType;
        protected ControlNode _weapon_14shotType;
        protected ControlNode _weapon_7shotType;
        protected ControlNode _weapon_15shotType;
        protected ControlNode _weapon_8shotType;
        protected ControlNode _weapon_16shotType;
        /// <summary>
        /// Per-sector text node handed to the matching segment as ShotCounTextNode; no method in
        /// this class writes to it directly.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_1multiplierTxt;
        protected MultilineBitmapTextNode _weapon_9multiplierTxt;
        protected MultilineBitmapTextNode _weapon_2multiplierTxt;
        protected MultilineBitmapTextNode _weapon_10multiplierTxt;
        protected MultilineBitmapTextNode _weapon_3multiplierTxt;
        protected MultilineBitmapTextNode _weapon_11multiplierTxt;
        protected MultilineBitmapTextNode _weapon_4multiplierTxt;
        protected MultilineBitmapTextNode _weapon_12multiplierTxt;
        protected MultilineBitmapTextNode _weapon_5multiplierTxt;
        protected MultilineBitmapTextNode _weapon_13multiplierTxt;
        protected MultilineBitmapTextNode _weapon_6multiplierTxt;
        protected MultilineBitmapTextNode _weapon_14multiplierTxt;
        protected MultilineBitmapTextNode _weapon_7multiplierTxt;
        protected MultilineBitmapTextNode _weapon_15multiplierTxt;
        protected MultilineBitmapTextNode _weapon_8multiplierTxt;
        protected MultilineBitmapTextNode _weapon_16multiplierTxt;
        
        /// <summary>
        /// Returns the control itself, so whatever reads WheelNode gets this whole scene object
        /// rather than either ring node.
        /// </summary>
        public override AbstractNode WheelNode
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Passes the scene root straight to WheelBase. No lookups happen here, so every node field
        /// is still null until InitializeComponents runs.
        /// </summary>
        public Wheel16UiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Builds the two wheel data objects from fields that InitializeComponents must already
        /// have filled; a field still null here would be stored as a null entry in a list. Both
        /// objects are assigned before base.OnInitialize runs, so that call sees PrizeWheel and
        /// WeaponWheel already set.
        /// </summary>
        protected override void OnInitialize()
        {
            // Wedges, PrizeNodes and PrizeStates are three parallel lists in sector order: index i
            // holds the wedge, node and On method for sector i+1. For example, index 8 pairs
            // _prizeWheelwedge_9, _prize_9 and Prize9_On. Reordering one list but not the others
            // would pair a wedge with another sector's prize. These collection initializers call
            // Add on collections the PrizeWheel already exposes, and only the On methods are
            // stored.
            PrizeWheel = new PrizeWheel()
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
                    _prizeWheelwedge_10,
                    _prizeWheelwedge_11,
                    _prizeWheelwedge_12,
                    _prizeWheelwedge_13,
                    _prizeWheelwedge_14,
                    _prizeWheelwedge_15,
                    _prizeWheelwedge_16,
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
                    _prize_10,
                    _prize_11,
                    _prize_12,
                    _prize_13,
                    _prize_14,
                    _prize_15,
                    _prize_16,
                },
                PrizeStates = {
                    Prize1_On,
                    Prize2_On,
                    Prize3_On,
                    Prize4_On,
                    Prize5_On,
                    Prize6_On,
                    Prize7_On,
                    Prize8_On,
                    Prize9_On,
                    Prize10_On,
                    Prize11_On,
                    Prize12_On,
                    Prize13_On,
                    Prize14_On,
                    Prize15_On,
                    Prize16_On,
                },
                 Node = _prizeWheel
            };
            // Unlike the prize lists, SegmentNodes gets a new list built here. It holds sixteen
            // segments in order 1 to 16, so SegmentNodes[i] is sector i+1, and each segment
            // bundles that sector's wedge, text node and element actions.
            WeaponWheel = new WeaponWheel()
            {
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>()
                {
                    new WeaponWheelSegmentNode()
                    {
                        // Maps each GuardianNameType to the method that puts this sector's
                        // shotType node into that element. Player has no event of its own and is
                        // mapped to the Water method, so Player and Water show the same state. The
                        // dictionary initializer calls Add, so a repeated key would throw while
                        // OnInitialize runs. The method groups become Action delegates bound to
                        // this instance.
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon1shotType_Earth},
                            {GuardianNameType.Air, Weapon1shotType_Air},
                            {GuardianNameType.Fire, Weapon1shotType_Fire},
                            {GuardianNameType.Water, Weapon1shotType_Water},
                            {GuardianNameType.Player, Weapon1shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_1,
                        ShotCounTextNode = _weapon_1multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon2shotType_Earth},
                            {GuardianNameType.Air, Weapon2shotType_Air},
                            {GuardianNameType.Fire, Weapon2shotType_Fire},
                            {GuardianNameType.Water, Weapon2shotType_Water},
                            {GuardianNameType.Player, Weapon2shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_2,
                        ShotCounTextNode = _weapon_2multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon3shotType_Earth},
                            {GuardianNameType.Air, Weapon3shotType_Air},
                            {GuardianNameType.Fire, Weapon3shotType_Fire},
                            {GuardianNameType.Water, Weapon3shotType_Water},
                            {GuardianNameType.Player, Weapon3shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_3,
                        ShotCounTextNode = _weapon_3multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon4shotType_Earth},
                            {GuardianNameType.Air, Weapon4shotType_Air},
                            {GuardianNameType.Fire, Weapon4shotType_Fire},
                            {GuardianNameType.Water, Weapon4shotType_Water},
                            {GuardianNameType.Player, Weapon4shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_4,
                        ShotCounTextNode = _weapon_4multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon5shotType_Earth},
                            {GuardianNameType.Air, Weapon5shotType_Air},
                            {GuardianNameType.Fire, Weapon5shotType_Fire},
                            {GuardianNameType.Water, Weapon5shotType_Water},
                            {GuardianNameType.Player, Weapon5shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_5,
                        ShotCounTextNode = _weapon_5multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon6shotType_Earth},
                            {GuardianNameType.Air, Weapon6shotType_Air},
                            {GuardianNameType.Fire, Weapon6shotType_Fire},
                            {GuardianNameType.Water, Weapon6shotType_Water},
                            {GuardianNameType.Player, Weapon6shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_6,
                        ShotCounTextNode = _weapon_6multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon7shotType_Earth},
                            {GuardianNameType.Air, Weapon7shotType_Air},
                            {GuardianNameType.Fire, Weapon7shotType_Fire},
                            {GuardianNameType.Water, Weapon7shotType_Water},
                            {GuardianNameType.Player, Weapon7shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_7,
                        ShotCounTextNode = _weapon_7multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon8shotType_Earth},
                            {GuardianNameType.Air, Weapon8shotType_Air},
                            {GuardianNameType.Fire, Weapon8shotType_Fire},
                            {GuardianNameType.Water, Weapon8shotType_Water},
                            {GuardianNameType.Player, Weapon8shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_8,
                        ShotCounTextNode = _weapon_8multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon9shotType_Earth},
                            {GuardianNameType.Air, Weapon9shotType_Air},
                            {GuardianNameType.Fire, Weapon9shotType_Fire},
                            {GuardianNameType.Water, Weapon9shotType_Water},
                            {GuardianNameType.Player, Weapon9shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_9,
                        ShotCounTextNode = _weapon_9multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon10shotType_Earth},
                            {GuardianNameType.Air, Weapon10shotType_Air},
                            {GuardianNameType.Fire, Weapon10shotType_Fire},
                            {GuardianNameType.Water, Weapon10shotType_Water},
                            {GuardianNameType.Player, Weapon10shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_10,
                        ShotCounTextNode = _weapon_10multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon11shotType_Earth},
                            {GuardianNameType.Air, Weapon11shotType_Air},
                            {GuardianNameType.Fire, Weapon11shotType_Fire},
                            {GuardianNameType.Water, Weapon11shotType_Water},
                            {GuardianNameType.Player, Weapon11shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_11,
                        ShotCounTextNode = _weapon_11multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon12shotType_Earth},
                            {GuardianNameType.Air, Weapon12shotType_Air},
                            {GuardianNameType.Fire, Weapon12shotType_Fire},
                            {GuardianNameType.Water, Weapon12shotType_Water},
                            {GuardianNameType.Player, Weapon12shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_12,
                        ShotCounTextNode = _weapon_12multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon13shotType_Earth},
                            {GuardianNameType.Air, Weapon13shotType_Air},
                            {GuardianNameType.Fire, Weapon13shotType_Fire},
                            {GuardianNameType.Water, Weapon13shotType_Water},
                            {GuardianNameType.Player, Weapon13shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_13,
                        ShotCounTextNode = _weapon_13multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon14shotType_Earth},
                            {GuardianNameType.Air, Weapon14shotType_Air},
                            {GuardianNameType.Fire, Weapon14shotType_Fire},
                            {GuardianNameType.Water, Weapon14shotType_Water},
                            {GuardianNameType.Player, Weapon14shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_14,
                        ShotCounTextNode = _weapon_14multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon15shotType_Earth},
                            {GuardianNameType.Air, Weapon15shotType_Air},
                            {GuardianNameType.Fire, Weapon15shotType_Fire},
                            {GuardianNameType.Water, Weapon15shotType_Water},
                            {GuardianNameType.Player, Weapon15shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_15,
                        ShotCounTextNode = _weapon_15multiplierTxt,
                    },
                    new WeaponWheelSegmentNode()
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            {GuardianNameType.Earth, Weapon16shotType_Earth},
                            {GuardianNameType.Air, Weapon16shotType_Air},
                            {GuardianNameType.Fire, Weapon16shotType_Fire},
                            {GuardianNameType.Water, Weapon16shotType_Water},
                            {GuardianNameType.Player, Weapon16shotType_Water},
                        },
                        WedgeNode = _weaponWheelwedge_16,
                        ShotCounTextNode = _weapon_16multiplierTxt,
                    },
                }
            };
            // Runs after both wheel objects are in place.
            base.OnInitialize();
        }

        /// <summary>
        /// Returns the Task from PostStateMachineEventAsync without awaiting it, so any waiting on
        /// the Show event is left to the caller.
        /// </summary>
        protected override System.Threading.Tasks.Task ShowSpotedAnimation()
        {
            return _winSectorAnim.PostStateMachineEventAsync(States.Show);
        }

        /// <summary>
        /// Each PrizeN_Off and PrizeN_On pair sends a fixed event to the state machine of _prize_N
        /// only. Because they take no arguments, the On variants can be stored as parameterless
        /// entries in PrizeStates.
        /// </summary>
        public void Prize1_Off()
        {
            _prize_1.StateMachine.SendEvent(States.Off);
        }

        /// <summary>
        /// Sector 1's On method, stored at index 0 of PrizeStates.
        /// </summary>
        public void Prize1_On()
        {
            _prize_1.StateMachine.SendEvent(States.On);
        }

        /// <summary>
        /// Pairs follow the same interleaved 1, 9, 2, 10 order as the fields; the number in the
        /// method name, not its position, ties it to a node, so Prize9 methods only touch _prize_9.
        /// </summary>
        public void Prize9_Off()
        {
            _prize_9.StateMachine.SendEvent(States.Off);
        }

        /// <summary>
        /// Stored at index 8 of PrizeStates, next to _prizeWheelwedge_9 and _prize_9 at the same
        /// index in their lists.
        /// </summary>
        public void Prize9_On()
        {
            _prize_9.StateMachine.SendEvent(States.On);
        }

        public void Prize2_Off()
        {
            _prize_2.StateMachine.SendEvent(States.Off);
        }

        public void Prize2_On()
        {
            _prize_2.StateMachine.SendEvent(States.On);
        }

        public void Prize10_Off()
        {
            _prize_10.StateMachine.SendEvent(States.Off);
        }

        public void Prize10_On()
        {
            _prize_10.StateMachine.SendEvent(States.On);
        }

        public void Prize3_Off()
        {
            _prize_3.StateMachine.SendEvent(States.Off);
        }

        public void Prize3_On()
        {
            _prize_3.StateMachine.SendEvent(States.On);
        }

        public void Prize11_Off()
        {
            _prize_11.StateMachine.SendEvent(States.Off);
        }

        public void Prize11_On()
        {
            _prize_11.StateMachine.SendEvent(States.On);
        }

        public void Prize4_Off()
        {
            _prize_4.StateMachine.SendEvent(States.Off);
        }

        public void Prize4_On()
        {
            _prize_4.StateMachine.SendEvent(States.On);
        }

        public void Prize12_Off()
        {
            _prize_12.StateMachine.SendEvent(States.Off);
        }

        public void Prize12_On()
        {
            _prize_12.StateMachine.SendEvent(States.On);
        }

        public void Prize5_Off()
        {
            _prize_5.StateMachine.SendEvent(States.Off);
        }

        public void Prize5_On()
        {
            _prize_5.StateMachine.SendEvent(States.On);
        }

        public void Prize13_Off()
        {
            _prize_13.StateMachine.SendEvent(States.Off);
        }

        public void Prize13_On()
        {
            _prize_13.StateMachine.SendEvent(States.On);
        }

        public void Prize6_Off()
        {
            _prize_6.StateMachine.SendEvent(States.Off);
        }

        public void Prize6_On()
        {
            _prize_6.StateMachine.SendEvent(States.On);
        }

        public void Prize14_Off()
        {
            _prize_14.StateMachine.SendEvent(States.Off);
        }

        public void Prize14_On()
        {
            _prize_14.StateMachine.SendEvent(States.On);
        }

        public void Prize7_Off()
        {
            _prize_7.StateMachine.SendEvent(States.Off);
        }

        public void Prize7_On()
        {
            _prize_7.StateMachine.SendEvent(States.On);
        }

        public void Prize15_Off()
        {
            _prize_15.StateMachine.SendEvent(States.Off);
        }

        public void Prize15_On()
        {
            _prize_15.StateMachine.SendEvent(States.On);
        }

        public void Prize8_Off()
        {
            _prize_8.StateMachine.SendEvent(States.Off);
        }

        public void Prize8_On()
        {
            _prize_8.StateMachine.SendEvent(States.On);
        }

        public void Prize16_Off()
        {
            _prize_16.StateMachine.SendEvent(States.Off);
        }

        public void Prize16_On()
        {
            _prize_16.StateMachine.SendEvent(States.On);
        }

        /// <summary>
        /// Each WeaponNshotType method sets sector N's shotType node to one element. OnInitialize
        /// stores all four of a sector's methods in that segment's ShotTypeStates, with the Water
        /// method stored under two keys.
        /// </summary>
        public void Weapon1shotType_Earth()
        {
            _weapon_1shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon1shotType_Air()
        {
            _weapon_1shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon1shotType_Fire()
        {
            _weapon_1shotType.StateMachine.SendEvent(States.Fire);
        }

        /// <summary>
        /// Reached for both GuardianNameType.Water and GuardianNameType.Player in segment 1, so
        /// this node cannot show a state for Player that differs from Water.
        /// </summary>
        public void Weapon1shotType_Water()
        {
            _weapon_1shotType.StateMachine.SendEvent(States.Water);
        }

        /// <summary>
        /// Sector 9's methods follow sector 1's, matching the interleaved field order. They are
        /// placed in SegmentNodes[8], the ninth entry, not the second.
        /// </summary>
        public void Weapon9shotType_Earth()
        {
            _weapon_9shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon9shotType_Air()
        {
            _weapon_9shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon9shotType_Fire()
        {
            _weapon_9shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon9shotType_Water()
        {
            _weapon_9shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon2shotType_Earth()
        {
            _weapon_2shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon2shotType_Air()
        {
            _weapon_2shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon2shotType_Fire()
        {
            _weapon_2shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon2shotType_Water()
        {
            _weapon_2shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon10shotType_Earth()
        {
            _weapon_10shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon10shotType_Air()
        {
            _weapon_10shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon10shotType_Fire()
        {
            _weapon_10shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon10shotType_Water()
        {
            _weapon_10shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon3shotType_Earth()
        {
            _weapon_3shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon3shotType_Air()
        {
            _weapon_3shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon3shotType_Fire()
        {
            _weapon_3shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon3shotType_Water()
        {
            _weapon_3shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon11shotType_Earth()
        {
            _weapon_11shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon11shotType_Air()
        {
            _weapon_11shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon11shotType_Fire()
        {
            _weapon_11shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon11shotType_Water()
        {
            _weapon_11shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon4shotType_Earth()
        {
            _weapon_4shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon4shotType_Air()
        {
            _weapon_4shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon4shotType_Fire()
        {
            _weapon_4shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon4shotType_Water()
        {
            _weapon_4shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon12shotType_Earth()
        {
            _weapon_12shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon12shotType_Air()
        {
            _weapon_12shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon12shotType_Fire()
        {
            _weapon_12shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon12shotType_Water()
        {
            _weapon_12shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon5shotType_Earth()
        {
            _weapon_5shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon5shotType_Air()
        {
            _weapon_5shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon5shotType_Fire()
        {
            _weapon_5shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon5shotType_Water()
        {
            _weapon_5shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon13shotType_Earth()
        {
            _weapon_13shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon13shotType_Air()
        {
            _weapon_13shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon13shotType_Fire()
        {
            _weapon_13shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon13shotType_Water()
        {
            _weapon_13shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon6shotType_Earth()
        {
            _weapon_6shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon6shotType_Air()
        {
            _weapon_6shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon6shotType_Fire()
        {
            _weapon_6shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon6shotType_Water()
        {
            _weapon_6shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon14shotType_Earth()
        {
            _weapon_14shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon14shotType_Air()
        {
            _weapon_14shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon14shotType_Fire()
        {
            _weapon_14shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon14shotType_Water()
        {
            _weapon_14shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon7shotType_Earth()
        {
            _weapon_7shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon7shotType_Air()
        {
            _weapon_7shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon7shotType_Fire()
        {
            _weapon_7shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon7shotType_Water()
        {
            _weapon_7shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon15shotType_Earth()
        {
            _weapon_15shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon15shotType_Air()
        {
            _weapon_15shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon15shotType_Fire()
        {
            _weapon_15shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon15shotType_Water()
        {
            _weapon_15shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon8shotType_Earth()
        {
            _weapon_8shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon8shotType_Air()
        {
            _weapon_8shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon8shotType_Fire()
        {
            _weapon_8shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon8shotType_Water()
        {
            _weapon_8shotType.StateMachine.SendEvent(States.Water);
        }

        public void Weapon16shotType_Earth()
        {
            _weapon_16shotType.StateMachine.SendEvent(States.Earth);
        }

        public void Weapon16shotType_Air()
        {
            _weapon_16shotType.StateMachine.SendEvent(States.Air);
        }

        public void Weapon16shotType_Fire()
        {
            _weapon_16shotType.StateMachine.SendEvent(States.Fire);
        }

        public void Weapon16shotType_Water()
        {
            // Like every WeaponNshotType_Water method, this one is also used for
            // GuardianNameType.Player in its segment's dictionary.
            _weapon_16shotType.StateMachine.SendEvent(States.Water);
        }

        /// <summary>
        /// Sends Default to _winSectorAnim through SendEvent, which returns nothing to wait on.
        /// </summary>
        public void WinSectorAnim_Default()
        {
            _winSectorAnim.StateMachine.SendEvent(States.Default);
        }

        /// <summary>
        /// Sends the same Show event as ShowSpotedAnimation, but through SendEvent instead of
        /// PostStateMachineEventAsync, so callers get no task for it.
        /// </summary>
        public void WinSectorAnim_Show()
        {
            _winSectorAnim.StateMachine.SendEvent(States.Show);
        }

        /// <summary>
        /// Resolves every node field by id. Each child lookup searches inside a parent field, so
        /// parents are looked up before their children. Ids that repeat across the scene are told
        /// apart only by the parent they are searched under.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The four top-level nodes are searched on _sceneObject, the scene field inherited
            // from the base class; every other lookup here searches inside one of these four or a
            // node found beneath them.
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            // Prize nodes are searched only inside _prizeWheel, so a prize_N node placed elsewhere
            // in the scene would not be found by these lookups.
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_9 = _prizeWheel.FindById<ControlNode>("prize_9");
            _prize_2 = _prizeWheel.FindById<ControlNode>("prize_2");
            _prize_10 = _prizeWheel.FindById<ControlNode>("prize_10");
            _prize_3 = _prizeWheel.FindById<ControlNode>("prize_3");
            _prize_11 = _prizeWheel.FindById<ControlNode>("prize_11");
            _prize_4 = _prizeWheel.FindById<ControlNode>("prize_4");
            _prize_12 = _prizeWheel.FindById<ControlNode>("prize_12");
            _prize_5 = _prizeWheel.FindById<ControlNode>("prize_5");
            _prize_13 = _prizeWheel.FindById<ControlNode>("prize_13");
            _prize_6 = _prizeWheel.FindById<ControlNode>("prize_6");
            _prize_14 = _prizeWheel.FindById<ControlNode>("prize_14");
            _prize_7 = _prizeWheel.FindById<ControlNode>("prize_7");
            _prize_15 = _prizeWheel.FindById<ControlNode>("prize_15");
            _prize_8 = _prizeWheel.FindById<ControlNode>("prize_8");
            _prize_16 = _prizeWheel.FindById<ControlNode>("prize_16");
            // The weapon_N roots are resolved here, ahead of the shotType and multiplierTxt
            // lookups further down that use them as parents.
            _weapon_1 = _weaponWheel.FindById<ControlNode>("weapon_1");
            _weapon_9 = _weaponWheel.FindById<ControlNode>("weapon_9");
            _weapon_2 = _weaponWheel.FindById<ControlNode>("weapon_2");
            _weapon_10 = _weaponWheel.FindById<ControlNode>("weapon_10");
            _weapon_3 = _weaponWheel.FindById<ControlNode>("weapon_3");
            _weapon_11 = _weaponWheel.FindById<ControlNode>("weapon_11");
            _weapon_4 = _weaponWheel.FindById<ControlNode>("weapon_4");
            _weapon_12 = _weaponWheel.FindById<ControlNode>("weapon_12");
            _weapon_5 = _weaponWheel.FindById<ControlNode>("weapon_5");
            _weapon_13 = _weaponWheel.FindById<ControlNode>("weapon_13");
            _weapon_6 = _weaponWheel.FindById<ControlNode>("weapon_6");
            _weapon_14 = _weaponWheel.FindById<ControlNode>("weapon_14");
            _weapon_7 = _weaponWheel.FindById<ControlNode>("weapon_7");
            _weapon_15 = _weaponWheel.FindById<ControlNode>("weapon_15");
            _weapon_8 = _weaponWheel.FindById<ControlNode>("weapon_8");
            _weapon_16 = _weaponWheel.FindById<ControlNode>("weapon_16");
            // The only ContainerNode lookup, and the only one scoped to _winSectorAnim.
            _chargeFx = _winSectorAnim.FindById<ContainerNode>("chargeFx");
            // The same id wedge_N is searched twice, once in each ring. The search root alone
            // decides which ring's wedge lands in which field, so swapping _prizeWheel and
            // _weaponWheel in these lines would swap the two rings' wedges.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
            _weaponWheelwedge_1 = _weaponWheel.FindById<ControlNode>("wedge_1");
            _prizeWheelwedge_9 = _prizeWheel.FindById<ControlNode>("wedge_9");
            _weaponWheelwedge_9 = _weaponWheel.FindById<ControlNode>("wedge_9");
            _prizeWheelwedge_2 = _prizeWheel.FindById<ControlNode>("wedge_2");
            _weaponWheelwedge_2 = _weaponWheel.FindById<ControlNode>("wedge_2");
            _prizeWheelwedge_10 = _prizeWheel.FindById<ControlNode>("wedge_10");
            _weaponWheelwedge_10 = _weaponWheel.FindById<ControlNode>("wedge_10");
            _prizeWheelwedge_3 = _prizeWheel.FindById<ControlNode>("wedge_3");
            _weaponWheelwedge_3 = _weaponWheel.FindById<ControlNode>("wedge_3");
            _prizeWheelwedge_11 = _prizeWheel.FindById<ControlNode>("wedge_11");
            _weaponWheelwedge_11 = _weaponWheel.FindById<ControlNode>("wedge_11");
            _prizeWheelwedge_4 = _prizeWheel.FindById<ControlNode>("wedge_4");
            _weaponWheelwedge_4 = _weaponWheel.FindById<ControlNode>("wedge_4");
            _prizeWheelwedge_12 = _prizeWheel.FindById<ControlNode>("wedge_12");
            _weaponWheelwedge_12 = _weaponWheel.FindById<ControlNode>("wedge_12");
            _prizeWheelwedge_5 = _prizeWheel.FindById<ControlNode>("wedge_5");
            _weaponWheelwedge_5 = _weaponWheel.FindById<ControlNode>("wedge_5");
            _prizeWheelwedge_13 = _prizeWheel.FindById<ControlNode>("wedge_13");
            _weaponWheelwedge_13 = _weaponWheel.FindById<ControlNode>("wedge_13");
            _prizeWheelwedge_6 = _prizeWheel.FindById<ControlNode>("wedge_6");
            _weaponWheelwedge_6 = _weaponWheel.FindById<ControlNode>("wedge_6");
            _prizeWheelwedge_14 = _prizeWheel.FindById<ControlNode>("wedge_14");
            _weaponWheelwedge_14 = _weaponWheel.FindById<ControlNode>("wedge_14");
            _prizeWheelwedge_7 = _prizeWheel.FindById<ControlNode>("wedge_7");
            _weaponWheelwedge_7 = _weaponWheel.FindById<ControlNode>("wedge_7");
            _prizeWheelwedge_15 = _prizeWheel.FindById<ControlNode>("wedge_15");
            _weaponWheelwedge_15 = _weaponWheel.FindById<ControlNode>("wedge_15");
            _prizeWheelwedge_8 = _prizeWheel.FindById<ControlNode>("wedge_8");
            _weaponWheelwedge_8 = _weaponWheel.FindById<ControlNode>("wedge_8");
            _prizeWheelwedge_16 = _prizeWheel.FindById<ControlNode>("wedge_16");
            _weaponWheelwedge_16 = _weaponWheel.FindById<ControlNode>("wedge_16");
            // Every weapon sector has a child with the id shotType; searching inside _weapon_N
            // gives sector N's own node, which the WeaponNshotType methods then drive.
            _weapon_1shotType = _weapon_1.FindById<ControlNode>("shotType");
            _weapon_9shotType = _weapon_9.FindById<ControlNode>("shotType");
            _weapon_2shotType = _weapon_2.FindById<ControlNode>("shotType");
            _weapon_10shotType = _weapon_10.FindById<ControlNode>("shotType");
            _weapon_3shotType = _weapon_3.FindById<ControlNode>("shotType");
            _weapon_11shotType = _weapon_11.FindById<ControlNode>("shotType");
            _weapon_4shotType = _weapon_4.FindById<ControlNode>("shotType");
            _weapon_12shotType = _weapon_12.FindById<ControlNode>("shotType");
            _weapon_5shotType = _weapon_5.FindById<ControlNode>("shotType");
            _weapon_13shotType = _weapon_13.FindById<ControlNode>("shotType");
            _weapon_6shotType = _weapon_6.FindById<ControlNode>("shotType");
            _weapon_14shotType = _weapon_14.FindById<ControlNode>("shotType");
            _weapon_7shotType = _weapon_7.FindById<ControlNode>("shotType");
            _weapon_15shotType = _weapon_15.FindById<ControlNode>("shotType");
            _weapon_8shotType = _weapon_8.FindById<ControlNode>("shotType");
            _weapon_16shotType = _weapon_16.FindById<ControlNode>("shotType");
            // The same scoping applies to multiplierTxt, requested as a MultilineBitmapTextNode;
            // these become the ShotCounTextNode of each segment in OnInitialize.
            _weapon_1multiplierTxt = _weapon_1.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_9multiplierTxt = _weapon_9.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_2multiplierTxt = _weapon_2.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_10multiplierTxt = _weapon_10.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_3multiplierTxt = _weapon_3.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_11multiplierTxt = _weapon_11.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_4multiplierTxt = _weapon_4.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_12multiplierTxt = _weapon_12.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_5multiplierTxt = _weapon_5.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_13multiplierTxt = _weapon_13.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_6multiplierTxt = _weapon_6.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_14multiplierTxt = _weapon_14.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_7multiplierTxt = _weapon_7.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_15multiplierTxt = _weapon_15.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_8multiplierTxt = _weapon_8.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_16multiplierTxt = _weapon_16.FindById<MultilineBitmapTextNode>("multiplierTxt");

            // Called after every field of this class has been assigned.
            base.InitializeComponents();
        }
    }
}
