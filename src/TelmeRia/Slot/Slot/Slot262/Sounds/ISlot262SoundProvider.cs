/*
 * Sound interval actions for multiplier events, base game fly and coin fly, to compose into
 * sequences, plus one direct call that plays the pot landing sound.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.Sounds
{
    internal interface ISlot262SoundProvider
    {
        AbstractIntervalAction MultiplierSound { get; }
        AbstractIntervalAction MultiplierResetSound { get; }
        AbstractIntervalAction MultiplierRespinsSound { get; }
        AbstractIntervalAction MultiplierFlySound { get; }
        AbstractIntervalAction MultiplierFlyBaseGameSound { get; }
        
        AbstractIntervalAction CoinsFlySound { get; }
        
        void PlayPotLandingSound();
    }
}
