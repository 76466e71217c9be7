/*
 * Binds a four-wedge prize wheel and a four-segment weapon wheel from a scene object to the wheel
 * models used by WheelBase. InitializeComponents first looks up every node by id, scoping each
 * child search under its parent node. OnInitialize then packs those nodes and the per-prize and
 * per-guardian state-switch methods into PrizeWheel and WeaponWheel. The public methods each fire
 * one fixed event on one node's state machine, and ShowSpotedAnimation awaits the "show" event on
 * the win-sector node.
 */
using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.GuardianGame;
using Slots.Common.Scene.Resources;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.MiniGame.Wheels
{
    /// <summary>
    /// Ties this control to the scene resource at this path; the braced segment is kept exactly as
    /// written.
    /// </summary>
    [DynamicSceneResource("{LantavexJourney}/MiniGame/sceneWheel4.object")]
    
    public class Wheel4UiControl : Common.UI.UserInterface.MonsterMiniGame.WheelBase
    {
        /// <summary>
        /// Root of the prize wheel; the prize, wedge and related lookups search beneath it, so it
        /// must be found before them.
        /// </summary>
        protected ControlNode _prizeWheel;

        /// <summary>
        /// Root of the weapon wheel; the weapon and wedge lookups search beneath it.
        /// </summary>
        protected ControlNode _weaponWheel;

        /// <summary>
        /// Win-sector animation node; ShowSpotedAnimation and the WinSectorAnim methods drive its
        /// state machine, and _chargeFx is looked up inside it.
        /// </summary>
        protected ControlNode _winSectorAnim;

        protected ControlNode _wheelSound;

        /// <summary>
        /// Prize nodes are declared in the order 1, 3, 2, 4, but OnInitialize lists them as 1, 2,
        /// 3, 4.
        /// </summary>
        protected ControlNode _prize_1;
        protected ControlNode _prize_3;
        protected ControlNode _prize_2;
        protected ControlNode _prize_4;

        /// <summary>
        /// Weapon nodes are numbered 1, 5, 9 and 13; each holds its own shotType and multiplierTxt
        /// children.
        /// </summary>
        protected ControlNode _weapon_1;
        protected ControlNode _weapon_9;
        protected ControlNode _weapon_5;
        protected ControlNode _weapon_13;

        protected ContainerNode _chargeFx;

        /// <summary>
        /// Both wheels contain children with the same wedge ids, so the prefix records which wheel
        /// each node came from.
        /// </summary>
        protected ControlNode _prizeWheelwedge_1;
        protected ControlNode _weaponWheelwedge_1;
        protected ControlNode _prizeWheelwedge_3;
        protected ControlNode _weaponWheelwedge_3;
        protected ControlNode _prizeWheelwedge_2;
        protected ControlNode _weaponWheelwedge_2;
        protected ControlNode _prizeWheelwedge_4;
        protected ControlNode _weaponWheelwedge_4;

        /// <summary>
        /// Per-weapon nodes whose state machines show which character a shot belongs to; the
        /// Weapon*shotType methods switch them.
        /// </summary>
        protected ControlNode _weapon_1shotType;
        protected ControlNode _weapon_9shotType;
        protected ControlNode _weapon_5shotType;
        protected ControlNode _weapon_13shotType;

        /// <summary>
        /// Per-weapon text nodes, handed to the weapon segments as ShotCounTextNode.
        /// </summary>
        protected MultilineBitmapTextNode _weapon_1multiplierTxt;
        protected MultilineBitmapTextNode _weapon_9multiplierTxt;
        protected MultilineBitmapTextNode _weapon_5multiplierTxt;
        protected MultilineBitmapTextNode _weapon_13multiplierTxt;

        /// <summary>
        /// The control is itself the wheel's node, so WheelNode returns this instance.
        /// </summary>
        public override AbstractNode WheelNode { get { return this; } }

        public Wheel4UiControl(AbstractNode rootNode) : base(rootNode) { }

        /// <summary>
        /// Reads the fields set by InitializeComponents, so those lookups must already have run or
        /// the models would be filled with nulls.
        /// </summary>
        protected override void OnInitialize() {
            // Wedges, PrizeNodes and PrizeStates are built in the same order, so position n in
            // each list refers to prize n+1. For example, index 1 holds wedge_2, prize_2 and
            // Prize2_On.
            PrizeWheel = new PrizeWheel()
            {
                Wedges = { _prizeWheelwedge_1, _prizeWheelwedge_2, _prizeWheelwedge_3, _prizeWheelwedge_4 },
                PrizeNodes = { _prize_1, _prize_2, _prize_3, _prize_4 },
                PrizeStates = { Prize1_On, Prize2_On, Prize3_On, Prize4_On },
                Node = _prizeWheel,
            };
            
            // Segments pair wedges with weapons in list order: wedge_1 with weapon_1, wedge_2 with
            // weapon_5, wedge_3 with weapon_9 and wedge_4 with weapon_13.
            WeaponWheel = new WeaponWheel()
			{
                Node = _weaponWheel,
                SegmentNodes = new List<WeaponWheelSegmentNode>
                {
                    new WeaponWheelSegmentNode()
                    {    
                        // Maps each guardian type to the method that switches this segment's
                        // shotType node. Moon maps to character1, Stella to character2, Luna to
                        // character3, Sol to character4 and Sky to character5. Only these five
                        // types have entries.
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            [GuardianNameType.Moon] = Weapon1shotType_Character1,
                            [GuardianNameType.Stella] = Weapon1shotType_Character2,
                            [GuardianNameType.Luna] = Weapon1shotType_Character3,
                            [GuardianNameType.Sol] = Weapon1shotType_Character4,
                            [GuardianNameType.Sky] = Weapon1shotType_Character5,
                        },
                        WedgeNode = _weaponWheelwedge_1,
                        ShotCounTextNode = _weapon_1multiplierTxt
                    },
                    new WeaponWheelSegmentNode()
                    {    
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            [GuardianNameType.Moon] = Weapon5shotType_Character1,
                            [GuardianNameType.Stella] = Weapon5shotType_Character2,
                            [GuardianNameType.Luna] = Weapon5shotType_Character3,
                            [GuardianNameType.Sol] = Weapon5shotType_Character4,
                            [GuardianNameType.Sky] = Weapon5shotType_Character5,
                        },
                        WedgeNode = _weaponWheelwedge_2,
                        ShotCounTextNode = _weapon_5multiplierTxt
                    },
                    new WeaponWheelSegmentNode()
                    {    
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            [GuardianNameType.Moon] = Weapon9shotType_Character1,
                            [GuardianNameType.Stella] = Weapon9shotType_Character2,
                            [GuardianNameType.Luna] = Weapon9shotType_Character3,
                            [GuardianNameType.Sol] = Weapon9shotType_Character4,
                            [GuardianNameType.Sky] = Weapon9shotType_Character5,
                        },
                        WedgeNode = _weaponWheelwedge_3,
                        ShotCounTextNode = _weapon_9multiplierTxt
                    },
                    new WeaponWheelSegmentNode()
                    {    
                        ShotTypeStates = new Dictionary<GuardianNameType, System.Action>()
                        {
                            [GuardianNameType.Moon] = Weapon13shotType_Character1,
                            [GuardianNameType.Stella] = Weapon13shotType_Character2,
                            [GuardianNameType.Luna] = Weapon13shotType_Character3,
                            [GuardianNameType.Sol] = Weapon13shotType_Character4,
                            [GuardianNameType.Sky] = Weapon13shotType_Character5,
                        },
                        WedgeNode = _weaponWheelwedge_4,
                        ShotCounTextNode = _weapon_13multiplierTxt
                    },
                }
            };

            // Runs after both models are assigned, so PrizeWheel and WeaponWheel are already set
            // when the base initialization executes.
            base.OnInitialize();
        }

        /// <summary>
        /// Sends the same "show" event as WinSectorAnim_Show, but through the async variant, so
        /// callers can await its completion.
        /// </summary>
        protected override async Task ShowSpotedAnimation() {
            await _winSectorAnim.PostStateMachineEventAsync("show");
        }

        /// <summary>
        /// Names for the event strings that the methods below send. The methods pass the literal
        /// values directly, so a renamed constant will not change what they send.
        /// </summary>
        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string Character1 = "character1";
            public const string Character2 = "character2";
            public const string Character3 = "character3";
            public const string Character4 = "character4";
            public const string Character5 = "character5";
            public const string Default = "default";
            public const string Show = "show";
        }

        /// <summary>
        /// Each prize method sends "on" or "off" synchronously to one prize node's state machine.
        /// The On variants are the PrizeStates actions registered in OnInitialize.
        /// </summary>
        public void Prize1_Off() { _prize_1.StateMachine.SendEvent("off"); }

        public void Prize1_On() { _prize_1.StateMachine.SendEvent("on"); }

        public void Prize3_Off() { _prize_3.StateMachine.SendEvent("off"); }

        public void Prize3_On() { _prize_3.StateMachine.SendEvent("on"); }

        public void Prize2_Off() { _prize_2.StateMachine.SendEvent("off"); }

        public void Prize2_On() { _prize_2.StateMachine.SendEvent("on"); }

        public void Prize4_Off() { _prize_4.StateMachine.SendEvent("off"); }

        public void Prize4_On() { _prize_4.StateMachine.SendEvent("on"); }

        /// <summary>
        /// Each of these twenty methods sends one of character1 to character5 to a single weapon's
        /// shotType node. These are the actions stored in the segments' ShotTypeStates
        /// dictionaries.
        /// </summary>
        public void Weapon1shotType_Character1() { _weapon_1shotType.StateMachine.SendEvent("character1"); }

        public void Weapon1shotType_Character2() { _weapon_1shotType.StateMachine.SendEvent("character2"); }

        public void Weapon1shotType_Character3() { _weapon_1shotType.StateMachine.SendEvent("character3"); }

        public void Weapon1shotType_Character4() { _weapon_1shotType.StateMachine.SendEvent("character4"); }

        public void Weapon1shotType_Character5() { _weapon_1shotType.StateMachine.SendEvent("character5"); }

        public void Weapon9shotType_Character1() { _weapon_9shotType.StateMachine.SendEvent("character1"); }

        public void Weapon9shotType_Character2() { _weapon_9shotType.StateMachine.SendEvent("character2"); }

        public void Weapon9shotType_Character3() { _weapon_9shotType.StateMachine.SendEvent("character3"); }

        public void Weapon9shotType_Character4() { _weapon_9shotType.StateMachine.SendEvent("character4"); }

        public void Weapon9shotType_Character5() { _weapon_9shotType.StateMachine.SendEvent("character5"); }

        public void Weapon5shotType_Character1() { _weapon_5shotType.StateMachine.SendEvent("character1"); }

        public void Weapon5shotType_Character2() { _weapon_5shotType.StateMachine.SendEvent("character2"); }

        public void Weapon5shotType_Character3() { _weapon_5shotType.StateMachine.SendEvent("character3"); }

        public void Weapon5shotType_Character4() { _weapon_5shotType.StateMachine.SendEvent("character4"); }

        public void Weapon5shotType_Character5() { _weapon_5shotType.StateMachine.SendEvent("character5"); }

        public void Weapon13shotType_Character1() { _weapon_13shotType.StateMachine.SendEvent("character1"); }

        public void Weapon13shotType_Character2() { _weapon_13shotType.StateMachine.SendEvent("character2"); }

        public void Weapon13shotType_Character3() { _weapon_13shotType.StateMachine.SendEvent("character3"); }

        public void Weapon13shotType_Character4() { _weapon_13shotType.StateMachine.SendEvent("character4"); }

        public void Weapon13shotType_Character5() { _weapon_13shotType.StateMachine.SendEvent("character5"); }

        /// <summary>
        /// Synchronous counterparts for the win-sector node: "default" and a non-awaited "show".
        /// </summary>
        public void WinSectorAnim_Default() { _winSectorAnim.StateMachine.SendEvent("default"); }

        public void WinSectorAnim_Show() { _winSectorAnim.StateMachine.SendEvent("show"); }

        /// <summary>
        /// Looks up nodes top-down, and this order matters. Wheel and win-sector roots come from
        /// _sceneObject first, then their children come from those roots. Searching under the
        /// parent is what separates the identically named wedge_n, shotType and multiplierTxt
        /// nodes.
        /// </summary>
        protected override void InitializeComponents()
        {
            _prizeWheel = _sceneObject.FindById<ControlNode>("prizeWheel");
            _weaponWheel = _sceneObject.FindById<ControlNode>("weaponWheel");
            _winSectorAnim = _sceneObject.FindById<ControlNode>("winSectorAnim");
            _wheelSound = _sceneObject.FindById<ControlNode>("wheelSound");
            // Prize nodes are searched only under the prize wheel, so a prize id placed elsewhere
            // in the scene would not be found here.
            _prize_1 = _prizeWheel.FindById<ControlNode>("prize_1");
            _prize_3 = _prizeWheel.FindById<ControlNode>("prize_3");
            _prize_2 = _prizeWheel.FindById<ControlNode>("prize_2");
            _prize_4 = _prizeWheel.FindById<ControlNode>("prize_4");
            _weapon_1 = _weaponWheel.FindById<ControlNode>("weapon_1");
            _weapon_9 = _weaponWheel.FindById<ControlNode>("weapon_9");
            _weapon_5 = _weaponWheel.FindById<ControlNode>("weapon_5");
            _weapon_13 = _weaponWheel.FindById<ControlNode>("weapon_13");
            // The charge effect is a ContainerNode inside the win-sector node, so _winSectorAnim
            // must be resolved before this line.
            _chargeFx = _winSectorAnim.FindById<ContainerNode>("chargeFx");
            // Each wedge id is looked up once under each wheel, giving two distinct nodes per id.
            _prizeWheelwedge_1 = _prizeWheel.FindById<ControlNode>("wedge_1");
            _weaponWheelwedge_1 = _weaponWheel.FindById<ControlNode>("wedge_1");
            _prizeWheelwedge_3 = _prizeWheel.FindById<ControlNode>("wedge_3");
            _weaponWheelwedge_3 = _weaponWheel.FindById<ControlNode>("wedge_3");
            _prizeWheelwedge_2 = _prizeWheel.FindById<ControlNode>("wedge_2");
            _weaponWheelwedge_2 = _weaponWheel.FindById<ControlNode>("wedge_2");
            _prizeWheelwedge_4 = _prizeWheel.FindById<ControlNode>("wedge_4");
            _weaponWheelwedge_4 = _weaponWheel.FindById<ControlNode>("wedge_4");
            // Depends on the weapon nodes above, since each shotType is found inside its own
            // weapon.
            _weapon_1shotType = _weapon_1.FindById<ControlNode>("shotType");
            _weapon_9shotType = _weapon_9.FindById<ControlNode>("shotType");
            _weapon_5shotType = _weapon_5.FindById<ControlNode>("shotType");
            _weapon_13shotType = _weapon_13.FindById<ControlNode>("shotType");
            // Like shotType, each multiplierTxt is resolved inside its own weapon node.
            _weapon_1multiplierTxt = _weapon_1.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_9multiplierTxt = _weapon_9.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_5multiplierTxt = _weapon_5.FindById<MultilineBitmapTextNode>("multiplierTxt");
            _weapon_13multiplierTxt = _weapon_13.FindById<MultilineBitmapTextNode>("multiplierTxt");
            // Called after all local lookups, so the fields are already populated when the base
            // performs its own component setup.
            base.InitializeComponents();
        }
    }
}
