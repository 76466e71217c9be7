/*
 * Shows a coin balance as comma-separated text and animates it counting from a stored start value
 * up or down to a new balance, and drives the enclosing coin animation node through its init and
 * show states. Scene nodes are looked up by id in InitializeComponents, so every other member
 * depends on that having run. Callers give the start value with SetStartCoinsValue before calling
 * UpdateCoinsBalanceAsync, because the count begins from that stored value.
 */
using System.Threading.Tasks;

using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe
{
    [SceneResource("Pet/NewToaster/coinsToUserBalance.object")]
    public class PetWashMeCoinsUpdateAnimationUiControl : UiControl
    {
        public static class States
        {
            public const string Init = "init";
            public const string Show = "show";
        }

        private const int UpdateCoinsAnimationDuration = 1500;
        
        protected ControlNode _coinsAnimation;
        protected BitmapTextNode _coinsValue;
        
        /// <summary>
        /// Start point for the count animation; only SetStartCoinsValue writes it, so repeated
        /// updates each start again from the last value set there.
        /// </summary>
        private double _prevBalance;
        
        public PetWashMeCoinsUpdateAnimationUiControl(AbstractNode rootNode) : base(rootNode) {  }

        public void SetStartCoinsValue(double value)
        {
            _prevBalance = value;
            _coinsValue.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// Both ends are cast to long, dropping fractions: a start of 1000.7 and target of 2500.2
        /// count from 1000 to 2500, and each value the animator yields is written to the label in
        /// comma-separated form.
        /// </summary>
        public Task UpdateCoinsBalanceAsync(double currentBalance)
        {
            // The animator is driven by this control's FramePulse, so the returned task finishes
            // as frames advance rather than on its own timer.
            var animator = new Animator(FramePulse);

            return animator.LinearInterpolationAsync(UpdateCoinsAnimationDuration, (long)_prevBalance, (long)currentBalance, 
                coinsValue => { _coinsValue.TextRenderer.Text = coinsValue.ToCommaSeparatedString(); });
        }

        public void CoinsAnimation_Init()
        {
            _coinsAnimation.StateMachine.SendEvent(States.Init);
        }

        public void CoinsAnimation_Show()
        {
            _coinsAnimation.StateMachine.SendEvent(States.Show);
        }

        protected override void InitializeComponents()
        {
            _coinsAnimation = _sceneObject.FindById<ControlNode>("coinsAnimation");
            _coinsValue     = _coinsAnimation.FindById<BitmapTextNode>("coinsValue");
            
            base.InitializeComponents();
        }
    }
}
