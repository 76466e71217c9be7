/*
 * Keeps the shown character and the footer counter in step with free-spin mode changes. Each time
 * the game state machine leaves its make-request state, Sync compares the previous response's next
 * free-spin feature with the current free-spin mode. When they differ, it disposes the character
 * mapped from the previous feature and rewrites the footer's free-spins counter. Subscribe and
 * Unsubscribe must be paired so that the Exited handler is not left attached or added twice.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Components;
using System;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterSynchronizationComponent : SlotComponent
    {
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot276FsCharactersConfig _charactersConfig;
        private readonly Slot276CharacterRepository _characterRepository;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot276CharacterSynchronizationComponent(
            IGameStateMachine<SpinResponse> stm,
            ISpinStopFooter spinStopFooter,
            ISlot276FsCharactersConfig charactersConfig,
            Slot276CharacterRepository characterRepository,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _stm = stm;
            _spinStopFooter = spinStopFooter;
            _charactersConfig = charactersConfig;
            _characterRepository = characterRepository;
            _responseProvider = responseProvider;
        }

        public override void Subscribe()
        {
            _stm.GetMakeRequest().Exited += Sync;
        }

        public override void Unsubscribe()
        {
            _stm.GetMakeRequest().Exited -= Sync;
        }

        private void Sync()
        {
            // This is null when there is no previous response or when that response has no next
            // feature. In either case Sync does nothing.
            int? previousFeature = _responseProvider.Previous?.GetFreeSpinFeaturesNextFeature()?.NextFeatureId;

            // Example: the previous next feature is 2 and the current mode is 5, so the old
            // character is cleared. If both are 5, the character stays and the counter is
            // untouched.
            if(previousFeature != null && previousFeature != _responseProvider.Current.freeSpinModeId)
            {
                // The mode id is translated to a character UI id through the config. The
                // repository's Clear throws KeyNotFoundException if that character is not
                // currently tracked.
                _characterRepository.Clear(_charactersConfig.FreeSpinsModeIdToCharacterUiId[previousFeature.Value]);
                // The counter is rewritten from the current response's FreeSpins count and its
                // TotalFreeSpins.
                _spinStopFooter.SetFreeSpinsCounter(_responseProvider.Current.FreeSpins.Count, _responseProvider.Current.TotalFreeSpins);
            }
        }
    }
}
