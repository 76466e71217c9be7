/*
 * Keeps a feature bet indicator usable only while no spin is running. Initialize gets the bet
 * manager, creates the indicator through the subclass, reads two named conditions, and sets the
 * starting enabled state. The indicator is disabled when a request starts, on Start and on respin
 * start. It is re-enabled on End, respin end and autospin end, and on Stop when the regular-spins
 * condition holds. Every toggle, and every feature bet change, refreshes the indicator with the
 * manager's current feature bet id and total feature value. Subscribe and Unsubscribe pair the
 * state machine and button handlers.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using JetBrains.Annotations;
using Slots.Common;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Components.FeatureBet
{
    internal abstract class FeatureBetComponent<TFeatureBetIndicator> : ListenerSlotComponent,
                                                                        IListener<Start>, IListener<End>,
                                                                        IListener<RespinEvents.Start>,
                                                                        IListener<RespinEvents.End>,
                                                                        IListener<AutoSpinEvents.End>,
                                                                        IListener<FeatureBetEvents.BetChanged>
        where TFeatureBetIndicator : IFeatureBetIndicator
    {
        protected readonly IConditionProvider _conditionProvider;

        protected FeatureBetFeatureManager BetManager;
        protected TFeatureBetIndicator FeatureBetIndicator;

        [CanBeNull]
        protected ICondition OnStartCondition;
        [CanBeNull]
        protected ICondition RegularSpinCondition;

        protected abstract void OnIndicatorPressed();

        protected abstract TFeatureBetIndicator CreateFeatureBetIndicator();

        protected FeatureBetComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The as cast yields null when the bet manager is not a FeatureBetFeatureManager.
            BetManager = MachineEnvironment.BetManager as FeatureBetFeatureManager;
            FeatureBetIndicator = CreateFeatureBetIndicator();

            OnStartCondition = _conditionProvider.GetCondition<ICondition>("OnStartCondition");
            RegularSpinCondition = _conditionProvider.GetCondition<ICondition>("IsRegularSpins");

            // The indicator starts disabled while the on-start condition holds.
            FeatureBetIndicator.IsEnabled = !OnStartCondition.IsSatisfied();

            FeatureBetIndicator.UpdateView(BetManager.FeatureBetId, BetManager.TotalFeatureValue);
            // This handler is removed in Unsubscribe.
            FeatureBetIndicator.ButtonPressed += OnIndicatorPressed;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.MakeRequest.Entering += MakeRequestOnEntering;
            GameStateMachine.Stop.Entered += StopEntered;
        }

        public override void Unsubscribe()
        {
            // The null checks let Unsubscribe run when Subscribe or Initialize has not set these
            // members.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= MakeRequestOnEntering;
                GameStateMachine.Stop.Entered -= StopEntered;
            }

            if (FeatureBetIndicator != null)
            {
                FeatureBetIndicator.ButtonPressed -= OnIndicatorPressed;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// Disabled as soon as the request state is entered, before the spin result arrives.
        /// </summary>
        void MakeRequestOnEntering()
        {
	        DisableIndicator();
        }

        public void Handle(End message)
        {
	        EnableIndicator();
        }

        public void Handle(Start message)
        {
	        DisableIndicator();
        }


        public void Handle(RespinEvents.Start message)
        {
	        DisableIndicator();
        }

        public virtual void Handle(RespinEvents.End message)
        {
	        EnableIndicator();
        }

        public void Handle(FeatureBetEvents.BetChanged e)
        {
	        FeatureBetIndicator.UpdateView(BetManager.FeatureBetId, BetManager.TotalFeatureValue);
        }

        public virtual void Handle(AutoSpinEvents.End message)
        {
            EnableIndicator();
        }

        /// <summary>
        /// The view is refreshed after each toggle, so it matches the new enabled state and the
        /// current bet.
        /// </summary>
        protected virtual void EnableIndicator()
        {
            FeatureBetIndicator.IsEnabled = true;
            FeatureBetIndicator.UpdateView(BetManager.FeatureBetId, BetManager.TotalFeatureValue);
        }

        protected virtual void DisableIndicator()
        {
            FeatureBetIndicator.IsEnabled = false;
            FeatureBetIndicator.UpdateView(BetManager.FeatureBetId, BetManager.TotalFeatureValue);
        }

        /// <summary>
        /// On Stop, only regular spins re-enable the indicator. Other modes wait for their own end
        /// events.
        /// </summary>
        protected virtual void StopEntered()
        {
            if (RegularSpinCondition.IsSatisfied())
            {
                EnableIndicator();
            }
        }
    }
}
