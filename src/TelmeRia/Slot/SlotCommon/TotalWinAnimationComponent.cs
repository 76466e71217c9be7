/*
 * Drives the total win and free spin texts in the footer. Initialize takes the footer, creates an
 * action activator on the game's frame pulse and subscribes to free spin and request events, which
 * Unsubscribe detaches again. When the component runs during regular free spins and the stop
 * response shows a win, the total win label counts up to the free spins amount recorded at the
 * last request. Spin presses end a running count, and just before free spins stop a Win message
 * re-sends the free spins amount.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Shared.Slot.Events;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using TypeExtensions = Monosyne.Ext.TypeExtensions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// This component performs total win animation in footer
    /// </summary>
    internal class TotalWinAnimationComponent : SlotComponent, IRunnerComponent,
        IListener<SpinPressed>,
        IListener<MaxLinesPressed>
    {
        private readonly FooterComponent _footerComponent;

        /// <summary>
        /// Length handed to the digit animation helper for each count-up.
        /// </summary>
        protected const int DigitsAnimateDuration = 1000;

        /// <summary>
        /// Taken from the current response each time the MakeRequest state is entered; it is the
        /// count-up target.
        /// </summary>
        protected long FreeSpinsAmount { get; set; }
        protected IFooterWithTotalWin Footer { get; private set; }
        protected SlotStateProvider _slotState;
        protected ActionActivator _actionActivator;
        /// <summary>
        /// Value the label last finished counting to. A request for this same amount is skipped.
        /// </summary>
        protected long _currentTotalWin;

        public TotalWinAnimationComponent(FooterComponent footerComponent) 
        { 
            _footerComponent = footerComponent;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            // The cast throws if the footer does not implement IFooterWithTotalWin.
            Footer = (IFooterWithTotalWin)_footerComponent.Footer;

            _slotState = MachineEnvironment.SlotState;
            // A single activator holds one animation at a time: StartDigitAnimation replaces its
            // action and StopActivator ends it.
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);
            _slotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
            _slotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
            
            _slotState.BeforeStopFreeSpins += SlotStateOnBeforeStopFreeSpins;
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
        }

        public override void Unsubscribe()
        {
            // These guards let Unsubscribe run even if Initialize never assigned these members.
            if (_slotState != null)
            {
                _slotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
                _slotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
                _slotState.BeforeStopFreeSpins -= SlotStateOnBeforeStopFreeSpins;
            }

            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
            }

            base.Unsubscribe();
        }

        protected virtual void SlotStateOnBeforeStopFreeSpins(SpinResponse spinResponse)
        {
            // The same amount is passed as both values of the Win message.
            var freeSpins = (long)spinResponse.FreeSpinsAmount;
            // It is necessary to show again total win value (after free spins it can be changed (multiplied))
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(freeSpins, freeSpins));
        }

        private void MakeRequestOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            if (current != null)
            {
                FreeSpinsAmount = (long)current.FreeSpinsAmount;
            }
        }

        private void OnStopGeneralFreeSpins(SpinResponse spinResponse)
        {
            Footer?.SetActiveFreeSpinsTexts(false);
        }
        
        private void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            // At the start of general free spins the label shows the response's free spins amount.
            if (spinResponse == null || Footer == null) return;

            Footer.TotalWinText.GetFormattedTextLine().Text = TypeExtensions.ToCommaSeparatedString(spinResponse.FreeSpinsAmount);
            Footer.SetActiveFreeSpinsTexts(true);
        }

        public override void Unload(LoadContext context)
        {
            _actionActivator?.Stop();
            base.Unload(context);
        }
        

        public void Handle(SpinPressed message)
        {
            StopActivator();
        }

        public void Handle(MaxLinesPressed message)
        {
            // Only a MaxLinesPressed that also starts a spin ends the animation.
            if(message.IsSpinPressed)
                StopActivator();
        }

        private void StopActivator()
        {
            if (_actionActivator != null && _actionActivator.Started)
                _actionActivator.End();
        }

        protected virtual void StartDigitAnimation(long winAmount)
        {
            // _currentTotalWin changes only when an animation completes, so a running count to the
            // same amount does not block a new one.
            if (Footer == null || _currentTotalWin == winAmount) 
                return;
            
            var animation = ActionHelpers.GetAnimateTextLabelDigitAction(Footer.TotalWinText, winAmount,
                DigitsAnimateDuration);

            if (animation == null)
                return;

            _actionActivator.Action = animation;

            // On completion, the handler runs once: it records the amount, writes the final
            // comma-separated text and passes the amount to Footer.SetWin.
            animation.SubscribeFireOnceEvent(
                (a) => animation.Done += a,
                (a) => animation.Done -= a,
                () =>
                {
                    _currentTotalWin = winAmount;
                    Footer.TotalWinText.GetFormattedTextLine().Text = winAmount.ToCommaSeparatedString();
                    Footer.SetWin(winAmount);
                });

            _actionActivator.Start();
        }

        public virtual void Run(Awaiter<bool> awaiter)
        {
            StartDigitAnimationOnFreeSpins();
        }

        protected virtual void StartDigitAnimationOnFreeSpins()
        {
            // Outside regular free spins nothing is animated.
            if (!_slotState.IsRegularFreespins)
                return;

            var resp = GameStateMachine.Stop.CurrentResponse;

            if (resp == null)
            {
                return;
            }
            // A win counts when the response has a positive win amount or a positive free spins
            // minimal win.
            var isWinAvailable = resp.WinAmount > 0 || resp.FreeSpinsMinimalWin > 0;

            if (isWinAvailable)
            {
                // The count-up target is the stored FreeSpinsAmount, not the response's WinAmount.
                StartDigitAnimation(FreeSpinsAmount);
            }
        }
    }
}
