/*
 * Plays the background sound of the character for the upcoming free-spin feature, chosen by the
 * next feature id in the current spin response. It does this only when the spin is outside
 * free-spins start, free spins and free-spins end; otherwise it does nothing. The task is always
 * already completed.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterBackgroundSoundWorker : IWorker
    {
        private readonly Slot276CharacterSoundsProvider _soundsProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ICondition _isFreeSpinsStartOrFreeSpinsOrEnd;

        public Slot276CharacterBackgroundSoundWorker(
            Slot276CharacterSoundsProvider soundsProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider)
        {
            _soundsProvider = soundsProvider;
            _responseProvider = responseProvider;
            // The condition is fetched once, by its constant key, when the worker is built, and is
            // then re-evaluated on every run.
            _isFreeSpinsStartOrFreeSpinsOrEnd = conditionProvider.GetCondition<ICondition>(Conditions.Slot276ConditionsConstants.IsFreeSpinsStartOrFreeSpinsOrEnd);
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            if (!_isFreeSpinsStartOrFreeSpinsOrEnd.IsSatisfied())
            {
                // The next feature id must be one the sounds provider was built with, because its
                // lookup indexes a dictionary that throws KeyNotFoundException for unknown ids.
                _soundsProvider.GetSoundHolderControllerById(_responseProvider.Current.GetFreeSpinFeaturesNextFeature().NextFeatureId).PlaySound();
            }
            return Task.CompletedTask;
        }
    }
}
