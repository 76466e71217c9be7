/*
 * Builds the timed actions that start, spin and stop one wheel, and passes on the wheel
 * controller's stop notification as WheelStopped together with the response captured at start. The
 * start action creates the controller for the node 'wheel_{Index}' when it runs and stores it on
 * the WheelInfo. The stop action waits RotationDuration and then stops that same controller, so
 * the start action must have run first.
 */
using System;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.SlotCommon.Slot106;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Interface;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Minigame.MiniGame153
{
    public class WheelHelper<T>
    {
        private const string WheelTemplate = "wheel_{0}";

        public event Action<WheelInfo, T> WheelStopped;

        public AbstractIntervalAction GetStartWheelAnimation(WheelInfo wheel, T response, IMiniGame miniGame)
        {
            var prepareAct = new FuncIntervalAction(() =>
            {
                wheel.Controller = CreateRotationController(wheel, miniGame.CurrentRound.Scene);
                StartWheel(wheel, response);
            }, true);
            return new SequenceInterval(prepareAct, new DelayAction((float)wheel.StartDuration));
        }

        public AbstractIntervalAction GetStopWheelAnimation(WheelInfo wheel, int sectorToStop)
        {
            // The wheel stops on sectorToStop over StopDuration; the index returned through out is
            // not used.
            var stopInterval = new FuncIntervalAction(() => wheel.Controller.Stop(sectorToStop, wheel.StopDuration, out int correctResultIndex), true);
            return new SequenceInterval(GetRotateWheelAnimation(wheel), stopInterval);
        }

        private AbstractIntervalAction GetRotateWheelAnimation(WheelInfo wheel)
        {
            return new DelayAction((float)wheel.RotationDuration);
        }

        private void StartWheel(WheelInfo wheel, T response)
        {
            // Each new controller gets its own handler bound to this wheel and response.
            wheel.Controller.WheelStopped += () => WheelStopped?.Invoke(wheel, response);
            wheel.Controller.SectorChanged += wheel.SectorChanged;
            wheel.Controller.Start(wheel.StartDuration, wheel.RotationFrequency);
        }

        private IWheelController CreateRotationController(WheelInfo wheel, GameComponent scene)
        {
            var childComponentId = string.Format(WheelTemplate, wheel.Index);
            return new RobinHoodWheelController(scene.FindById(childComponentId), wheel.SectorsCount, 0f);
        }
    }
}
