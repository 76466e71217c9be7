/*
 * Shows debug text on the slot scene's "debug" node. A 250 ms interval timer driven by the frame
 * pulse refreshes the text, and so does every event posted to the state machine of the "bg" node.
 * Each refresh writes the background machine's active state id and the string parameter of the
 * last event. A DebugEvent resets the timer and writes its own text, which the next refresh
 * overwrites. Dispose stops the timer.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using System;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class SlotDebugComponent : ListenerSlotComponent,
        IListener<DebugEvent>
    {
        private const int RefreshDelay = 250;
        private readonly ISlotSceneProvider _sceneProvider;
        private AbstractTextRendererNode _text;
        private GameTimer _timer;
        private string _state;
        private BaseState _gsm;

        public SlotDebugComponent(ISlotSceneProvider sceneProvider)
        {
            _sceneProvider = sceneProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _text = _sceneProvider.SlotScene.FindById<AbstractTextRendererNode>("debug");
            _text.DrawOrder = 999;
            CreateTimer();
            _gsm = _sceneProvider.SlotScene.FindById<ControlNode>("bg").GetStateMachine();
            _gsm.EventPosted += OnEventPosted;
        }

        private void OnEventPosted(Event obj)
        {
            // Every event posted to the bg machine must be a ParamEvent<string>, or this cast
            // throws InvalidCastException.
            _state = ((ParamEvent<string>) obj).Param;
            ShowDebugInfo();
        }

        private void CreateTimer()
        {
            _timer = new GameTimer(RefreshDelay, MachineEnvironment.Game.FramePulse, GameTimer.TimerMode.Interval);
            _timer.Elapsed += ShowDebugInfo;
        }

        private void ShowDebugInfo()
        {
            string fooState = GameStateMachine?.GetActiveState()?.Id;
            string state = GameStateMachine?.GetActiveState()?.Status.ToString() ?? string.Empty;
            var engine = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines;

            string foo = string.Empty;
            for (int i = 0; i < engine.Count; i++ )
            {
                foo +=$"{i}: {engine[i].Active}, ";
            }

            // Only the first active state of the background machine is shown.
            string smState = _gsm.GetActiveStates()[0].Id;


            if (_text != null)
                _text.TextRenderer.Text = $"Background state current: [{smState}]{Environment.NewLine}Background state by event: {_state}";
        }


        public void Handle(DebugEvent message)
        {
            _timer?.Reset();
            if (_text != null)
                _text.TextRenderer.Text = message.Text;
        }

        public override void Dispose()
        {
            _timer?.Stop();
            base.Dispose();
        }
    }

    /// <summary>
    /// Carries free text for the debug node; handling one replaces the displayed text until the
    /// next refresh.
    /// </summary>
    internal class DebugEvent
    {
        public string Text { get; }

        public DebugEvent(string text)
        {
            Text = text;
        }
    }
}
