using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Says one of the machine's voice-overs, picked at random: the game scene's "random_voice"
    /// node is sent back to "default" and then to "vo_0" ... "vo_{count - 1}". A machine without the
    /// node says nothing.
    /// </summary>
    public class RandomVoiceComponent : SlotComponent
    {
        private const string RandomVoiceId = "random_voice";

        private readonly int _voicesCount;
        private readonly Random _random = new Random();
        private AbstractNode _randomVoice;

        public RandomVoiceComponent(int voicesCount)
        {
            _voicesCount = voicesCount;
        }

        public override void Initialize()
        {
            base.Initialize();
            _randomVoice = MachineEnvironment.GameScene.FindById<AbstractNode>(RandomVoiceId);
        }

        public AbstractIntervalAction GetRandomVoiceAction()
        {
            return new FuncIntervalAction(PlayRandomVoice, true);
        }

        private void PlayRandomVoice()
        {
            if (_randomVoice == null)
            {
                return;
            }

            _randomVoice.PostStateMachineEvent("default");
            _randomVoice.PostStateMachineEvent("vo_" + _random.Next(0, _voicesCount));
        }
    }
}
