/*
 * Loads a scene with a twelve-wedge prize wheel and a twelve-wedge weapon wheel, connects them to
 * the WheelBase machinery, and exposes one-line triggers for the state machines of their nodes.
 * InitializeComponents resolves every node by id, starting from the scene object and then
 * searching inside each wheel and each prize and weapon node. OnInitialize packs those fields into
 * PrizeWheel and WeaponWheel lists ordered by wedge number, then calls the base class. The node
 * fields are shared state and stay null until InitializeComponents has run, so OnInitialize and
 * every trigger method depend on that call coming first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;
using Monosyne.Scene.V3;
using Slots.Common.Scene.UI;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.MiniGame
{
    /// <summary>
    /// The attribute ties this control to the scene object at this resource path for the wide
    /// aspect, and every id searched in InitializeComponents is looked up in that scene.
    /// </summary>
    [DynamicSceneResource("TreasureHunt/MiniGame/sceneWheel12.object", SceneAspect.Wide)]
    public class Wheel12UiControl : WheelBase
    {
        /// <summary>
        /// Top-level nodes found directly on the scene object. The two wheel nodes are also the
        /// search roots for every field declared below. The win-sector node receives show both
        /// through the async override and through the sync trigger.
        /// </summary>
        protected ControlNode _prizeWheel;
        protected ControlNode _weaponWheel;
        protected ControlNode _winSectorAnim;
        protected ControlNode _wheelSound;
        protected ControlNode _artMode;

        /// <summary>
        /// Prize-wheel children found under _prizeWheel. They are declared in interleaved order (2,
        /// 8, 3, 9, ...), matching the lookup order. OnInitialize lists them from 1 to 12, so list
        /// index i holds prize number i + 1.
        /// </summary>
        protected ControlNode _artElements33;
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
        protected ControlNode _prize_1;
        protected ControlNode _prize_7;

        /// <summary>
        /// Weapon-wheel children found under _weaponWheel. Each weapon node is the search root for
        /// its own shotType and multiplierTxt children.
        /// </summary>
        protected ControlNode _artElements11;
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
        /// Both wheels contain nodes with the same ids, wedge_1 to wedge_12. Only the wheel used as
        /// the search root tells each pair apart, and the prefix in the field name records which
        /// wheel that was.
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
        /// One artElements22 child per prize node. The same id repeats under every prize, so the
        /// parent prize node decides which one each field gets.
        /// </summary>
        protected ControlNode _prize_2artElements22;
        protected ControlNode _prize_8artElements22;
        protected ControlNode _prize_3artElements22;
        protected ControlNode _prize_9artElements22;
        protected ControlNode _prize_4artElements22;
        protected ControlNode _prize_10artElements22;
        protected ControlNode _prize_5artElements22;
        protected ControlNode _prize_11artElements22;
        protected ControlNode _prize_6artElements22;
        protected ControlNode _prize_12artElements22;
        protected ControlNode _prize_1artElements22;
        protected ControlNode _prize_7artElements22;

        /// <summary>
        /// Per-weapon shotType nodes, driven by the earth, air, fire and water triggers. They are
        /// not placed in the WeaponWheel segments built in OnInitialize.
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
        /// Multiplier text nodes, one per weapon. OnInitialize pairs each one with the weapon-wheel
        /// wedge of the same number as that segment's ShotCounTextNode.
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

        /// <summary>
        /// The control itself is the wheel node exposed to WheelBase, not _prizeWheel or
        /// _weaponWheel.
        /// </summary>
        public override AbstractNode WheelNode { get { return this; } }

        /// <summary>
        /// Passes the root node straight to WheelBase. No lookup happens here, so every node field
        /// is still null when construction ends.
        /// </summary>
        public Wheel12UiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Requires InitializeComponents to have filled the fields first; otherwise the lists below
        /// would be filled with nulls. Both wheels are assigned before base.OnInitialize is called.
        /// </summary>
        protected override void OnInitialize()
        {
            // The three prize lists run in parallel by index: entry 0 is wedge_1, prize_1 and
            // Prize1_On, and entry 11 is wedge_12, prize_12 and Prize12_On. For example, index 4
            // holds _prizeWheelwedge_5, _prize_5 and Prize5_On, which sends on to prize_5.
            // Reordering any one list breaks that pairing. Only the On triggers are listed here;
            // the Off triggers are not referenced.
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
                         new Action(Prize1_On),
                         new Action(Prize2_On),
                         new Action(Prize3_On),
                         new Action(Prize4_On),
                         new Action(Prize5_On),
                         new Action(Prize6_On),
                         new Action(Prize7_On),
                         new Action(Prize8_On),
                         new Action(Prize9_On),
                         new Action(Prize10_On),
                         new Action(Prize11_On),
                         new Action(Prize12_On)
                                  },
                Node = _prizeWheel
            };

            // Each WeaponWheelSegmentNode joins a weapon-wheel wedge with the multiplier text of
            // the same number. The segments are built in order 1 to 12, so list index i holds
            // segment i + 1.
            WeaponWheel = new WeaponWheel
            {
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>
                {
                    new WeaponWheelSegmentNode
                   {
                       // The wedge and its text come from different subtrees: the wedge was found
                       // under _weaponWheel directly, and the text inside _weapon_1.
                       WedgeNode =_weaponWheelwedge_1,
                       ShotCounTextNode = _weapon_1multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                      WedgeNode =  _weaponWheelwedge_2,
                      ShotCounTextNode = _weapon_2multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_3,
                       ShotCounTextNode = _weapon_3multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_4,
                       ShotCounTextNode = _weapon_4multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_5,
                       ShotCounTextNode = _weapon_5multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_6,
                       ShotCounTextNode = _weapon_6multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_7,
                       ShotCounTextNode = _weapon_7multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_8,
                       ShotCounTextNode = _weapon_8multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_9,
                       ShotCounTextNode = _weapon_9multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_10,
                       ShotCounTextNode = _weapon_10multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_11,
                       ShotCounTextNode = _weapon_11multiplierTxt
                   },
                   new WeaponWheelSegmentNode
                   {
                       WedgeNode =_weaponWheelwedge_12,
                       ShotCounTextNode = _weapon_12multiplierTxt
                   }
                }
            };
            // Called only after PrizeWheel and WeaponWheel are set, so both are already assigned
            // when the base implementation runs.
            base.OnInitialize();
        }

        /// <summary>
        /// Returns the task from posting show to the win-sector node, so the caller can await it.
        /// WinSectorAnim_Show sends the same event through SendEvent and returns nothing.
        /// </summary>
        protected override Task ShowSpotedAnimation()
        {
            return _winSectorAnim.PostStateMachineEventAsync("show");
        }

        /// <summary>
        /// Every trigger method sends one fixed event string to one node's StateMachine. The
        /// strings match the constants in States but are written out as literals.
        /// </summary>
        public void ArtElements33_Default()
        {
            _artElements33.StateMachine.SendEvent("default");
        }

        public void ArtElements33_Pras()
        {
            _artElements33.StateMachine.SendEvent("pras");
        }

        /// <summary>
        /// Each prize number has an Off/On pair on the prize node and a Default/Pras pair on its
        /// artElements22 child. The groups follow the same interleaved order as the fields (2, 8,
        /// 3, 9, ...).
        /// </summary>
        public void Prize2_Off()
        {
            _prize_2.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Prize2_On is the delegate OnInitialize stores at PrizeStates index 1.
        /// </summary>
        public void Prize2_On()
        {
            _prize_2.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Targets the artElements22 child found inside prize_2, not prize_2 itself.
        /// </summary>
        public void Prize2artElements22_Default()
        {
            _prize_2artElements22.StateMachine.SendEvent("default");
        }

        public void Prize2artElements22_Pras()
        {
            _prize_2artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize8_Off()
        {
            _prize_8.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Prize8_On sits at PrizeStates index 7, although its method comes second in this file.
        /// </summary>
        public void Prize8_On()
        {
            _prize_8.StateMachine.SendEvent("on");
        }

        public void Prize8artElements22_Default()
        {
            _prize_8artElements22.StateMachine.SendEvent("default");
        }

        public void Prize8artElements22_Pras()
        {
            _prize_8artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize3_Off()
        {
            _prize_3.StateMachine.SendEvent("off");
        }

        public void Prize3_On()
        {
            _prize_3.StateMachine.SendEvent("on");
        }

        public void Prize3artElements22_Default()
        {
            _prize_3artElements22.StateMachine.SendEvent("default");
        }

        public void Prize3artElements22_Pras()
        {
            _prize_3artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize9_Off()
        {
            _prize_9.StateMachine.SendEvent("off");
        }

        public void Prize9_On()
        {
            _prize_9.StateMachine.SendEvent("on");
        }

        public void Prize9artElements22_Default()
        {
            _prize_9artElements22.StateMachine.SendEvent("default");
        }

        public void Prize9artElements22_Pras()
        {
            _prize_9artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize4_Off()
        {
            _prize_4.StateMachine.SendEvent("off");
        }

        /// <summary>
        /// Prize4_On is PrizeStates index 3.
        /// </summary>
        public void Prize4_On()
        {
            _prize_4.StateMachine.SendEvent("on");
        }

        public void Prize4artElements22_Default()
        {
            _prize_4artElements22.StateMachine.SendEvent("default");
        }

        public void Prize4artElements22_Pras()
        {
            _prize_4artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize10_Off()
        {
            _prize_10.StateMachine.SendEvent("off");
        }

        public void Prize10_On()
        {
            _prize_10.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Targets the artElements22 found under prize_10, distinct from the artElements22 under
        /// every other prize.
        /// </summary>
        public void Prize10artElements22_Default()
        {
            _prize_10artElements22.StateMachine.SendEvent("default");
        }

        public void Prize10artElements22_Pras()
        {
            _prize_10artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize5_Off()
        {
            _prize_5.StateMachine.SendEvent("off");
        }

        public void Prize5_On()
        {
            _prize_5.StateMachine.SendEvent("on");
        }

        public void Prize5artElements22_Default()
        {
            _prize_5artElements22.StateMachine.SendEvent("default");
        }

        public void Prize5artElements22_Pras()
        {
            _prize_5artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize11_Off()
        {
            _prize_11.StateMachine.SendEvent("off");
        }

        public void Prize11_On()
        {
            _prize_11.StateMachine.SendEvent("on");
        }

        public void Prize11artElements22_Default()
        {
            _prize_11artElements22.StateMachine.SendEvent("default");
        }

        public void Prize11artElements22_Pras()
        {
            _prize_11artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize6_Off()
        {
            _prize_6.StateMachine.SendEvent("off");
        }

        public void Prize6_On()
        {
            _prize_6.StateMachine.SendEvent("on");
        }

        public void Prize6artElements22_Default()
        {
            _prize_6artElements22.StateMachine.SendEvent("default");
        }

        public void Prize6artElements22_Pras()
        {
            _prize_6artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize12_Off()
        {
            _prize_12.StateMachine.SendEvent("off");
        }

        public void Prize12_On()
        {
            _prize_12.StateMachine.SendEvent("on");
        }

        public void Prize12artElements22_Default()
        {
            _prize_12artElements22.StateMachine.SendEvent("default");
        }

        public void Prize12artElements22_Pras()
        {
            _prize_12artElements22.StateMachine.SendEvent("pras");
        }

        /// <summary>
        /// Prize 1 comes last in this sequence, yet Prize1_On is PrizeStates index 0; the order in
        /// which the methods are declared has no effect on that list.
        /// </summary>
        public void Prize1_Off()
        {
            _prize_1.StateMachine.SendEvent("off");
        }

        public void Prize1_On()
        {
            _prize_1.StateMachine.SendEvent("on");
        }

        public void Prize1artElements22_Default()
        {
            _prize_1artElements22.StateMachine.SendEvent("default");
        }

        public void Prize1artElements22_Pras()
        {
            _prize_1artElements22.StateMachine.SendEvent("pras");
        }

        public void Prize7_Off()
        {
            _prize_7.StateMachine.SendEvent("off");
        }

        public void Prize7_On()
        {
            _prize_7.StateMachine.SendEvent("on");
        }

        public void Prize7artElements22_Default()
        {
            _prize_7artElements22.StateMachine.SendEvent("default");
        }

        public void Prize7artElements22_Pras()
        {
            _prize_7artElements22.StateMachine.SendEvent("pras");
        }

        /// <summary>
        /// The weapon-wheel counterpart of ArtElements33: this node was found under _weaponWheel,
        /// not _prizeWheel.
        /// </summary>
        public void ArtElements11_Default()
        {
            _artElements11.StateMachine.SendEvent("default");
        }

        public void ArtElements11_Pras()
        {
            _artElements11.StateMachine.SendEvent("pras");
        }

        /// <summary>
        /// Four triggers per weapon, one per shot type. These methods are the only code here that
        /// touches the shotType nodes.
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

        public void Weapon1shotType_Water()
        {
            _weapon_1shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Weapon groups follow the same interleaved order as the fields: 1, 7, 2, 8, 3, 9, and so
        /// on up to 12.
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

        /// <summary>
        /// Weapon 10's shotType node, found under _weapon_10. It is separate from the weapon-wheel
        /// wedge_10 used in segment index 9.
        /// </summary>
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

        public void Weapon12shotType_Water()
        {
            _weapon_12shotType.StateMachine.SendEvent("water");
        }

        /// <summary>
        /// Sends default to the win-sector node, the same node ShowSpotedAnimation posts show to.
        /// </summary>
        public void WinSectorAnim_Default()
        {
            _winSectorAnim.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// The synchronous form of the event ShowSpotedAnimation posts. Use the override when the
        /// caller needs a Task.
        /// </summary>
        public void WinSectorAnim_Show()
        {
            _winSectorAnim.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// artMode was found directly on the scene object, outside both wheels.
        /// </summary>
        public void ArtMode_Default()
        {
            _artMode.StateMachine.SendEvent("default");
        }

        public void ArtMode_Pras()
        {
            _artMode.StateMachine.SendEvent("pras");
        }

        /// <summary>
        /// Order matters here. Each parent node is resolved before any lookup that searches inside
        /// it, for example _prizeWheel before prize_2, and prize_2 before its artElements22.
        /// base.InitializeComponents is called only after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Only these five lookups search from _sceneObject; every later lookup searches below
            // a node found here or under one of them.
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            _artMode = _sceneObject.FindById<ControlNode>("artMode");
            // Searched under _prizeWheel, so this id only has to be unique within that wheel.
            _artElements33 = _prizeWheel.FindById<ControlNode>("artElements33");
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
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_7 = _prizeWheel.FindById<ControlNode>("prize_7");
            // Searched under _weaponWheel, just as the prize-side nodes are searched under
            // _prizeWheel.
            _artElements11 = _weaponWheel.FindById<ControlNode>("artElements11");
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
            // The wedge_N ids repeat in both wheels, and the search root alone decides which node
            // each field receives.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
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
            // artElements22 repeats under every prize node, so each lookup starts from its own
            // prize field set above.
            _prize_2artElements22 = _prize_2.FindById<ControlNode>("artElements22");
            _prize_8artElements22 = _prize_8.FindById<ControlNode>("artElements22");
            _prize_3artElements22 = _prize_3.FindById<ControlNode>("artElements22");
            _prize_9artElements22 = _prize_9.FindById<ControlNode>("artElements22");
            _prize_4artElements22 = _prize_4.FindById<ControlNode>("artElements22");
            _prize_10artElements22 = _prize_10.FindById<ControlNode>("artElements22");
            _prize_5artElements22 = _prize_5.FindById<ControlNode>("artElements22");
            _prize_11artElements22 = _prize_11.FindById<ControlNode>("artElements22");
            _prize_6artElements22 = _prize_6.FindById<ControlNode>("artElements22");
            _prize_12artElements22 = _prize_12.FindById<ControlNode>("artElements22");
            _prize_1artElements22 = _prize_1.FindById<ControlNode>("artElements22");
            _prize_7artElements22 = _prize_7.FindById<ControlNode>("artElements22");
            // Each weapon field must already be set here, because it is the search root for its
            // shotType child and, below, its multiplierTxt child.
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
            // A typed lookup for MultilineBitmapTextNode, unlike the ControlNode lookups above.
            // These nodes become each segment's ShotCounTextNode in OnInitialize.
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
            // Called last, after every field has been filled.
            base.InitializeComponents();
        }

        /// <summary>
        /// Names every event string sent by the trigger methods and by ShowSpotedAnimation. The
        /// methods use matching literals rather than these constants, so renaming an event means
        /// changing both places.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Sent to ArtElements33, ArtElements11, each artElements22, the win-sector node and
            /// artMode.
            /// </summary>
            public const string Default = "default";
            /// <summary>
            /// Sent to the same nodes as Default, except the win-sector node.
            /// </summary>
            public const string Pras = "pras";
            /// <summary>
            /// Only the prize nodes receive off and on; PrizeStates uses the on event alone.
            /// </summary>
            public const string Off = "off";
            public const string On = "on";
            /// <summary>
            /// The four shot-type events go only to the shotType nodes.
            /// </summary>
            public const string Earth = "earth";
            public const string Air = "air";
            public const string Fire = "fire";
            public const string Water = "water";
            /// <summary>
            /// Sent only to the win-sector node, either through SendEvent or posted by
            /// ShowSpotedAnimation.
            /// </summary>
            public const string Show = "show";
        }
    }
}
