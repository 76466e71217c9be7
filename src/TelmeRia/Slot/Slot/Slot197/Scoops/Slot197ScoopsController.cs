/*
 * Drives the scoops and ice cream overlay on the slot scene. It finds its nodes under the ice
 * cream holder, plays scoop and cone animations per reel, and animates fallen icons from source to
 * destination cells. Every visual change is a state machine event posted to a scene node, indexed
 * by flat cell position or by reel number. Initialize must run before any other call. One
 * caller-supplied cancellation token source cuts waits short and makes the cancellation-checking
 * methods return early.
 */
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Utils;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot197.Scoops
{
    internal class Slot197ScoopsController : System.IDisposable
    {
        const int ScoopsCount = 5;
        const int IceCreamCount = 20;
        const int FallenIconsMax = 10;

        const string HolderId = "ice_cream_holder";
        const string StaticId = "static_";
        const string AnimId = "anim_";
        const string HitSoundId = "hit_sound";
        const string FallenSoundId = "fallen_sound";
        const string ScoopsSoundId = "scoops_sounds";

        const string BackPatternId = "back_{0}";
        const string ConePatternId = "cone_{0}";
        const string ScoopPatternId = "scoop_{0}";
        const string FallenPatternId = "fallen_{0}";
        const string IceCreamPatternId = "ice_cream_{0}";

        /// <summary>
        /// These arrays hold only nulls until Initialize replaces each one with the nodes matched
        /// by its pattern, so their final lengths come from the scene, not from the constants.
        /// </summary>
        IList<ControlNode> _backs = new ControlNode[IceCreamCount];
        IList<ControlNode> _cones = new ControlNode[ScoopsCount];
        IList<ControlNode> _scoops = new ControlNode[ScoopsCount];
        IList<ControlNode> _fallen = new ControlNode[FallenIconsMax];
        IList<ControlNode> _iceCreams = new ControlNode[IceCreamCount];

        readonly GameComponent _scene;
        readonly Slot197Config _config;
        /// <summary>
        /// Shared with the caller and not disposed here.
        /// </summary>
        readonly CancellationTokenSource _cts;

        ActionLauncher _actionLauncher;

        AbstractNode _holder;
        ControlNode _hitSound;
        ControlNode _fallenSound;
        ControlNode _scoopsSound;

        public Slot197ScoopsController(GameComponent scene, CancellationTokenSource cts, Slot197Config config)
        {
            _config = config;
            _scene = scene;
            _cts = cts;
        }

        public void Initialize()
        {
            _holder = _scene.FindById<AbstractNode>(HolderId);
            _backs = _holder.FindAllByPattern<ControlNode>(BackPatternId).ToArray();
            _cones = _holder.FindAllByPattern<ControlNode>(ConePatternId).ToArray();
            _scoops = _holder.FindAllByPattern<ControlNode>(ScoopPatternId).ToArray();
            _fallen = _holder.FindAllByPattern<ControlNode>(FallenPatternId).ToArray();
            _iceCreams = _holder.FindAllByPattern<ControlNode>(IceCreamPatternId).ToArray();

            _hitSound = _holder.FindById<ControlNode>(HitSoundId);
            _fallenSound = _holder.FindById<ControlNode>(FallenSoundId);
            _scoopsSound = _holder.FindById<ControlNode>(ScoopsSoundId);

            // The launcher runs the fall animations on the game frame pulse and is disposed in
            // Dispose.
            _actionLauncher = new ActionLauncher(_scene.Game.FramePulse, null);
        }

        public async System.Threading.Tasks.Task ShowScoopAsync(IList<ReplaceableIcon> iconList, int reel)
        {
            // Once cancellation is requested, the whole scoop sequence is skipped.
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            var iceOnReel = iconList.Where(x => x.ReelId == reel).ToList();

            // The reel's ice creams are first set static and every back is reset. Then the scoop
            // and cone at the reel index start animating, and the sound is stopped before play so
            // that it restarts.
            ShowIceCreamOnReel(iceOnReel, true);
            ClearScoopsBack();

            _scoops[reel].PostStateMachineEvent("anim");
            _cones[reel].PostStateMachineEvent("anim");
            _scoopsSound.PostStateMachineEvent("stop");
            _scoopsSound.PostStateMachineEvent("play");

            // WaitAsync swallows cancellation, so a cancelled wait ends early and the remaining
            // lines still run; ShowIceCreamOnReel then returns at once, but the sound stop is
            // still posted.
            await WaitAsync(_config.ScoopsPrepareAnimDuration);

            ShowIceCreamOnReel(iceOnReel, false);
            await WaitAsync(_config.ScoopsWinAnimationDuration);
            _scoopsSound.PostStateMachineEvent("stop");
        }

        /// <summary>
        /// Puts the reel's ice creams back to static and returns its scoop and cone to default,
        /// with no cancellation check.
        /// </summary>
        public void HideScoop(IList<ReplaceableIcon> iconList, int reel)
        {
            var iceOnReel = iconList.Where(x => x.ReelId == reel).ToList();

            ShowIceCreamOnReel(iceOnReel, true);

            _scoops[reel].PostStateMachineEvent("default");
            _cones[reel].PostStateMachineEvent("default");
        }
        
        void ShowIceCreamOnReel(IList<ReplaceableIcon> iconList, bool isStatic)
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            foreach (var icon in iconList)
            {
                // For icon id 3, the event is static_3 or anim_3.
                var eventPrefix = isStatic ? StaticId : AnimId;
                _iceCreams[icon.Position].PostStateMachineEvent(eventPrefix + icon.IconId);
            }
        }

        /// <summary>
        /// Single-icon variant that shows the icon static and also sets its back to static, without
        /// checking cancellation.
        /// </summary>
        public void ShowIceCreamOnReel(ReplaceableIcon icon)
        {
            _iceCreams[icon.Position].PostStateMachineEvent(StaticId + icon.IconId);
            _backs[icon.Position].PostStateMachineEvent("static");
        }

        public System.Threading.Tasks.Task FallAsync(IList<Slot197FallenIcon> fallenList)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            // Fallen node i carries entry i, so the list must not be longer than the set of fallen
            // nodes found in Initialize.
            for (int i = 0; i < fallenList.Count; i++)
            {
                var iconObject = _fallen[i];
                var fromIndex = fallenList[i].PositionFrom;
                var fromControlNode = _iceCreams[fromIndex];
                var toIndex = fallenList[i].PositionTo;
                var toControlNode = _iceCreams[toIndex];
                var iconId = fallenList[i].IconId;
                var action = GetFallAction(iconObject, fromControlNode, toControlNode, _config.IconFallDuration);

                // Runs beside the move in the parallel group: it empties the source cell and its
                // back and shows the flying node with the icon, and the move's Done then paints
                // the destination cell.
                var switchIconAction = new FuncIntervalAction(() =>
                  {
                      _iceCreams[fromIndex].PostStateMachineEvent("default");
                      _backs[fromIndex].PostStateMachineEvent("default");
                      iconObject.PostStateMachineEvent(StaticId + iconId);
                  }, true);

                action.Done += () => _iceCreams[toIndex].PostStateMachineEvent(StaticId + iconId);
                actions.Add(action);
                actions.Add(switchIconAction);
            }

            _fallenSound.PostStateMachineEvent("play");

            // The returned task comes from the launcher running all falls in parallel; an empty
            // list still plays the fall sound.
            return _actionLauncher.StartActionAsync(new ParallelInterval(actions));
        }

        AbstractIntervalAction GetFallAction(ControlNode element, ControlNode from, ControlNode to, int duration)
        {
            // The node is placed at the source when the action is created, not when it begins.
            element.TransformModel.Position = from.TransformModel.Position;
            var action = new MoveToObjectV3(element, to);
            // An identity time function with linear interpolation gives constant speed over
            // duration milliseconds.
            action.TimeFunction = t => t;
            action.InterpolateFunction = Vector2D.LinearInterpolationDelegate;
            action.DurationInMilliseconds = duration;

            action.Beginning += () => element.PostStateMachineEvent("anim");

            return action;
        }
        
        public void PlayHitSound()
        {
            // Stopping before play restarts the sound, and a missing hit sound node is tolerated.
            _hitSound?.PostStateMachineEvent("stop");
            _hitSound?.PostStateMachineEvent("play");
        }

        public void ClearFallenIcons()
        {
            foreach (var fallen in _fallen)
            {
                fallen.PostStateMachineEvent("default");
            }
        }

        void ClearScoopsBack()
        {
            foreach (var back in _backs)
            {
                back.PostStateMachineEvent("default");
            }
        }

        public void ClearScoops()
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            // Resets backs, scoops and ice creams; cones go back to default only in HideScoop. The
            // method is skipped after cancellation.
            ClearScoopsBack();

            foreach (var scoop in _scoops)
            {
                scoop.PostStateMachineEvent("default");
            }

            foreach (var icecream in _iceCreams)
            {
                icecream.PostStateMachineEvent("default");
            }
        }
        
        public async System.Threading.Tasks.Task WaitAsync(int duration)
        {
            try
            {
                // Cancellation is swallowed, so callers never get OperationCanceledException from
                // here; the wait just ends early.
                await GameTimer.Wait(duration, _scene.Game.FramePulse, _cts.Token);
            }
            catch (System.OperationCanceledException)
            {
            }
        }
        public void Dispose()
        {
            // The call is null-conditional, so Dispose before Initialize does nothing.
            _actionLauncher?.Dispose();
        }
    }
}
