/*
 * Plays two kinds of extra-win presentation. The parallel path animates all icons of the paying
 * line at index 0 together, then waits a configured delay. The sequential path animates each
 * out-of-line icon in turn while raising the displayed win step by step. Both paths switch the
 * footer to busy stop before animating and back to idle spin at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ExtraWin;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot275.Config;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Entities;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot275.ExtraWinLine
{
	internal class Slot275ExtraWinLineController : ISlot275ExtraWinLineController
	{
		private readonly IFramePulse _pulse;
		private readonly IReelEngine _engine;
		private readonly ISpinStopFooter _footer;
		private readonly ISlotSceneProvider _scene;
		private readonly Slot275IconsConfig _icons;
		private readonly IEventPublisher _publisher;
		private readonly ISlotActionProvider _animator;
		private readonly Slot275WinLinesConfig _config;
		private readonly IResponseProvider<SpinResponse> _response;
		private readonly FreeSpins.ISlot275FreeSpinsPanelDataProvider _dataProvider;

		public Slot275ExtraWinLineController(
			IReelEngine engine,
			IResponseProvider<SpinResponse> response,
			ISlotActionProvider animator,
			FreeSpins.ISlot275FreeSpinsPanelDataProvider dataProvider,
			IEventPublisher publisher,
			IFramePulse pulse,
			ISpinStopFooter footer,
			ISlotSceneProvider scene,
			Slot275WinLinesConfig config,
			Slot275IconsConfig icons)
		{
			_icons = icons;
			_pulse = pulse;
			_scene = scene;
			_engine = engine;
			_config = config;
			_footer = footer;
			_response = response;
			_animator = animator;
			_publisher = publisher;
			_dataProvider = dataProvider;
		}

		private IList<int> GetExtraLineIcons()
		{
			var winLine = _response.Current.WinLines.FirstOrDefault(x => x.LineIndex == 0 && x.WinAmount > 0);
			return winLine?.IconsIndexes;
		}

		public async Task ShowParallelWinAsync(CancellationToken token)
		{
			var extraLineIcons = GetExtraLineIcons();

			await _pulse.StartActionAsync(_animator.GetAction(), token);
			// Returns before the footer is touched, so its state stays unchanged when there is
			// nothing to animate.
			if (extraLineIcons.IsNullOrEmpty()) { return; }

			var parallelTasks = new List<Task>();
			_footer.ToBusyStop();
			foreach (var iconIndex in extraLineIcons)
			{
				// IconsIndexes holds flat positions, which are turned into reel and line
				// coordinates before the stopped entity is fetched.
				var index = _response.Current.ViewReels.GetIndex(iconIndex);
				var entity = _engine.GetStopedEntity(index.Reel, index.Line);
				parallelTasks.Add(_engine.StartAnimationAsync(entity, string.Empty, token));
			}

			GetSound().Play();
			await Task.WhenAll(parallelTasks);
			// The lighting delay starts only after every icon animation has finished.
			await GameTimer.Wait(_config.LightingAnimationDelay, _pulse, token);
			_footer.ToIdleSpin();
		}

		public async Task ShowSequentialWinAsync(CancellationToken token)
		{
			// Returns before the footer changes when no out-of-line icon is present.
			IList<IconIndex> icons = _response.Current.FindIcons(_icons.OutOfLineIconId);
			if (icons.IsNullOrEmpty()) { return; }

			_footer.ToBusyStop();
			double sumPerIcon = _dataProvider.GetCurrentFreeSpinIconValue();
			// The display starts at the total minus every icon's share, so it ends exactly on
			// FreeSpinsAmount: a total of 500 with 3 icons at 50 shows 350, then 400, 450 and 500.
			double sumSubstract = _response.Current.FreeSpinsAmount - (icons.Count * sumPerIcon);
			double currentWin = sumSubstract;

			// Win values are cast to long, so any fractional part is dropped from each displayed
			// amount.
			_publisher.SendMessage(new SlotEvents.Win(0, (long)sumSubstract));
			await _pulse.StartActionAsync(_animator.GetAction(), token);
			foreach (var icon in icons)
			{
				GetSound().Play();
				currentWin += sumPerIcon;
				var entity = _engine.GetStopedEntity(icon.Reel, icon.Line);
				// Awaited inside the loop, so each icon finishes its animation, updates the win
				// and stops before the next one starts.
				await _engine.StartAnimationAsync(entity, string.Empty, token);
				_publisher.SendMessage(new SlotEvents.Win(0, (long)currentWin));
				_engine.StopAnimation(entity, string.Empty);
				GetSound().Stop();
			}
			_footer.ToIdleSpin();
		}
		
		/// <summary>
		/// The sound is looked up by id on the scene each time this is called, so Play and Stop in
		/// the loop go through separately built wrappers.
		/// </summary>
		private ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper GetSound() =>
			ReelsEngine.V2ToV3Migration.SoundPlayerWrapperBuilder.ToSoundWrapper(TelmeRia.Shared.Utils.GetSound(_scene.SoundScene.FindById("icon_1_sound")));
	}
}
