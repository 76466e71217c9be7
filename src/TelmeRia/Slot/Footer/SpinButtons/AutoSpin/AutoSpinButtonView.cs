/*
 * Makes the footer spin button act as the auto-spin button. It shows the remaining count and
 * switches between regular, auto-spin and free-spin state sets, each with a narrow variant. It
 * stops auto spin on a click or when the out-of-coins popup opens. While _isInAutoSpin is true,
 * the overridden transitions turn requests for a spin or disabled-stop look into the enabled-stop
 * look, so the button stays a usable stop button. It registers with the event aggregator on
 * construction and unregisters when disposed.
 */
using System.Globalization;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Footer.SpinButtons.Regular;
using TelmeRia.Slot.SpinBlock.FeatureManager;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.SpinBlock.FeatureManager;
using JetBrains.Annotations;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Monosyne.Scene.V3;
using End = TelmeRia.Slot.Events.AutoSpinEvents.End;
using Start = TelmeRia.Slot.Events.AutoSpinEvents.Start;
using FreeSpinsEnd = TelmeRia.Core.EventArgs.FreeSpins.End;

namespace TelmeRia.Slot.Footer.SpinButtons.AutoSpin
{
    [UsedImplicitly]
    public class AutoSpinButtonView : SpinButtonView,
        IListener<CountUpdate>,
        IListener<Start>,
        IListener<Resume>,
        IListener<End>,
        IListener<Recovery>,
        IListener<UpdateCount>,
        IListener<FreeSpinsEnd>,
        IListener<OutOfCoinsPopup>
    {
        private readonly BitmapTextNode _spinsCountText;
        private readonly bool _isNarrow;
        protected readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Controls the redirecting in the overrides and whether a click stops auto spin. Several
        /// handlers clear it before calling a transition so that the base look is used.
        /// </summary>
        protected bool _isInAutoSpin;
        /// <summary>
        /// Tracks free spins so that a stop click, or a message arriving during free spins, picks
        /// the right state set.
        /// </summary>
        protected bool _isInFreeSpin;

        private SpinButtonStateIds DisabledInFreeSpin
        {
            get { return _isNarrow ? SpinButtonStateIds.AutoSpinOnFreeSpinsNarrow : SpinButtonStateIds.AutoSpinOnFreeSpins; }
        }

        private SpinButtonStateIds DisabledInRegular
        {
            get { return _isNarrow ? SpinButtonStateIds.AutoSpinNarrow : SpinButtonStateIds.AutoSpin; }
        }

        private SpinButtonStateIds EnableState
        {
            get { return _isNarrow ? SpinButtonStateIds.ActiveAutoSpinNarrow : SpinButtonStateIds.ActiveAutoSpin; }
        }

        public AutoSpinButtonView(ButtonNode button, IEventAggregator eventAggregator, bool isNarrow)
            : base(button, isNarrow ? SpinButtonStateIds.AutoSpinNarrow : SpinButtonStateIds.AutoSpin)
        {
            _eventAggregator = eventAggregator;
            _isNarrow = isNarrow;
            _spinsCountText = button.FindById<BitmapTextNode>("SpinsCountText");

            _eventAggregator.AddListener(this);
            // The handler detaches itself and removes the listener, so a disposed view stops
            // receiving aggregator messages.
            Disposing += AutoSpinButtonView_Disposing;
        }

        private void AutoSpinButtonView_Disposing()
        {
            Disposing -= AutoSpinButtonView_Disposing;
            _eventAggregator.RemoveListener(this);
        }

        public void Handle(CountUpdate message)
        {
            _spinsCountText.TextRenderer.Text = message.Count.ToString(CultureInfo.InvariantCulture);
        }

        public void Handle(Start message)
        {
            // The active set is chosen before ToEnabledStop, so the stop look comes from that set.
            StateIds = EnableState;
            ToEnabledStop();
            _isInAutoSpin = true;
            _spinsCountText.TextRenderer.Text = message.Count.ToString(CultureInfo.InvariantCulture);
        }

        public void Handle(Resume message)
        {
            StateIds = EnableState;
            ToEnabledStop();
            _isInAutoSpin = true;
            _spinsCountText.TextRenderer.Text = message.Count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The flag is cleared before ToEnabledSpin. While it is still true, the override would map
        /// ToEnabledSpin to the stop look.
        /// </summary>
        public void Handle(End message)
        {
            StateIds = DisabledInRegular;
            _isInAutoSpin = false;
            ToEnabledSpin();
            _spinsCountText.TextRenderer.Text = string.Empty;
        }

        public void Handle(OutOfCoinsPopup message)
        {
            StateIds = DisabledInRegular;

            // The stop request goes out only if auto spin was running, so an idle button sends
            // nothing.
            if (_isInAutoSpin)
            {
                _eventAggregator.SendMessageAsync<StopAutoSpinPressed>();
            }

            _isInAutoSpin = false;
            _spinsCountText.TextRenderer.Text = string.Empty;
        }

        /// <summary>
        /// Outside auto spin, the base click runs. In auto spin with _isSkip set, the button first
        /// returns to the spin look and then clicks through. Otherwise the click stops auto spin:
        /// the flag is cleared before ToDisabledStop so the override does not turn the call back
        /// into the enabled-stop look, and the free-spin flag picks the disabled set.
        /// </summary>
        protected override void DoClick()
        {
            if (!_isInAutoSpin)
            {
                base.DoClick();
            }
            else if (_isSkip)
            {
                ToEnabledSpin();
                base.DoClick();
            }
            else
            {
                _isInAutoSpin = false;
                _spinsCountText.TextRenderer.Text = string.Empty;
                StateIds = _isInFreeSpin ? DisabledInFreeSpin : DisabledInRegular;
                ToDisabledStop();
                _eventAggregator.SendMessageAsync<StopAutoSpinPressed>();
            }
        }

        protected override void DoLongClick()
        {
            // Long presses are ignored during auto spin.
            if (!_isInAutoSpin)
            {
                base.DoLongClick();
            }
        }

        public override void ToDisabledSpin()
        {
            if (!_isInAutoSpin)
                base.ToDisabledSpin();
            else
                base.ToEnabledStop();
        }

        public override void ToEnabledSpin()
        {
            // _isSkip is reset on every spin-look request, even when the call is redirected to the
            // stop look.
            _isSkip = false;
            if (!_isInAutoSpin)
                base.ToEnabledSpin();
            else
                base.ToEnabledStop();
        }

        public override void ToDisabledStop()
        {
            if (!_isInAutoSpin)
                base.ToDisabledStop();
            else
                base.ToEnabledStop();
        }

        public void Handle(Recovery message)
        {
            _isInFreeSpin = true;
            StateIds = DisabledInFreeSpin;
        }

        public void Handle(UpdateCount message)
        {
            _isInFreeSpin = true;
            // During free spins, the active set is kept while auto spin runs; for example,
            // UpdateCount with auto spin off selects DisabledInFreeSpin.
            StateIds = _isInAutoSpin ? EnableState : DisabledInFreeSpin;
        }

        public void Handle(FreeSpinsEnd message)
        {
            _isInFreeSpin = false;
            // When free spins end, the regular disabled set returns unless auto spin is still
            // running.
            StateIds = _isInAutoSpin ? EnableState : DisabledInRegular;
        }
    }
}
