using Monosyne.Ext;
using Monosyne.Components;
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Shared.Slot.Wheel.Facade.Sound
{
    /// <summary>
    /// Plays the wheel's tick each time the pointer crosses into a new sector: the sound node's
    /// state machine is set back to its rest state and then to its play state, so that the tick
    /// starts again even while the last one still plays.
    /// </summary>
    public class SectorChangedSoundHandler : IWheelSectorChangedSoundHandler
    {
        private readonly GameComponent _soundNode;
        private readonly string _playEvent;
        private readonly string _restEvent;

        public SectorChangedSoundHandler(GameComponent soundNode, string playEvent, string restEvent)
        {
            _soundNode = soundNode;
            _playEvent = playEvent;
            _restEvent = restEvent;
        }

        public void HandleSectorChanged(IWheelSector sector)
        {
            _soundNode.PostStateMachineEvent(_restEvent);
            _soundNode.PostStateMachineEvent(_playEvent);
        }
    }
}
