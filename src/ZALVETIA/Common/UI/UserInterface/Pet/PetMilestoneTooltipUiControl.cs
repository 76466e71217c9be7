/*
 * Shows a milestone tooltip for the pet progress bar, loaded from a scene path whose {coins}
 * placeholder is filled at runtime. Callers fill in the required points, reward and promotion time
 * through write-only properties, each formatting its value into a text node. Show and Hide switch
 * visibility by sending events to the tooltip's state machine.
 */
#region

using System;

using Monosyne.Ext;
using Monosyne.Scene.V3;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [DynamicSceneResource("Pet/ProgressBar/{coins}.object")]
    public class PetMilestoneTooltipUiControl : UiControl
    {
        protected ControlNode _tooltipStates;

        protected BitmapTextNode _pointsText;

        protected BitmapTextNode _amountText;

        protected BitmapTextNode _timerText;

        /// <summary>
        /// Write-only; the value goes to the renderer's Number rather than Text, so its formatting
        /// is left to the renderer.
        /// </summary>
        public int RequiredPoints
        {
            set
            {
                _pointsText.TextRenderer.Number = value;
            }
        }

        /// <summary>
        /// Shortened with ToShortenedString before display.
        /// </summary>
        public double RewardAmount
        {
            set
            {
                _amountText.TextRenderer.Text = value.ToShortenedString();
            }
        }

        /// <summary>
        /// Formatted once with ToTimeString; nothing in this control refreshes the text afterwards.
        /// </summary>
        public TimeSpan PromotionTimeSpan
        {
            set
            {
                _timerText.TextRenderer.Text = value.ToTimeString();
            }
        }

        public PetMilestoneTooltipUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Show and Hide wrap the state events; Init is reachable only through TooltipStates_Init.
        /// </summary>
        public void Show()
        {
            TooltipStates_Show();
        }

        public void Hide()
        {
            TooltipStates_Hide();
        }

        public static class States
        {
            public const string Init = "init";

            public const string Show = "show";

            public const string Hide = "hide";
        }

        #region Generated part V3. 7.0.5039.31684 (Unity) Wed Mar 14 14:59:07 2018

        public void TooltipStates_Init()
        {
            _tooltipStates.StateMachine.SendEvent("init");
        }

        public void TooltipStates_Show()
        {
            _tooltipStates.StateMachine.SendEvent("show");
        }

        public void TooltipStates_Hide()
        {
            _tooltipStates.StateMachine.SendEvent("hide");
        }

        #endregion Generated part V3

        /// <summary>
        /// All three text nodes are searched under tooltipStates, which must be resolved first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _tooltipStates = _sceneObject.FindById<ControlNode>("tooltipStates");
            _pointsText = _tooltipStates.FindById<BitmapTextNode>("pointsText");
            _amountText = _tooltipStates.FindById<BitmapTextNode>("amountText");
            _timerText = _tooltipStates.FindById<BitmapTextNode>("timerText");
            base.InitializeComponents();
        }
    }
}
