/*
 * Binds a submenu scene object to typed fields and exposes methods that drive it: balance, level
 * and progress setters, plus state-machine events for the submenu, the experience-mode selector
 * and each bar's progress animation. InitializeComponents must find the nodes before any other
 * member is used, since every method dereferences those fields. The mode node holds three progress
 * bars for default, double and triple XP; the setters write the same value into all three, so
 * switching modes through the ProgressExperienceMode methods shows consistent figures whichever
 * bar is visible. Animation events go to the ProgressAnim child of one chosen bar.
 */
using Monosyne;
using Slots.Common.Scene.Resources;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.PointCalc;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Screen;
using Slots.Common.Helpers;

namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile
{
    [SceneResource("UserCenter/SubMenu/scene.object")] [NotUniquePerMoment(3)]
    public class UserProfileSubMenuUiControl: UiControl, ISubMenuContainer
    {
        /// <summary>
        /// Top of the looked-up hierarchy; the button containers, the mode node and the balance
        /// text are all searched for inside it.
        /// </summary>
        protected ControlNode _submenu;
        protected ContainerNode _infoBtnContainer;
        protected ContainerNode _closeBtnContainer;
        /// <summary>
        /// Parent of the three progress bars; its state machine picks which XP mode is shown.
        /// </summary>
        protected ControlNode _progressExperienceMode;
        protected BitmapTextNode _balanceTxt;
        /// <summary>
        /// One bar per XP mode; SetProgress writes the same value to each.
        /// </summary>
        protected ProgressBarNode _progresExperienceDefault;
        protected ProgressBarNode _progresExperienceDouble;
        protected ProgressBarNode _progresExperienceTriple;
        /// <summary>
        /// ProgressAnim children, one inside each bar, each driven by its own state machine.
        /// </summary>
        protected ControlNode _progresExperienceDefaultProgressAnim;
        protected ControlNode _progresExperienceDoubleProgressAnim;
        protected ControlNode _progresExperienceTripleProgressAnim;
        /// <summary>
        /// Level text for each bar, written by SetLevel.
        /// </summary>
        protected BitmapTextNode _progresExperienceDefaultexperienceTxt;
        protected BitmapTextNode _progresExperienceDoubleexperienceTxt;
        protected BitmapTextNode _progresExperienceTripleexperienceTxt;
        /// <summary>
        /// Percentage text for each bar, written by SetProgressInPercent.
        /// </summary>
        protected BitmapTextNode _progresExperienceDefaultpercentTxt;
        protected BitmapTextNode _progresExperienceDoublepercentTxt;
        protected BitmapTextNode _progresExperienceTriplepercentTxt;

        public UserProfileSubMenuUiControl(Monosyne.Scene.V3.AbstractNode root)
        : base (root)
        {
        }
	/// <summary>
	/// Names of the state-machine events; the methods below pass the same strings as literals
	/// rather than these constants, so changing a constant alone does not change what is sent.
	/// </summary>
	public static class States
	{
		public const string Default = "default";
		public const string Hide = "hide";
		public const string Show = "show";
		public const string DoubleXp = "double_xp";
		public const string TripleXp = "triple_xp";
		public const string Off = "off";
		public const string On = "on";
		public const string Loop = "loop";
		public const string FadeOut = "fade_out";
	}
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Starts the default bar's progress animation in its on state after base setup;
            // InitializeComponents must have set this field by this point, otherwise the call
            // throws NullReferenceException.
            ProgresExperienceDefaultProgressAnim_On();
        }
        public void UpdateBalance(long balance)
        {
            // The balance goes through the ToCommaSeparatedString helper rather than plain
            // ToString, unlike the percent text.
            _balanceTxt.TextRenderer.Text = balance.ToCommaSeparatedString();
        }
        public void SetProgress(float progress)
        {
            // The same value goes to all three bars, so a later mode switch needs no second call;
            // no range check is done here.
            this._progresExperienceDefault.Numeric.Value = progress;
            this._progresExperienceDouble.Numeric.Value = progress;
            this._progresExperienceTriple.Numeric.Value = progress;
        }
        public void SetLevel(int level)
        {
            // Formatted once and shared by the three bars' experienceTxt nodes, which therefore
            // show the level value.
            string levelStr = level.ToCommaSeparatedString();
            this._progresExperienceDefaultexperienceTxt.TextRenderer.Text = levelStr;
            this._progresExperienceDoubleexperienceTxt.TextRenderer.Text = levelStr;
            this._progresExperienceTripleexperienceTxt.TextRenderer.Text = levelStr;
        }
        public void SetProgressInPercent(int percent)
        {
            // Plain ToString, so only the number is written, with no percent sign or separators
            // added here; for example 42 becomes "42".
            string percentStr = percent.ToString();
            this._progresExperienceDefaultpercentTxt.TextRenderer.Text = percentStr;
            this._progresExperienceDoublepercentTxt.TextRenderer.Text = percentStr;
            this._progresExperienceTriplepercentTxt.TextRenderer.Text = percentStr;
        }
        public void Submenu_Default()
        {
            // Submenu state events: default, hide and show all go to the submenu node's state
            // machine.
            _submenu.StateMachine.SendEvent("default");
        }
        public void Submenu_Hide()
        {
            _submenu.StateMachine.SendEvent("hide");
        }
        public void Submenu_Show()
        {
            _submenu.StateMachine.SendEvent("show");
        }
        public void ProgressExperienceMode_Default()
        {
            // Selects which XP bar is shown through the mode node's state machine.
            _progressExperienceMode.StateMachine.SendEvent("default");
        }
        public void ProgressExperienceMode_DoubleXp()
        {
            _progressExperienceMode.StateMachine.SendEvent("double_xp");
        }
        public void ProgressExperienceMode_TripleXp()
        {
            _progressExperienceMode.StateMachine.SendEvent("triple_xp");
        }
        public void ProgresExperienceDefaultProgressAnim_Off()
        {
            // Default bar animation events; only the ProgressAnim inside the default bar receives
            // them.
            _progresExperienceDefaultProgressAnim.StateMachine.SendEvent("off");
        }
        public void ProgresExperienceDefaultProgressAnim_On()
        {
            _progresExperienceDefaultProgressAnim.StateMachine.SendEvent("on");
        }
        public void ProgresExperienceDefaultProgressAnim_Loop()
        {
            _progresExperienceDefaultProgressAnim.StateMachine.SendEvent("loop");
        }
        public void ProgresExperienceDefaultProgressAnim_FadeOut()
        {
            _progresExperienceDefaultProgressAnim.StateMachine.SendEvent("fade_out");
        }
        /// <summary>
        /// The same four events, acting only on the ProgressAnim inside the double bar.
        /// </summary>
        public void ProgresExperienceDoubleProgressAnim_Off()
        {
            _progresExperienceDoubleProgressAnim.StateMachine.SendEvent("off");
        }
        public void ProgresExperienceDoubleProgressAnim_On()
        {
            _progresExperienceDoubleProgressAnim.StateMachine.SendEvent("on");
        }
        public void ProgresExperienceDoubleProgressAnim_Loop()
        {
            _progresExperienceDoubleProgressAnim.StateMachine.SendEvent("loop");
        }
        public void ProgresExperienceDoubleProgressAnim_FadeOut()
        {
            _progresExperienceDoubleProgressAnim.StateMachine.SendEvent("fade_out");
        }
        /// <summary>
        /// The same four events, acting only on the ProgressAnim inside the triple bar.
        /// </summary>
        public void ProgresExperienceTripleProgressAnim_Off()
        {
            _progresExperienceTripleProgressAnim.StateMachine.SendEvent("off");
        }
        public void ProgresExperienceTripleProgressAnim_On()
        {
            _progresExperienceTripleProgressAnim.StateMachine.SendEvent("on");
        }
        public void ProgresExperienceTripleProgressAnim_Loop()
        {
            _progresExperienceTripleProgressAnim.StateMachine.SendEvent("loop");
        }
        public void ProgresExperienceTripleProgressAnim_FadeOut()
        {
            _progresExperienceTripleProgressAnim.StateMachine.SendEvent("fade_out");
        }
        /// <summary>
        /// Null until InitializeComponents has run, as are all the node fields.
        /// </summary>
        public ContainerNode TutorialButtonPlaceholder
        {
            get
            {
                return this._infoBtnContainer;
            }
        }
        /// <summary>
        /// Exposes the close button container found under the submenu.
        /// </summary>
        public ContainerNode CloseButtonPlaceholder
        {
            get
            {
                return this._closeBtnContainer;
            }
        }
        protected override void InitializeComponents()
        {
            // Lookups are scoped: the submenu is searched in the scene object, the mode node in
            // the submenu, and each bar's children in that bar, which is how the shared ids
            // ProgressAnim, experienceTxt and percentTxt resolve to three different nodes.
            this._submenu = _sceneObject.FindById<ControlNode>("submenu");
            this._infoBtnContainer = this._submenu.FindById<ContainerNode>("infoBtnContainer");
            this._closeBtnContainer = this._submenu.FindById<ContainerNode>("closeBtnContainer");
            this._progressExperienceMode = this._submenu.FindById<ControlNode>("progressExperienceMode");
            this._balanceTxt = this._submenu.FindById<BitmapTextNode>("balanceTxt");
            // The bars must be looked up after _progressExperienceMode, since they are searched
            // within it.
            this._progresExperienceDefault = this._progressExperienceMode.FindById<ProgressBarNode>("ProgresExperienceDefault");
            this._progresExperienceDouble = this._progressExperienceMode.FindById<ProgressBarNode>("ProgresExperienceDouble");
            this._progresExperienceTriple = this._progressExperienceMode.FindById<ProgressBarNode>("ProgresExperienceTriple");
            this._progresExperienceDefaultProgressAnim = this._progresExperienceDefault.FindById<ControlNode>("ProgressAnim");
            this._progresExperienceDoubleProgressAnim = this._progresExperienceDouble.FindById<ControlNode>("ProgressAnim");
            this._progresExperienceTripleProgressAnim = this._progresExperienceTriple.FindById<ControlNode>("ProgressAnim");
            this._progresExperienceDefaultexperienceTxt = this._progresExperienceDefault.FindById<BitmapTextNode>("experienceTxt");
            this._progresExperienceDoubleexperienceTxt = this._progresExperienceDouble.FindById<BitmapTextNode>("experienceTxt");
            this._progresExperienceTripleexperienceTxt = this._progresExperienceTriple.FindById<BitmapTextNode>("experienceTxt");
            this._progresExperienceDefaultpercentTxt = this._progresExperienceDefault.FindById<BitmapTextNode>("percentTxt");
            this._progresExperienceDoublepercentTxt = this._progresExperienceDouble.FindById<BitmapTextNode>("percentTxt");
            this._progresExperienceTriplepercentTxt = this._progresExperienceTriple.FindById<BitmapTextNode>("percentTxt");
            // The base call comes after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
