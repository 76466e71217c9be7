/*
 * Owns the scene nodes of the two-sided free-spins display: text counters for points and spins,
 * the two side nodes, start and cross holders, a fly target and a particle node. Initialize must
 * run before any other member, because every node and the ActionLauncher are looked up or created
 * there. The plain setters write text at once. The async point updates first await a side's "win"
 * event, then set the text and return the side to static. ShowCollidesAsync builds one action per
 * icon: each turns the particle on, flies it from a holder to the fly target over the configured
 * duration, then turns it off. It runs these actions through the frame-pulse-driven launcher.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot214.Progress;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214CompetitiveFreeSpinsController : IDisposable
    {
        private const string StartHolderPattern = "start_holder_{0}";
        private const string CrossHolderPattern = "cross_holder_{0}";

        private readonly AbstractNode _scene;
        private readonly int _flyDuration;
        /// <summary>
        /// Filled with exactly 15 nodes in Initialize and indexed by line * 5 + reel in
        /// GetFlyBallAction, so ids of 15 or more are out of range.
        /// </summary>
        private readonly List<AbstractNode> _crossHolders = new List<AbstractNode>();

        private List<AbstractNode> _startHolders;
        private AbstractTextRendererNode _sherlockPointsCounter;
        private AbstractTextRendererNode _sherlockSpinsCounter;
        private AbstractTextRendererNode _irenePointsCounter;
        private AbstractTextRendererNode _ireneSpinsCounter;

        private AbstractNode _flyHolder;
        private AbstractNode _particle;

        private AbstractNode _hisSide;
        private AbstractNode _herSide;

        private ActionLauncher _actionLauncher;

        public Slot214CompetitiveFreeSpinsController(AbstractNode scene, int flyDuration)
        {
            _scene = scene;
            _flyDuration = flyDuration;
        }

        public void Initialize()
        {
            _sherlockPointsCounter = _scene.FindById<AbstractTextRendererNode>("sherlock_points");
            _sherlockSpinsCounter = _scene.FindById<AbstractTextRendererNode>("sherlock_spins");
            _irenePointsCounter = _scene.FindById<AbstractTextRendererNode>("irene_points");
            _ireneSpinsCounter = _scene.FindById<AbstractTextRendererNode>("irene_spins");
            _startHolders = _scene.FindAllByPattern<AbstractNode>(StartHolderPattern);
            _flyHolder = _scene.FindById<AbstractNode>("fly_holder");
            for (var i = 0; i < 15; i++)
            {
                _crossHolders.Add(_scene.FindById(string.Format(CrossHolderPattern, i)));
            }

            _particle = _scene.FindById<AbstractNode>("particles_fs");
            _hisSide = _scene.FindById<AbstractNode>("side_0");
            _herSide = _scene.FindById<AbstractNode>("side_1");
            // The launcher is tied to the scene's frame pulse, so flight actions advance with
            // frames; Dispose releases it.
            _actionLauncher = new ActionLauncher(_scene.GetFramePulse());
        }

        public void SetHisSideState(SideState state)
        {
            switch (state)
            {
                case SideState.Static:
                    _hisSide.PostStateMachineEvent("static");
                    break;
                case SideState.Dimmed:
                    _hisSide.PostStateMachineEvent("dimmed");
                    break;
                case SideState.Idle:
                    _hisSide.PostStateMachineEvent("idle");
                    break;
                // Any state not listed falls back to static.
                default:
                    _hisSide.PostStateMachineEvent("static");
                    break;
            }
        }

        public void SetHerSideState(SideState state)
        {
            switch (state)
            {
                case SideState.Static:
                    _herSide.PostStateMachineEvent("static");
                    break;
                case SideState.Dimmed:
                    _herSide.PostStateMachineEvent("dimmed");
                    break;
                case SideState.Idle:
                    _herSide.PostStateMachineEvent("idle");
                    break;
                default:
                    _herSide.PostStateMachineEvent("static");
                    break;
            }
        }

        public void SetHisPoint(int points)
        {
            _sherlockPointsCounter.TextRenderer.Text = points.ToString();
        }

        public void SetHerPoint(int points)
        {
            _irenePointsCounter.TextRenderer.Text = points.ToString();
        }

        /// <summary>
        /// The point text changes only after the win event's task completes, and then the side
        /// returns to static.
        /// </summary>
        public async Task UpdateHisPointAsync(int points)
        {
            await _hisSide.PostStateMachineEventAsync("win");
            _sherlockPointsCounter.TextRenderer.Text = points.ToString();
            SetHisSideState(SideState.Static);
        }

        public async Task UpdateHerPointAsync(int points)
        {
            await _herSide.PostStateMachineEventAsync("win");
            _irenePointsCounter.TextRenderer.Text = points.ToString();
            SetHerSideState(SideState.Static);
        }

        /// <summary>
        /// The count text is set before "big_win" is posted, so the new number is visible during
        /// that event.
        /// </summary>
        public Task StartHisSpinsAsync(int spins)
        {
            _sherlockSpinsCounter.TextRenderer.Text = spins.ToString();
            return _hisSide.PostStateMachineEventAsync("big_win");
        }

        public Task StartHerSpinsAsync(int spins)
        {
            _ireneSpinsCounter.TextRenderer.Text = spins.ToString();
            return _herSide.PostStateMachineEventAsync("big_win");
        }

        public void SetSpinsCount(int hisSpins, int herSpins)
        {
            _ireneSpinsCounter.TextRenderer.Text = herSpins.ToString();
            _sherlockSpinsCounter.TextRenderer.Text = hisSpins.ToString();
        }

        public Task UpdateSpinsCountAsync(int hisSpins, int herSpins)
        {
            // Text changes at once. The returned task follows only his side's "anim" event, while
            // her side's "anim" is posted without waiting.
            _ireneSpinsCounter.TextRenderer.Text = herSpins.ToString();
            _sherlockSpinsCounter.TextRenderer.Text = hisSpins.ToString();
            _herSide.PostStateMachineEvent("anim");
            return _hisSide.PostStateMachineEventAsync("anim");
        }

        public Task ShowCollidesAsync(IList<IconIndex> icons)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var icon in icons)
            {
                actions.Add(GetFlyBallAction(icon, _particle));
            }

            // All flight actions are handed to the launcher in one call, and the returned task is
            // what the caller awaits.
            return _actionLauncher.StartActionsAsync(actions);
        }

        private AbstractIntervalAction GetFlyBallAction(IconIndex icon, AbstractNode particle)
        {
            var id = icon.Line * 5 + icon.Reel;
            var startHolder = icon.IsAnimated ? _startHolders[id] : _crossHolders[id];
            var flyBall = new Slot214FlyAction(
                particle,
                startHolder,
                _flyHolder,
                _flyDuration);

            // Sequence: particle to "anim", the flight, then particle back to "default". Every
            // action in a batch shares the same particle node.
            return new SequenceInterval(
                GetParticleState(particle, true),
                flyBall,
                GetParticleState(particle, false));
        }

        private AbstractIntervalAction GetParticleState(AbstractNode particle, bool enable)
        {
            // Wrapped as an interval action so the state post happens at its step in the sequence
            // rather than when the sequence is built.
            return new FuncIntervalAction(() =>
            {
                particle.PostStateMachineEvent(enable ?
                    "anim" :
                    "default");
            }, true);
        }

        public void Dispose()
        {
            _actionLauncher.Dispose();
        }
    }
}
