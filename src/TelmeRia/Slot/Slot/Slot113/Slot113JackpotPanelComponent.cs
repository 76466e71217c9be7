/*
 * Runs a five-item progressive jackpot panel: it counts each item's displayed value up over time,
 * highlights jackpot icons as anticipated reels stop, and plays the win sequence and popup after a
 * jackpot win. Data from spin responses moves through three steps: ParseProgressiveStates fills
 * the panel items, UpdateJackpots turns them into a PrevValue and CurValue pair, and
 * StartJackpotsAnimations interpolates between the two while writing the text. Subscriptions are
 * set up in separate places: Initialize hooks the request state, ProcessEnvironment hooks reel
 * stops, and Load registers the event listeners. Unsubscribe and Unload undo these hooks. Run
 * holds the awaiter's reference while the win sequence plays.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using System;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot113
{
	/// <summary>
	/// Panel items are indexed so that item i shows scene node any_jackpot_(4 - i), and progressive
	/// state id k drives item k - 1.
	/// </summary>
	internal class Slot113JackpotPanelComponent : Slot113BaseWildComponent, IRunnerComponent, IListener<BetChanged>, IListener<Start>, IListener<End>, IListener<Accelerate>, IListener<StopPressed>
	{
		public Slot113JackpotPanelComponent(Slot113Config config, Slot113DoorOpenerComponent doorOpenerComponent) : base(config, doorOpenerComponent)
		{
		}

		public override void OnGameSceneLoaded(GameComponent scene)
		{
			base.OnGameSceneLoaded(scene);
			this._jackpotHolder = scene.FindById<AbstractNode>("jackpot");
			this._jackpotDarkness = scene.FindById<ControlNode>("jackpot_darkness");
			// Each item gets a fresh animation list, so nodes found by an earlier call are not
			// kept.
			this._jackpotPanelItems.ForEach(delegate(JackpotPanelItem x)
			{
				x.WinAnimations = new List<GameComponent>();
			});
			for (int i = 0; i < JackpotsCount; i++)
			{
				// The scene nodes run in reverse: i = 0 looks up "any_jackpot_4" and i = 4 looks
				// up "any_jackpot_0".
				string nodeName = "any_jackpot_" + (JackpotsCount - i - 1);
				this._jackpotPanelItems[i].TextComponent = this._jackpotHolder.FindById<AbstractNode>(nodeName).FindById<BitmapTextNode>("digital_txt");
				// The win node and its darkness node are both optional, because AddWinAnimation
				// adds only the nodes it finds.
				this.AddWinAnimation(this._jackpotHolder, this._jackpotPanelItems[i].WinAnimations, nodeName + "_win");
				this.AddWinAnimation(this._jackpotHolder, this._jackpotPanelItems[i].WinAnimations, nodeName + "_win_darkness");
			}
			// IsReelAnticipated queries this calculator, which CheckAnticipation feeds with each
			// request's view reels.
			this._landingCalculator = new LandingCalculator(base.Config.MaxJackpotsOnReels, Slot113Helper.JackpotIcons, base.Config.JackpotMinimumIconsToWin);
		}

		private void AddWinAnimation(AbstractNode holder, List<GameComponent> animations, string name)
		{
			AbstractNode animation = holder.FindById<AbstractNode>(name);
			bool isFound = animation != null;
			if (isFound)
			{
				animations.Add(animation);
			}
		}

		public override void Unsubscribe()
		{
			base.Unsubscribe();
			// Each source is checked for null before its handler is detached, so the method does
			// not throw when that source is absent.
			bool hasStateMachine = base.GameStateMachine != null;
			if (hasStateMachine)
			{
				base.GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
			}
			bool hasReelEngine = base.ReelEngine != null;
			if (hasReelEngine)
			{
				base.ReelEngine.ReelStoped -= OnReelStopped;
			}
		}

		public override void Initialize()
		{
			base.Initialize();
			base.GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
			this._popupController = new SlotPopupController(base.MachineEnvironment.EventAggregator);
		}

		public override void Deinitialize()
		{
			base.Deinitialize();
			// Stops the counting animations started by StartJackpotsAnimations.
			base.GetActionActivator(null).Stop();
		}

		public override void Load(LoadContext context)
		{
			base.Load(context);
			// Holds one sound per reel; for example, reel 2 is looked up as
			// "anticipationSound_13_2".
			this._anticipationSounds = new SoundPlayerNode[base.MachineEnvironment.SlotParams.ReelCount];
			int reelCount = base.MachineEnvironment.SlotParams.ReelCount;
			for (int i = 0; i < reelCount; i++)
			{
				this._anticipationSounds[i] = base.MachineEnvironment.SoundsScene.FindById<AbstractNode>(string.Format("anticipationSound_{0}_{1}", 13, i)).GetSound();
			}
			// Registration routes BetChanged, Start, End, Accelerate and StopPressed to the Handle
			// methods below.
			base.MachineEnvironment.EventAggregator.AddListener(this, default(bool?));
		}

		public override void Unload(LoadContext context)
		{
			base.Unload(context);
			base.MachineEnvironment.EventAggregator.RemoveListener(this);
		}

		public override void ProcessEnvironment()
		{
			base.ProcessEnvironment();
			base.ReelEngine.ReelStoped += OnReelStopped;
		}

		protected override void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
		{
			base.OnInitGameParamEntered(current, previous);
			GameComponent jackpotIcon = base.MachineEnvironment.IconModel.Icon(13, true, 0);
			// The icon's "anim" duration plus 500 ms becomes the wait in Run before the popup is
			// shown.
			this._jackpotIconsWinAnimationTime = jackpotIcon.GetActions()["anim"].DurationInMilliseconds + 500f;
			// isInit is true, so items that have checkpoints are not marked as won when the game
			// loads.
			this.ParseProgressiveStates(current, true);
			this.UpdateJackpots(false);
			bool hasFreeSpins = current.FreeSpins.Count > 0;
			if (hasFreeSpins)
			{
				// Setting PrevValue to CurValue makes the following animation show the values
				// without counting.
				this.OnFreeSpinsStart();
			}
			this.StartJackpotsAnimations();
		}

		private void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
		{
			// Free-spin requests leave both the anticipation state and the jackpot values
			// untouched.
			bool skip = current == null || base.SlotStateListener.IsFreeSpins;
			if (!skip)
			{
				// This must run before the reels stop, because OnReelStopped reads its result
				// through IsReelAnticipated.
				this.CheckAnticipation(current);
				this.ParseProgressiveStates(current, false);
				// onSpin is true, so counting continues from the value currently shown instead of
				// restarting.
				this.UpdateJackpots(true);
				this.StartJackpotsAnimations();
			}
		}

		public void Handle(BetChanged message)
		{
			this.UpdateJackpots(false);
			this.StartJackpotsAnimations();
		}

		public void Handle(Start e)
		{
			this.OnFreeSpinsStart();
			this.StartJackpotsAnimations();
		}

		public void Handle(End e)
		{
			this.UpdateJackpots(false);
			this.StartJackpotsAnimations();
		}

		public void Handle(Accelerate message)
		{
			// Highlighting in OnReelStopped resumes, and the previous list of anticipated entities
			// is dropped.
			this._anticipatedEntities.Clear();
			this._isStoppedByUser = false;
		}

		public void Handle(StopPressed message)
		{
			// OnReelStopped ignores every further stop until the next Accelerate.
			this._isStoppedByUser = true;
		}

		private void CheckAnticipation(SpinResponse spinResult)
		{
			this._landingCalculator.ProcessViewReels(spinResult.ViewReels);
		}

		public bool IsReelAnticipated(int reel)
		{
			return this._landingCalculator.IsLandingAllowed(reel);
		}

		private void OnReelStopped(int reelIndex)
		{
			bool skip = this._isStoppedByUser || ((base.GameStateMachine != null) ? base.GameStateMachine.Stop.CurrentResponse : null) == null;
			if (!skip)
			{
				List<List<int>> viewReels = base.GameStateMachine.Stop.CurrentResponse.ViewReels;
				bool isAnticipated = this.IsReelAnticipated(reelIndex);
				// When a jackpot icon lands on a reel that is not anticipated, the repeated
				// animation stops on every entity highlighted so far. The list itself is kept and
				// later cleared by Run or Accelerate.
				if (!isAnticipated)
				{
					bool hasJackpotIcon = Slot113Helper.IsJackpotIconOnReel(viewReels, reelIndex);
					if (hasJackpotIcon)
					{
						this._anticipatedEntities.ForEach(delegate(Entity entity)
						{
							base.ReelEngine.StopAnimation(entity, "repeated");
						});
					}
				}
				else
				{
					bool jackpotFound = false;
					// On an anticipated reel, each jackpot icon row gets the repeated animation
					// and is tracked. The sound plays once if any jackpot icon is present, even
					// when no entity was found for it.
					List<int> reel = viewReels[reelIndex];
					for (int i = 0; i < reel.Count; i++)
					{
						bool isJackpotIcon = Slot113Helper.JackpotIcons.Contains(reel[i]);
						if (isJackpotIcon)
						{
							Entity forceStopedEntity = base.ReelEngine.GetForceStopedEntity(reelIndex, i);
							bool hasEntity = forceStopedEntity != null;
							if (hasEntity)
							{
								base.ReelEngine.StartAnimation(forceStopedEntity, "repeated", null);
								this._anticipatedEntities.Add(forceStopedEntity);
							}
							jackpotFound = true;
						}
					}
					bool playSound = jackpotFound && this._anticipationSounds[reelIndex] != null;
					if (playSound)
					{
						this._anticipationSounds[reelIndex].Play();
					}
				}
			}
		}

		private void ShowDarkness(bool visible)
		{
			ControlNode jackpotDarkness = this._jackpotDarkness;
			if (jackpotDarkness != null)
			{
				jackpotDarkness.PostStateMachineEvent(visible ? "fs" : "empty");
			}
		}

		private void ParseProgressiveStates(SpinResponse spinResult, bool isInit = false)
		{
			List<ProgressiveState> states = (spinResult != null) ? spinResult.ProgressiveStates : null;
			bool noStates = states == null;
			if (!noStates)
			{
				for (int i = 0; i < states.Count; i++)
				{
					ProgressiveState progressiveState = states[i];
					// Ids are 1-based; ids below 1 or above 5 are ignored.
					int index = progressiveState.id - 1;
					bool isValidIndex = index >= 0 && index < JackpotsCount;
					if (isValidIndex)
					{
						JackpotPanelItem jackpotPanelItem = this._jackpotPanelItems[index];
						// IsAfterWin carries the previous win flag forward, so the spin after a
						// win restarts the count in UpdateJackpots instead of continuing it.
						jackpotPanelItem.IsAfterWin = jackpotPanelItem.IsWin;
						jackpotPanelItem.IsWin = false;
						jackpotPanelItem.PrizePool = progressiveState.coinsPrizePool;
						bool hasCheckpoints = progressiveState.checkpoints != null;
						if (hasCheckpoints)
						{
							// The presence of checkpoints marks the jackpot as won, except at
							// init.
							jackpotPanelItem.IsWin = !isInit;
							double prizePoolWin = 0.0;
							double multiplier = 1.0;
							// For each known win type the last checkpoint counts, and other types
							// are ignored.
							for (int j = 0; j < progressiveState.checkpoints.Count; j++)
							{
								string winType = progressiveState.checkpoints[j].winType;
								if (!(winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE"))
								{
									if (winType == "COLLECT_COINS_PRIZE_POOL")
									{
										prizePoolWin = progressiveState.checkpoints[j].ValueAsDouble();
									}
								}
								else
								{
									multiplier = progressiveState.checkpoints[j].ValueAsDouble();
								}
							}
							jackpotPanelItem.Multiplier = multiplier;
							// For example, a total bet of 50, a multiplier of 20 and a pool win of
							// 1234.6 give Round(1000 + 1234.6) = 2235.
							jackpotPanelItem.WinAmount = (long)Math.Round(spinResult.GetTotalBet() * multiplier + prizePoolWin);
							jackpotPanelItem.IconsAmount = 0;
							// Each icon 13 adds one to IconsAmount and each icon 16 adds two.
							foreach (List<int> reel in spinResult.ViewReels)
							{
								foreach (int icon in reel)
								{
									if (icon == 13)
									{
										jackpotPanelItem.IconsAmount++;
									}
									else if (icon == 16)
									{
										jackpotPanelItem.IconsAmount += 2;
									}
								}
							}
						}
					}
				}
			}
		}

		private void UpdateJackpots(bool onSpin)
		{
			for (int i = 0; i < JackpotsCount; i++)
			{
				JackpotPanelItem jackpotPanelItem = this._jackpotPanelItems[i];
				long totalFeatureValue = base.MachineEnvironment.BetManager.TotalFeatureValue;
				double multiplier = jackpotPanelItem.Multiplier;
				// Outside a spin, a won item drops its prize pool and shows only the bet-based
				// part. For example, pool 5000, feature value 100 and multiplier 10 give 6000, or
				// 1000 once the item is won.
				double value = ((!onSpin && jackpotPanelItem.IsWin) ? 0.0 : jackpotPanelItem.PrizePool) + totalFeatureValue * multiplier;
				jackpotPanelItem.CurValue = value;
				// When continuing, a rise below 100 is shown at once. A rise from 100 to 1000
				// keeps the old starting point. A larger rise restarts 1000 below, so Prev 4000
				// and Cur 6000 give Prev 5000.
				bool countFromPrevious = onSpin && !jackpotPanelItem.IsAfterWin;
				if (countFromPrevious)
				{
					double delta = jackpotPanelItem.CurValue - jackpotPanelItem.PrevValue;
					bool isSmallDelta = delta < DoNotCountUntil;
					if (isSmallDelta)
					{
						jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue;
					}
					else
					{
						bool isLargeDelta = delta > CountingDelta;
						if (isLargeDelta)
						{
							jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue - CountingDelta;
						}
					}
				}
				else
				{
					// Otherwise the count restarts 1000 below the target, or from half the target
					// when that is smaller: Cur 600 gives Prev 300.
					double countingRange = ((jackpotPanelItem.CurValue > CountingDelta) ? CountingDelta : (jackpotPanelItem.CurValue / 2.0));
					jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue - countingRange;
				}
			}
		}

		private void OnFreeSpinsStart()
		{
			for (int i = 0; i < JackpotsCount; i++)
			{
				this._jackpotPanelItems[i].PrevValue = this._jackpotPanelItems[i].CurValue;
			}
		}

		/// <summary>
		/// Builds one 30-second interpolation per item from PrevValue to CurValue and runs them all
		/// in parallel.
		/// </summary>
		private void StartJackpotsAnimations()
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			for (int i = 0; i < JackpotsCount; i++)
			{
				// The copy gives each delegate its own index instead of the shared loop variable.
				int closureI = i;
				InterpolateIntervalAction<double> interpolateIntervalAction = new InterpolateIntervalAction<double>().WithParameters(CountingTime, this._jackpotPanelItems[i].PrevValue, this._jackpotPanelItems[i].CurValue, new Func<double, double, float, double>(MathHelper.LinearInterpolation));
				interpolateIntervalAction.ValueChange += delegate(double x)
				{
					// Storing progress in PrevValue lets a later UpdateJackpots or restart
					// continue from the value on screen.
					this._jackpotPanelItems[closureI].PrevValue = x;
					this._jackpotPanelItems[closureI].TextComponent.GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
				};
				this._jackpotPanelItems[i].CountingAnimation = interpolateIntervalAction;
				actions.Add(interpolateIntervalAction);
			}
			// The previous set is stopped first, so only one set of counters writes the texts.
			base.GetActionActivator(null).Stop();
			base.GetActionActivator(new ParallelInterval(actions)).Start();
		}

		private async Task ShowPopupAsync(long winAmount, int iconsAmount)
		{
			InnerJackpotPopupWithCollectedIcons poupupObject = await base.MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupWithCollectedIcons>(new object[] { "slot/popups/jackpot/scene.object" });
			poupupObject.SetWin(winAmount);
			poupupObject.SetCollectedIconsAmount(iconsAmount);
			await this._popupController.ShowAsyncV3(poupupObject);
		}

		/// <summary>
		/// Collects the stopped entities at every jackpot icon position and skips positions without
		/// an entity.
		/// </summary>
		private List<Entity> GetJackpotEntities(List<List<int>> viewReels)
		{
			List<Entity> entities = new List<Entity>();
			for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
			{
				for (int row = 0; row < viewReels[reelIndex].Count; row++)
				{
					bool isJackpotIcon = Slot113Helper.JackpotIcons.Contains(viewReels[reelIndex][row]);
					if (isJackpotIcon)
					{
						Entity stopedEntity = base.ReelEngine.GetStopedEntity(reelIndex, row);
						bool hasEntity = stopedEntity != null;
						if (hasEntity)
						{
							entities.Add(stopedEntity);
						}
					}
				}
			}
			return entities;
		}

		public async void Run(Awaiter<bool> awaiter)
		{
			// During free spins no reference is added, so the runner does not wait.
			bool isFreeSpins = base.SlotStateListener.IsFreeSpins;
			if (!isFreeSpins)
			{
				this._anticipatedEntities.ForEach(delegate(Entity entity)
				{
					base.ReelEngine.StopAnimation(entity, "repeated");
				});
				this._anticipatedEntities.Clear();
				SpinResponse spinResponse = base.GameStateMachine.Stop.CurrentResponse;
				// Only the first won item is shown, even if several are marked as won.
				JackpotPanelItem jackpotPanelItem = this._jackpotPanelItems.FirstOrDefault((JackpotPanelItem x) => x.IsWin);
				bool noWin = jackpotPanelItem == null || spinResponse == null;
				if (!noWin)
				{
					// The reference is taken before any await, so the runner waits until Release
					// below.
					awaiter.AddRef();
					base.MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>(null);
					List<Entity> winEntities = this.GetJackpotEntities(spinResponse.ViewReels);
					winEntities.ForEach(delegate(Entity entity)
					{
						base.ReelEngine.StartAnimation(entity, "anim", null);
					});
					// Posting "default" and then "show" restarts the win animation from its
					// initial state.
					jackpotPanelItem.WinAnimations.ForEach(delegate(GameComponent x)
					{
						x.PostStateMachineEvent("default");
					});
					jackpotPanelItem.WinAnimations.ForEach(delegate(GameComponent x)
					{
						x.PostStateMachineEvent("show");
					});
					this.ShowDarkness(true);
					bool hasCountingAnimation = jackpotPanelItem.CountingAnimation != null;
					if (hasCountingAnimation)
					{
						// The won item reaches its target 2 seconds from now; for example, an
						// elapsed time of 12000 ms sets the duration to 14000 ms.
						jackpotPanelItem.CountingAnimation.DurationInMilliseconds = (int)Math.Round((double)(jackpotPanelItem.CountingAnimation.ElapsedTime + WinningJackpotCountingTime));
					}
					// Cancellation skips the wait or the popup, but the cleanup below still runs.
					try
					{
						await GameTimer.Wait((int)this._jackpotIconsWinAnimationTime, null, base.MachineEnvironment.CancellationTokenSource.Token);
						await this.ShowPopupAsync(jackpotPanelItem.WinAmount, jackpotPanelItem.IconsAmount);
					}
					catch (TaskCanceledException)
					{
					}
					catch (OperationCanceledException)
					{
					}
					winEntities.ForEach(delegate(Entity entity)
					{
						base.ReelEngine.StopAnimation(entity, "anim");
					});
					jackpotPanelItem.WinAnimations.ForEach(delegate(GameComponent x)
					{
						x.PostStateMachineEvent("default");
					});
					// Release comes before the panel refresh and the Win message.
					awaiter.Release();
					this.ShowDarkness(false);
					this.UpdateJackpots(false);
					this.StartJackpotsAnimations();
					// The reported win is the jackpot amount plus the spin's own win.
					base.MachineEnvironment.EventAggregator.SendMessage<global::TelmeRia.Shared.Slot.Events.SlotEvents.Win>(new global::TelmeRia.Shared.Slot.Events.SlotEvents.Win(jackpotPanelItem.WinAmount + spinResponse.WinAmount, 0.0), null);
					// When a scatter, bonus or random multiplier follows, PopupIsClosed is not
					// sent here.
					bool hasFollowingFeature = spinResponse.IsScatter || spinResponse.IsBonus || Slot113Helper.IsRandomMultiplierReceived(spinResponse);
					if (!hasFollowingFeature)
					{
						base.MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>(null);
					}
				}
			}
		}

		/// <summary>
		/// Counting time per animation set, in milliseconds.
		/// </summary>
		private const int CountingTime = 30000;

		/// <summary>
		/// Remaining count time given to a won item in Run.
		/// </summary>
		private const int WinningJackpotCountingTime = 2000;

		/// <summary>
		/// UpdateJackpots shows rises below this value at once.
		/// </summary>
		private const double DoNotCountUntil = 100.0;

		/// <summary>
		/// Largest range a count covers in UpdateJackpots.
		/// </summary>
		private const double CountingDelta = 1000.0;

		private LandingCalculator _landingCalculator;

		private SlotPopupController _popupController;

		private AbstractNode _jackpotHolder;

		private ControlNode _jackpotDarkness;

		private const int JackpotsCount = 5;

		/// <summary>
		/// The five items are created once and keep their values across spins.
		/// </summary>
		private readonly JackpotPanelItem[] _jackpotPanelItems = Enumerable.Range(0, JackpotsCount).Select((int x) => new JackpotPanelItem()).ToArray<JackpotPanelItem>();

		private const int JackpotDoubloon = 1;

		private const int DoubleJackpotDoubloon = 2;

		private SoundPlayerNode[] _anticipationSounds;

		/// <summary>
		/// Entities playing the repeated animation after anticipated reel stops.
		/// </summary>
		private readonly List<Entity> _anticipatedEntities = new List<Entity>();

		/// <summary>
		/// Set by StopPressed and cleared by Accelerate.
		/// </summary>
		private bool _isStoppedByUser;

		/// <summary>
		/// Milliseconds that Run waits before showing the popup, set at init.
		/// </summary>
		private float _jackpotIconsWinAnimationTime;
	}
}
