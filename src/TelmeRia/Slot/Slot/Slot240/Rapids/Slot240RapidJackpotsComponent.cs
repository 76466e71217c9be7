/*
 * Runs the rapid feature, in which 3 to 9 rapid icons on the reels pay a prize set for that count.
 * Prizes are read from the spin response's progressive states, where state id equals count minus
 * 3, and recalculated on bet changes. Counting animators show each prize on its panel line. As
 * reels stop, rapid icons move into an animated overlay and are blanked on the reels; clearing
 * restores them. At MakeRequest the count and prize are stored, and Run later plays the win flow,
 * reports the total win and resets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.ScatterActivity;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using ISoundPlayerWrapper = ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper;
namespace TelmeRia.Slot.Slot.Slot240.Rapids
{

    internal class Slot240RapidJackpotsComponent : ListenerSlotComponent, IListener<BetChanged>, IRunnerComponent
    {
        /// <summary>
        /// Keyed by rapid count 3 to 9, like _wins and _animators; counts 3 and 4 get empty
        /// animations with no panel line.
        /// </summary>
        private readonly Dictionary<int, IRapidLineAnimation> _lines = new Dictionary<int, IRapidLineAnimation>();
        private readonly Dictionary<int, RapidLineWin> _wins = new Dictionary<int, RapidLineWin>();
        private readonly Dictionary<int, ICountingAnimator> _animators = new Dictionary<int, ICountingAnimator>();

        

        private const int RapidPanelAnimationTime = 3000;
        /// <summary>
        /// Counts from this value up get the panel highlight, popup and prize-pool reset; counts 3
        /// and 4 still pay but only wait.
        /// </summary>
        private const int MinRapidsWinUi = 5;
        private const int RapidIconId = 11;
        private const int RapidAnimatedIconId = 15;
        private readonly IIconModel _iconModel;
        private IconsNode _iconsNode;
        /// <summary>
        /// Set by StoreWinValues and read by Run; ResetRapidWin zeroes it together with
        /// _rapidsCount.
        /// </summary>
        private double _rapidWin;
        private int _rapidsCount;
        private Index _drawableIndex;

        private ISoundPlayerWrapper _rapidWinSound;
        public Slot240RapidJackpotsComponent(IIconModel iconModel)
        {
            _iconModel = iconModel;
        }

        public override void Initialize()
        {
            base.Initialize();

            _drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (var i = 3; i <= 9; i++)
            {
                var animator = i < MinRapidsWinUi
                    ? (ICountingAnimator) new EmptyCountingAnimator()
                    : new CountingAnimator(MachineEnvironment.Game.FramePulse);
                _animators.Add(i, animator);
            }
            
            _lines.Add(3, new EmptyRapidLineAnimation());
            _lines.Add(4, new EmptyRapidLineAnimation());
            var winArea = MachineEnvironment.SlotScene.FindById<AbstractNode>("upper_area_anim");
            // Scene lines rapid_0 to rapid_4 map to counts 9 down to 5, so rapid_0 shows the prize
            // for nine rapids.
            for (int i = 0; i < 5; i++) {
                var line = MachineEnvironment.SlotScene.FindById<AbstractNode>($"rapid_{i}");
                var text = line.FindById<AbstractTextRendererNode>("digital_txt");
                _lines.Add(9 - i, new RapidLineAnimation(winArea, line, text));
            }
            _rapidWinSound = MachineEnvironment.SoundsScene.FindById<GameComponent>($"icon_{RapidAnimatedIconId}_sound").ToSoundWrapper();


            _iconsNode = new IconsNode(MachineEnvironment.Game)
            {
                DrawOrder = 2,
                IconDrawOrderComparer = null
            };
            MachineEnvironment.SlotScene.FindById<AbstractNode>("rapid_holder").AddChild(_iconsNode);
            // Wins must exist before ReadRapidWins updates them, and the animators read their
            // WinAmount; passing true starts each count from the bet start value.
            CreateRapidWins();
            ReadRapidWins(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
            UpdateAnimators(true);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamedEntered;
            GameStateMachine.Scatter.Entering += OnScatterEntering;
            GameStateMachine.Idle.ParamedExited += OnIdleParamedExited;
            MachineEnvironment.ReelEngine.ReelStoped += OnReelEngineReelStoped;
            
        }

        public override void Unsubscribe()
        {
            // Only the state machine handlers are guarded against a null state machine; the reel
            // engine handler is always removed.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamedEntered;
                GameStateMachine.Scatter.Entering -= OnScatterEntering;
                GameStateMachine.Idle.ParamedExited -= OnIdleParamedExited;
            }
            
            MachineEnvironment.ReelEngine.ReelStoped -= OnReelEngineReelStoped;

            base.Unsubscribe();
        }


        public void Handle(BetChanged message)
        {
            // Keeps each line's pool and multiplier and recomputes only with the new feature
            // value.
            UpdateRapidWins(MachineEnvironment.BetManager.FeatureValue);
            UpdateAnimators(true);
        }

        /// <summary>
        /// Plays the flow only when a prize was stored for at least three rapids, holding an
        /// awaiter reference while it runs. OperationCanceledException is caught, so a cancelled
        /// wait skips the win report, and the reset below still runs.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (_rapidWin > 0 && _rapidsCount >= 3)
            {
                try
                {
                    awaiter.AddRef();

                    await RapidWinFlow();

                    awaiter.Release();

                    UpdateWin((long)_rapidWin);
                }
                catch (OperationCanceledException)
                {
                }
            }
            else
            {
                // Without a win, the animated rapid icon returns to its default state.
                SetAnimState(RapidAnimatedIconId, "default");
            }

            // Clears the stored count and prize after either branch, so the next spin starts
            // fresh.
            ResetRapidWin();
        }

        private void ResetRapidWin()
        {
            _rapidWin = 0;
            _rapidsCount = 0;
            foreach (var l in _lines)
            {
                l.Value.Reset();
            }
        }

        private async Task RapidWinFlow()
        {
            // Stopping before playing restarts the sound from the beginning.
            _rapidWinSound.Stop();
            SetAnimState(RapidAnimatedIconId, "anim");
            _rapidWinSound.Play();
            if (_rapidsCount >= MinRapidsWinUi)
            {
                await UpdateRapidPanelAsync();

                await ShowRapidPopupAsync((long)_rapidWin, _rapidsCount);
                // Once the popup's task completes, the paid count's pool is zeroed. Its animator
                // reruns without the bet start: with 5000 shown and a new prize of 1000, the rise
                // is -4000, so 1000 appears at once.
                _wins[_rapidsCount].ResetPrizePool(MachineEnvironment.BetManager.FeatureValue);
                UpdateCountingAnimator(_animators[_rapidsCount], _rapidsCount, false);
               
            }
            else
            {
                // Counts 3 and 4 have no panel or popup, so the flow only waits the same time.
                await GameTimer.Wait(RapidPanelAnimationTime,
                    token: MachineEnvironment.CancellationTokenSource.Token);
            }
        }

        private void OnScatterEntering()
        {
            ClearRapids();
        }
        private void OnIdleParamedExited(SpinResponse current, SpinResponse previous)
        {
            ClearRapids();
        }
        /// <summary>
        /// Runs when a scatter starts and when Idle is left. Every cell of the current response
        /// holding the rapid id gets that id back on its reel entity, reversing
        /// SetIconsOnPositions, and then the overlay is emptied.
        /// </summary>
        private void ClearRapids()
        {
            var viewReels = CurrentResponse.ViewReels;

            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    if (viewReels[i][j] == RapidIconId)
                    {
                        ReplaceIconOnReel(i, j, RapidIconId);
                    }
                }
            }
            _iconsNode.DrawableIcons.Clear();
        }

        private void OnReelEngineReelStoped(int index)
        {

            // The first reel to stop puts the animated rapid icon into its anticipation state.
            if(index == 0) {
                SetAnimState(RapidAnimatedIconId, "anticipation");
            }
            
            SetIconsOnPositions(index);
            
        }

        private Task UpdateRapidPanelAsync()
        {
            // Highlights the paid count and dims every other count from 3 to 9; dimming 3 and 4
            // does nothing.
            _lines[_rapidsCount].Win();
            for (var i = 3; i <= 9; i++)
            {
                if (i != _rapidsCount)
                {
                    _lines[i].Dim();
                }
            }
            return GameTimer.Wait(RapidPanelAnimationTime,
                token: MachineEnvironment.CancellationTokenSource.Token);
        }
        
        private Task ShowRapidPopupAsync(long rapidWin, int rapdisCount)
        {
            var rapidDescription = new Slot240Events.RapidFireWin(rapidWin, rapdisCount);
            MachineEnvironment.EventAggregator.SendMessage(rapidDescription);
            // The flow waits on the task carried by the message.
            return rapidDescription.Task;
        }

        private void UpdateWin(long rapidWin)
        {
            // Reports the rapid prize added to the spin's own win, for example 420 + 150 = 570.
            MachineEnvironment.EventAggregator.SendMessage(
                new SlotEvents.Win(rapidWin + CurrentResponse.WinAmount, 0));
        }
        private void OnMakeRequestParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // Prizes are read first so StoreWinValues picks up fresh amounts; animators then count
            // from the value each line last showed.
            ReadRapidWins(current);
            StoreWinValues(current);
            UpdateAnimators(false);
        }

        private void InitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
             // Overwrites the initial view reels in place with random ids from 1 to 10, so none
             // matches RapidIconId.
             var viewReels = current.ViewReels;
             var rand = new Random();
             for (var i = 0; i < viewReels.Count; i++)
             {
                 for (var j = 0; j < viewReels[i].Count; j++)
                 {
                     viewReels[i][j] = 1 + rand.Next(10);
                 }
             }
        }

        private void UpdateAnimators(bool onBetChanged)
        {
            for (int i = 3; i <= 9; i++)
            {
                UpdateCountingAnimator(_animators[i], i, onBetChanged);
            }
        }
        /// <summary>
        /// Stopping first keeps the old interpolation from writing to the line after the new one
        /// starts.
        /// </summary>
        private void UpdateCountingAnimator(ICountingAnimator animator, int index, bool onBetChanged)
        {
            animator.StopCounting();

            if (onBetChanged)
            {
                animator.SetBetParams(_wins[index].WinAmount, x =>
                {
                    _lines[index].SetWin((long)x);
                });
            }
            else
            {
                animator.SetParams(_wins[index].WinAmount, x =>
                {
                    _lines[index].SetWin((long)x);
                });
            }
            animator.StartCounting();
        }

        private void CreateRapidWins()
        {
            for (var i = 3; i <= 9; i++)
            {
                // The line count is read once, when the wins are created.
                _wins[i] = new RapidLineWin(MachineEnvironment.BetManager.LinesCount);
            }
        }

        private void ReadRapidWins(SpinResponse spinResponse)
        {
            
            var states = spinResponse.ProgressiveStates;
            for (var i = 3; i <= 9; i++)
            {
                // Single throws unless exactly one state has the id; id 0 maps to three rapids and
                // id 6 to nine.
                _wins[i].Update(states.Single(x => x.id == (i-3)), MachineEnvironment.BetManager.FeatureValue);
            }
        }

        private void UpdateRapidWins(long bet)
        {
            _wins.Values.ForEach(x=>x.Update(bet));
        }
        private void StoreWinValues(SpinResponse current)
        {
            
            // Counts rapid ids across all reels; a count outside 3 to 9 leaves the stored values
            // unchanged.
            var rapidCount = current.ViewReels
                .SelectMany(x => x)
                .Count(x => x == RapidIconId);

            if (rapidCount >= 3 && rapidCount <= 9)
            {
                _rapidWin = _wins[rapidCount].WinAmount;
                _rapidsCount = rapidCount;
            }
        }

        private void SetIconsOnPositions(int reelIndex)
        {
            // Each rapid cell on the stopped reel gets an animated overlay icon at its position
            // and has its reel entity set to id 0.
            var viewReels = CurrentResponse.ViewReels[reelIndex];

            for (int i = 0; i < viewReels.Count; i++)
            {
                if (viewReels[i] == RapidIconId)
                {
                    _iconsNode.DrawableIcons.Add(CreateIconInfo(RapidAnimatedIconId, reelIndex, i, true));
                    ReplaceIconOnReel(reelIndex, i, 0);
                }
            }
        }
        private IconsInfo CreateIconInfo(int iconId, int reel, int line, bool anim = false)
        {
            return new IconsInfo {Id = iconId, Icon = _iconModel.Icon(iconId, anim), Position = PositionOnReel(reel, line)};
        }

        private void SetAnimState(int iconId, string state)
        {
            var icon = _iconModel.Icon(iconId, true);
            icon.GetChildren()[0].PostStateMachineEvent(state);
        }


        private Vector2D PositionOnReel(int reelIndex, int lineIndex)
        {
            return new Vector2D(MachineEnvironment.ReelConfig.SymbolSize.X * reelIndex, MachineEnvironment.ReelConfig.SymbolSize.Y * lineIndex);
        }
        
        private void ReplaceIconOnReel(int reel, int line, int id)
        {
            // GetForceStopedEntity may return null, and then no entity is changed.
            MachineEnvironment.ReelEngine.GetForceStopedEntity(reel, line)
                ?.Set(_drawableIndex, id);
        }
    }
}
