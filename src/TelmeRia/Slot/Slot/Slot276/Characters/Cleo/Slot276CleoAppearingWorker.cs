/*
 * Brings the character with the given id on screen. It fetches the character control from the
 * character provider, then plays its appear animation.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276CleoAppearingWorker : IWorker
	{
		private readonly Slot276CharacterProvider _characterProvider;

		private readonly int _cleoId;

		public Slot276CleoAppearingWorker(Slot276CharacterProvider characterProvider, int cleoId)
		{
			_characterProvider = characterProvider;
			_cleoId = cleoId;
		}

		public async Task DoWorkAsync(CancellationToken token)
		{
			// The inner await gets the control, with the lookup cancellable through
			// WithCancellation. The outer await runs AppearAsync, so the worker finishes only when
			// the appear animation completes.
			await (await _characterProvider.GetCharacterAsync<Slot276CleoUiControl>(_cleoId, token).WithCancellation(token)).AppearAsync(token);
		}
	}
}
