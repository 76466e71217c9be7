/*
 * A footer that does not change the bet itself. Each bet-changing click is wrapped as a callback
 * in a BetChangeRequest message, tagged with a BetChangeType, and sent through the event
 * aggregator. Whatever receives the message decides whether and when to run the callback. Spin
 * clicks go through the same path only while a spin is possible, a bet manager was supplied, and
 * the bet fails validation. The companion component builds this footer through the
 * post-construction factory.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.FooterEvents;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using TelmeRia.PririTix;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Footer {
    class FooterWithChangeBetRequest: FooterWithTotalWinWithoutLines {
        /// <summary>
        /// Optional and set only via SetBetManager. While it is null, spin clicks never go through
        /// a bet-change request.
        /// </summary>
        GameFeatureManager _betManager;

        public FooterWithChangeBetRequest(bool autoSpinEnabled, IEventAggregator eventAggregator): base(
                                                                      autoSpinEnabled, eventAggregator) { }

       /// <summary>
       /// Wraps the base max-increase action so the button's touch is cancelled around it.
       /// </summary>
       protected override Action GetBetIncreaseMaxAction(ButtonNode button) {
            return button.AddCancelTouch(base.GetBetIncreaseMaxAction(button));
        }

        protected override Action GetBetDecreaseMaxAction(ButtonNode button) {
            return button.AddCancelTouch(base.GetBetDecreaseMaxAction(button));
        }

        /// <summary>
        /// The base click runs only when the request's receiver invokes the callback. Without a
        /// receiver, nothing happens.
        /// </summary>
        protected override void OnUpgradeButtonClicked(int state) {
            SendChangeBetEvent(() => base.OnUpgradeButtonClicked(state));
        }

        protected override void OnIncreaseClicked() {
            SendChangeBetEvent(() => base.OnIncreaseClicked());
        }

        protected override void OnDecreaseClicked() {
            SendChangeBetEvent(() => base.OnDecreaseClicked());
        }

        protected override void OnBetDecreasedMaxPressed() {
            SendChangeBetEvent(() => base.OnBetDecreasedMaxPressed(), BetChangeType.DecreaseMax);
        }

        protected override void OnBetIncreaseMaxPressed() {
            SendChangeBetEvent(() => base.OnBetIncreaseMaxPressed(), BetChangeType.IncreaseMax);
        }

        protected override void OnMaxLinesClicked() {
            SendChangeBetEvent(() => base.OnMaxLinesClicked(), BetChangeType.MaxBet);
        }
        
        /// <summary>
        /// Type defaults to Regular. Only the max increase, max decrease and max-bet clicks pass
        /// their own type.
        /// </summary>
        private void SendChangeBetEvent(Action action, BetChangeType type = BetChangeType.Regular) {
            _eventAggregator.SendMessage(new BetChangeRequest(action, type));
        }

        public void SetBetManager(GameFeatureManager betManager) {
            _betManager = betManager;
        }

        /// <summary>
        /// A click not in spin state, or with no bet manager, or with a valid bet, acts at once.
        /// Only an invalid bet while spinning is routed as a Regular change request carrying the
        /// base click.
        /// </summary>
        protected override void DoClick() {
            if (!_isSpin || _betManager == null || _betManager.ValidateBet()) {
                base.DoClick();
            } else {
                SendChangeBetEvent(() => base.DoClick());
            }
        }
    }

    class FooterWithChangeBetRequestComponent: SlotCommon.FooterWithTotalWinComponent {
        /// <summary>
        /// Builds the footer with the response's auto-spin flag and the event aggregator, then
        /// hands it to the factory with the footer scene.
        /// </summary>
        protected override SpinStopFooter CreateFooter(SlotCommon.LoadContext context, ISlotFooter footerScene) {
            return PostConstructionFactory.Create<FooterWithChangeBetRequest, ISlotFooter>(
                () => new FooterWithChangeBetRequest(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator), footerScene);
        }
    }
}
