/*
 * Drives a jackpot eligibility popup with three choices. Each button reports a pool to BetChosen,
 * and each pool is registered with an EligibleItem that holds its "up_2" highlight action, its
 * label, its coin text and its tooltip. The button names do not match the pools: the Mega button
 * selects the Major pool and the Major button selects the Minor pool. Button and tooltip visuals
 * are switched by sending event strings to each node's state machine. These strings are the same
 * values kept in States.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Model.Jackpot;
using ZALVETIA.Common.UserInterface.Jackpot;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    [SceneResource("SharedRoomJackpot/Xmas3/sceneEligibilityPopup.object")]
    public class Xmas3JackpotEligibilityScreen : JackpotEligibilityScreenBase
    {
        /// <summary>
        /// Names of the state-machine events sent by the methods below; those methods use the
        /// string literals directly, so a renamed event must be changed in both places.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Up2 = "up_2";
            public const string Init = "init";
            public const string TooltipShow = "tooltip_show";
            public const string TooltipHide = "tooltip_hide";
        }

        protected BitmapTextNode _coinsMega;
        protected BitmapTextNode _coinsMajor;
        protected ButtonNode _btnMajor;
        protected ButtonNode _btnMega;
        protected ButtonNode _btnNoJackpot;
        protected ControlNode _tooltipMega;
        protected ControlNode _tooltipMajor;
        protected BitmapTextNode _major;
        protected BitmapTextNode _mega;
        protected BitmapTextNode _noJackpot;
        protected MultilineBitmapTextNode _tooltipMegaTxtInfo;
        protected MultilineBitmapTextNode _tooltipMajorTxtInfo;

        public Xmas3JackpotEligibilityScreen(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Mega maps to the Major pool and Major to the Minor pool; the _eligibleItems entries
            // below follow the same pairing.
            _btnMega.Clicked += () => BetChosen(JackpotPoolName.Major);
            _btnMajor.Clicked += () => BetChosen(JackpotPoolName.Minor);
            _btnNoJackpot.Clicked += () => BetChosen(JackpotPoolName.None);

            _eligibleItems.Add(JackpotPoolName.Major, new EligibleItem(BtnMega_Up2, _mega, _coinsMega, _tooltipMega));
            _eligibleItems.Add(JackpotPoolName.Minor, new EligibleItem(BtnMajor_Up2, _major, _coinsMajor, _tooltipMajor));
            // The no-jackpot choice has no highlight action, coin text or tooltip, so its
            // EligibleItem gets a no-op action and two nulls.
            _eligibleItems.Add(JackpotPoolName.None, new EligibleItem(() => { }, _noJackpot, null, null));
        }

        /// <summary>
        /// This popup shows no icon, so the step finishes at once with an already-completed task.
        /// </summary>
        protected override Task SetIconAsync()
        {
            return Task.CompletedTask;
        }

        public void BtnMajor_Up()
        {
            _btnMajor.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Used as the highlight action for the Minor pool entry in _eligibleItems.
        /// </summary>
        public void BtnMajor_Up2()
        {
            _btnMajor.StateMachine.SendEvent("up_2");
        }

        public void BtnMega_Up()
        {
            _btnMega.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Used as the highlight action for the Major pool entry in _eligibleItems.
        /// </summary>
        public void BtnMega_Up2()
        {
            _btnMega.StateMachine.SendEvent("up_2");
        }

        public void BtnNoJackpot_Up()
        {
            _btnNoJackpot.StateMachine.SendEvent("up");
        }

        public void TooltipMega_Init()
        {
            _tooltipMega.StateMachine.SendEvent("init");
        }

        public void TooltipMega_TooltipShow()
        {
            _tooltipMega.StateMachine.SendEvent("tooltip_show");
        }

        public void TooltipMega_TooltipHide()
        {
            _tooltipMega.StateMachine.SendEvent("tooltip_hide");
        }

        public void TooltipMajor_Init()
        {
            _tooltipMajor.StateMachine.SendEvent("init");
        }

        public void TooltipMajor_TooltipShow()
        {
            _tooltipMajor.StateMachine.SendEvent("tooltip_show");
        }

        public void TooltipMajor_TooltipHide()
        {
            _tooltipMajor.StateMachine.SendEvent("tooltip_hide");
        }

        protected override void InitializeComponents()
        {
            _coinsMega = _sceneObject.FindById<BitmapTextNode>("CoinsMega");
            _coinsMajor = _sceneObject.FindById<BitmapTextNode>("CoinsMajor");

            _btnMajor = _sceneObject.FindById<ButtonNode>("BtnMajor");
            _btnMega = _sceneObject.FindById<ButtonNode>("BtnMega");
            _btnNoJackpot = _sceneObject.FindById<ButtonNode>("BtnNoJackpot");

            _tooltipMega = _sceneObject.FindById<ControlNode>("TooltipMega");
            _tooltipMajor = _sceneObject.FindById<ControlNode>("TooltipMajor");

            // Each label is looked up inside its own button, so the button fields must already be
            // assigned.
            _major = _btnMajor.FindById<BitmapTextNode>("Major");
            _mega = _btnMega.FindById<BitmapTextNode>("Mega");
            _noJackpot = _btnNoJackpot.FindById<BitmapTextNode>("NoJackpot");

            // Both tooltips hold a child with the same id "TxtInfo"; scoping each lookup to its
            // tooltip keeps the two apart.
            _tooltipMegaTxtInfo = _tooltipMega.FindById<MultilineBitmapTextNode>("TxtInfo");
            _tooltipMajorTxtInfo = _tooltipMajor.FindById<MultilineBitmapTextNode>("TxtInfo");
            base.InitializeComponents();
        }
    }
}
