/*
 * Binds the scene resource named in the class attribute to typed fields: one placeholder control,
 * a hundred buttons and one select-avatar control, each found by a fixed string id. The
 * constructor only passes the root node to UiControl. The InitializeComponents override fills
 * every field through the inherited _sceneObject and then runs the base step. After that, two
 * getters expose the placeholder and select-avatar nodes, and each *_Up method forwards the event
 * "up" to one button's state machine. The getters and *_Up methods are therefore meant to be
 * called only after InitializeComponents has run.
 */
namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile.UserEdit
{
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;
    using Monosyne.Utils;
    using Monosyne.Fsm;
    using Monosyne.Tools.InversionOfControl;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Attributes;
    using Monosyne.Scene.V3.Widgets;
    
    
    /// <summary>
    /// Ties this control to the scene file at this path. Every id looked up in InitializeComponents
    /// must exist in that scene under exactly the same spelling.
    /// </summary>
    [SceneResource("UserProfile/Avatars/Avatars.object")]
    public class AvatarGalleryUiControl : UiControl
    {
        
        /// <summary>
        /// All node fields stay null until InitializeComponents runs. Any getter or *_Up method
        /// called before then dereferences null.
        /// </summary>
        protected ControlNode _x00Placeholder;
        
        /// <summary>
        /// The buttons are declared in pairs, x0N followed by x05N (x00 with x050, x01 with x051,
        /// up to x049 with x099). Together the pairs cover the hundred ids x00 through x099.
        /// </summary>
        protected ButtonNode _x00;
        
        /// <summary>
        /// Partner of _x00. Read the digits after "x0" as a number: 0 plus 50 gives 50. The
        /// declaration order only groups the pairs. Each field is set by its own lookup, so
        /// reordering the declarations changes nothing at run time.
        /// </summary>
        protected ButtonNode _x050;
        
        /// <summary>
        /// _x01 pairs with _x051, because 1 + 50 = 51. The same offset of 50 holds for every pair
        /// down to _x049 and _x099.
        /// </summary>
        protected ButtonNode _x01;
        
        protected ButtonNode _x051;
        
        /// <summary>
        /// _x02 pairs with _x052 (2 + 50 = 52).
        /// </summary>
        protected ButtonNode _x02;

        protected ButtonNode _x052;

        protected ButtonNode _x03;

        protected ButtonNode _x053;

        protected ButtonNode _x04;

        protected ButtonNode _x054;

        /// <summary>
        /// _x05 and _x055 form a pair (5 + 50 = 55). Keep _x05 apart from _x050, which is the
        /// partner of _x00. The strings "x05" and "x050" name two different buttons.
        /// </summary>
        protected ButtonNode _x05;

        protected ButtonNode _x055;

        protected ButtonNode _x06;

        protected ButtonNode _x056;

        protected ButtonNode _x07;

        protected ButtonNode _x057;

        protected ButtonNode _x08;

        protected ButtonNode _x058;

        /// <summary>
        /// Last single-digit entry: _x09 pairs with _x059 (9 + 50 = 59). From the next pair on, the
        /// left side has two digits after "x0".
        /// </summary>
        protected ButtonNode _x09;

        protected ButtonNode _x059;

        /// <summary>
        /// _x010 pairs with _x060, since 10 + 50 = 60. The name keeps the "x0" prefix in front of
        /// both digits.
        /// </summary>
        protected ButtonNode _x010;

        protected ButtonNode _x060;

        protected ButtonNode _x011;

        protected ButtonNode _x061;

        protected ButtonNode _x012;

        protected ButtonNode _x062;

        protected ButtonNode _x013;

        protected ButtonNode _x063;

        protected ButtonNode _x014;

        protected ButtonNode _x064;

        protected ButtonNode _x015;

        protected ButtonNode _x065;

        protected ButtonNode _x016;

        protected ButtonNode _x066;

        protected ButtonNode _x017;

        protected ButtonNode _x067;

        protected ButtonNode _x018;

        protected ButtonNode _x068;

        protected ButtonNode _x019;

        protected ButtonNode _x069;

        /// <summary>
        /// _x020 pairs with _x070 (20 + 50 = 70).
        /// </summary>
        protected ButtonNode _x020;

        protected ButtonNode _x070;

        protected ButtonNode _x021;

        protected ButtonNode _x071;

        protected ButtonNode _x022;

        protected ButtonNode _x072;

        protected ButtonNode _x023;

        protected ButtonNode _x073;

        protected ButtonNode _x024;

        protected ButtonNode _x074;

        protected ButtonNode _x025;

        protected ButtonNode _x075;

        protected ButtonNode _x026;

        protected ButtonNode _x076;

        protected ButtonNode _x027;

        protected ButtonNode _x077;

        protected ButtonNode _x028;

        protected ButtonNode _x078;

        protected ButtonNode _x029;

        protected ButtonNode _x079;

        /// <summary>
        /// _x030 pairs with _x080 (30 + 50 = 80).
        /// </summary>
        protected ButtonNode _x030;

        protected ButtonNode _x080;

        protected ButtonNode _x031;

        protected ButtonNode _x081;

        protected ButtonNode _x032;

        protected ButtonNode _x082;

        protected ButtonNode _x033;

        protected ButtonNode _x083;

        protected ButtonNode _x034;

        protected ButtonNode _x084;

        protected ButtonNode _x035;

        protected ButtonNode _x085;

        protected ButtonNode _x036;

        protected ButtonNode _x086;

        protected ButtonNode _x037;

        protected ButtonNode _x087;

        protected ButtonNode _x038;

        protected ButtonNode _x088;

        protected ButtonNode _x039;

        protected ButtonNode _x089;

        /// <summary>
        /// _x040 pairs with _x090 (40 + 50 = 90).
        /// </summary>
        protected ButtonNode _x040;

        protected ButtonNode _x090;

        protected ButtonNode _x041;

        protected ButtonNode _x091;

        protected ButtonNode _x042;

        protected ButtonNode _x092;

        protected ButtonNode _x043;

        protected ButtonNode _x093;

        protected ButtonNode _x044;

        protected ButtonNode _x094;

        protected ButtonNode _x045;

        protected ButtonNode _x095;

        protected ButtonNode _x046;

        protected ButtonNode _x096;

        protected ButtonNode _x047;

        protected ButtonNode _x097;

        protected ButtonNode _x048;

        protected ButtonNode _x098;

        /// <summary>
        /// Last left-hand button, number 49. Together with its partner below, it closes the series
        /// at 49 + 50 = 99.
        /// </summary>
        protected ButtonNode _x049;

        /// <summary>
        /// The hundredth button field. Fifty pairs give 100 ButtonNode fields. With _x00Placeholder
        /// and _selectAvatar, the class holds 102 node fields in all, and each is assigned exactly
        /// once in InitializeComponents.
        /// </summary>
        protected ButtonNode _x099;
        
        /// <summary>
        /// Its scene id is "SelectAvatar" with a capital S, unlike the lowercase button ids.
        /// </summary>
        protected ControlNode _selectAvatar;
        
        /// <summary>
        /// Exposes the node only as an AbstractNode, so callers cannot reach ControlNode members
        /// without a cast.
        /// </summary>
        public AbstractNode SelectAvatar
        {
            // No caching and no check: each read returns the current field value. Before
            // InitializeComponents has run, that value is null, so the caller gets null instead of
            // a node.
            get
            {
                // The ControlNode field converts implicitly to AbstractNode here. The compiler
                // allows this only because ControlNode derives from AbstractNode.
                return this._selectAvatar;
            }
        }

        /// <summary>
        /// Exposed as a ContainerNode, so callers can treat the placeholder as a parent for other
        /// nodes.
        /// </summary>
        public ContainerNode X00Placeholder
        {
            // Like SelectAvatar, this getter has no null check. It returns null until
            // InitializeComponents has set the placeholder.
            get
            {
                // The implicit conversion from ControlNode to ContainerNode compiles, so
                // ControlNode is a ContainerNode subtype and no cast is needed here.
                return this._x00Placeholder;
            }
        }
        
        /// <summary>
        /// Lookups do not happen here. The fields are filled later by the InitializeComponents
        /// override.
        /// </summary>
        public AvatarGalleryUiControl(AbstractNode rootNode) : 
                base(rootNode)
        {
        }

        /// <summary>
        /// Sends "up" to this button's state machine. Each X0*_Up method below does the same for
        /// its own button. The literal must match States.Up and the event name the button's state
        /// machine expects. If it changes in one place, change every copy.
        /// </summary>
        public void X00_Up()
        {
            // Reading StateMachine on a null _x00 throws NullReferenceException before SendEvent
            // is reached. The literal is written out rather than taken from States.Up, so the two
            // values are tied only by keeping them equal by hand.
            this._x00.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Same pairing as the fields. X050_Up resets x050 and has no link to X05_Up.
        /// </summary>
        public void X050_Up()
        {
            // Targets the button found under the id "x050". Like every *_Up method, it returns
            // nothing and ignores any outcome of SendEvent.
            this._x050.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Partner of X051_Up. Every method from here to X099_Up has the same one-statement body
        /// and differs only in the field it reads.
        /// </summary>
        public void X01_Up()
        {
            this._x01.StateMachine.SendEvent("up");
        }

        public void X051_Up()
        {
            this._x051.StateMachine.SendEvent("up");
        }

        public void X02_Up()
        {
            this._x02.StateMachine.SendEvent("up");
        }

        public void X052_Up()
        {
            this._x052.StateMachine.SendEvent("up");
        }

        public void X03_Up()
        {
            this._x03.StateMachine.SendEvent("up");
        }

        public void X053_Up()
        {
            this._x053.StateMachine.SendEvent("up");
        }

        public void X04_Up()
        {
            this._x04.StateMachine.SendEvent("up");
        }

        public void X054_Up()
        {
            this._x054.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// X05_Up drives the button found under "x05". It does not drive any of the buttons x050
        /// through x059.
        /// </summary>
        public void X05_Up()
        {
            this._x05.StateMachine.SendEvent("up");
        }

        public void X055_Up()
        {
            this._x055.StateMachine.SendEvent("up");
        }

        public void X06_Up()
        {
            this._x06.StateMachine.SendEvent("up");
        }

        public void X056_Up()
        {
            this._x056.StateMachine.SendEvent("up");
        }

        public void X07_Up()
        {
            this._x07.StateMachine.SendEvent("up");
        }

        public void X057_Up()
        {
            this._x057.StateMachine.SendEvent("up");
        }

        public void X08_Up()
        {
            this._x08.StateMachine.SendEvent("up");
        }

        public void X058_Up()
        {
            this._x058.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Closes the single-digit run. The next method pair is X010_Up with X060_Up, since 10 + 50
        /// = 60.
        /// </summary>
        public void X09_Up()
        {
            this._x09.StateMachine.SendEvent("up");
        }

        public void X059_Up()
        {
            this._x059.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Ids here have no padding, so X010_Up targets the id "x010". It does not target "x10".
        /// </summary>
        public void X010_Up()
        {
            this._x010.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Partner of X010_Up (10 + 50 = 60). Calling one method of a pair does not touch the other
        /// button.
        /// </summary>
        public void X060_Up()
        {
            this._x060.StateMachine.SendEvent("up");
        }

        public void X011_Up()
        {
            this._x011.StateMachine.SendEvent("up");
        }

        public void X061_Up()
        {
            this._x061.StateMachine.SendEvent("up");
        }

        public void X012_Up()
        {
            this._x012.StateMachine.SendEvent("up");
        }

        public void X062_Up()
        {
            this._x062.StateMachine.SendEvent("up");
        }

        public void X013_Up()
        {
            this._x013.StateMachine.SendEvent("up");
        }

        public void X063_Up()
        {
            this._x063.StateMachine.SendEvent("up");
        }

        public void X014_Up()
        {
            this._x014.StateMachine.SendEvent("up");
        }

        public void X064_Up()
        {
            this._x064.StateMachine.SendEvent("up");
        }

        public void X015_Up()
        {
            this._x015.StateMachine.SendEvent("up");
        }

        public void X065_Up()
        {
            this._x065.StateMachine.SendEvent("up");
        }

        public void X016_Up()
        {
            this._x016.StateMachine.SendEvent("up");
        }

        public void X066_Up()
        {
            this._x066.StateMachine.SendEvent("up");
        }

        public void X017_Up()
        {
            this._x017.StateMachine.SendEvent("up");
        }

        public void X067_Up()
        {
            this._x067.StateMachine.SendEvent("up");
        }

        public void X018_Up()
        {
            this._x018.StateMachine.SendEvent("up");
        }

        public void X068_Up()
        {
            this._x068.StateMachine.SendEvent("up");
        }

        public void X019_Up()
        {
            this._x019.StateMachine.SendEvent("up");
        }

        public void X069_Up()
        {
            this._x069.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// X020_Up pairs with X070_Up (20 + 50 = 70). As elsewhere, the field it reads must already
        /// be set by InitializeComponents.
        /// </summary>
        public void X020_Up()
        {
            this._x020.StateMachine.SendEvent("up");
        }

        public void X070_Up()
        {
            this._x070.StateMachine.SendEvent("up");
        }

        public void X021_Up()
        {
            this._x021.StateMachine.SendEvent("up");
        }

        public void X071_Up()
        {
            this._x071.StateMachine.SendEvent("up");
        }

        public void X022_Up()
        {
            this._x022.StateMachine.SendEvent("up");
        }

        public void X072_Up()
        {
            this._x072.StateMachine.SendEvent("up");
        }

        public void X023_Up()
        {
            this._x023.StateMachine.SendEvent("up");
        }

        public void X073_Up()
        {
            this._x073.StateMachine.SendEvent("up");
        }

        public void X024_Up()
        {
            this._x024.StateMachine.SendEvent("up");
        }

        public void X074_Up()
        {
            this._x074.StateMachine.SendEvent("up");
        }

        public void X025_Up()
        {
            this._x025.StateMachine.SendEvent("up");
        }

        public void X075_Up()
        {
            this._x075.StateMachine.SendEvent("up");
        }

        public void X026_Up()
        {
            this._x026.StateMachine.SendEvent("up");
        }

        public void X076_Up()
        {
            this._x076.StateMachine.SendEvent("up");
        }

        public void X027_Up()
        {
            this._x027.StateMachine.SendEvent("up");
        }

        public void X077_Up()
        {
            this._x077.StateMachine.SendEvent("up");
        }

        public void X028_Up()
        {
            this._x028.StateMachine.SendEvent("up");
        }

        public void X078_Up()
        {
            this._x078.StateMachine.SendEvent("up");
        }

        public void X029_Up()
        {
            this._x029.StateMachine.SendEvent("up");
        }

        public void X079_Up()
        {
            this._x079.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// X030_Up pairs with X080_Up (30 + 50 = 80).
        /// </summary>
        public void X030_Up()
        {
            this._x030.StateMachine.SendEvent("up");
        }

        public void X080_Up()
        {
            this._x080.StateMachine.SendEvent("up");
        }

        public void X031_Up()
        {
            this._x031.StateMachine.SendEvent("up");
        }

        public void X081_Up()
        {
            this._x081.StateMachine.SendEvent("up");
        }

        public void X032_Up()
        {
            this._x032.StateMachine.SendEvent("up");
        }

        public void X082_Up()
        {
            this._x082.StateMachine.SendEvent("up");
        }

        public void X033_Up()
        {
            this._x033.StateMachine.SendEvent("up");
        }

        public void X083_Up()
        {
            this._x083.StateMachine.SendEvent("up");
        }

        public void X034_Up()
        {
            this._x034.StateMachine.SendEvent("up");
        }

        public void X084_Up()
        {
            this._x084.StateMachine.SendEvent("up");
        }

        public void X035_Up()
        {
            this._x035.StateMachine.SendEvent("up");
        }

        public void X085_Up()
        {
            this._x085.StateMachine.SendEvent("up");
        }

        public void X036_Up()
        {
            this._x036.StateMachine.SendEvent("up");
        }

        public void X086_Up()
        {
            this._x086.StateMachine.SendEvent("up");
        }

        public void X037_Up()
        {
            this._x037.StateMachine.SendEvent("up");
        }

        public void X087_Up()
        {
            this._x087.StateMachine.SendEvent("up");
        }

        public void X038_Up()
        {
            this._x038.StateMachine.SendEvent("up");
        }

        public void X088_Up()
        {
            this._x088.StateMachine.SendEvent("up");
        }

        public void X039_Up()
        {
            this._x039.StateMachine.SendEvent("up");
        }

        public void X089_Up()
        {
            this._x089.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// X040_Up pairs with X090_Up (40 + 50 = 90).
        /// </summary>
        public void X040_Up()
        {
            this._x040.StateMachine.SendEvent("up");
        }

        public void X090_Up()
        {
            this._x090.StateMachine.SendEvent("up");
        }

        public void X041_Up()
        {
            this._x041.StateMachine.SendEvent("up");
        }

        public void X091_Up()
        {
            this._x091.StateMachine.SendEvent("up");
        }

        public void X042_Up()
        {
            this._x042.StateMachine.SendEvent("up");
        }

        public void X092_Up()
        {
            this._x092.StateMachine.SendEvent("up");
        }

        public void X043_Up()
        {
            this._x043.StateMachine.SendEvent("up");
        }

        public void X093_Up()
        {
            this._x093.StateMachine.SendEvent("up");
        }

        public void X044_Up()
        {
            this._x044.StateMachine.SendEvent("up");
        }

        public void X094_Up()
        {
            this._x094.StateMachine.SendEvent("up");
        }

        public void X045_Up()
        {
            this._x045.StateMachine.SendEvent("up");
        }

        public void X095_Up()
        {
            this._x095.StateMachine.SendEvent("up");
        }

        public void X046_Up()
        {
            this._x046.StateMachine.SendEvent("up");
        }

        public void X096_Up()
        {
            this._x096.StateMachine.SendEvent("up");
        }

        public void X047_Up()
        {
            this._x047.StateMachine.SendEvent("up");
        }

        public void X097_Up()
        {
            this._x097.StateMachine.SendEvent("up");
        }

        public void X048_Up()
        {
            this._x048.StateMachine.SendEvent("up");
        }

        public void X098_Up()
        {
            this._x098.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Last left-hand method, for button 49. Its partner X099_Up follows.
        /// </summary>
        public void X049_Up()
        {
            this._x049.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Last *_Up method. Each of the 100 buttons has its own method, so a caller picks the
        /// method by name. No member here takes an index.
        /// </summary>
        public void X099_Up()
        {
            // Same event literal as the other 99 methods. A change to the event name must reach
            // this line, every other *_Up body and States.Up.
            this._x099.StateMachine.SendEvent("up");
        }
        
        /// <summary>
        /// Looks up every child node by id in the loaded scene object. Each string must match an id
        /// in the scene resource named above. A typo or a renamed scene node leaves the lookup
        /// pointing at nothing, and the matching *_Up method then fails when called.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The placeholder is requested as a ControlNode, not a ButtonNode, so it gets no "up"
            // method.
            this._x00Placeholder = this._sceneObject.FindById<ControlNode>("x00Placeholder");
            // Button lookups follow the same x0N / x05N interleave as the field declarations. To
            // add or remove a button, change the field, its *_Up method and this lookup together.
            this._x00 = this._sceneObject.FindById<ButtonNode>("x00");
            // Lookup for the partner of "x00". Each line assigns one field, so a line can be moved
            // without affecting the others, as long as it stays ahead of
            // base.InitializeComponents.
            this._x050 = this._sceneObject.FindById<ButtonNode>("x050");
            this._x01 = this._sceneObject.FindById<ButtonNode>("x01");
            this._x051 = this._sceneObject.FindById<ButtonNode>("x051");
            this._x02 = this._sceneObject.FindById<ButtonNode>("x02");
            this._x052 = this._sceneObject.FindById<ButtonNode>("x052");
            this._x03 = this._sceneObject.FindById<ButtonNode>("x03");
            this._x053 = this._sceneObject.FindById<ButtonNode>("x053");
            this._x04 = this._sceneObject.FindById<ButtonNode>("x04");
            this._x054 = this._sceneObject.FindById<ButtonNode>("x054");
            // "x05" is looked up separately from "x050" above. The two strings are different ids
            // and must stay distinct in the scene.
            this._x05 = this._sceneObject.FindById<ButtonNode>("x05");
            // "x055" is the partner of "x05" (5 + 50 = 55), not a child of it.
            this._x055 = this._sceneObject.FindById<ButtonNode>("x055");
            this._x06 = this._sceneObject.FindById<ButtonNode>("x06");
            this._x056 = this._sceneObject.FindById<ButtonNode>("x056");
            this._x07 = this._sceneObject.FindById<ButtonNode>("x07");
            this._x057 = this._sceneObject.FindById<ButtonNode>("x057");
            this._x08 = this._sceneObject.FindById<ButtonNode>("x08");
            this._x058 = this._sceneObject.FindById<ButtonNode>("x058");
            // Last single-digit lookup. The next line begins the two-digit run with "x010".
            this._x09 = this._sceneObject.FindById<ButtonNode>("x09");
            this._x059 = this._sceneObject.FindById<ButtonNode>("x059");
            // The id keeps its leading zero, as in "x010". Its partner "x060" follows (10 + 50 =
            // 60).
            this._x010 = this._sceneObject.FindById<ButtonNode>("x010");
            this._x060 = this._sceneObject.FindById<ButtonNode>("x060");
            this._x011 = this._sceneObject.FindById<ButtonNode>("x011");
            this._x061 = this._sceneObject.FindById<ButtonNode>("x061");
            this._x012 = this._sceneObject.FindById<ButtonNode>("x012");
            this._x062 = this._sceneObject.FindById<ButtonNode>("x062");
            this._x013 = this._sceneObject.FindById<ButtonNode>("x013");
            this._x063 = this._sceneObject.FindById<ButtonNode>("x063");
            this._x014 = this._sceneObject.FindById<ButtonNode>("x014");
            this._x064 = this._sceneObject.FindById<ButtonNode>("x064");
            this._x015 = this._sceneObject.FindById<ButtonNode>("x015");
            this._x065 = this._sceneObject.FindById<ButtonNode>("x065");
            this._x016 = this._sceneObject.FindById<ButtonNode>("x016");
            this._x066 = this._sceneObject.FindById<ButtonNode>("x066");
            this._x017 = this._sceneObject.FindById<ButtonNode>("x017");
            this._x067 = this._sceneObject.FindById<ButtonNode>("x067");
            this._x018 = this._sceneObject.FindById<ButtonNode>("x018");
            this._x068 = this._sceneObject.FindById<ButtonNode>("x068");
            this._x019 = this._sceneObject.FindById<ButtonNode>("x019");
            this._x069 = this._sceneObject.FindById<ButtonNode>("x069");
            // "x020" is looked up here, followed by its partner "x070".
            this._x020 = this._sceneObject.FindById<ButtonNode>("x020");
            this._x070 = this._sceneObject.FindById<ButtonNode>("x070");
            this._x021 = this._sceneObject.FindById<ButtonNode>("x021");
            this._x071 = this._sceneObject.FindById<ButtonNode>("x071");
            this._x022 = this._sceneObject.FindById<ButtonNode>("x022");
            this._x072 = this._sceneObject.FindById<ButtonNode>("x072");
            this._x023 = this._sceneObject.FindById<ButtonNode>("x023");
            this._x073 = this._sceneObject.FindById<ButtonNode>("x073");
            this._x024 = this._sceneObject.FindById<ButtonNode>("x024");
            this._x074 = this._sceneObject.FindById<ButtonNode>("x074");
            this._x025 = this._sceneObject.FindById<ButtonNode>("x025");
            this._x075 = this._sceneObject.FindById<ButtonNode>("x075");
            this._x026 = this._sceneObject.FindById<ButtonNode>("x026");
            this._x076 = this._sceneObject.FindById<ButtonNode>("x076");
            this._x027 = this._sceneObject.FindById<ButtonNode>("x027");
            this._x077 = this._sceneObject.FindById<ButtonNode>("x077");
            this._x028 = this._sceneObject.FindById<ButtonNode>("x028");
            this._x078 = this._sceneObject.FindById<ButtonNode>("x078");
            this._x029 = this._sceneObject.FindById<ButtonNode>("x029");
            this._x079 = this._sceneObject.FindById<ButtonNode>("x079");
            // "x030" is looked up here, followed by its partner "x080".
            this._x030 = this._sceneObject.FindById<ButtonNode>("x030");
            this._x080 = this._sceneObject.FindById<ButtonNode>("x080");
            this._x031 = this._sceneObject.FindById<ButtonNode>("x031");
            this._x081 = this._sceneObject.FindById<ButtonNode>("x081");
            this._x032 = this._sceneObject.FindById<ButtonNode>("x032");
            this._x082 = this._sceneObject.FindById<ButtonNode>("x082");
            this._x033 = this._sceneObject.FindById<ButtonNode>("x033");
            this._x083 = this._sceneObject.FindById<ButtonNode>("x083");
            this._x034 = this._sceneObject.FindById<ButtonNode>("x034");
            this._x084 = this._sceneObject.FindById<ButtonNode>("x084");
            this._x035 = this._sceneObject.FindById<ButtonNode>("x035");
            this._x085 = this._sceneObject.FindById<ButtonNode>("x085");
            this._x036 = this._sceneObject.FindById<ButtonNode>("x036");
            this._x086 = this._sceneObject.FindById<ButtonNode>("x086");
            this._x037 = this._sceneObject.FindById<ButtonNode>("x037");
            this._x087 = this._sceneObject.FindById<ButtonNode>("x087");
            this._x038 = this._sceneObject.FindById<ButtonNode>("x038");
            this._x088 = this._sceneObject.FindById<ButtonNode>("x088");
            this._x039 = this._sceneObject.FindById<ButtonNode>("x039");
            this._x089 = this._sceneObject.FindById<ButtonNode>("x089");
            // "x040" is looked up here, followed by its partner "x090".
            this._x040 = this._sceneObject.FindById<ButtonNode>("x040");
            this._x090 = this._sceneObject.FindById<ButtonNode>("x090");
            this._x041 = this._sceneObject.FindById<ButtonNode>("x041");
            this._x091 = this._sceneObject.FindById<ButtonNode>("x091");
            this._x042 = this._sceneObject.FindById<ButtonNode>("x042");
            this._x092 = this._sceneObject.FindById<ButtonNode>("x092");
            this._x043 = this._sceneObject.FindById<ButtonNode>("x043");
            this._x093 = this._sceneObject.FindById<ButtonNode>("x093");
            this._x044 = this._sceneObject.FindById<ButtonNode>("x044");
            this._x094 = this._sceneObject.FindById<ButtonNode>("x094");
            this._x045 = this._sceneObject.FindById<ButtonNode>("x045");
            this._x095 = this._sceneObject.FindById<ButtonNode>("x095");
            this._x046 = this._sceneObject.FindById<ButtonNode>("x046");
            this._x096 = this._sceneObject.FindById<ButtonNode>("x096");
            this._x047 = this._sceneObject.FindById<ButtonNode>("x047");
            this._x097 = this._sceneObject.FindById<ButtonNode>("x097");
            this._x048 = this._sceneObject.FindById<ButtonNode>("x048");
            this._x098 = this._sceneObject.FindById<ButtonNode>("x098");
            // Final left-hand id, "x049", followed by its partner "x099".
            this._x049 = this._sceneObject.FindById<ButtonNode>("x049");
            // Last of the 100 button lookups. Each one is requested as ButtonNode, the type whose
            // StateMachine the *_Up methods read, so every matching scene node is expected to be a
            // button.
            this._x099 = this._sceneObject.FindById<ButtonNode>("x099");
            // Uses the capitalised id "SelectAvatar". Lowercasing it to match the other ids would
            // no longer match the scene.
            this._selectAvatar = this._sceneObject.FindById<ControlNode>("SelectAvatar");
            // All fields are assigned before the base initialization runs, so anything the base
            // call triggers already sees them set. Moving this call to the top would run the base
            // step while every field is still null.
            base.InitializeComponents();
        }
        
        /// <summary>
        /// Names of the state-machine events this control sends. The *_Up methods use the same
        /// value as a literal.
        /// </summary>
        public static class States
        {
            
            /// <summary>
            /// Must stay equal to the "up" literal passed in every *_Up method.
            /// </summary>
            public const string Up = "up";
        }
    }
}
