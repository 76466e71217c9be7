/*
 * Wraps the tutorial popup, which returns a bool. Clicking the spin button closes it with true,
 * through a handler attached in OnInitialize after base initialisation. The text setters write
 * into the two label nodes. The three picture-state methods send the empty, dynamic or static
 * event to the background picture state node, whose placeholder is exposed as BackgroundHolder.
 * Nodes are resolved by id in InitializeComponents, with the placeholder found inside the picture
 * state node.
 */
namespace ZALVETIA.Common.UI.UserInterface.EducationalJourney {
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using UserInterface.Popups;


    [SceneResource("EducationalJourney/tutorial/scene@.object", SceneAspect.Native16By9)]
    public class EducationalJourneyPopup : PopupV3Layout<bool> {
        #region Screen Objects

        protected ButtonNode _fakeBtn;

        protected ControlNode _bgPictureStates;

        protected ButtonNode _spinButton;

        protected BitmapTextNode _expTxt;

        protected BitmapTextNode _labelTxt;

        protected ContainerNode _bgPicturePlaceholder;

        
        #endregion
        public ContainerNode BackgroundHolder {  get { return _bgPicturePlaceholder; } }

        #region Constructor

        public EducationalJourneyPopup(ContainerNode node) : base(node) {
        }

        #endregion

        #region FSM

        ///Generated:FSMHandlerFieldDeclaration
        #region States
        public static class States {
            public const string Up = "up";
            public const string Empty = "empty";
            public const string DynamicContent = "dynamicContent";
            public const string StaticContent = "staticContent";
        }
        #endregion
        public void FakeBtn_Up() { _fakeBtn.StateMachine.SendEvent("up"); }
        public void BgPictureStates_Empty() { _bgPictureStates.StateMachine.SendEvent("empty"); }
        public void BgPictureStates_DynamicContent() { _bgPictureStates.StateMachine.SendEvent("dynamicContent"); }
        public void BgPictureStates_StaticContent() { _bgPictureStates.StateMachine.SendEvent("staticContent"); }
        public void SpinButton_Up() { _spinButton.StateMachine.SendEvent("up"); }

        #endregion FSM

        protected override void OnInitialize() {
            base.OnInitialize();
            // This lambda is the only place in the class that closes the popup, and it always
            // passes true.
            _spinButton.Clicked += () => Close(true);
        }

        /// <summary>
        /// Builds one line from the three values as given, with no formatting. For example, "100",
        /// 5 and "20" produce "20 over 5 days = 100".
        /// </summary>
        public void SetWinningAmountDividedByDays(string coinsAmount, int days, string coinsAmountPerDay) {
            _expTxt.TextLineRenderer.Text = $"{coinsAmountPerDay} over {days} days = {coinsAmount}";
        }

        /// <summary>
        /// A null amount is shown as empty text rather than passed to the renderer.
        /// </summary>
        public void SetWinningAmount(string coinsAmount) {
            _labelTxt.TextLineRenderer.Text = coinsAmount ?? "";
        }

        public void SetEmptyState() {
            BgPictureStates_Empty();
        }

        public void SetDynamicPictureState() {
            BgPictureStates_DynamicContent();
        }

        public void SetStaticPictureState() {
            BgPictureStates_StaticContent();
        }

        protected override void InitializeComponents() {
            _fakeBtn = _sceneObject.FindById<ButtonNode>("fakeBtn");

            _bgPictureStates = _sceneObject.FindById<ControlNode>("bgPictureStates");

            _spinButton = _sceneObject.FindById<ButtonNode>("spinButton");

            _expTxt = _sceneObject.FindById<BitmapTextNode>("expTxt");

            _labelTxt = _sceneObject.FindById<BitmapTextNode>("labelTxt");

            _bgPicturePlaceholder = _bgPictureStates.FindById<ContainerNode>("bgPicturePlaceholder");

            base.InitializeComponents();
        }
    }
}
