/*
 * Tracks and shows the wilds that stick during respins. Subscribe listens for reel stops on each
 * respins engine and for respins recovery. When a stop turns a cell outside the middle reel into a
 * new wild, the animator is asked to stick it after a delay. Recovery sticks the wilds again from
 * the response's sticky indexes. Run clears the tracked indexes once the respin count reaches
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.StateMachine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot200 {
	internal class Slot200StickyIconComponent : MultiEngineStickyIconComponent, IRunnerComponent {

		private const int ReelsCount = 5;

		/// <summary>
		/// Flat cell indexes (line * 5 + reel) of wilds already stuck, so recovery does not stick
		/// one twice.
		/// </summary>
		private readonly List<int> _stickIndexes = new List<int>();
		
		private readonly IStikyIconAnimator _animator;
		private IRespinsStateMachine<SpinResponse> _respinsStateMachine;

		public Slot200StickyIconComponent(IStikyIconAnimator animator) : base(Array.Empty<int>()) {
			_animator = animator;
		}

		public override void Subscribe() {
			_respinsStateMachine = (IRespinsStateMachine<SpinResponse>)GameStateMachine;
			_respinsStateMachine.RespinsRecovery.Entering += OnRespinsRecovery;
			foreach (int reelEngine in Slot200Constants.RespinsEngines) {
				// Copied so each handler captures its own engine's index.
				int engineIndex = reelEngine;
				MultiEnviroment.MultiReelEngines.ReelEngines[reelEngine].ReelStoped +=
					reelIndex => OnReelStoped(engineIndex, reelIndex);
			}
		}
		
		private async void OnReelStoped(int engineIndex, int reelIndex) {
			int line = engineIndex - 1;
			int curIconId = CurrentResponse.ViewReels[reelIndex][line];
			int prevIconId = PreviousResponse.ViewReels[reelIndex][line];
			// Sticks only off the middle reel (index 2), and only when the cell became icon 2 in
			// this spin, so wilds that were already there are not stuck again.
			if (reelIndex != 2 && curIconId != prevIconId && curIconId == 2) {
				// Waits 750 ms after the reel stops before the wild is shown as stuck.
				await Task.Delay(750);
				_animator.StickWild(reelIndex, line);
			}
		}

		public override void Unsubscribe() {
			_respinsStateMachine.RespinsRecovery.Entering -= OnRespinsRecovery;
		}

		public override void Deinitialize() {
			_stickIndexes.Clear();
			// Also removes the sticky entities from the main reel engine.
			MachineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
			base.Deinitialize();
		}

		public void Run(Awaiter<bool> awaiter) {
			// Clears the tracking only when wilds are stuck and the current response has no
			// respins left.
			if (_stickIndexes.Any() && CurrentResponse.ReSpinCount == 0) {
				ClearSticked();
			}
		}
		
		private void UpdateStickySmallWilds(List<int> restoredIconsIndexes) {
			foreach (int resoredIconIndex in restoredIconsIndexes) {
				// Skips cells already tracked, cells on the middle reel and cells not showing icon
				// 2 in the current response.
				if (!_stickIndexes.Contains(resoredIconIndex) &&
				    !IsTallIconReel(resoredIconIndex) && IsWild(resoredIconIndex)) {
					StickIcon(resoredIconIndex);
				}
			}
		}

		private void StickIcon(int index) {
			GetReelAndLine(index, out int reel, out int line);
			_stickIndexes.Add(index);
			_animator.StickWild(reel, line);
		}

		private bool IsTallIconReel(int index) {
			GetReelAndLine(index, out int reel, out _);
			// Reel 2 is the tall-icon reel and is excluded from small wilds.
			return reel == 2;
		}
		private bool IsWild(int index) {
			GetReelAndLine(index, out int reel, out int line);
			return CurrentResponse.ViewReels[reel][line] == 2;
		}

		private void GetReelAndLine(int index, out int reel, out int line) {
			reel = index % ReelsCount;
			line = index / ReelsCount;
		}
		
		private void ClearSticked() {
			_stickIndexes.Clear();
		}
		
		private void OnRespinsRecovery() {
			if (CurrentResponse.StickyIndexes.Any()) {
				UpdateStickySmallWilds(CurrentResponse.StickyIndexes);
			}
		}
	}
}
