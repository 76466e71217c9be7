/*
 * Drives the breaking-tiles progress bar through scene state-machine events. Initialize must run
 * first: it finds the dimming and holder nodes, then collects "level_0", "level_1" and so on until
 * the first missing index. A gap therefore ends the list. A feature-lock flag, set by Lock and
 * cleared by Unlock, decides whether Hide and Show also toggle the feature dimming.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
	public class Slot154ProgressBarItem : IProgressBarItem
	{
		private const string ProgressFSDimmed = "fs_dimmed";
		private const string ProgressBarDimmed = "progress_bar_dimmed";
		private const string ProgressBarHolder = "progress_bar_holder";
		private const string TargetHolder = "target_holder";
		private bool _isFeatureLock;
		private readonly IList<Slot154LevelItem> _levels = new List<Slot154LevelItem>();
		private GameComponent _featureDimming;
		private GameComponent _freeSpinsDimming;
		private GameComponent _progressHolder;

		public void Initialize(GameComponent gameScene, ISoundPlayerWrapper sound)
		{
			_featureDimming = gameScene.FindById(ProgressBarDimmed);
			_freeSpinsDimming = gameScene.FindById(ProgressFSDimmed);
			_progressHolder = gameScene.FindById(ProgressBarHolder);
			// The loop has no bound and stops at the first missing level node.
			for (var i = 0; ; i++)
			{
				var levelGc = _progressHolder.FindById($"level_{i}");
				if (levelGc == null)
				{
					break;
				}
				var targetGc = levelGc.FindById(TargetHolder);
				_levels.Add(new Slot154LevelItem(levelGc, sound, i, targetGc));
			}
		}

		public void Restore(int count)
		{
			for (var i = 0; i < count; i++)
			{
				// The null-conditional call skips missing levels, so a count larger than the
				// number of levels runs without error.
				GetLevel(i)?.Restore();
			}
		}

		public ILevelItem GetLevel(int index)
		{
			// Levels are matched by their stored Index, not list position. This returns null when
			// none matches.
			return _levels.FirstOrDefault(item => item.Index == index);
		}

		public void Hide(bool isFeatureOn)
		{
			if (_isFeatureLock)
			{
				_featureDimming.PostStateMachineEvent("hide");
			}
			// With the feature on, the free-spins dimming gets "show". Otherwise it gets
			// "lock_btn".
			_freeSpinsDimming.PostStateMachineEvent(isFeatureOn ? "show" : "lock_btn");
		}

		public void Show()
		{
			_freeSpinsDimming.PostStateMachineEvent("hide");
			if (_isFeatureLock)
			{
				_featureDimming.PostStateMachineEvent("show");
			}
		}

		public void Lock()
		{
			_isFeatureLock = true;
			_featureDimming.PostStateMachineEvent("show");
		}

		public void Unlock()
		{
			_isFeatureLock = false;
			_featureDimming.PostStateMachineEvent("hide");
		}

		public void Reset()
		{
			foreach (var level in _levels)
			{
				level.Reset();
			}
			_freeSpinsDimming.PostStateMachineEvent("hide");
			// The returned task is not awaited, so Reset returns before the holder finishes moving
			// to "default".
			_progressHolder.PostStateMachineEventAsync("default");
		}

		public Task WinAsync()
		{
			// Callers can await the holder's "win" transition.
			return _progressHolder.PostStateMachineEventAsync("win");
		}
	}
}
