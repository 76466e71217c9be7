/*
 * Plays footer click sounds in answer to UI events. Load must run first, because it builds the
 * sound model from the scene that every handler uses. Initialize seeds the last known lines and
 * bet from the bet manager. The change handlers compare against those values to pick the increase
 * or decrease sound, then store the new value.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.PaytableEvents;
using TelmeRia.Slot.Events.SoundEvents;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Footer {
    public class FooterSoundComponent: ListenerSlotComponent,
        IListener<LinesChanged>,
        IListener<BetChanged>,
        IListener<SpinPressed>,
        IListener<StopPressed>,
        IListener<MaxLinesPressed>,
        IListener<StopAutoSpinPressed>,
        IListener<LongSpinPressed>,
        IListener<PaytableIsClosed>,
        IListener<StartFreeSpinsClose> {
        private FooterSoundModel _model;
        /// <summary>
        /// The last line count seen, used to decide whether a change went up or down.
        /// </summary>
        long _lines;
        /// <summary>
        /// The last bet value seen, seeded from the bet manager's FeatureValue.
        /// </summary>
        long _bet;

        public override void Load(SlotCommon.LoadContext context) {
            _model = FooterSoundModel.Create(context.Scene);
        }

        public override void Initialize() {
            _lines = MachineEnvironment.BetManager.LinesCount;
            _bet = MachineEnvironment.BetManager.FeatureValue;
        }

        /// <summary>
        /// An unchanged count plays nothing. A rise plays Increase unless it came from the max-bet
        /// button, and a drop always plays Decrease. Example: 10 to 20 lines with no max-bet press
        /// plays Increase and stores 20.
        /// </summary>
        public void Handle(LinesChanged message) {
            if (_lines == message.Count)
                return;
            if (_lines < message.Count) {
                if (!message.IsMaxBetButtonPressed)
                    _model.Increase();
            } else {
                _model.Decrease();
            }
            _lines = message.Count;
        }

        /// <summary>
        /// Same rule as lines: a bet of 5 rising to 10 plays Increase, while 10 falling to 5 plays
        /// Decrease. Either way the new value is stored.
        /// </summary>
        public void Handle(BetChanged message) {
            if (_bet == message.Count)
                return;
            if (_bet < message.Count) {
                if (!message.IsMaxBetButtonPressed)
                    _model.Increase();
            } else {
                _model.Decrease();
            }
            _bet = message.Count;
        }

        public void Handle(SpinPressed message) {
            _model.Spin();
        }

        public void Handle(LongSpinPressed message) {
            _model.AutoSpinsMenu();
        }

        public void Handle(StopPressed message) {
            _model.Stop();
        }

        public void Handle(StopAutoSpinPressed message) {
            _model.Stop();
        }

        public void Handle(PaytableIsClosed message) {
            _model.Paytable();
        }

        /// <summary>
        /// Max lines reuses the spin click sound.
        /// </summary>
        public virtual void Handle(MaxLinesPressed message) {
            _model.Spin();
        }

        public void Handle(StartFreeSpinsClose message) {
            _model.StartFreeSpins();
        }
    }
}
