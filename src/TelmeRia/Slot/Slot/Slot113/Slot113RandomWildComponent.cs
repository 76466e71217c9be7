/*
 * After a winning base-game spin outside free spins, finds every cell holding the sticky wild id
 * and plays a panther running across the reels in one or two passes, while rubies drop on those
 * cells and sticky wild icons are drawn there. CreateAnimationActions builds a main sequence
 * (fade, door, panther steps, door close, base animation) that runs in parallel with ruby
 * animations, each delayed to match the panther's progress. It stores the found cells in
 * _stickyIcons for Run, which afterwards clears the drawn icons, gives each stopped entity the
 * wild id as its drawable index, removes sticky entities and forgets the list. Rubies are pooled:
 * four are made at Initialize and more are added when a spin needs them.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot113 {
	internal class Slot113RandomWildComponent : Slot113BaseWildComponent, IRunnerComponent {
		/// <summary>
		/// Three or fewer wilds always stay in one pass.
		/// </summary>
		private const int MaxIconsForOnePass = 3;
		/// <summary>
		/// A draw from RandomUtils.Next(0, 100) below this keeps one pass; otherwise the wilds are
		/// split into two.
		/// </summary>
		private const int TwoPassProbability = 50;
		private const int PreCreatedRubiesCount = 4;
		private const int WildId = Slot113Helper.RandomWildStickyIconId;

		/// <summary>
		/// Ruby i serves the wild whose IconInfo.Index is i.
		/// </summary>
		private readonly List<ControlNode> _rubyObjects = new List<ControlNode>();
		private ControlNode _pantherObject;
		private List<IconInfo> _stickyIcons;
		private IResourceFactory _resourceFactory;

		private class IconInfo {
			public int ReelIndex;
			public int LineIndex;
			/// <summary>
			/// Order of discovery, reel by reel then line by line; used as the ruby pool index.
			/// </summary>
			public int Index;
		}

		public Slot113RandomWildComponent(Slot113Config config, Slot113DoorOpenerComponent doorOpenerComponent) : base(
			config, doorOpenerComponent) {
		}

		public override void Load(LoadContext context) {
			base.Load(context);
			_resourceFactory = context.ResourceFactory;
		}

		public override void OnGameSceneLoaded(GameComponent scene) {
			base.OnGameSceneLoaded(scene);
			_pantherObject = scene.FindById<ControlNode>("pink_panther");
		}

		public override void Initialize() {
			base.Initialize();
			CreateRubies(PreCreatedRubiesCount);
		}

		/// <summary>
		/// A load that returns null adds nothing, so the pool can end up shorter; GetRubyAnimation
		/// then gives an empty action for those wilds.
		/// </summary>
		private void CreateRubies(int count) {
			for (int i = 0; i < count; i++) {
				var ruby = _resourceFactory.Load<AbstractNode>("slot/rubin.object");
				if (ruby != null) {
					ruby.DrawOrder = 3;
					StickyHolder.AddChild(ruby);
					_rubyObjects.Add(ruby as ControlNode);
				}
			}
		}

		private List<IconInfo> GetWildIcons(List<List<int>> viewReels) {
			List<IconInfo> icons = null;
			int index = 0;
			for (int reel = 0; reel < viewReels.Count; reel++) {
				for (int line = 0; line < viewReels[reel].Count; line++) {
					if (viewReels[reel][line] == WildId) {
						if (icons == null) {
							icons = new List<IconInfo>();
						}

						icons.Add(new IconInfo {
							ReelIndex = reel,
							LineIndex = line,
							Index = index++
						});
					}
				}
			}

			return icons;
		}

		/// <summary>
		/// Adds one list for every reel, empty ones included, so list i always belongs to reel i.
		/// </summary>
		private void SplitByReels(List<List<IconInfo>> destination, List<IconInfo> source) {
			for (int reel = 0; reel < MachineEnvironment.SlotParams.ReelCount; reel++) {
				destination.Add(source.Where(a => a.ReelIndex == reel).ToList());
			}
		}

		/// <summary>
		/// Result is passes, then reels, then icons. With more than three wilds and a two-pass
		/// draw, the icons are shuffled and cut at a random divider; with 5 icons and divider 2,
		/// two icons go to the first pass and three to the second.
		/// </summary>
		private List<List<List<IconInfo>>> GetRunPasses(List<IconInfo> icons) {
			var passes = new List<List<List<IconInfo>>> {
				new List<List<IconInfo>>()
			};
			if (icons.Count <= MaxIconsForOnePass || RandomUtils.Next(0, 100) < TwoPassProbability) {
				SplitByReels(passes[0], icons);
				return passes;
			}

			passes.Add(new List<List<IconInfo>>());
			var orderedIcons = icons.OrderBy(a => RandomUtils.Next()).ToList();
			int divider = RandomUtils.Next(1, icons.Count);
			var firstPass = orderedIcons.GetRange(0, divider);
			var secondPass = orderedIcons.GetRange(divider, icons.Count - divider);
			SplitByReels(passes[0], firstPass);
			SplitByReels(passes[1], secondPass);
			// The second pass lists reels from last to first, to match the backward "runb_"
			// panther steps.
			passes[1].Reverse();
			return passes;
		}

		/// <summary>
		/// Places the ruby in its reel's column and plays the state with the line appended, e.g.
		/// "line2" or "bang2".
		/// </summary>
		private AbstractIntervalAction GetRubyAnimation(IconInfo icon, string state) {
			if (icon == null || icon.Index >= _rubyObjects.Count) {
				return new EmptyIntervalAction();
			}

			var ruby = _rubyObjects[icon.Index];
			ruby.TransformModel.Position = new Vector2D(SymbolSize.X * icon.ReelIndex, 0);
			return ruby.GetAnimation(state + icon.LineIndex);
		}

		private AbstractIntervalAction GetPantherAnimation(int index, bool isForward) {
			string prefix = isForward ? "runf_" : "runb_";
			return _pantherObject.GetAnimation(prefix + index);
		}

		private AbstractIntervalAction GetPantherHideAnimation() => _pantherObject.GetAnimation("empty");

		/// <summary>
		/// Plays the ruby's "bang" in parallel with adding a wild icon to the sticky scene at the
		/// cell's position.
		/// </summary>
		private AbstractIntervalAction GetStickyAnimation(IconInfo icon) {
			var stickyRuby = GetRubyAnimation(icon, "bang");
			var stickyIcon = new FuncIntervalAction(() => {
				var iconsInfo = new IconsInfo {
					Icon = StickyIcon,
					Id = WildId,
					Position = GetPositionInReel(icon.ReelIndex, icon.LineIndex)
				};
				StickyIconsScene.DrawableIcons.Add(iconsInfo);
			});
			return new ParallelInterval(stickyRuby, stickyIcon);
		}

		private Vector2D GetPositionInReel(int reelIndex, int lineIndex) {
			return new Vector2D(SymbolSize.X * reelIndex, SymbolSize.Y * lineIndex);
		}

		protected override AbstractIntervalAction CreateAnimationActions(SpinResponse spinResponse,
			AbstractIntervalAction baseAnimation) {
			if (SlotStateListener.IsFreeSpins || spinResponse == null || spinResponse.WinAmount == 0) {
				return baseAnimation;
			}

			_stickyIcons = GetWildIcons(spinResponse.ViewReels);
			if (_stickyIcons == null) {
				return baseAnimation;
			}

			// Grows the pool so every found wild has its own ruby.
			if (_rubyObjects.Count < _stickyIcons.Count) {
				CreateRubies(_stickyIcons.Count - _rubyObjects.Count);
			}

			var mainAnimationItems = new List<AbstractIntervalAction>();
			var asyncAnimationItems = new List<AbstractIntervalAction>();
			var runPasses = GetRunPasses(_stickyIcons);

			mainAnimationItems.Add(DisableControllsAction);
			mainAnimationItems.Add(GetMuteSoundAnimation());
			mainAnimationItems.Add(ActionPlans.Sounds.PlayLooping(BgSound));
			mainAnimationItems.Add(GetShowFadeAnimation());
			mainAnimationItems.Add(GetDoorOpenAnimation());
			// Running total of main-sequence time, so each reel's rubies wait until the panther
			// step for that reel has ended; an intro of 1500 ms plus a 400 ms step starts reel 0's
			// rubies at 1900 ms.
			float currentTime = mainAnimationItems.Sum(x => x.DurationInMilliseconds);
			for (int passIndex = 0; passIndex < runPasses.Count; passIndex++) {
				for (int i = 0; i < runPasses[passIndex].Count; i++) {
					var pantherItem = GetPantherAnimation(i + 1, passIndex == 0);
					currentTime += pantherItem.DurationInMilliseconds;
					mainAnimationItems.Add(pantherItem);
					var asyncAnimation = new List<AbstractIntervalAction>();
					for (int j = 0; j < runPasses[passIndex][i].Count; j++) {
						var iconInfo = runPasses[passIndex][i][j];
						var lineAction = GetRubyAnimation(iconInfo, "line");
						var stickyAction = GetStickyAnimation(iconInfo);
						asyncAnimation.Add(new SequenceInterval(lineAction, stickyAction));
					}

					var waitIndicator = new EmptyIntervalAction((int) Math.Round(currentTime));
					asyncAnimationItems.Add(new SequenceInterval(waitIndicator, new ParallelInterval(asyncAnimation)));
				}

				// One step past the last reel finishes the pass, and its length moves the clock on
				// for the next pass.
				var lastPanther = GetPantherAnimation(MachineEnvironment.SlotParams.ReelCount + 1, passIndex == 0);
				currentTime += lastPanther.DurationInMilliseconds;
				mainAnimationItems.Add(lastPanther);
			}

			mainAnimationItems.Add(GetPantherHideAnimation());
			mainAnimationItems.Add(GetDoorCloseAnimation());
			mainAnimationItems.Add(GetHideFadeAnimation());
			mainAnimationItems.Add(ActionPlans.Sounds.Stop(BgSound));
			mainAnimationItems.Add(GetPlaySoundAnimation());
			mainAnimationItems.Add(EnableControllsAction);
			mainAnimationItems.Add(baseAnimation);
			// Ruby actions run beside the main sequence, each carrying its own wait.
			return new ParallelInterval(new SequenceInterval(mainAnimationItems),
				new ParallelInterval(asyncAnimationItems));
		}

		public void Run(Awaiter<bool> awaiter) {
			if (_stickyIcons == null) {
				return;
			}

			// Removes the drawn sticky icons, then gives each wild cell's stopped entity the wild
			// id as its drawable index.
			StickyIconsScene.DrawableIcons.Clear();
			// restore original sticky ruby model
			for (int i = 0; i < _stickyIcons.Count; i++) {
				var entity = ReelEngine.GetStopedEntity(_stickyIcons[i].ReelIndex, _stickyIcons[i].LineIndex);
				entity?.AddComponent<int>(ComponentNames.DrawableIndex, WildId);
			}

			// remove provider sticky ruby
			ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
			_stickyIcons.Clear();
			_stickyIcons = null;
		}
	}
}
