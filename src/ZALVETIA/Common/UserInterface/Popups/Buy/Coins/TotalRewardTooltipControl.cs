/*
 * Fills a fixed six-row table of amounts and their credit values inside a tooltip and shows or
 * hides it through a two-state machine. The cost and credit nodes are resolved by id, OnInitialize
 * puts them in matching ordered lists, and SetAmountLineData walks the amount list by index,
 * writing each amount and the credits a caller-supplied function computes for it. OnInitialize
 * must have run before SetAmountLineData.
 */
using System;
namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
    using System.Collections.Generic;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource("Popups/PaymentPage/trTooltip.object")]
    public class TotalRewardTooltipControl : UiControl
    {
        #region Static

        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
        }

        #endregion

        #region ComponentProperities

        protected ControlNode _trTooltip;
        protected BitmapTextNode _cost05;
        protected BitmapTextNode _cost04;
        protected BitmapTextNode _cost03;
        protected BitmapTextNode _cost02;
        protected BitmapTextNode _cost01;
        protected BitmapTextNode _cost00;
        protected BitmapTextNode _credits05;
        protected BitmapTextNode _credits04;
        protected BitmapTextNode _credits03;
        protected BitmapTextNode _credits02;
        protected BitmapTextNode _credits01;
        protected BitmapTextNode _credits00;

        #endregion

        /// <summary>
        /// Six amounts paired by index with Cost00…Cost05 and Credits00…Credits05; adding an amount
        /// without a matching node makes SetAmountLineData index past the end of the node lists.
        /// </summary>
        private readonly List<int> _amounts = new List<int>(){2, 5, 10, 20, 50, 100};
        private List<BitmapTextNode> _amountLines;
        private List<BitmapTextNode> _creditsLines;

        public TotalRewardTooltipControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// The list order 00 to 05 is what ties each node to the amount at the same index.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _amountLines = new List<BitmapTextNode>()
            {
                _cost00, _cost01, _cost02, _cost03, _cost04, _cost05
            };

            _creditsLines = new List<BitmapTextNode>()
            {
                _credits00, _credits01, _credits02, _credits03, _credits04, _credits05
            };
        }

        /// <summary>
        /// Each node's current text is used as a format template, e.g. a template "{0}" becomes
        /// "20" for the fourth row. After one call the text no longer contains a placeholder, so
        /// later calls leave it unchanged. The int amount is widened to double for getCreditsFunc.
        /// </summary>
        public void SetAmountLineData(Func<double, int> getCreditsFunc)
        {
            for (var i = 0; i < _amounts.Count; i++)
            {
                var money = _amounts[i];

                var credits = getCreditsFunc(money);

                var amountNode = _amountLines[i];
                amountNode.TextRenderer.Text = string.Format(amountNode.TextRenderer.Text, money.ToString());

                var creditsNode = _creditsLines[i];
                creditsNode.TextRenderer.Text = string.Format(creditsNode.TextRenderer.Text, credits.ToString());
            }
        }

        #region FSM transition functions

        public void TrTooltip_Hide()
        {
            _trTooltip.StateMachine.SendEvent(States.Hide);
        }
        public void TrTooltip_Show()
        {
            _trTooltip.StateMachine.SendEvent(States.Show);
        }

        #endregion

        /// <summary>
        /// Every cost and credit node is looked up under TrTooltip, so it is resolved first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _trTooltip = _sceneObject.FindById<ControlNode>("TrTooltip");
            _cost05 = _trTooltip.FindById<BitmapTextNode>("Cost05");
            _cost04 = _trTooltip.FindById<BitmapTextNode>("Cost04");
            _cost03 = _trTooltip.FindById<BitmapTextNode>("Cost03");
            _cost02 = _trTooltip.FindById<BitmapTextNode>("Cost02");
            _cost01 = _trTooltip.FindById<BitmapTextNode>("Cost01");
            _cost00 = _trTooltip.FindById<BitmapTextNode>("Cost00");
            _credits05 = _trTooltip.FindById<BitmapTextNode>("Credits05");
            _credits04 = _trTooltip.FindById<BitmapTextNode>("Credits04");
            _credits03 = _trTooltip.FindById<BitmapTextNode>("Credits03");
            _credits02 = _trTooltip.FindById<BitmapTextNode>("Credits02");
            _credits01 = _trTooltip.FindById<BitmapTextNode>("Credits01");
            _credits00 = _trTooltip.FindById<BitmapTextNode>("Credits00");
            base.InitializeComponents();
        }
    }
}
