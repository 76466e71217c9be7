/*
 * Drives spin animations and the spin/stop button for both autoplay and regular play, and tracks
 * whether respins are active from respin start and end messages. Start-spin animations run the
 * dancer walk in parallel with the reel start plan. The stop and return-to-idle animations come
 * from the action plan builder, using either the auto or the regular sound models. During respins,
 * the button and the spin path send a respin skip message, no coins are deducted, and the base
 * count update is bypassed.
 */
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot57;
using Monosyne.Actions.Interval;
using Slots.Common.Model.Audio;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using ReelsEngine.Components;
using ReelsEngine.Utils;
using TelmeRia.Slot.Events.FooterEvents;
using Slots.Common.API.Model.Machine;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot;
using Monosyne.Actions;
using Monosyne.Actions.Interval.Bezier;
using Monosyne.Actions.Normal;
using Monosyne.Actions.Normal.Easing;
using Monosyne.Ext;
using Monosyne.Math;
using Slots.Common;
using Slots.Common.SlotUi.Footer.Buttons;
using Slots.Common.SlotUi.Footer.Buttons.Infinity;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeAutoSpinGameLogicComponentListener : AutoSpinGameLogicComponentListener, IListener<CabaretRougeRespins.Start>, IListener<CabaretRougeRespins.End>
    {
        private bool _isRespins;
        private OrdinaryDancersComponent _dancersComponent;

        public CabaretRougeAutoSpinGameLogicComponentListener(FooterComponent footerComponent, OrdinaryDancersComponent dancersComponent) : base(footerComponent)
        {
            _dancersComponent = dancersComponent;
        }

        protected override void CreateAutoSpinAnimation()
        {
            // The lazy factory builds a fresh parallel each time the transition runs, so
            // DancerAction is read at that moment and yields the walk only when dancers are
            // present.
            _gameStateMachine.IdleToMakeRequest.SetLazyAnimation(() => new ParallelInterval(
                _dancersComponent.DancerAction,
                _actionPlanBuilder.BuildStartSpinPlan(_reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.FreeSpinSoundModel, _reelsGame.GameConfig.AnticipationConfig)));

            _gameStateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation(r => 
                _actionPlanBuilder.CheckAnticipationsBehavior(r.ViewReels, _reelsGame.GameConfig.AnticipationConfig, _reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.FreeSpinSoundModel));
            // Autoplay uses the auto-spin line animation with the free-spin config and free-spin
            // sound model, unlike the regular path below.
            _gameStateMachine.RegularSpinToIdle.SetLazyAnimation(r => _actionPlanBuilder.BuildAutoSpinsLineAnimation(r.WinLines, r.ViewReels, _reelsGame.GameConfig.FreeSpinConfig, _reelsGame.GameEnvironment.FreeSpinSoundModel));
        }

        protected override void CreateRegularSpinAnimation()
        {
            _gameStateMachine.IdleToMakeRequest.SetLazyAnimation(() => new ParallelInterval(
                _dancersComponent.DancerAction,
                _actionPlanBuilder.BuildStartSpinPlan(_reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.RegularSpinSoundModel, _reelsGame.GameConfig.AnticipationConfig)));
    
            _gameStateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation(r => 
                _actionPlanBuilder.CheckAnticipationsBehavior(r.ViewReels, _reelsGame.GameConfig.AnticipationConfig, _reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.RegularSpinSoundModel));
            _gameStateMachine.RegularSpinToIdle.SetLazyAnimation(r => _actionPlanBuilder.BuildRegularLineAnimation(r.WinLines, r.ViewReels, _reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.RegularSpinSoundModel));
        }
        
        public override void Handle(MaxLinesPressed message)
        {
            // There are three cases: in the Stop state the press becomes a stop request; when idle
            // it starts a spin; otherwise, for example mid-respin, it first sends a respin skip if
            // respins are active and then stops.
            if (_gameStateMachine.GetActiveState().Id == "Stop")
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<StopPressed>();
            }
            else if (IsIdle)
            {
                OnSpin();
            }
            else
            {
                if (_isRespins)
                {
                    MachineEnvironment.EventAggregator.SendMessageAsync<CabaretRougeRespins.Skip>();
                }

                OnStop();
            }
        }

        /// <summary>
        /// Idle here means neither in the FreeSpin state nor in respins; spins in either of those
        /// states skip the balance check and the coin deduction in DoSpin.
        /// </summary>
        private bool IsIdle => _gameStateMachine.GetActiveState().Id != "FreeSpin" && !_isRespins;

        protected override void DoSpin()
        {
            if (IsIdle)
            {
                // With an insufficient balance the method returns before the deduction and before
                // the reels spin.
                if (!IsBalanceEnough())
                {
                    return;
                }
                
                // Deducts the total feature value by adding it as a negative coin amount.
                _gameSession.AddToCoinsFromSlot(-_gameFeatureManager.TotalFeatureValue);
            }
            
            // During respins each spin also posts a skip, which the action plan builder component
            // accepts only while its own respin flag is set.
            if (_isRespins)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<CabaretRougeRespins.Skip>();
            }
            _reelsGame.DoSpin();
        }

        protected override void UpdateCount()
        {
            // Respin spins do not call the base count update.
            if (!_isRespins)
            { 
                base.UpdateCount();
            }
        }

        public void Handle(CabaretRougeRespins.Start message)
        {
            _isRespins = true;
        }

        public void Handle(CabaretRougeRespins.End message)
        {
            _isRespins = false;
        }
    }
}
