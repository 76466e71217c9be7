/*
 * Binds a wheel popup's scene nodes to typed fields and exposes them to callers.
 * InitializeComponents looks up every node by id, each parent before its children. OnInitialize
 * then packs the 16 outer and 8 inner sector text nodes, and the rotation angles those sectors
 * have at that moment, into parallel lists indexed by sector. Callers drive the visuals through
 * small methods that each send one named event to one node's state machine, covering background,
 * glow, dims, dust, frame, arrow, spin button and four sound nodes. A spin button click is
 * forwarded as SpinClicked, and SetEndDate writes a string into the date text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Fsm.Statecharts;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Groups;
using Slots.Common.Scene.Resources;


namespace ZALVETIA.Common.UI.UserInterface.GoddessWheel
{
    /// <summary>
    /// Animations interface for popup type blocks
    /// </summary>
    [DynamicSceneResource("GoddessWheel/WheelPage{FortuneBattles}/wheelScene.object")]
    public class GoddessWheelScreen : PopupV3Layout<Unit>
    {

        #region Properties
        /// <summary>
        /// Fixed at 16, which matches the 16 entries OnInitialize puts in OuterWheelTitles and
        /// OuterWheelSectorAngles; if the scene gains or loses outer sectors, this value, both
        /// lists, the fields and the lookups must all change together.
        /// </summary>
        public int OuterSectorsCount
        {
            // A constant rather than a count read from the lists, so it stays 16 even before
            // OnInitialize has filled them.
            get { return 16; }
        }
        /// <summary>
        /// Returns the container that holds all outer sector nodes, so a transform applied to it
        /// moves every outer sector and its text at once.
        /// </summary>
        public ContainerNode OuterWheel
        {
            get { return _outerSectors; }
        }
        /// <summary>
        /// Index i holds the text node of outer sector i + 1, so OuterWheelTitles[0] is
        /// outerSector1's "text" node. The entries are the scene nodes themselves, so setting a
        /// title through this list changes what is drawn.
        /// </summary>
        public List<MultilineBitmapTextNode> OuterWheelTitles { get; private set; }
        /// <summary>
        /// Parallel to OuterWheelTitles: index i is the angle outerSector(i + 1) had when
        /// OnInitialize ran. Each value is a float copied at that moment, so later rotation of a
        /// sector is not reflected here.
        /// </summary>
        public List<float> OuterWheelSectorAngles { get; private set; }
        /// <summary>
        /// Fixed at 8, matching the eight entries in InnerWheelTitles and InnerWheelSectorAngles,
        /// the eight innerSector fields and their lookups.
        /// </summary>
        public int InnerSectorsCount
        {
            get { return 8; }
        }
        /// <summary>
        /// Returns the container that holds the eight inner sectors, so one transform on it moves
        /// every inner sector and its "hours" text together.
        /// </summary>
        public ContainerNode InnerWheel
        {
            get { return _innerSectors; }
        }
        /// <summary>
        /// Index i holds the "hours" text node found inside innerSector_(i + 1); for example,
        /// InnerWheelTitles[7] is the node inside innerSector_8.
        /// </summary>
        public List<MultilineBitmapTextNode> InnerWheelTitles { get; private set; }
        /// <summary>
        /// Parallel to InnerWheelTitles: index i is the angle of innerSector_(i + 1) copied when
        /// OnInitialize ran, so later rotation of that container does not update it.
        /// </summary>
        public List<float> InnerWheelSectorAngles { get; private set; }
        #endregion

        /// <summary>
        /// Passes the scene container straight to the popup base; no field is set here, so every
        /// node field and list stays null until the initialization overrides run.
        /// </summary>
        public GoddessWheelScreen(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Builds the four public sector lists and connects the spin button. Every expression here
        /// dereferences fields that only InitializeComponents assigns, so that method must already
        /// have run; otherwise reading TransformModel.Angle or subscribing to Clicked would throw
        /// on a null field.
        /// </summary>
        protected override void OnInitialize()
        {
            // Lets the base popup finish its own setup before this class reads any node.
            base.OnInitialize();

            // The order of entries defines the sector index shared with OuterWheelSectorAngles;
            // reordering one list without the other would pair a title with the wrong sector's
            // angle.
            OuterWheelTitles = new List<MultilineBitmapTextNode>
                {
                    _outerSector1text, 
                    _outerSector2text,
                    _outerSector3text, 
                    _outerSector4text, 
                    _outerSector5text,
                    _outerSector6text,
                    _outerSector7text,
                    _outerSector8text,
                    _outerSector9text,
                    _outerSector10text,
                    _outerSector11text,
                    _outerSector12text,
                    _outerSector13text,
                    _outerSector14text,
                    _outerSector15text,
                    _outerSector16text
                };
            // Snapshots each outer sector's current angle in the same 1-to-16 order as the titles
            // above, so a caller can pair OuterWheelTitles[i] with OuterWheelSectorAngles[i].
            OuterWheelSectorAngles = new List<float>
                {
                    _outerSector1.TransformModel.Angle, 
                    _outerSector2.TransformModel.Angle,
                    _outerSector3.TransformModel.Angle, 
                    _outerSector4.TransformModel.Angle,
                    _outerSector5.TransformModel.Angle,
                    _outerSector6.TransformModel.Angle,
                    _outerSector7.TransformModel.Angle,
                    _outerSector8.TransformModel.Angle,
                    _outerSector9.TransformModel.Angle,
                    _outerSector10.TransformModel.Angle,
                    _outerSector11.TransformModel.Angle,
                    _outerSector12.TransformModel.Angle,
                    _outerSector13.TransformModel.Angle,
                    _outerSector14.TransformModel.Angle,
                    _outerSector15.TransformModel.Angle,
                    _outerSector16.TransformModel.Angle
                };


            // Inner titles are the "hours" nodes nested in each inner sector container, listed 1
            // to 8 so the index matches InnerWheelSectorAngles.
            InnerWheelTitles = new List<MultilineBitmapTextNode>
                {
                    _innerSector_1hours, 
                    _innerSector_2hours, 
                    _innerSector_3hours, 
                    _innerSector_4hours, 
                    _innerSector_5hours, 
                    _innerSector_6hours, 
                    _innerSector_7hours, 
                    _innerSector_8hours
                };
            // Same 1-to-8 order as InnerWheelTitles; each float is copied now, so rotating an
            // inner sector later leaves these values unchanged.
            InnerWheelSectorAngles = new List<float>
                {
                    _innerSector_1.TransformModel.Angle,
                    _innerSector_2.TransformModel.Angle,
                    _innerSector_3.TransformModel.Angle,
                    _innerSector_4.TransformModel.Angle,
                    _innerSector_5.TransformModel.Angle,
                    _innerSector_6.TransformModel.Angle,
                    _innerSector_7.TransformModel.Angle,
                    _innerSector_8.TransformModel.Angle
                };

            // The handler reads SpinClicked at click time rather than here, so handlers added
            // after OnInitialize still receive clicks, and a click with no subscriber does nothing
            // instead of throwing.
            _spin_btn.Clicked += () => { if (SpinClicked != null) SpinClicked(); };
        }
        /// <summary>
        /// Raised with no arguments on each spin button click, through the handler attached in
        /// OnInitialize.
        /// </summary>
        public event Action SpinClicked;
        /// <summary>
        /// Replaces the whole text of the date node with the given string; no formatting or
        /// checking is done here, so the caller supplies the final text.
        /// </summary>
        public void SetEndDate(string endDate)
        {
            // Writes through the node's TextRenderer, so the change shows on the date node in the
            // scene.
            _dateTxt.TextRenderer.Text = endDate;
        }

        #region State methods


        /// <summary>
        /// Names of the events the state methods below send. Most of those methods pass the same
        /// text as a literal, and only SpinBtn_Up reads a constant, so editing a value here changes
        /// SpinBtn_Up and any outside user of States but not the other methods.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Shared by several nodes: the background, win glow, outer and inner dims, center
            /// wheel, dust, frame and spin button states all receive "init".
            /// </summary>
            public const string Init = "init";
            public const string Hide = "hide";
            public const string Win = "win";
            public const string Text = "text";
            public const string Gift = "gift";
            public const string WinLoop = "winLoop";
            public const string OuterSpin = "outerSpin";
            public const string InnerSpin = "innerSpin";
            public const string Big = "big";
            public const string Small = "small";
            public const string Up = "up";
            public const string SoundPlay = "sound_play";
            public const string SoundStop = "sound_stop";
            public const string ButtonSpinStop = "buttonSpinStop";
            public const string ButtonBigSpin = "buttonBigSpin";
            public const string ButtonSmallSpin = "buttonSmallSpin";
            public const string SingleSpinStop = "singleSpinStop";
            public const string SingleSpinBig = "singleSpinBig";
            public const string SingleSpinSmall = "singleSpinSmall";
            public const string LastWedgeStop = "lastWedgeStop";
            public const string LastWedgePlay = "lastWedgePlay";
        }

        /// <summary>
        /// Every method in this region sends one fixed event name to one node's state machine and
        /// returns; none of them checks the current state or waits for an animation, so ordering
        /// calls is up to the caller.
        /// </summary>
        public void Bgbg_Init()
        {
            // _bgbg is the node with id "bg" found inside the _bg layout element, not _bg itself.
            _bgbg.StateMachine.SendEvent("init");
        }
        public void Bgbg_Hide()
        {
            _bgbg.StateMachine.SendEvent("hide");
        }

        public void WinGlow_Init()
        {
            _winGlow.StateMachine.SendEvent("init");
        }
        public void WinGlow_Win()
        {
            _winGlow.StateMachine.SendEvent("win");
        }

        /// <summary>
        /// Outer sectors each have exactly a "text" and a "gift" event; the sixteen pairs of
        /// methods differ only in which sector node receives the event.
        /// </summary>
        public void OuterSector1_Text()
        {
            _outerSector1.StateMachine.SendEvent("text");
        }
        public void OuterSector1_Gift()
        {
            _outerSector1.StateMachine.SendEvent("gift");
        }

        public void OuterSector2_Text()
        {
            _outerSector2.StateMachine.SendEvent("text");
        }
        public void OuterSector2_Gift()
        {
            _outerSector2.StateMachine.SendEvent("gift");
        }

        public void OuterSector3_Text()
        {
            _outerSector3.StateMachine.SendEvent("text");
        }
        public void OuterSector3_Gift()
        {
            _outerSector3.StateMachine.SendEvent("gift");
        }

        public void OuterSector4_Text()
        {
            _outerSector4.StateMachine.SendEvent("text");
        }
        public void OuterSector4_Gift()
        {
            _outerSector4.StateMachine.SendEvent("gift");
        }

        public void OuterSector5_Text()
        {
            _outerSector5.StateMachine.SendEvent("text");
        }
        public void OuterSector5_Gift()
        {
            _outerSector5.StateMachine.SendEvent("gift");
        }

        public void OuterSector6_Text()
        {
            _outerSector6.StateMachine.SendEvent("text");
        }
        public void OuterSector6_Gift()
        {
            _outerSector6.StateMachine.SendEvent("gift");
        }

        public void OuterSector7_Text()
        {
            _outerSector7.StateMachine.SendEvent("text");
        }
        public void OuterSector7_Gift()
        {
            _outerSector7.StateMachine.SendEvent("gift");
        }

        public void OuterSector8_Text()
        {
            _outerSector8.StateMachine.SendEvent("text");
        }
        public void OuterSector8_Gift()
        {
            _outerSector8.StateMachine.SendEvent("gift");
        }

        public void OuterSector9_Text()
        {
            _outerSector9.StateMachine.SendEvent("text");
        }
        public void OuterSector9_Gift()
        {
            _outerSector9.StateMachine.SendEvent("gift");
        }

        public void OuterSector10_Text()
        {
            _outerSector10.StateMachine.SendEvent("text");
        }
        public void OuterSector10_Gift()
        {
            _outerSector10.StateMachine.SendEvent("gift");
        }

        public void OuterSector11_Text()
        {
            _outerSector11.StateMachine.SendEvent("text");
        }
        public void OuterSector11_Gift()
        {
            _outerSector11.StateMachine.SendEvent("gift");
        }

        public void OuterSector12_Text()
        {
            _outerSector12.StateMachine.SendEvent("text");
        }
        public void OuterSector12_Gift()
        {
            _outerSector12.StateMachine.SendEvent("gift");
        }

        public void OuterSector13_Text()
        {
            _outerSector13.StateMachine.SendEvent("text");
        }
        public void OuterSector13_Gift()
        {
            _outerSector13.StateMachine.SendEvent("gift");
        }

        public void OuterSector14_Text()
        {
            _outerSector14.StateMachine.SendEvent("text");
        }
        public void OuterSector14_Gift()
        {
            _outerSector14.StateMachine.SendEvent("gift");
        }

        public void OuterSector15_Text()
        {
            _outerSector15.StateMachine.SendEvent("text");
        }
        public void OuterSector15_Gift()
        {
            _outerSector15.StateMachine.SendEvent("gift");
        }

        public void OuterSector16_Text()
        {
            _outerSector16.StateMachine.SendEvent("text");
        }
        public void OuterSector16_Gift()
        {
            _outerSector16.StateMachine.SendEvent("gift");
        }

        /// <summary>
        /// The outer and inner dim nodes take a third event, "winLoop", besides "init" and "win",
        /// which frame and win glow do not receive from this class.
        /// </summary>
        public void OuterDim_Init()
        {
            _outerDim.StateMachine.SendEvent("init");
        }
        public void OuterDim_Win()
        {
            _outerDim.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// Only the two dim nodes are sent "winLoop"; callers choose when, as no method here sends
        /// it after "win" on its own.
        /// </summary>
        public void OuterDim_WinLoop()
        {
            _outerDim.StateMachine.SendEvent("winLoop");
        }

        public void CenterWheelStates_Init()
        {
            _centerWheelStates.StateMachine.SendEvent("init");
        }
        public void CenterWheelStates_Hide()
        {
            _centerWheelStates.StateMachine.SendEvent("hide");
        }

        public void Dust_Init()
        {
            _dust.StateMachine.SendEvent("init");
        }
        /// <summary>
        /// The dust node has separate events for outer and inner spins, so callers pick the one
        /// matching the wheel being turned.
        /// </summary>
        public void Dust_OuterSpin()
        {
            _dust.StateMachine.SendEvent("outerSpin");
        }
        public void Dust_InnerSpin()
        {
            _dust.StateMachine.SendEvent("innerSpin");
        }

        public void Frame_Init()
        {
            _frame.StateMachine.SendEvent("init");
        }
        public void Frame_Win()
        {
            _frame.StateMachine.SendEvent("win");
        }

        public void InnerDim_Init()
        {
            _innerDim.StateMachine.SendEvent("init");
        }
        public void InnerDim_Win()
        {
            _innerDim.StateMachine.SendEvent("win");
        }
        public void InnerDim_WinLoop()
        {
            _innerDim.StateMachine.SendEvent("winLoop");
        }

        /// <summary>
        /// The arrow node has no "init" method here; it only ever receives "big" or "small" from
        /// this class.
        /// </summary>
        public void ArrowStates_Big()
        {
            _arrowStates.StateMachine.SendEvent("big");
        }
        public void ArrowStates_Small()
        {
            _arrowStates.StateMachine.SendEvent("small");
        }

        public void SpinBtnStates_Init()
        {
            _spinBtnStates.StateMachine.SendEvent("init");
        }
        public void SpinBtnStates_Hide()
        {
            _spinBtnStates.StateMachine.SendEvent("hide");
        }
        /// <summary>
        /// Targets the button node itself, unlike SpinBtnStates_Init and SpinBtnStates_Hide, which
        /// target its parent "spinBtnStates" node.
        /// </summary>
        public void SpinBtn_Up()
        {
            // The only state method that reads a States constant instead of a string literal.
            _spin_btn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The sound nodes are driven by events like the visual nodes; playing or stopping is
        /// whatever their state machines do on "sound_play" and "sound_stop".
        /// </summary>
        public void MainSound_SoundPlay()
        {
            _mainSound.StateMachine.SendEvent("sound_play");
        }
        public void MainSound_SoundStop()
        {
            _mainSound.StateMachine.SendEvent("sound_stop");
        }

        /// <summary>
        /// The button spin sound has one stop event and two spin variants, "buttonBigSpin" and
        /// "buttonSmallSpin"; which to send is the caller's choice.
        /// </summary>
        public void ButtonSpinSound_ButtonSpinStop()
        {
            _buttonSpinSound.StateMachine.SendEvent("buttonSpinStop");
        }
        public void ButtonSpinSound_ButtonBigSpin()
        {
            _buttonSpinSound.StateMachine.SendEvent("buttonBigSpin");
        }
        public void ButtonSpinSound_ButtonSmallSpin()
        {
            _buttonSpinSound.StateMachine.SendEvent("buttonSmallSpin");
        }

        /// <summary>
        /// Same big, small and stop split as the button spin sound, but sent to the separate
        /// "singleSpinSound" node.
        /// </summary>
        public void SingleSpinSound_SingleSpinStop()
        {
            _singleSpinSound.StateMachine.SendEvent("singleSpinStop");
        }
        public void SingleSpinSound_SingleSpinBig()
        {
            _singleSpinSound.StateMachine.SendEvent("singleSpinBig");
        }
        public void SingleSpinSound_SingleSpinSmall()
        {
            _singleSpinSound.StateMachine.SendEvent("singleSpinSmall");
        }

        /// <summary>
        /// The last wedge sound only takes "lastWedgePlay" and "lastWedgeStop".
        /// </summary>
        public void LastWedgeSound_LastWedgeStop()
        {
            _lastWedgeSound.StateMachine.SendEvent("lastWedgeStop");
        }
        public void LastWedgeSound_LastWedgePlay()
        {
            _lastWedgeSound.StateMachine.SendEvent("lastWedgePlay");
        }
        #endregion


        #region FIELDS
        /// <summary>
        /// All fields are protected and assigned only in InitializeComponents; each stays null
        /// until that method runs.
        /// </summary>
        protected BoundsLayoutElementNode _bg;
        protected BoundsLayoutElementNode _wheel;
        /// <summary>
        /// Child of _bg, looked up under the same id "bg" as its parent, and it is the node whose
        /// state machine Bgbg_Init and Bgbg_Hide drive.
        /// </summary>
        protected ControlNode _bgbg;
        protected BitmapTextNode _dateTxt;
        protected ControlNode _winGlow;
        /// <summary>
        /// Parent of the sixteen outer sector nodes; exposed publicly as OuterWheel.
        /// </summary>
        protected ContainerNode _outerSectors;
        protected ContainerNode _innerSectors;
        protected ControlNode _outerDim;
        protected ControlNode _centerWheelStates;
        protected ControlNode _dust;
        protected ControlNode _frame;
        protected ControlNode _innerDim;
        protected ControlNode _arrowStates;
        protected ControlNode _spinBtnStates;
        protected ControlNode _mainSound;
        protected ControlNode _buttonSpinSound;
        protected ControlNode _singleSpinSound;
        protected ControlNode _lastWedgeSound;
        /// <summary>
        /// Outer sectors are ControlNodes so they carry a state machine for "text" and "gift";
        /// their angles feed OuterWheelSectorAngles.
        /// </summary>
        protected ControlNode _outerSector1;
        protected ControlNode _outerSector2;
        protected ControlNode _outerSector3;
        protected ControlNode _outerSector4;
        protected ControlNode _outerSector5;
        protected ControlNode _outerSector6;
        protected ControlNode _outerSector7;
        protected ControlNode _outerSector8;
        protected ControlNode _outerSector9;
        protected ControlNode _outerSector10;
        protected ControlNode _outerSector11;
        protected ControlNode _outerSector12;
        protected ControlNode _outerSector13;
        protected ControlNode _outerSector14;
        protected ControlNode _outerSector15;
        protected ControlNode _outerSector16;
        /// <summary>
        /// Inner sectors are plain ContainerNodes; this class reads only their angles and their
        /// "hours" child, and sends them no events.
        /// </summary>
        protected ContainerNode _innerSector_1;
        protected ContainerNode _innerSector_2;
        protected ContainerNode _innerSector_3;
        protected ContainerNode _innerSector_4;
        protected ContainerNode _innerSector_5;
        protected ContainerNode _innerSector_6;
        protected ContainerNode _innerSector_7;
        protected ContainerNode _innerSector_8;
        /// <summary>
        /// Looked up inside _spinBtnStates; its Clicked event is what raises SpinClicked.
        /// </summary>
        protected ButtonNode _spin_btn;
        /// <summary>
        /// Each outer text field is the child with id "text" of the matching outer sector, so the
        /// same id is reused across all sixteen sectors.
        /// </summary>
        protected MultilineBitmapTextNode _outerSector1text;
        protected MultilineBitmapTextNode _outerSector2text;
        protected MultilineBitmapTextNode _outerSector3text;
        protected MultilineBitmapTextNode _outerSector4text;
        protected MultilineBitmapTextNode _outerSector5text;
        protected MultilineBitmapTextNode _outerSector6text;
        protected MultilineBitmapTextNode _outerSector7text;
        protected MultilineBitmapTextNode _outerSector8text;
        protected MultilineBitmapTextNode _outerSector9text;
        protected MultilineBitmapTextNode _outerSector10text;
        protected MultilineBitmapTextNode _outerSector11text;
        protected MultilineBitmapTextNode _outerSector12text;
        protected MultilineBitmapTextNode _outerSector13text;
        protected MultilineBitmapTextNode _outerSector14text;
        protected MultilineBitmapTextNode _outerSector15text;
        protected MultilineBitmapTextNode _outerSector16text;
        /// <summary>
        /// Each "hours" field is the child with that id inside the matching inner sector container.
        /// </summary>
        protected MultilineBitmapTextNode _innerSector_1hours;
        protected MultilineBitmapTextNode _innerSector_2hours;
        protected MultilineBitmapTextNode _innerSector_3hours;
        protected MultilineBitmapTextNode _innerSector_4hours;
        protected MultilineBitmapTextNode _innerSector_5hours;
        protected MultilineBitmapTextNode _innerSector_6hours;
        protected MultilineBitmapTextNode _innerSector_7hours;
        protected MultilineBitmapTextNode _innerSector_8hours;
        #endregion FIELDS

        #region INITIALIZE_COMPONENTS
        // DO NOT REMOVE/EDIT ANY LINE WITH "// INITIALIZE_COMPONENTS:"
        // as they represent custom code insertion points and come from the generated part of the class
        // INITIALIZE_COMPONENTS: START("generated code part 2")
        protected override void InitializeComponents()
        {
            // The two top-level elements are looked up on the scene object first, because all
            // other lookups search inside them or inside their descendants.
            _bg = _sceneObject.FindById<BoundsLayoutElementNode>("bg");
            _wheel = _sceneObject.FindById<BoundsLayoutElementNode>("wheel");
            // Searches inside _bg, so it has to follow the assignment of _bg above; here the same
            // id "bg" resolves to a child of that element.
            _bgbg = _bg.FindById<ControlNode>("bg");
            _dateTxt = _wheel.FindById<BitmapTextNode>("dateTxt");
            _winGlow = _wheel.FindById<ControlNode>("winGlow");
            _outerSectors = _wheel.FindById<ContainerNode>("outerSectors");
            _innerSectors = _wheel.FindById<ContainerNode>("innerSectors");
            _outerDim = _wheel.FindById<ControlNode>("outerDim");
            _centerWheelStates = _wheel.FindById<ControlNode>("centerWheelStates");
            _dust = _wheel.FindById<ControlNode>("dust");
            _frame = _wheel.FindById<ControlNode>("frame");
            _innerDim = _wheel.FindById<ControlNode>("innerDim");
            _arrowStates = _wheel.FindById<ControlNode>("arrowStates");
            _spinBtnStates = _wheel.FindById<ControlNode>("spinBtnStates");
            _mainSound = _wheel.FindById<ControlNode>("mainSound");
            _buttonSpinSound = _wheel.FindById<ControlNode>("buttonSpinSound");
            _singleSpinSound = _wheel.FindById<ControlNode>("singleSpinSound");
            _lastWedgeSound = _wheel.FindById<ControlNode>("lastWedgeSound");
            // Outer sectors are looked up inside _outerSectors, so that container has to be
            // assigned first, a few lines above.
            _outerSector1 = _outerSectors.FindById<ControlNode>("outerSector1");
            _outerSector2 = _outerSectors.FindById<ControlNode>("outerSector2");
            _outerSector3 = _outerSectors.FindById<ControlNode>("outerSector3");
            _outerSector4 = _outerSectors.FindById<ControlNode>("outerSector4");
            _outerSector5 = _outerSectors.FindById<ControlNode>("outerSector5");
            _outerSector6 = _outerSectors.FindById<ControlNode>("outerSector6");
            _outerSector7 = _outerSectors.FindById<ControlNode>("outerSector7");
            _outerSector8 = _outerSectors.FindById<ControlNode>("outerSector8");
            _outerSector9 = _outerSectors.FindById<ControlNode>("outerSector9");
            _outerSector10 = _outerSectors.FindById<ControlNode>("outerSector10");
            _outerSector11 = _outerSectors.FindById<ControlNode>("outerSector11");
            _outerSector12 = _outerSectors.FindById<ControlNode>("outerSector12");
            _outerSector13 = _outerSectors.FindById<ControlNode>("outerSector13");
            _outerSector14 = _outerSectors.FindById<ControlNode>("outerSector14");
            _outerSector15 = _outerSectors.FindById<ControlNode>("outerSector15");
            _outerSector16 = _outerSectors.FindById<ControlNode>("outerSector16");
            // Inner sectors are looked up inside _innerSectors, assigned above along with the
            // other nodes under _wheel.
            _innerSector_1 = _innerSectors.FindById<ContainerNode>("innerSector_1");
            _innerSector_2 = _innerSectors.FindById<ContainerNode>("innerSector_2");
            _innerSector_3 = _innerSectors.FindById<ContainerNode>("innerSector_3");
            _innerSector_4 = _innerSectors.FindById<ContainerNode>("innerSector_4");
            _innerSector_5 = _innerSectors.FindById<ContainerNode>("innerSector_5");
            _innerSector_6 = _innerSectors.FindById<ContainerNode>("innerSector_6");
            _innerSector_7 = _innerSectors.FindById<ContainerNode>("innerSector_7");
            _innerSector_8 = _innerSectors.FindById<ContainerNode>("innerSector_8");
            // The button is nested under the spin button states node, so _spinBtnStates has to be
            // set before this line.
            _spin_btn = _spinBtnStates.FindById<ButtonNode>("spin_btn");
            // Each "text" lookup is scoped to its own sector, so the repeated id finds a different
            // node per sector; these lines depend on the sector fields set above.
            _outerSector1text = _outerSector1.FindById<MultilineBitmapTextNode>("text");
            _outerSector2text = _outerSector2.FindById<MultilineBitmapTextNode>("text");
            _outerSector3text = _outerSector3.FindById<MultilineBitmapTextNode>("text");
            _outerSector4text = _outerSector4.FindById<MultilineBitmapTextNode>("text");
            _outerSector5text = _outerSector5.FindById<MultilineBitmapTextNode>("text");
            _outerSector6text = _outerSector6.FindById<MultilineBitmapTextNode>("text");
            _outerSector7text = _outerSector7.FindById<MultilineBitmapTextNode>("text");
            _outerSector8text = _outerSector8.FindById<MultilineBitmapTextNode>("text");
            _outerSector9text = _outerSector9.FindById<MultilineBitmapTextNode>("text");
            _outerSector10text = _outerSector10.FindById<MultilineBitmapTextNode>("text");
            _outerSector11text = _outerSector11.FindById<MultilineBitmapTextNode>("text");
            _outerSector12text = _outerSector12.FindById<MultilineBitmapTextNode>("text");
            _outerSector13text = _outerSector13.FindById<MultilineBitmapTextNode>("text");
            _outerSector14text = _outerSector14.FindById<MultilineBitmapTextNode>("text");
            _outerSector15text = _outerSector15.FindById<MultilineBitmapTextNode>("text");
            _outerSector16text = _outerSector16.FindById<MultilineBitmapTextNode>("text");
            // Each "hours" lookup is scoped to its own inner sector, so it depends on the
            // innerSector fields assigned above.
            _innerSector_1hours = _innerSector_1.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_2hours = _innerSector_2.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_3hours = _innerSector_3.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_4hours = _innerSector_4.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_5hours = _innerSector_5.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_6hours = _innerSector_6.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_7hours = _innerSector_7.FindById<MultilineBitmapTextNode>("hours");
            _innerSector_8hours = _innerSector_8.FindById<MultilineBitmapTextNode>("hours");

            // Runs the base step only after every field has been assigned.
            base.InitializeComponents();
        }
        // INITIALIZE_COMPONENTS: END("generated code part 2")
        #endregion INITIALIZE_COMPONENTS

    }




}
