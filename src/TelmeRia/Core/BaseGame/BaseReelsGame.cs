/*
 * Drives a slot reels game through the game logic's state machine. It turns each spin response
 * into state changes and raises events for the surrounding UI. StartGame must run first: it stores
 * the initial response, sets the reel strips and builds the slot behaviors, then restarts the
 * state machine and resumes any pending bonus, scatter, free-spin or re-spin round. Each spin
 * follows MakeRequest, Stopping and then NextProcess. NextProcess routes to the feature or idle
 * states by comparing currentResponse with previousResponse. Auto spins, free spins and re-spins
 * loop back into MakeRequest until their counters run out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.SlotBehavior;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;
using ReSpins = TelmeRia.Core.EventArgs.ReSpins;

namespace TelmeRia.Core.BaseGame
{
	public class BaseReelsGame : AbstractReelsGame
	{
		public event Action<long> AutoSpinsStarted;
		public event Action<long> AutoSpinsFinished;
		public event Action<long> AutoSpin;

		public event Action OnFreeSpinInResponse;
		public event Action OnReSpinInResponse;
		public event Action OnScatterInResponse;
		public event Action OnBonusInResponse;

		public event Action BonusRecovery;
		public event Action Bonus;

		public event Action<FreeSpins.Recovery> FreeSpinRecovery;
		public event Action<FreeSpins.Start> StartFreeSpins;
		public event Action<FreeSpins.End> EndFreeSpins;
		public event Action<FreeSpins.UpdateCount> OnUpdateFreeSpinCount;

		public event Action<ReSpins.Start> ReSpinStart;
		public event Action<ReSpins.Recovery> ReSpinRecovery;
		public event Action<ReSpins.Last> LastReSpin;
		public event Action<ReSpins.End> EndReSpin;

		/// <summary>
		/// Listeners get an Awaiter&lt;bool&gt;, and the post-stop state change waits until they
		/// complete its task.
		/// </summary>
		public event Action<Awaiter<bool>> EndSpin;
		public event Action OnSlotStop;
		public event Action<List<List<int>>> StartScatter;

		public event Action StartMakeRequest;
		public event Action EndMakeRequest;

		public event Action<long, double> OnUpdateBalance;
		public event Action<double> ExperienceMultiplierChanged;
		/// <summary>
		/// Supplies the next spin response; MakeRequest does nothing while no handler is attached.
		/// </summary>
		public event Func<Task<SpinResponse>> DoSpinRequestAsync;

		/// <summary>
		/// The response being played; it is replaced on every MakeRequest and read by nearly every
		/// state handler and lazy action below.
		/// </summary>
		protected SpinResponse currentResponse;
		/// <summary>
		/// The response from the spin before currentResponse, used to detect when free spins or
		/// re-spins have just run out.
		/// </summary>
		protected SpinResponse previousResponse;

		protected SlotBehaviorProvider _behaviorProvider;

		/// <summary>
		/// Strips for regular spins, from config or from the start-game response.
		/// </summary>
		private List<List<int>> _spinnedReels;
		private List<List<int>> _freeSpinReels;
		/// <summary>
		/// Strips sent with the start-game response, used when no config supplies any.
		/// </summary>
		private List<List<int>> _startGameSpinnedReels;
		
		/// <summary>
		/// Tracks which strip set the icon enumerator has, so that SetSpinnedReels only pushes a
		/// change when the mode switches.
		/// </summary>
		private SpinnedReelsState _spinnedReelsState;

		/// <summary>
		/// Auto spins still to run; DoAutoSpin decrements it before each one.
		/// </summary>
		protected long _autoSpinsCount;
		/// <summary>
		/// Set when the final auto spin has begun or a stop was requested, so the next AutoSpin or
		/// NextProcess entry ends the series.
		/// </summary>
		protected bool _lastAutoSpin;
		
		protected int _maxReSpinsQuantity;

		public BaseGameLogic GameLogic => GameEnvironment?.GameLogic;
		public ReelEngine ReelEngine => GameEnvironment?.ReelEngine;
		

		public BaseReelsGame(IGameConfig gameConfig) : base(gameConfig)
		{
		}

		/// <summary>
		/// Overwrites both counters on the current response and marks it as a scatter. This makes
		/// NextProcess treat it as a free-spin start, so currentResponse must already be set.
		/// </summary>
		public void SetCountFreeSpins(int count)
		{
			currentResponse.CurrentFreeSpins = count;
			currentResponse.TotalFreeSpins = count;
			currentResponse.IsScatter = true;
		}

        /// <summary>
        /// Defers the move to the given state until the reel engine reports that the slots stopped.
        /// The local handler removes itself first, so each call reacts to one stop only.
        /// </summary>
        private void PostEventAfterStopping(string state)
		{
			async void PostEvent()
			{
				ReelEngine.SlotsStoped -= PostEvent;
				// Balance is updated before EndSpin listeners run, so they see the new win.
				UpdateBalance(currentResponse.WinAmount, currentResponse.FreeSpinsAmount);
				var awaiter = new Awaiter<bool>(false);
				EndSpin?.Invoke(awaiter);
			
				await awaiter.Task;
				ReelsStates.GoTo(GameLogic, state);
			}
			
			ReelEngine.SlotsStoped += PostEvent;
		}

		protected virtual void UpdateBalance(long winAmount, double freeSpinsAmount)
		{
			OnUpdateBalance?.Invoke(winAmount, freeSpinsAmount);
		}

		/// <summary>
		/// Actions are wrapped in LazyAction so that they read currentResponse and the auto-spin
		/// counters when the transition runs, not when this is wired.
		/// </summary>
		protected virtual void CreateRegularSpinAnimation()
		{
			GameLogic.Idle.EnterAction = new LazyAction(() =>
			{
				return _behaviorProvider.RegularSpinBehavior.AfterSpin(currentResponse.WinLines,
					currentResponse.ViewReels);
			});
			// Default stop animation; MakeRequestToStoppingNextProcess replaces it with a
			// mode-specific one on every spin.
			GameLogic.Stopping.EnterAction = new LazyAction(() =>
			{
				return _behaviorProvider.RegularSpinBehavior.StopSpin(currentResponse.ViewReels);
			});
			// A series still counts as auto while _lastAutoSpin is set, so its final spin also
			// starts with the auto-spin behavior.
			GameLogic.IdleToMakeRequest.Action = new LazyAction(() =>
			{
				return (_autoSpinsCount > 0 || _lastAutoSpin) ? _behaviorProvider.AutoSpinBehavior.StartSpin()
					: _behaviorProvider.RegularSpinBehavior.StartSpin();
			});
		}

		protected virtual void CreateRegularSpinLogic()
		{
			GameLogic.RegularSpin.Entered += () =>
			{
				// Free spins that have just run out (previous count above 0, current 0) are closed
				// first. The previous count is zeroed so that reaching RegularSpin again after
				// EndFreeSpin does not loop back into EndFreeSpin.
				if (previousResponse != null)
					if (previousResponse.CurrentFreeSpins > 0 && currentResponse.CurrentFreeSpins == 0)
					{
						previousResponse.CurrentFreeSpins = 0;
						ReelsStates.GoTo(GameLogic, ReelsStates.EndFreeSpin);
						return;
					}

				if (_autoSpinsCount > 0 || _lastAutoSpin)
					ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
				else
					ReelsStates.GoTo(GameLogic, ReelsStates.Idle);
			};
		}

		protected virtual void CreateAutoSpinAnimation()
		{
			// Bonus results take priority. The auto-spin win display is skipped on the final auto
			// spin, where a zero-length empty action lets the transition finish at once.
			GameLogic.RegularSpinsToAutoSpins.Action = new LazyAction(() =>
			{
				if (currentResponse.IsBonus)
					return _behaviorProvider.BonusBehavior.AfterSpin(currentResponse.WinLines,
						currentResponse.ViewReels);
				if (!_lastAutoSpin)
					return _behaviorProvider.AutoSpinBehavior.AfterSpin(currentResponse.WinLines,
						currentResponse.ViewReels);
				return new EmptyIntervalAction(0);
			});

			GameLogic.AutoSpin.Entered += () =>
			{
				if (_lastAutoSpin)
				{
					AutoSpinsFinished?.Invoke(_autoSpinsCount);
					_autoSpinsCount = 0;
					_lastAutoSpin = false;
					ReelsStates.GoTo(GameLogic, ReelsStates.Idle);
				}
				else
				{
					DoAutoSpin();
				}
			};
			
			GameLogic.AutoSpinsToMakeRequest.Action = new LazyAction(() =>
			{
				return _behaviorProvider.FreeSpinBehavior.StartSpin();
			});
		}

		/// <summary>
		/// Post-decrement: with a count of 3, listeners receive 3 and the count becomes 2. With a
		/// count of 1, listeners receive 1, the count becomes 0 and _lastAutoSpin turns true.
		/// </summary>
		protected virtual void DoAutoSpin()
		{
			AutoSpin?.Invoke(_autoSpinsCount--);
			
			_lastAutoSpin = _autoSpinsCount == 0;
		}

		/// <summary>
		/// A reels game that ends its auto spins outside the game logic's states tells their listeners so.
		/// </summary>
		protected void RaiseAutoSpinsFinished()
		{
			AutoSpinsFinished?.Invoke(_autoSpinsCount);
		}

		protected virtual void CreateFreeSpinAnimation()
		{
			GameLogic.NextProcessToFreeSpin.Action = new LazyAction(() =>
			{
				return _behaviorProvider.FreeSpinBehavior.AfterSpin(currentResponse.WinLines,
					currentResponse.ViewReels);
			});
			GameLogic.NextProcessToStartFreeSpin.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.ScatterBehavior.AfterSpin(currentResponse.WinLines,
						currentResponse.ViewReels);
				});
			GameLogic.FreeSpinToMakeRequest.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.FreeSpinBehavior.StartSpin();
				});
		}

		protected virtual void CreateFreeSpinLogic()
		{
			// Switches to free-spin strips and waits for StartFreeSpins listeners to release the
			// awaiter. It then publishes the counters and hands off to OnStartFreeSpinsEntered,
			// which goes to FreeSpin by default.
			GameLogic.StartFreeSpin.Entered += async () =>
			{
				SetSpinnedReels(true);
				
				var awaiter = new Awaiter();
				awaiter.AddRef();
				var freeSpinsQuantity = CalculateFreeSpinsQuantity();
				var previousCountFreeSpins = previousResponse?.CurrentFreeSpins ?? 0;
				
				SendStartFreeSpins(awaiter, previousCountFreeSpins, freeSpinsQuantity);
				await awaiter.Task;
				
				UpdateFreeSpinCount(currentResponse.CurrentFreeSpins, currentResponse.TotalFreeSpins,
					currentResponse.IncreasingFreeSpinMultiplier);

				OnStartFreeSpinsEntered();
			};
			
			GameLogic.FreeSpin.Entered += OnFreeSpinEntered;

			// Counters are refreshed on leaving FreeSpin, after the next response has been stored.
			GameLogic.FreeSpin.Exited += () =>
			{
				UpdateFreeSpinCount(currentResponse.CurrentFreeSpins, currentResponse.TotalFreeSpins,
					currentResponse.IncreasingFreeSpinMultiplier);
			};
			// Restores regular strips and waits for EndFreeSpins listeners. An auto-spin series
			// then resumes through RegularSpin, otherwise the game goes idle.
			GameLogic.EndFreeSpin.Entered += async () =>
			{
				SetSpinnedReels(false);
				var awaiter = new Awaiter();
				awaiter.AddRef();
				SetEndFreeSpins(awaiter);
				await awaiter.Task;

				if (_autoSpinsCount > 0)
					ReelsStates.GoTo(GameLogic, ReelsStates.RegularSpin);
				else
					ReelsStates.GoTo(GameLogic, ReelsStates.Idle);
			};
		}

		protected virtual void SendStartFreeSpins(Awaiter awaiter, int previousCountFreeSpins, int freeSpinsQuantity)
		{
			StartFreeSpins?.Invoke(
				new FreeSpins.Start(awaiter, previousCountFreeSpins, currentResponse.TotalFreeSpins, freeSpinsQuantity, currentResponse.freeSpinModeId));
		}

		protected virtual void SetEndFreeSpins(Awaiter awaiter)
		{
			EndFreeSpins?.Invoke(new FreeSpins.End(awaiter, currentResponse.FreeSpinsAmount, currentResponse.TotalFreeSpins, currentResponse.freeSpinModeId));
		}

		protected virtual void CreateReSpinAnimation()
		{
			GameLogic.NextProcessToReSpin.Action = new LazyAction(() =>
			{
				return _behaviorProvider.ReSpinBehavior.AfterSpin(currentResponse.WinLines,
					currentResponse.ViewReels);
			});
			GameLogic.NextProcessToLastReSpin.Action = new LazyAction(() =>
			{
				return _behaviorProvider.ReSpinBehavior.AfterSpin(currentResponse.WinLines, currentResponse.ViewReels);
			});
			GameLogic.NextProcessToStartReSpin.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.ReSpinBehavior.AfterSpin(currentResponse.WinLines,
						currentResponse.ViewReels);
				});
			GameLogic.NextProcessToEndReSpin.Action =
				new LazyAction(() =>
				{
					// When the re-spin round ends with no free spins left, the after-spin display
					// is skipped with an empty action.
					return currentResponse.CurrentFreeSpins > 0
						? _behaviorProvider.ReSpinBehavior.AfterSpin(currentResponse.WinLines,
							currentResponse.ViewReels)
						: new EmptyIntervalAction(0);
				});
			GameLogic.ReSpinToMakeRequest.Action = new LazyAction(() =>
			{
				return _behaviorProvider.ReSpinBehavior.StartSpin();
			});
			GameLogic.LastReSpinToMakeRequest.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.ReSpinBehavior.StartSpin();
				});
		}

		protected virtual void CreateReSpinLogic()
		{
			// Each handler waits for its event listeners to release the awaiter before moving the
			// state machine on.
			GameLogic.StartReSpin.Entered += async () =>
			{
				var awaiter = new Awaiter();
				awaiter.AddRef();
				ReSpinStart?.Invoke(new ReSpins.Start(awaiter, _maxReSpinsQuantity, currentResponse.ReSpinCount));
				await awaiter.Task;

				OnStartReSpinsEntered();
			};
			
			GameLogic.ReSpin.Entered += OnReSpinEntered;

			GameLogic.LastReSpin.Entered += async () =>
			{
				var awaiter = new Awaiter();
				awaiter.AddRef();
				// The trailing 0 and the two zeros in the End event below are fixed values passed
				// to the event arguments.
				LastReSpin?.Invoke(new ReSpins.Last(awaiter, _maxReSpinsQuantity, currentResponse.ReSpinCount, 0));
				await awaiter.Task;

				ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
			};
			
			GameLogic.EndReSpin.Entered += async () =>
			{
				var awaiter = new Awaiter();
				awaiter.AddRef();
				EndReSpin?.Invoke(new ReSpins.End(awaiter, _maxReSpinsQuantity, 0, 0));
				awaiter.Release();
				await awaiter.Task;

				// Remaining free spins resume FreeSpin. Free spins that have just run out, or an
				// active auto-spin series, go through RegularSpin, which handles EndFreeSpin or
				// the next auto request. Since && binds tighter than ||, either condition alone is
				// enough.
				if (currentResponse.CurrentFreeSpins > 0)
					ReelsStates.GoTo(GameLogic, ReelsStates.FreeSpin);
				else if (previousResponse != null && previousResponse.CurrentFreeSpins > 0 &&
				         currentResponse.CurrentFreeSpins == 0 ||
				         (_autoSpinsCount > 0 || _lastAutoSpin))
					ReelsStates.GoTo(GameLogic, ReelsStates.RegularSpin);
				else
					ReelsStates.GoTo(GameLogic, ReelsStates.Idle);
			};
		}

		protected virtual void OnStartFreeSpinsEntered()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.FreeSpin);
		}

		protected virtual void OnStartReSpinsEntered()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.ReSpin);
		}

		/// <summary>
		/// The multiplier is sent one higher than the response value, so a response value of 0 is
		/// shown as 1.
		/// </summary>
		protected void UpdateFreeSpinCount(int currentFreeSpins, int totalFreeSpins, int increasingFreeSpinMultiplier)
		{
			OnUpdateFreeSpinCount?.Invoke(new FreeSpins.UpdateCount(currentFreeSpins, totalFreeSpins,
				increasingFreeSpinMultiplier + 1));
		}

		protected virtual void OnFreeSpinEntered()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
		}

		protected virtual void OnReSpinEntered()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
		}

		protected virtual void CreateScatterAnimation()
		{
			GameLogic.NextProcessToScatter.Action = new LazyAction(() =>
			{
				return _behaviorProvider.ScatterBehavior.AfterSpin(currentResponse.WinLines,
					currentResponse.ViewReels);
			});
		}

		protected virtual void CreateScatterLogic()
		{
			// Listeners get the visible reels so they can play the scatter feature.
			GameLogic.Scatter.Entered += () => { StartScatter?.Invoke(currentResponse.ViewReels); };
			// Clearing IsScatter on leaving Scatter stops NextProcess and the stop selection from
			// routing back into scatter handling for the same response.
			GameLogic.ScatterToNextProcess.Triggered += arg => { currentResponse.IsScatter = false; };
		}

		/// <summary>
		/// Counts the free spins newly awarded by this response. Example: previous 2, current 7
		/// gives diff 5; with total 10 above current 7 the result is 6, and with total 7 it is 5. A
		/// diff of 1 or less, or a null response, gives 0.
		/// </summary>
		protected int CalculateFreeSpinsQuantity()
		{
			var freeSpinsQuantity = 0;
			if (currentResponse != null)
			{
				var previousCountFreeSpins = previousResponse?.CurrentFreeSpins ?? 0;
				var diff = currentResponse.CurrentFreeSpins - previousCountFreeSpins;
				if (diff > 1)
					freeSpinsQuantity = currentResponse.TotalFreeSpins > currentResponse.CurrentFreeSpins
						? diff + 1
						: diff;
			}

			return freeSpinsQuantity;
		}

		protected virtual void CreateBonusAnimation()
		{
			GameLogic.NextProcessToBonus.Action = new LazyAction(() =>
			{
				return _behaviorProvider.BonusBehavior.AfterSpin(currentResponse.WinLines, currentResponse.ViewReels);
			});
		}

		protected virtual void CreateBonusLogic()
		{
			// A bonus reached from Idle raises BonusRecovery; one reached after a spin raises
			// Bonus.
			GameLogic.IdleToBonus.Finished += () => { BonusRecovery?.Invoke(); };
			GameLogic.NextProcessToBonus.Finished += () => { Bonus?.Invoke(); };
			// Cleared on leaving Bonus so the same response does not route back into it.
			GameLogic.BonusToNextProcess.Triggered += arg => { currentResponse.IsBonus = false; };
		}

		protected virtual void CreateFreeSpinRecoveryAnimation()
		{
			GameLogic.FreeSpinRecoveryToMakeRequest.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.FreeSpinBehavior.StartSpin();
				});
		}

		protected virtual void CreateReSpinRecoveryAnimation()
		{
			GameLogic.ReSpinRecoveryToMakeRequest.Action =
				new LazyAction(() =>
				{
					return _behaviorProvider.ReSpinBehavior.StartSpin();
				});
		}

		protected virtual void CreateFreeSpinRecoveryLogic()
		{
			GameLogic.FreeSpinRecovery.Entered += () =>
			{
				// Re-spin routing matches NextProcess: a count at or above the maximum starts the
				// round, 1 goes to LastReSpin, and other counts go to ReSpinRecovery. With no
				// re-spins the free-spin sequence continues with a request.
				if (currentResponse.ReSpinCount > 0)
				{
					if (currentResponse.ReSpinCount >= _maxReSpinsQuantity)
						ReelsStates.GoTo(GameLogic, ReelsStates.StartReSpin);
					else
						ReelsStates.GoTo(GameLogic,
							currentResponse.ReSpinCount == 1 ? ReelsStates.LastReSpin : ReelsStates.ReSpinRecovery);
				}
				else
				{
					ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
				}
			};
		}

		protected virtual void CreateReSpinRecoveryLogic()
		{
			GameLogic.ReSpinRecovery.Entered += () => { ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest); };
		}

		/// <summary>
		/// Wires the shared spin cycle first and then every feature's animations and logic. Each
		/// step attaches handlers and does not replace those added before.
		/// </summary>
		protected override void CreateGameLogic()
		{
			GameLogic.MakeRequest.Entered += async () =>
			{
				if (DoSpinRequestAsync != null)
				{
					// The old response is kept so NextProcess can compare counters across the two
					// spins.
					previousResponse = currentResponse;
					currentResponse = await DoSpinRequestAsync?.Invoke();
					// A null response leaves the machine in MakeRequest without moving on.
					if (currentResponse != null)
					{
						ExperienceMultiplierChanged?.Invoke(currentResponse.ExperienceMultiplier);
						ReelsStates.GoTo(GameLogic, ReelsStates.NextProcess);
					}
				}
			};
			GameLogic.MakeRequestToStoppingNextProcess.Triggered += arg =>
			{
				// The stop animation is chosen in the same priority order as NextProcess: scatter
				// first, then free spins, then re-spins, then a regular stop.
				if (currentResponse.IsScatter)
					GameLogic.Stopping.EnterAction =
						_behaviorProvider.ScatterBehavior.StopSpin(currentResponse.ViewReels);
				else if (currentResponse.CurrentFreeSpins > 0)
					GameLogic.Stopping.EnterAction =
						_behaviorProvider.FreeSpinBehavior.StopSpin(currentResponse.ViewReels);
				else if (currentResponse.ReSpinCount > 0)
					GameLogic.Stopping.EnterAction =
						_behaviorProvider.ReSpinBehavior.StopSpin(currentResponse.ViewReels);
				else
					GameLogic.Stopping.EnterAction =
						_behaviorProvider.RegularSpinBehavior.StopSpin(currentResponse.ViewReels);

				PostEventAfterStopping(ReelsStates.NextProcess);
			};
			
			// Routing priority is bonus, then scatter, then re-spins, then a just-finished re-spin
			// round, then free spins, then a regular result. OnSlotStop is raised after whichever
			// state change was made.
			GameLogic.NextProcess.Entered += () =>
			{
				if (currentResponse.IsBonus)
				{
					OnBonusInResponse?.Invoke();
					ReelsStates.GoTo(GameLogic, ReelsStates.Bonus);
				}
				else if (IsScatterGame(currentResponse))
				{
					OnScatterInResponse?.Invoke();
					ReelsStates.GoTo(GameLogic, ReelsStates.Scatter);
				}
				else if (currentResponse.ReSpinCount > 0)
				{
					OnReSpinInResponse?.Invoke();
					// A count at or above the maximum starts a round. A count of 1 goes to
					// LastReSpin, and any other lower count goes to ReSpin.
					ReelsStates.GoTo(GameLogic,
						currentResponse.ReSpinCount >= _maxReSpinsQuantity
							? ReelsStates.StartReSpin
							: currentResponse.ReSpinCount == 1 ? ReelsStates.LastReSpin : ReelsStates.ReSpin);
				}
				else if (previousResponse != null && previousResponse.ReSpinCount > 0 &&
				         currentResponse.ReSpinCount == 0)
				{
					ReelsStates.GoTo(GameLogic, ReelsStates.EndReSpin);
				}
				else if (currentResponse.CurrentFreeSpins > 0)
				{
					// IsScatter marks the spin that awarded the free spins, so it opens
					// StartFreeSpin; later free spins go straight to FreeSpin.
					if (currentResponse.IsScatter)
					{
						OnFreeSpinInResponse?.Invoke();
						ReelsStates.GoTo(GameLogic, ReelsStates.StartFreeSpin);
					}
					else
					{
						ReelsStates.GoTo(GameLogic, ReelsStates.FreeSpin);
					}
				}
				else
				{
					// The final auto spin ends the series here when it produced no feature.
					if (_lastAutoSpin)
					{
						AutoSpinsFinished?.Invoke(_autoSpinsCount);
						_autoSpinsCount = 0;
						_lastAutoSpin = false;
					}

					ReelsStates.GoTo(GameLogic, ReelsStates.RegularSpin);
				}

				OnSlotStop?.Invoke();
			};

			// Ends the running stop animation so that a stop request finishes the reels at once.
			GameLogic.StoppingToStop.Triggered += (obj) => { GameLogic.Stopping.EnterAction.End(); };

			// These attach the delegates held by the events at this moment; handlers added to
			// StartMakeRequest or EndMakeRequest later are not forwarded.
			GameLogic.MakeRequest.Entering += StartMakeRequest;
			GameLogic.MakeRequest.Exited += EndMakeRequest;

			CreateRegularSpinAnimation();

			CreateFreeSpinAnimation();

			CreateReSpinAnimation();

			CreateBonusAnimation();

			CreateScatterAnimation();

			CreateFreeSpinRecoveryAnimation();
			CreateReSpinRecoveryAnimation();

			CreateRegularSpinLogic();

			CreateAutoSpinAnimation();

			CreateFreeSpinLogic();

			CreateReSpinLogic();

			CreateBonusLogic();

			CreateScatterLogic();

			CreateFreeSpinRecoveryLogic();
			CreateReSpinRecoveryLogic();

			CreateEnterSlotLogic();
		}

		protected virtual void CreateEnterSlotLogic()
		{
			// Removing before adding keeps a single subscription if this runs more than once.
			GameLogic.Idle.Entered -= IdleEntered;
			GameLogic.Idle.Entered += IdleEntered;
		}

		private void IdleEntered()
		{
		}

		/// <summary>
		/// Free spins fall back to regular strips, then static ones; each null level falls further
		/// down the chain.
		/// </summary>
		private void InitSpinnedReels()
		{
			// pass spinned reels from config if they are
			_spinnedReels = TransformSpinnedReels(GameConfig.RegularSpinConfig.SpinedReels ?? GameConfig.StaticConfig.SpinedReels);
			_freeSpinReels = TransformSpinnedReels(GameConfig.FreeSpinConfig.SpinedReels ?? GameConfig.RegularSpinConfig.SpinedReels ?? GameConfig.StaticConfig.SpinedReels);
		}

		/// <summary>
		/// Transposes row-major strips into one list per position, cut to the shortest row.
		/// Example: rows [1,2,3] and [4,5] give [[1,4],[2,5]]. At least one row is expected, since
		/// reels[0] is read.
		/// </summary>
		private List<List<int>> TransformSpinnedReels(int[][] reels)
		{
			// use reels from start game
			if (reels == null)
				return _startGameSpinnedReels;
			
			var values = new List<List<int>>();
			
			// shortest row length
			int maxCount = reels[0].Length;
			for (int i = 1; i < reels.Length; i++)
			{
				if (maxCount > reels[i].Length)
					maxCount = reels[i].Length;
			}
			
			for (int i = 0; i < maxCount; i++)
			{
				var reel = new List<int>();
				for (int j = 0; j < reels.Length; j++)
				{
					reel.Add(reels[j][i]);
				}

				values.Add(reel);
			}

			return values;
		}

		/// <summary>
		/// Pushes the free-spin or regular strips to the icon enumerator, only when the mode
		/// differs from the recorded one.
		/// </summary>
		protected void SetSpinnedReels(bool isFreeSpin)
		{
			// return if spinned reels are not changing
			var state = isFreeSpin ? SpinnedReelsState.FreeSpin : SpinnedReelsState.RegularSpin;
			if (state == _spinnedReelsState)
				return;
			
			_spinnedReelsState = state;

			GameEnvironment.IconEnumerator.SetSpinedReels(isFreeSpin ? _freeSpinReels : _spinnedReels);
		}

		public virtual void StartGame(GameEnvironment environment, StartGameResponse startGameResponse)
		{
			// Stored first because the behavior setup and the recovery checks below all read
			// currentResponse.
			currentResponse = startGameResponse.SpinResponse;

			environment.IconEnumerator.SetInitialReels(startGameResponse.InitialReels);
			
			_startGameSpinnedReels = startGameResponse.SpinedReels;
			InitSpinnedReels();
			
			// set spinned reels for the current state
			_spinnedReelsState = startGameResponse.CurrentFreeSpins > 0
				? SpinnedReelsState.FreeSpin
				: SpinnedReelsState.RegularSpin;
			environment.IconEnumerator.SetSpinedReels(startGameResponse.CurrentFreeSpins > 0
				? _freeSpinReels
				: _spinnedReels);

			SlotBehaviorFactory slotBehaviorFactory = new SlotBehaviorFactory(environment, GameConfig);
			
			_behaviorProvider = new SlotBehaviorProvider()
			{
				RegularSpinBehavior =
					slotBehaviorFactory.CreateBehavior(environment.BehaviorDescriptionProvider
						.RegularSpinBehaviorDescription),
				FreeSpinBehavior =
					slotBehaviorFactory.CreateBehavior(
						environment.BehaviorDescriptionProvider.FreeSpinBehaviorDescription),
				ReSpinBehavior =
					slotBehaviorFactory.CreateBehavior(environment.BehaviorDescriptionProvider.ReSpinBehaviorDescription),
				AutoSpinBehavior =
					slotBehaviorFactory.CreateBehavior(
						environment.BehaviorDescriptionProvider.AutoSpinBehaviorDescription),
				ScatterBehavior =
					slotBehaviorFactory.CreateBehavior(environment.BehaviorDescriptionProvider.ScatterBehaviorDescription),
				BonusBehavior =
					slotBehaviorFactory.CreateBehavior(environment.BehaviorDescriptionProvider.BonusBehaviorDescription)
			};
			
			CreateGame(environment);
            
			// Stop then Start resets the state machine before any recovery state is entered.
			GameLogic.StateMachine.Stop();
			GameLogic.StateMachine.Start();


			// Recovery checks run in this order and each may call GoTo, so a response with several
			// pending features ends in the state chosen by the last one that matches.
			if (startGameResponse.HasBonus)
			{
				BonusOnStartGame();
			}

			if (IsScatterGame(currentResponse))
			{
				ScatterOnStartGame(currentResponse.miniGameId);
			}

			if (startGameResponse.CurrentFreeSpins > 0)
			{
				FreeSpinsOnStartGame();
			}

			if (currentResponse.ReSpinCount > 0)
			{
				ReSpinsOnStartGame();
			}
        }

        protected virtual void ReSpinsOnStartGame()
		{
			// Same thresholds as NextProcess. ReSpinRecovery is raised only for a round already in
			// progress, before its state is entered.
			if (currentResponse.ReSpinCount >= _maxReSpinsQuantity)
				ReelsStates.GoTo(GameLogic, ReelsStates.StartReSpin);
			else
			{
				ReSpinRecovery?.Invoke(new ReSpins.Recovery(_maxReSpinsQuantity, currentResponse.ReSpinCount));
				ReelsStates.GoTo(GameLogic,
					currentResponse.ReSpinCount == 1 ? ReelsStates.LastReSpin : ReelsStates.ReSpinRecovery);
			}
		}

		protected virtual void FreeSpinsOnStartGame()
		{
			// The state change comes before the recovery event and the counter update.
			ReelsStates.GoTo(GameLogic, ReelsStates.FreeSpinRecovery);
			FreeSpinRecovery?.Invoke(new FreeSpins.Recovery(currentResponse.CurrentFreeSpins, currentResponse.TotalFreeSpins,
				currentResponse.FreeSpinsAmount, currentResponse.freeSpinModeId, currentResponse.IncreasingFreeSpinMultiplier));
			UpdateFreeSpinCount(currentResponse.CurrentFreeSpins, currentResponse.TotalFreeSpins, currentResponse.IncreasingFreeSpinMultiplier);
		}

		/// <summary>
		/// A scatter only counts when its type is one of the two listed values.
		/// </summary>
		protected virtual bool IsScatterGame(SpinResponse response)
		{
			List<string> scatterTypes = new List<string>() { "PAYING", "MINI_GAME" };
			return currentResponse.IsScatter && scatterTypes.Contains(currentResponse.ScatterType);
		}
		
		protected virtual void ScatterOnStartGame(int miniGameId)
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.Scatter);
		}

		protected virtual void BonusOnStartGame()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.Bonus);
		}

		public virtual void DoSpin()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.MakeRequest);
		}

		/// <summary>
		/// Resets the stop flag, announces the series and runs its first spin, so listeners to
		/// AutoSpin receive the full count first.
		/// </summary>
		public virtual void StartAutoSpin(long count)
		{
			_lastAutoSpin = false;
			_autoSpinsCount = count;
			AutoSpinsStarted?.Invoke(_autoSpinsCount);
			DoAutoSpin();
		}

		/// <summary>
		/// During Stopping the reels are stopped at once only when the stop transition has no
		/// action. In AutoSpin the series ends immediately. In any other state the flag takes
		/// effect at the next AutoSpin or regular NextProcess entry.
		/// </summary>
		public virtual void StopAutoSpin()
		{
			_lastAutoSpin = true;

			if (ReelsStates.ActiveStateIs(GameLogic, ReelsStates.Stopping))
			{
				if (GameLogic.MakeRequestToStoppingNextProcess.Action == null)
					DoStop();
			}
			else if (ReelsStates.ActiveStateIs(GameLogic, ReelsStates.AutoSpin))
			{
				AutoSpinsFinished?.Invoke(_autoSpinsCount);
				_autoSpinsCount = 0;
				_lastAutoSpin = false;
				ReelsStates.GoTo(GameLogic, ReelsStates.Idle);
			}

		}

		public virtual void DoStop()
		{
			ReelsStates.GoTo(GameLogic, ReelsStates.Stop);
		}

		/// <summary>
		/// Forwards frame time to the reel engine; nothing runs before an environment is set.
		/// </summary>
		public virtual void Update(GameTime time)
		{
			ReelEngine?.Update(time);
		}

		/// <summary>
		/// Clearing every event drops references to outside listeners, and the idle handler is
		/// detached from a game logic that may outlive this object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				AutoSpinsStarted = null;
				AutoSpinsFinished = null;
				AutoSpin = null;

				OnFreeSpinInResponse = null;
				OnReSpinInResponse = null;
				OnScatterInResponse = null;
				OnBonusInResponse = null;

				BonusRecovery = null;
				Bonus = null;

				FreeSpinRecovery = null;
				StartFreeSpins = null;
				EndFreeSpins = null;
				OnUpdateFreeSpinCount = null;

				ReSpinStart = null;
				ReSpinRecovery = null;
				LastReSpin = null;
				EndReSpin = null;

				EndSpin = null;
				OnSlotStop = null;
				StartScatter = null;

				StartMakeRequest = null;
				EndMakeRequest = null;
				
				OnUpdateBalance = null;
				ExperienceMultiplierChanged = null;
				DoSpinRequestAsync = null;
				
				if (GameLogic != null)
					GameLogic.Idle.Entered -= IdleEntered;
			}
		}

		#region Spinned reels state
		
		/// <summary>
		/// None is the value before StartGame sets a real mode.
		/// </summary>
		private enum SpinnedReelsState
		{
			None,
			RegularSpin,
			FreeSpin
		}

		#endregion
	}
}
