/*
 * Builds a twelve-slot double wheel, a prize wheel over a weapon wheel, from named scene nodes and
 * hands it to the shared wheel logic in WheelBase. InitializeComponents finds every node by id
 * under the scene object, and OnInitialize then packs those fields into a PrizeWheel and a
 * WeaponWheel whose lists run in slot order 1 to 12. Each prize slot has an On/Off method pair and
 * each weapon slot has four shot-type methods, and each of these sends one fixed event string to
 * that slot node's state machine. The On and shot-type methods are also passed as delegates.
 * OnInitialize reads fields that only InitializeComponents assigns, so the lookups must run first
 * or the lists would hold null nodes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Slots.Common.GuardianGame;
using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.MiniGame.Wheels
{
    /// <summary>
    /// The attribute names the scene resource this control is built from; every id looked up in
    /// InitializeComponents must exist in that scene, under the parent node it is searched from.
    /// </summary>
    [DynamicSceneResource("{FourKingdoms}/MiniGame/sceneWheel12.object", SceneAspect.Responsive)]
    public class Wheel12UiControl : WheelBase
    {
        #region Node Accessors
        /// <summary>
        /// The four top-level nodes are looked up directly on the scene object. The prize, weapon
        /// and win-sector nodes are also the search roots for the nested nodes below, so they are
        /// found first.
        /// </summary>
        protected ControlNode _prizeWheel;
        protected ControlNode _weaponWheel;
        protected ControlNode _winSectorAnim;
        protected ControlNode _wheelSound;
        /// <summary>
        /// The twelve prize slot nodes are declared in the order 1, 7, 2, 8 and so on, but that
        /// order has no effect. Only the order of the lists built in OnInitialize decides which
        /// index a slot gets.
        /// </summary>
        protected ControlNode _prize_1;
        protected ControlNode _prize_7;
        protected ControlNode _prize_2;
        protected ControlNode _prize_8;
        protected ControlNode _prize_3;
        protected ControlNode _prize_9;
        protected ControlNode _prize_4;
        protected ControlNode _prize_10;
        protected ControlNode _prize_5;
        protected ControlNode _prize_11;
        protected ControlNode _prize_6;
        protected ControlNode _prize_12;
        /// <summary>
        /// The twelve weapon slot nodes are searched under _weaponWheel. Each one is in turn the
        /// parent for its own shotType and multiplierTxt nodes.
        /// </summary>
        protected ControlNode _weapon_1;
        protected ControlNode _weapon_7;
        protected ControlNode _weapon_2;
        protected ControlNode _weapon_8;
        protected ControlNode _weapon_3;
        protected ControlNode _weapon_9;
        protected ControlNode _weapon_4;
        protected ControlNode _weapon_10;
        protected ControlNode _weapon_5;
        protected ControlNode _weapon_11;
        protected ControlNode _weapon_6;
        protected ControlNode _weapon_12;
        /// <summary>
        /// Found inside _winSectorAnim rather than at scene level, so it depends on that node being
        /// looked up first.
        /// </summary>
        protected ContainerNode _chargeFx;
        /// <summary>
        /// Wedge fields come in pairs: both wheels use the same ids wedge_1 to wedge_12. The prize
        /// or weapon prefix reflects which wheel node the search was scoped to.
        /// </summary>
        protected ControlNode _prizeWheelwedge_1;
        protected ControlNode _weaponWheelwedge_1;
        protected ControlNode _prizeWheelwedge_7;
        protected ControlNode _weaponWheelwedge_7;
        protected ControlNode _prizeWheelwedge_2;
        protected ControlNode _weaponWheelwedge_2;
        protected ControlNode _prizeWheelwedge_8;
        protected ControlNode _weaponWheelwedge_8;
        protected ControlNode _prizeWheelwedge_3;
        protected ControlNode _weaponWheelwedge_3;
        protected ControlNode _prizeWheelwedge_9;
        protected ControlNode _weaponWheelwedge_9;
        protected ControlNode _prizeWheelwedge_4;
        protected ControlNode _weaponWheelwedge_4;
        protected ControlNode _prizeWheelwedge_10;
        protected ControlNode _weaponWheelwedge_10;
        protected ControlNode _prizeWheelwedge_5;
        protected ControlNode _weaponWheelwedge_5;
        protected ControlNode _prizeWheelwedge_11;
        protected ControlNode _weaponWheelwedge_11;
        protected ControlNode _prizeWheelwedge_6;
        protected ControlNode _weaponWheelwedge_6;
        protected ControlNode _prizeWheelwedge_12;
        protected ControlNode _weaponWheelwedge_12;
        /// <summary>
        /// Per-slot shot-type nodes. Each one is the target of four methods that send earth, air,
        /// fire or water to its state machine.
        /// </summary>
        protected ControlNode _weapon_1shotType;
        protected ControlNode _weapon_7shotType;
        protected ControlNode _weapon_2shotType;
        protected ControlNode _weapon_8shotType;
        protected ControlNode _weapon_3shotType;
        protected ControlNode _weapon_9shotType;
        protected ControlNode _weapon_4shotType;
        protected ControlNode _weapon_10shotType;
        protected ControlNode _weapon_5shotType;
        protected ControlNode _weapon_11shotType;
        protected ControlNode _weapon_6shotType;
        protected ControlNode _weapon_12shotType;
        /// <summary>
        /// Per-slot text nodes, handed to each weapon segment as ShotCounTextNode.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_1multiplierTxt;
        protected MultilineBitmapTextNode _weapon_7multiplierTxt;
        protected MultilineBitmapTextNode _weapon_2multiplierTxt;
        protected MultilineBitmapTextNode _weapon_8multiplierTxt;
        protected MultilineBitmapTextNode _weapon_3multiplierTxt;
        protected MultilineBitmapTextNode _weapon_9multiplierTxt;
        protected MultilineBitmapTextNode _weapon_4multiplierTxt;
        protected MultilineBitmapTextNode _weapon_10multiplierTxt;
        protected MultilineBitmapTextNode _weapon_5multiplierTxt;
        protected MultilineBitmapTextNode _weapon_11multiplierTxt;
        protected MultilineBitmapTextNode _weapon_6multiplierTxt;
        protected MultilineBitmapTextNode _weapon_12multiplierTxt;
        #endregion

        #region IWheelController Members
        /// <summary>
        /// Satisfies the wheel controller member by returning the control itself, so the root of
        /// this scene object serves as the wheel node.
        /// </summary>
        public override AbstractNode WheelNode
        {
            get { return this; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the root node to WheelBase and does nothing else. Node fields stay null until
        /// InitializeComponents runs.
        /// </summary>
        public Wheel12UiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Builds both wheel models from the looked-up fields and only then calls the base step, so
        /// that step sees PrizeWheel and WeaponWheel already set.
        /// </summary>
        protected override void OnInitialize()
        {
            // Wedges, PrizeNodes and PrizeStates are filled in the same slot order, so one index
            // refers to the same slot in all three. For example, index 0 is wedge_1, prize_1 and
            // Prize1_On, and index 6 is wedge_7, prize_7 and Prize7_On. Reordering one list
            // without the others would pair a wedge with the wrong prize.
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
                    _prizeWheelwedge_10,
                    _prizeWheelwedge_11,
                    _prizeWheelwedge_12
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
                    _prize_12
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
                    Prize10_On,
                    Prize11_On,
                    Prize12_On
                },
                Node = _prizeWheel
            };

            // Twelve segment entries in slot order 1 to 12. Each entry bundles one slot's weapon
            // wedge, its multiplier text node and its element-to-event map, so SegmentNodes[0] is
            // slot 1 and SegmentNodes[11] is slot 12.
            WeaponWheel = new WeaponWheel
            {
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>()
                {
                    new WeaponWheelSegmentNode
                    {
                        // Maps each guardian type to the shot-type method of this slot. Arena has
                        // no event of its own and reuses the Water method, so an Arena entry sends
                        // "water" to the slot's shotType node.
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon1shotType_Earth },
                            { GuardianNameType.Air, Weapon1shotType_Air },
                            { GuardianNameType.Fire, Weapon1shotType_Fire },
                            { GuardianNameType.Water, Weapon1shotType_Water },
                            { GuardianNameType.Arena, Weapon1shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_1,
                        ShotCounTextNode = _weapon_1multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon2shotType_Earth },
                            { GuardianNameType.Air, Weapon2shotType_Air },
                            { GuardianNameType.Fire, Weapon2shotType_Fire },
                            { GuardianNameType.Water, Weapon2shotType_Water },
                            { GuardianNameType.Arena, Weapon2shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_2,
                        ShotCounTextNode = _weapon_2multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon3shotType_Earth },
                            { GuardianNameType.Air, Weapon3shotType_Air },
                            { GuardianNameType.Fire, Weapon3shotType_Fire },
                            { GuardianNameType.Water, Weapon3shotType_Water },
                            { GuardianNameType.Arena, Weapon3shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_3,
                        ShotCounTextNode = _weapon_3multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon4shotType_Earth },
                            { GuardianNameType.Air, Weapon4shotType_Air },
                            { GuardianNameType.Fire, Weapon4shotType_Fire },
                            { GuardianNameType.Water, Weapon4shotType_Water },
                            { GuardianNameType.Arena, Weapon4shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_4,
                        ShotCounTextNode = _weapon_4multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon5shotType_Earth },
                            { GuardianNameType.Air, Weapon5shotType_Air },
                            { GuardianNameType.Fire, Weapon5shotType_Fire },
                            { GuardianNameType.Water, Weapon5shotType_Water },
                            { GuardianNameType.Arena, Weapon5shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_5,
                        ShotCounTextNode = _weapon_5multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon6shotType_Earth },
                            { GuardianNameType.Air, Weapon6shotType_Air },
                            { GuardianNameType.Fire, Weapon6shotType_Fire },
                            { GuardianNameType.Water, Weapon6shotType_Water },
                            { GuardianNameType.Arena, Weapon6shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_6,
                        ShotCounTextNode = _weapon_6multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon7shotType_Earth },
                            { GuardianNameType.Air, Weapon7shotType_Air },
                            { GuardianNameType.Fire, Weapon7shotType_Fire },
                            { GuardianNameType.Water, Weapon7shotType_Water },
                            { GuardianNameType.Arena, Weapon7shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_7,
                        ShotCounTextNode = _weapon_7multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon8shotType_Earth },
                            { GuardianNameType.Air, Weapon8shotType_Air },
                            { GuardianNameType.Fire, Weapon8shotType_Fire },
                            { GuardianNameType.Water, Weapon8shotType_Water },
                            { GuardianNameType.Arena, Weapon8shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_8,
                        ShotCounTextNode = _weapon_8multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon9shotType_Earth },
                            { GuardianNameType.Air, Weapon9shotType_Air },
                            { GuardianNameType.Fire, Weapon9shotType_Fire },
                            { GuardianNameType.Water, Weapon9shotType_Water },
                            { GuardianNameType.Arena, Weapon9shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_9,
                        ShotCounTextNode = _weapon_9multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon10shotType_Earth },
                            { GuardianNameType.Air, Weapon10shotType_Air },
                            { GuardianNameType.Fire, Weapon10shotType_Fire },
                            { GuardianNameType.Water, Weapon10shotType_Water },
                            { GuardianNameType.Arena, Weapon10shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_10,
                        ShotCounTextNode = _weapon_10multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon11shotType_Earth },
                            { GuardianNameType.Air, Weapon11shotType_Air },
                            { GuardianNameType.Fire, Weapon11shotType_Fire },
                            { GuardianNameType.Water, Weapon11shotType_Water },
                            { GuardianNameType.Arena, Weapon11shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_11,
                        ShotCounTextNode = _weapon_11multiplierTxt
                    },
                    new WeaponWheelSegmentNode
                    {
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>
                        {
                            { GuardianNameType.Earth, Weapon12shotType_Earth },
                            { GuardianNameType.Air, Weapon12shotType_Air },
                            { GuardianNameType.Fire, Weapon12shotType_Fire },
                            { GuardianNameType.Water, Weapon12shotType_Water },
                            { GuardianNameType.Arena, Weapon12shotType_Water }
                        },
                        WedgeNode = _weaponWheelwedge_12,
                        ShotCounTextNode = _weapon_12multiplierTxt
                    }
                }
            };
            // Runs after both wheel objects are assigned, so anything the base step reads from
            // PrizeWheel or WeaponWheel is already in place.
            base.OnInitialize();
        }

        /// <summary>
        /// The override that WheelBase calls to play the highlight on the selected sector. The
        /// returned task lets the caller wait for it.
        /// </summary>
        protected override Task ShowSpotedAnimation()
        {
            // Uses the async post rather than SendEvent, unlike WinSectorAnim_Show, and returns
            // its task so the caller can await the transition. If _winSectorAnim was never looked
            // up, this throws on a null node.
            return _winSectorAnim.PostStateMachineEventAsync("show");
        }

        /// <summary>
        /// Each prize slot has an Off/On pair that sends "off" or "on" to that slot's state
        /// machine. Only the On methods are placed in PrizeStates, at the index matching their slot
        /// number minus one.
        /// </summary>
        public void Prize1_Off()
        {
            _prize_1.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Referenced as PrizeStates[0] in OnInitialize. Renaming or removing it also breaks that
        /// list.
        /// </summary>
        public void Prize1_On()
        {
            _prize_1.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Slot 7 pair. Its On method sits at PrizeStates[6], because the list is in numeric order
        /// and not in the interleaved order of these methods.
        /// </summary>
        public void Prize7_Off()
        {
            _prize_7.StateMachine.SendEvent("off");
        }

        public void Prize7_On()
        {
            _prize_7.StateMachine.SendEvent("on");
        }

        public void Prize2_Off()
        {
            _prize_2.StateMachine.SendEvent("off");
        }

        public void Prize2_On()
        {
            _prize_2.StateMachine.SendEvent("on");
        }

        public void Prize8_Off()
        {
            _prize_8.StateMachine.SendEvent("off");
        }

        public void Prize8_On()
        {
            _prize_8.StateMachine.SendEvent("on");
        }

        public void Prize3_Off()
        {
            _prize_3.StateMachine.SendEvent("off");
        }

        public void Prize3_On()
        {
            _prize_3.StateMachine.SendEvent("on");
        }

        public void Prize9_Off()
        {
            _prize_9.StateMachine.SendEvent("off");
        }

        public void Prize9_On()
        {
            _prize_9.StateMachine.SendEvent("on");
        }

        public void Prize4_Off()
        {
            _prize_4.StateMachine.SendEvent("off");
        }

        public void Prize4_On()
        {
            _prize_4.StateMachine.SendEvent("on");
        }

        public void Prize10_Off()
        {
            _prize_10.StateMachine.SendEvent("off");
        }

        public void Prize10_On()
        {
            _prize_10.StateMachine.SendEvent("on");
        }

        public void Prize5_Off()
        {
            _prize_5.StateMachine.SendEvent("off");
        }

        public void Prize5_On()
        {
            _prize_5.StateMachine.SendEvent("on");
        }

        public void Prize11_Off()
        {
            _prize_11.StateMachine.SendEvent("off");
        }

        public void Prize11_On()
        {
            _prize_11.StateMachine.SendEvent("on");
        }

        public void Prize6_Off()
        {
            _prize_6.StateMachine.SendEvent("off");
        }

        public void Prize6_On()
        {
            _prize_6.StateMachine.SendEvent("on");
        }

        public void Prize12_Off()
        {
            _prize_12.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// The last prize handler. It is PrizeStates[11], the final entry of the twelve.
        /// </summary>
        public void Prize12_On()
        {
            _prize_12.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Shot-type methods come four per weapon slot and each sends one element event to that
        /// slot's shotType node. They are reached through the ShotTypeStates map of the matching
        /// segment.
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
        /// Serves both the Water and the Arena keys of segment 1's map, so it runs for either
        /// guardian type.
        /// </summary>
        public void Weapon1shotType_Water()
        {
            _weapon_1shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Slot 7 handlers feed SegmentNodes[6]. The method order here follows the interleaved
        /// field order, not the list order.
        /// </summary>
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

        public void Weapon7shotType_Water()
        {
            _weapon_7shotType.StateMachine.SendEvent("water");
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
        /// Like every Water method, this one is mapped for both Water and Arena in its segment,
        /// here SegmentNodes[7].
        /// </summary>
        public void Weapon8shotType_Water()
        {
            _weapon_8shotType.StateMachine.SendEvent("water");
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

        public void Weapon9shotType_Water()
        {
            _weapon_9shotType.StateMachine.SendEvent("water");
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

        public void Weapon10shotType_Water()
        {
            _weapon_10shotType.StateMachine.SendEvent("water");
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

        public void Weapon11shotType_Earth()
        {
            _weapon_11shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon11shotType_Air()
        {
            _weapon_11shotType.StateMachine.SendEvent("air");
        }

        public void Weapon11shotType_Fire()
        {
            _weapon_11shotType.StateMachine.SendEvent("fire");
        }

        public void Weapon11shotType_Water()
        {
            _weapon_11shotType.StateMachine.SendEvent("water");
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

        public void Weapon12shotType_Earth()
        {
            _weapon_12shotType.StateMachine.SendEvent("earth");
        }

        public void Weapon12shotType_Air()
        {
            _weapon_12shotType.StateMachine.SendEvent("air");
        }

        public void Weapon12shotType_Fire()
        {
            _weapon_12shotType.StateMachine.SendEvent("fire");
        }

        /// <summary>
        /// The last shot-type handler, used by SegmentNodes[11] for both Water and Arena.
        /// </summary>
        public void Weapon12shotType_Water()
        {
            _weapon_12shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Sends "default" synchronously to the win-sector state machine. Nothing in this class
        /// calls it; it is the counterpart of the "show" event used by ShowSpotedAnimation.
        /// </summary>
        public void WinSectorAnim_Default()
        {
            _winSectorAnim.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Sends the same "show" event as ShowSpotedAnimation, but through SendEvent, so it returns
        /// nothing that can be awaited.
        /// </summary>
        public void WinSectorAnim_Show()
        {
            _winSectorAnim.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// Fills every node field from the scene, then calls the base version. The order of the
        /// lookups matters: each nested search needs its parent field already set, or it
        /// dereferences null.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Top-level ids are resolved against _sceneObject. Every later lookup goes through one
            // of these four nodes or through a weapon slot node.
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            // Prize slots are searched only under _prizeWheel, so an id with the same name
            // elsewhere in the scene is not picked up.
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_7 = _prizeWheel.FindById<ControlNode>("prize_7");
            _prize_2 = _prizeWheel.FindById<ControlNode>("prize_2");
            _prize_8 = _prizeWheel.FindById<ControlNode>("prize_8");
            _prize_3 = _prizeWheel.FindById<ControlNode>("prize_3");
            _prize_9 = _prizeWheel.FindById<ControlNode>("prize_9");
            _prize_4 = _prizeWheel.FindById<ControlNode>("prize_4");
            _prize_10 = _prizeWheel.FindById<ControlNode>("prize_10");
            _prize_5 = _prizeWheel.FindById<ControlNode>("prize_5");
            _prize_11 = _prizeWheel.FindById<ControlNode>("prize_11");
            _prize_6 = _prizeWheel.FindById<ControlNode>("prize_6");
            _prize_12 = _prizeWheel.FindById<ControlNode>("prize_12");
            // Weapon slots must be found before the shotType and multiplierTxt lookups further
            // down, which search inside each of them.
            _weapon_1 = _weaponWheel.FindById<ControlNode>("weapon_1");
            _weapon_7 = _weaponWheel.FindById<ControlNode>("weapon_7");
            _weapon_2 = _weaponWheel.FindById<ControlNode>("weapon_2");
            _weapon_8 = _weaponWheel.FindById<ControlNode>("weapon_8");
            _weapon_3 = _weaponWheel.FindById<ControlNode>("weapon_3");
            _weapon_9 = _weaponWheel.FindById<ControlNode>("weapon_9");
            _weapon_4 = _weaponWheel.FindById<ControlNode>("weapon_4");
            _weapon_10 = _weaponWheel.FindById<ControlNode>("weapon_10");
            _weapon_5 = _weaponWheel.FindById<ControlNode>("weapon_5");
            _weapon_11 = _weaponWheel.FindById<ControlNode>("weapon_11");
            _weapon_6 = _weaponWheel.FindById<ControlNode>("weapon_6");
            _weapon_12 = _weaponWheel.FindById<ControlNode>("weapon_12");
            // Must come after _winSectorAnim is assigned, because the search starts from that
            // node.
            _chargeFx = _winSectorAnim.FindById<ContainerNode>("chargeFx");
            // The ids wedge_1 to wedge_12 exist under both wheels, so the parent node on the left
            // of FindById is the only thing that separates a prize wedge from a weapon wedge.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
            // Same id as the line above, resolved under _weaponWheel instead, which gives the
            // weapon wheel's first wedge.
            _weaponWheelwedge_1 = _weaponWheel.FindById<ControlNode>("wedge_1");
            _prizeWheelwedge_7 = _prizeWheel.FindById<ControlNode>("wedge_7");
            _weaponWheelwedge_7 = _weaponWheel.FindById<ControlNode>("wedge_7");
            _prizeWheelwedge_2 = _prizeWheel.FindById<ControlNode>("wedge_2");
            _weaponWheelwedge_2 = _weaponWheel.FindById<ControlNode>("wedge_2");
            _prizeWheelwedge_8 = _prizeWheel.FindById<ControlNode>("wedge_8");
            _weaponWheelwedge_8 = _weaponWheel.FindById<ControlNode>("wedge_8");
            _prizeWheelwedge_3 = _prizeWheel.FindById<ControlNode>("wedge_3");
            _weaponWheelwedge_3 = _weaponWheel.FindById<ControlNode>("wedge_3");
            _prizeWheelwedge_9 = _prizeWheel.FindById<ControlNode>("wedge_9");
            _weaponWheelwedge_9 = _weaponWheel.FindById<ControlNode>("wedge_9");
            _prizeWheelwedge_4 = _prizeWheel.FindById<ControlNode>("wedge_4");
            _weaponWheelwedge_4 = _weaponWheel.FindById<ControlNode>("wedge_4");
            _prizeWheelwedge_10 = _prizeWheel.FindById<ControlNode>("wedge_10");
            _weaponWheelwedge_10 = _weaponWheel.FindById<ControlNode>("wedge_10");
            _prizeWheelwedge_5 = _prizeWheel.FindById<ControlNode>("wedge_5");
            _weaponWheelwedge_5 = _weaponWheel.FindById<ControlNode>("wedge_5");
            _prizeWheelwedge_11 = _prizeWheel.FindById<ControlNode>("wedge_11");
            _weaponWheelwedge_11 = _weaponWheel.FindById<ControlNode>("wedge_11");
            _prizeWheelwedge_6 = _prizeWheel.FindById<ControlNode>("wedge_6");
            _weaponWheelwedge_6 = _weaponWheel.FindById<ControlNode>("wedge_6");
            _prizeWheelwedge_12 = _prizeWheel.FindById<ControlNode>("wedge_12");
            _weaponWheelwedge_12 = _weaponWheel.FindById<ControlNode>("wedge_12");
            // Every weapon slot has a child with the same id, shotType. Scoping the search to
            // _weapon_N gives each slot its own node.
            _weapon_1shotType = _weapon_1.FindById<ControlNode>("shotType");
            _weapon_7shotType = _weapon_7.FindById<ControlNode>("shotType");
            _weapon_2shotType = _weapon_2.FindById<ControlNode>("shotType");
            _weapon_8shotType = _weapon_8.FindById<ControlNode>("shotType");
            _weapon_3shotType = _weapon_3.FindById<ControlNode>("shotType");
            _weapon_9shotType = _weapon_9.FindById<ControlNode>("shotType");
            _weapon_4shotType = _weapon_4.FindById<ControlNode>("shotType");
            _weapon_10shotType = _weapon_10.FindById<ControlNode>("shotType");
            _weapon_5shotType = _weapon_5.FindById<ControlNode>("shotType");
            _weapon_11shotType = _weapon_11.FindById<ControlNode>("shotType");
            _weapon_6shotType = _weapon_6.FindById<ControlNode>("shotType");
            _weapon_12shotType = _weapon_12.FindById<ControlNode>("shotType");
            // Same scheme as shotType: multiplierTxt is one shared id, resolved under each weapon
            // slot in turn.
            _weapon_1multiplierTxt = _weapon_1.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_7multiplierTxt = _weapon_7.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_2multiplierTxt = _weapon_2.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_8multiplierTxt = _weapon_8.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_3multiplierTxt = _weapon_3.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_9multiplierTxt = _weapon_9.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_4multiplierTxt = _weapon_4.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_10multiplierTxt = _weapon_10.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_5multiplierTxt = _weapon_5.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_11multiplierTxt = _weapon_11.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_6multiplierTxt = _weapon_6.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_12multiplierTxt = _weapon_12.FindById<MultilineBitmapTextNode>("multiplierTxt");

            // Called after all fields are set, so the base step runs with the full node set
            // available.
            base.InitializeComponents();
        }
        #endregion
        
        #region Nested Types
        /// <summary>
        /// Names the event strings used in this class. The methods above pass the literal strings,
        /// not these constants, so changing a constant here does not change the events they send.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// The pair used by the PrizeN_On and PrizeN_Off methods on the prize slot nodes.
            /// </summary>
            public const string Off = "off";
            public const string On = "on";
            /// <summary>
            /// The four element events used by the shot-type methods. There is no Arena constant,
            /// because Arena reuses the water event.
            /// </summary>
            public const string Earth = "earth";
            public const string Air = "air";
            public const string Fire = "fire";
            public const string Water = "water";
            /// <summary>
            /// Events for the win-sector node. Show is also the event posted by
            /// ShowSpotedAnimation.
            /// </summary>
            public const string Default = "default";
            public const string Show = "show";
        }
        #endregion
    }
}
