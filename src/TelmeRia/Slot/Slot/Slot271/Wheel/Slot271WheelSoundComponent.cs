/*
 * Wheel sounds built on the train sound component. Initialize finds four sound nodes in the slot
 * scene by id. Each play or stop method then posts a "play" or "stop" event to that node's state
 * machine. Start and StopAsync replace the train's spin sound with the spin-start node.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using Monosyne.Ext;
using Monosyne.Scene.V3;


namespace TelmeRia.Slot.Slot.Slot271.Wheel
{
    public class Slot271WheelSoundComponent : Slot248TrainSoundComponent, IWheelSound
    {
        private AbstractNode _jackpotPanel;
        private AbstractNode _prizeSelector;
        private AbstractNode _spinStart;
        private AbstractNode _flightToWheel;

        public Slot271WheelSoundComponent(ISlotSceneProvider sceneProvider) : base(sceneProvider)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The lookups run after base initialization. Every method except Start uses its node
            // without a null check, so Initialize must run first.
            _jackpotPanel = _sceneProvider.SlotScene.FindById<AbstractNode>("win_jackpot_panel_sound");
            _prizeSelector = _sceneProvider.SlotScene.FindById<AbstractNode>("wheel_prize_selector_sound");
            _spinStart = _sceneProvider.SlotScene.FindById<AbstractNode>("wheel_spin_start_sound");
            _flightToWheel = _sceneProvider.SlotScene.FindById<AbstractNode>("flight_to_wheel_sound");
        }

        public void JackpotPanel()
        {
            _jackpotPanel.PostStateMachineEvent("play");
        }

        public void JackpotPanelStop()
        {
            _jackpotPanel.PostStateMachineEvent("stop");
        }

        public void PrizeSelector()
        {
            _prizeSelector.PostStateMachineEvent("play");
        }

        public void PrizeSelectorStop()
        {
            _prizeSelector.PostStateMachineEvent("stop");
        }
        
        public override void Start()
        {
            // Start does nothing if the spin-start node was not found.
            if (_spinStart == null)
            {
                return;
            }

            _spinStart.PostStateMachineEvent("play");
        }

        public override Task StopAsync()
        {
            // The returned task comes from posting "stop", so callers can await the end of the
            // stop event.
            return _spinStart.PostStateMachineEventAsync("stop");
        }

        public void FlightToWheel()
        {
            _flightToWheel.PostStateMachineEvent("play");
        }

        public void FlightToWheelStop()
        {
            _flightToWheel.PostStateMachineEvent("stop");
        }
    }
}
