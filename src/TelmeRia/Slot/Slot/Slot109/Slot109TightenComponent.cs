/*
 * Handles Slot109 Zeus icons, ids 2 and 14, on each spin. A reel fully covered by them is marked
 * as corrected. A partly covered reel gets a direction from its icon count, and is then nudged
 * with a lightning effect, a "nudging" animation and a reel restart. Sticky wild entities with
 * icon 15 are placed on corrected reels during free spins. When three reels qualify, the big video
 * animation is built. The moving data list is state shared across spins, slot start restoration
 * and the free spins end handler. Most of the moving and stop handling is done by the icon moving
 * component, which receives the awaiter.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Graphics.Primitives;
using Monosyne.Graphics.Renderers;
using Monosyne.Polyline;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using Slots.Common.Utils.Machines;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot109
{
	internal class Slot109TightenComponent : EnvironmentComponent, IRunnerComponent
	{
		private const string ZeusAppearSoundId = "light";

		/// <summary>
		/// Base reel velocity for nudging, which is negated for a negative direction.
		/// </summary>
		private readonly Vector2D _velocity = new Vector2D(0.0f, 360.0f);
		private readonly List<int> _zeusIconIds = new List<int> { 2, 14 };
		/// <summary>
		/// Lightning nodes keyed by the number suffix of their scene id, starting at 1.
		/// </summary>
		private readonly Dictionary<int, AbstractNode> _lightnings = new Dictionary<int, AbstractNode>();

		/// <summary>
		/// Per-reel Zeus state. In regular free spins, entries already sticky are carried into the
		/// next spin's list.
		/// </summary>
		private List<MovingData> _zeusMovingData = new List<MovingData>();

		private Monosyne.Entities.Index _reelIndex;
		
		private Awaiter<bool> _animAwaiter;
		private Slot109IconMovingComponent _iconMovingComponent;
		private Slot109BigVideoComponent _bigVideoComponent;
		private Slot109SymbolEnumerator _iconEnumerator;
		
		private SoundPlayerNode _zeusAppearSound;

		public override void Initialize()
		{
			base.Initialize();

			_reelIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			_iconEnumerator = MachineEnvironment.IconEnumerator as Slot109SymbolEnumerator;
			_zeusAppearSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>(ZeusAppearSoundId).GetSound();
			
			// The big video component is built before the icon moving component, because the
			// moving component takes it in its constructor.
			InitLightnings();
			
			BuildStickyIconAnimation();
			BuildBigVideoComponent();
			BuildIconMovingComponent();
		}

		public override void Subscribe()
		{
			base.Subscribe();

			MachineEnvironment.SlotState.StopFreeSpins += OnEndFreeSpin;
		}

		public override void Unsubscribe()
		{
			// The handlers are detached only when the moving component was built, because that is
			// where they were attached.
			if (_iconMovingComponent != null)
			{
				_iconMovingComponent.StartSticky -= StartStickyProcess;
				_iconMovingComponent.StopLighting -= StopLightingAnimation;
			}

			MachineEnvironment.SlotState.StopFreeSpins -= OnEndFreeSpin;

			base.Unsubscribe();
		}

		public override void OnSlotStarted()
		{
			RestoreZeusIcons();
		}

		private void InitLightnings()
		{
			// Collects lightning_1, lightning_2 and so on, and stops at the first id that has no
			// node, so the keys equal the suffixes.
			for (var i = 1; ; i++)
			{
				var lightning = MachineEnvironment.GameScene.FindById<AbstractNode>($"lightning_{i}");
				if (lightning == null)
				{
					break;
				}

				_lightnings.Add(i, lightning);
			}
		}

		private void BuildStickyIconAnimation()
		{
			// Icon 15 is the icon later placed as a sticky wild. Its "repeated" action becomes an
			// endless repeat of its parallel "cycle" actions.
			var icon = MachineEnvironment.ReelEngine.IconModel.Icon(15) as ControlNode;
			var cycleAction = icon.CollectParallelAction("cycle");
			
			// The old action is removed first so the new one can take the "repeated" name.
			icon.Actions.Remove("repeated");
			icon.Actions.Add("repeated", new RepeatInterval(cycleAction));
		}

		private void BuildBigVideoComponent()
		{
			_bigVideoComponent = new Slot109BigVideoComponent();
			
			_bigVideoComponent.Initialize(MachineEnvironment);
		}

		private void BuildIconMovingComponent()
		{
			_iconMovingComponent = new Slot109IconMovingComponent(MachineEnvironment, _bigVideoComponent);
			_iconMovingComponent.StartSticky += StartStickyProcess;
			_iconMovingComponent.StopLighting += StopLightingAnimation;
		}

		public override void Unload(LoadContext context)
		{
			// Releases any awaiter reference this component still holds before the state is
			// cleared.
			_animAwaiter?.Release();
			_animAwaiter = null;

			_zeusMovingData.Clear();
			_zeusAppearSound = null;
			_lightnings.Clear();
			_iconEnumerator = null;
			
			_iconMovingComponent?.Deinitialize();
			_bigVideoComponent?.Deinitialize();
			base.Unload(context);
		}

		private void RestoreZeusIcons()
		{
			// Rebuilds sticky state on slot start from the indexes restored with the spin result.
			// It adds one corrected, non-moving entry per reel, where the reel is index %
			// ReelCount, so with 5 reels indexes 1 and 6 both give reel 1 and only the first is
			// kept.
			if (SpinResult.restoredIconsIndexes == null)
			{
				return;
			}

			var restoredIconReels = new List<int>();
			foreach (var restoredIconsIndex in SpinResult.restoredIconsIndexes)
			{
				var reel = restoredIconsIndex % MachineEnvironment.ReelEngine.ReelConfig.ReelCount;
				if (restoredIconReels.Contains(reel))
				{
					continue;
				}

				restoredIconReels.Add(reel);
				_zeusMovingData.Add(new MovingData { Corrected = true, Direction = 0, IsAnimStopped = true, Reel = reel });
			}

			//bigzeus case
			if (restoredIconReels.Count == 3)
			{
				// With three restored reels, the big video starts with no awaiter and is not
				// awaited. Marking every entry sticky then makes StartStickyProcess skip them.
				_bigVideoComponent.BuildAnimation(awaiter: null);
				_bigVideoComponent.RunAnimationAsync();
				_zeusMovingData.ForEach(node => node.IsSticky = true);

				return;
			}

			foreach (var zeusData in _zeusMovingData)
			{
				StartStickyProcess(zeusData);
			}
		}

		private void OnEndFreeSpin(SpinResponse obj)
		{
			// At the end of free spins, the sticky entities and big video are cleared. Each
			// corrected, non-moving reel is then given four icon 14 tapes, and its top stopped
			// entity is drawn as super symbol 14.
			MachineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();

			if (_bigVideoComponent.IsLoaded)
			{
				_bigVideoComponent.ResetAnimationAsync();
				_bigVideoComponent.DestroyAnimation();
			}

			foreach (var item in _zeusMovingData)
			{
				if (item.Corrected && item.Direction == 0)
				{
					_iconEnumerator.SetWinTapes(item.Reel, Enumerable.Repeat(14, 4));

					MachineEnvironment.ReelEngine.GetStopedEntity(item.Reel, 0).Set(MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex),
						MachineEnvironment.SlotParams.SuperSymbols.Find(it => it.Index == 14).ComplexIndex);
				}
			}
		}

		public async void Run(Awaiter<bool> awaiter)
		{
			// When no Zeus reels are found, the method returns without adding a reference to the
			// awaiter.
			_zeusMovingData = FindZeusMovingData(SpinResult.viewReels);
			if (_zeusMovingData.Count == 0)
			{
				return;
			}

			// The big video is built, with the awaiter, only for exactly three Zeus reels that
			// pass the big Zeus check.
			if (_zeusMovingData.Count == 3 && CheckBigZeusCondition())
			{
				_bigVideoComponent.BuildAnimation(awaiter);
			}

			foreach (var item in _zeusMovingData)
			{
				if (item.Direction == 0)
				{
					StartStickyProcess(item);
				}
			}

			_animAwaiter = awaiter;
			// The reference taken here is released on the two early paths below. Otherwise the
			// awaiter is handed to SubscribeSlotStopAction.
			_animAwaiter.AddRef();

			if (_zeusMovingData.All(item => item.Corrected))
			{
				if (_zeusMovingData.Count == 3 && !_bigVideoComponent.IsAnimating)
				{
					// When every reel is already corrected, the sticky entities are removed before
					// the big video plays, unless the video is already animating.
					MachineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
					await _bigVideoComponent.RunAnimationAsync();
				}

				_animAwaiter.Release();
				return;
			}

			if (CalculateMovingItems() == 0)
			{
				_animAwaiter.Release();
				return;
			}

			_iconMovingComponent.SubscribeCorrectAction(_zeusMovingData, _iconEnumerator);
			_iconMovingComponent.SubscribeReelStopAction(_zeusMovingData);
			_iconMovingComponent.SubscribeSlotStopAction(_zeusMovingData, _animAwaiter);
			_iconMovingComponent.AddFading();

			// Stopping the sound first restarts it from the beginning on every spin.
			_zeusAppearSound.Stop();
			_zeusAppearSound.Play();

			foreach (var data in _zeusMovingData)
			{
				if (data.IsMovingItem(MachineEnvironment.SlotState.IsRegularFreespins))
				{
					StartMovingProcess(data);
				}
			}
		}

		private int CalculateMovingItems()
		{
			return _zeusMovingData.Count(item => item.IsMovingItem(MachineEnvironment.SlotState.IsRegularFreespins));
		}

		/// <summary>
		/// Always passes in regular free spins. Otherwise it passes only if every entry not on reel
		/// 2 is corrected.
		/// </summary>
		private bool CheckBigZeusCondition()
		{
			if (MachineEnvironment.SlotState.IsRegularFreespins)
			{
				return true;
			}

			var considerBigZeus = true;
			foreach (var item in _zeusMovingData)
			{
				if (item.Reel == 2)
				{
					continue;
				}

				if (!item.Corrected)
				{
					considerBigZeus = false;
					break;
				}
			}

			return considerBigZeus;
		}

		private void StartMovingProcess(MovingData data)
		{
			// The velocity is copied from _velocity so negating it leaves the field unchanged.
			var velocity = new Vector2D(_velocity.X, _velocity.Y);
			if (data.Direction < 0)
			{
				velocity *= -1;
			}

			StartLightingAnimation(data);
			MachineEnvironment.ReelEngine.StartAnimation(data.Entity, "nudging");
			MachineEnvironment.ReelEngine.Start(data.Reel, velocity, 30f);
		}

		private void StartLightingAnimation(MovingData data)
		{
			var lightningAnimIndex = GetLightningAnimIndex(data);
			
			// Posting "default" before "anim" returns the lightning to its default state, so the
			// animation restarts each time.
			_lightnings[lightningAnimIndex].PostStateMachineEvent("default");
			
			_lightnings[lightningAnimIndex].PostStateMachineEvent("anim");
		}
		
		private void StopLightingAnimation(MovingData data)
		{
			var lightningAnimIndex = GetLightningAnimIndex(data);
			
			_lightnings[lightningAnimIndex].PostStateMachineEvent("default");
		}

		/// <summary>
		/// A negative direction shifts the key by 3, so reel 1 moving with direction -2 uses
		/// lightning_4. That node must exist, or the dictionary lookup throws.
		/// </summary>
		private int GetLightningAnimIndex(MovingData data)
		{
			var reel = data.Reel;
			if (data.Direction < 0)
			{
				reel += 3;
			}

			return reel;
		}

		/// <summary>
		/// In the Regular state, a sticky wild is placed only when the big video component reports
		/// the free spins state. In any other state, it is placed only during regular free spins.
		/// Reels already sticky are always skipped.
		/// </summary>
		private void StartStickyProcess(MovingData data)
		{
			if (MachineEnvironment.SlotState.State == SlotState.Regular)
			{
				if (!_bigVideoComponent.IsFreeSpinsState || data.IsSticky)
				{
					return;
				}
			}
			else
			{
				if (!MachineEnvironment.SlotState.IsRegularFreespins || data.IsSticky)
				{
					return;
				}
			}
			
			MachineEnvironment.ReelEngine.CreateStickyWildIconEntity(data.Reel, 0, 15);

			StartStickyWilds();
			
			// The flag is set after StartStickyWilds, so the new entity on this reel still gets
			// its "repeated" animation while earlier sticky reels are skipped.
			data.IsSticky = true;
		}
		
		private void StartStickyWilds()
		{
			foreach (var stickyEntity in MachineEnvironment.ReelEngine.EntitiesEngine.GetStickyEntities().Array)
			{
				var reel = stickyEntity.Get<int>(_reelIndex);
				// The "repeated" animation starts only for sticky entities whose reel data is not
				// yet marked sticky.
				if (!_zeusMovingData.Find(node => node.Reel == reel).IsSticky)
				{
					MachineEnvironment.ReelEngine.StartAnimation(stickyEntity, "repeated");
				}
			}
		}
		
		private List<MovingData> FindZeusMovingData(List<List<int>> viewReels)
		{
			var items = new List<MovingData>();
			if (MachineEnvironment.SlotState.IsRegularFreespins)
			{
				items.AddRange(_zeusMovingData.FindAll(item => item.IsSticky));
			}

			// For each index from 1 below LineCount, the Zeus ids found at that position are
			// counted across viewReels entries, and the code notes whether the last entry matched.
			for (var reel = 1; reel < MachineEnvironment.ReelEngine.ReelConfig.LineCount; reel++)
			{
				var wildIconOnTheLastReel = false;
				var zeusIconsCounter = 0;

				//check number of zeus icons on the reel
				for (var i = 0; i < viewReels.Count; i++)
				{
					if (_zeusIconIds.Contains(viewReels[i][reel]))
					{
						if (i == viewReels.Count - 1)
						{
							wildIconOnTheLastReel = true;
						}

						zeusIconsCounter++;
					}
				}

				// A full count means no move is needed, so the entry is corrected with direction
				// 0.
				if (zeusIconsCounter == MachineEnvironment.ReelEngine.ReelConfig.LineCount)
				{
					if (!items.Exists(item => item.Reel == reel))
					{
						items.Add(new MovingData
						{
							Reel = reel,
							Direction = 0,
							Corrected = true,
							IsAnimStopped = true
						});
					}
				}
				else if (zeusIconsCounter != 0)
				{
					//compute the direction of movement
					var direction = MachineEnvironment.ReelEngine.ReelConfig.LineCount - zeusIconsCounter;
					if (wildIconOnTheLastReel)
					{
						direction *= -1;
					}

					//find the entity to move
					var forceStopIndex = direction < 0 ? Math.Abs(direction) : 3 - direction;
					var movingEntity = MachineEnvironment.ReelEngine.GetForceStopedEntity(reel, forceStopIndex);

					// A carried-over sticky entry for the same reel takes priority over the newly
					// computed one.
					if (!items.Exists(item => item.Reel == reel))
					{
						items.Add(new MovingData
						{
							Reel = reel,
							Direction = direction,
							Entity = movingEntity
						});
					}
				}
			}

			return items;
		}
	}
}
