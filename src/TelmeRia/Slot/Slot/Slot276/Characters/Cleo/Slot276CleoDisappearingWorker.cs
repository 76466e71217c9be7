/*
 * Sends the character off screen after the wild reel sequence. The exit side depends on the parity
 * of the number of full-wild reels in the current spin.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276CleoDisappearingWorker : IWorker
	{
		private readonly int _cleoId;

		private readonly Slot276WildReelDataProvider _dataProvider;

		private readonly Slot276CharacterProvider _characterProvider;

		public Slot276CleoDisappearingWorker(int cleoId, Slot276CharacterProvider characterProvider, Slot276WildReelDataProvider dataProvider)
		{
			_cleoId = cleoId;
			_dataProvider = dataProvider;
			_characterProvider = characterProvider;
		}

		public async Task DoWorkAsync(CancellationToken token)
		{
			Slot276CleoUiControl slot276CleoUiControl = await _characterProvider.GetCharacterAsync<Slot276CleoUiControl>(_cleoId, token).WithCancellation(token);
			Slot276CleoUiControl slot276CleoUiControl2 = slot276CleoUiControl;
			// An even count, including zero, leaves right, and an odd count leaves left. For
			// example, 2 wild reels call LeaveRightAsync and 3 call LeaveLeftAsync. This matches
			// the walking worker, which alternates left and right starting with left, so after an
			// odd number of walks it ends on the left.
			if (_dataProvider.IsEvenReelsCount())
			{
				await slot276CleoUiControl2.LeaveRightAsync(token);
			}
			else
			{
				await slot276CleoUiControl2.LeaveLeftAsync(token);
			}
		}
	}
}
