/*
 * Walks the character across the reels and switches on each full-wild reel as she passes it. The
 * wild reels are visited in random order and the walking direction alternates. Reel arrival is
 * detected through event filters on the character's wild node, which call back into this worker.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	public class Slot276CleoWalkingWorker : IWorker
	{
		private readonly int _cleoId;

		private readonly ISlot276RegularConfig _config;

		private readonly Slot276WildReelDataProvider _dataProvider;

		private readonly Slot276WildReelController _wildController;

		private readonly Slot276CharacterProvider _characterProvider;

		/// <summary>
		/// Holds the reel the current walk is meant to switch on. The event filter callbacks read
		/// it, so it must be set before each walk starts.
		/// </summary>
		private int _targetReel;

		public Slot276CleoWalkingWorker(int cleoId, ISlot276RegularConfig config, Slot276CharacterProvider characterProvider, Slot276WildReelDataProvider dataProvider, Slot276WildReelController wildController)
		{
			_cleoId = cleoId;
			_config = config;
			_dataProvider = dataProvider;
			_wildController = wildController;
			_characterProvider = characterProvider;
		}

		public async Task DoWorkAsync(CancellationToken token)
		{
			// Takes the full-wild reels from the current spin and shuffles their visiting order.
			var wildReels = _dataProvider.GetWildReels().Randomize().ToList();
			var cleo = await _characterProvider.GetCharacterAsync<Slot276CleoUiControl>(_cleoId, token);
			// Reel arrival events are read from the child node character_3_wild of the character
			// control.
			ControlNode barrier = cleo
				.FindById<ControlNode>("character_3_wild");
			// One filter is added per reel, 0 to ReelCount-1, for the event named reel_{id}. Every
			// reel is covered, and OnReelReached decides which of them matter.
			for (int i = 0; i < _config.ReelCount; i++)
			{
				// Copying the loop variable gives each lambda its own reel index.
				var id = i;
				barrier
					.EventFilters
					.Add(new EventFilterByEventName($"reel_{id}", () => OnReelReached(id)));
			}

			// Starts at -1, so the first walk goes left. Multiplying by -1 after each reel makes
			// the walks alternate left, right, left, and so on.
			var direction = -1;
			foreach (var reel in wildReels)
			{
				// For example, shuffled reels [3, 1] give: target 3, walk and stay left; then
				// target 1, walk and stay right.
				_targetReel = reel;
				
				if (direction < 0)
				{
					await cleo.WalkLeftAsync(token);
					await cleo.StayLeftAsync(token);
				}
				else
				{
					await cleo.WalkRightAsync(token);
					await cleo.StayRightAsync(token);
				}

				direction *= -1;
			}
		}

		private void OnReelReached(int reel)
		{
			// Reel events for reels other than the current target are ignored, so passing a reel
			// on the way switches nothing on.
			if (_targetReel == reel)
				_wildController.ChangeReel(reel);
		}
	}
}
