/*
 * Draws frames and sticky icons for a respin feature. When a reel of the regular engine stops,
 * every trigger icon on that reel gets a frame in an overlay behind that engine. During respins,
 * positions listed in the response's sticky indexes get a sticky background and an icon entity on
 * the matching single-row engine. These are shown in per-row overlays and remembered in
 * _stickedIcons so each position is added once. Respin state-machine events decide when icons are
 * stuck, when frames are cleared, and when everything is removed at the end of respins.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.ReelsSceneObjects;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot137
{
    internal class Slot137StickyIconComponent : MultiEngineStickyIconComponent
    {
        /// <summary>
        /// There is one overlay per non-static engine, in engine order. StickIcons indexes it by
        /// row number, so entry i must belong to the row-i rotation engine.
        /// </summary>
        private readonly List<IconsNode> _stickyIconsScenes = new List<IconsNode>();
        private readonly List<ContainerNode> _iconHolders = new List<ContainerNode>();
        private readonly IReadOnlyList<int> _triggerIconIds;
        private readonly int _regularEngineIndex;
        private readonly int _stickyFrameIconId;
        private readonly int _stickyIconId;
        private ReelEngine _regularReelEngine;
        private ReelEngine _respinReelEngine;
        /// <summary>
        /// These are positions already stuck during the current respin run. StickIcons filters
        /// against this list, and UnStickIcons empties it.
        /// </summary>
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();
        private SoundPlayerNode _moonLandingSound;
        /// <summary>
        /// A negative offset places the frame overlay one step below the regular icon holder in
        /// draw order.
        /// </summary>
        protected virtual int StickyIconFrameDrawOrderOffset => -1;
        private IconsNode _regularStickyIconsScenes;
        private IRespinsStateMachine<SpinResponse> _stateMachine;

        public Slot137StickyIconComponent(IEnumerable<int> triggerIconIds, int stickyFrameIconId, int stickyIconId, int regularEngineIndex, params int[] staticEngineIndexes)
            : base(staticEngineIndexes)
        {
            _triggerIconIds = new List<int>(triggerIconIds);
            _regularEngineIndex = regularEngineIndex;
            _stickyFrameIconId = stickyFrameIconId;
            _stickyIconId = stickyIconId;
        }

        /// <summary>
        /// The respins state machine is cached here because Subscribe and Unsubscribe use its extra
        /// transitions directly.
        /// </summary>
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal() =>
            _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();

        public override void Initialize()
        {
            base.Initialize();
            var slotScene = MachineEnvironment.SlotScene;
            var reelEngines = MultiEnviroment.MultiReelEngines.ReelEngines;
            // Static engines are skipped. Every other engine gets a new overlay under its own icon
            // holder, whose name comes from formatting the engine's IconsHolderName with its
            // engine index.
            for (var i = 0; i < reelEngines.Count; i++)
            {
                if (_staticEngineIndexes.Contains(i))
                {
                    continue;
                }

                // The first non-static engine found is the only one whose reel stops drive
                // StickIcons(reel).
                if (_respinReelEngine == null)
                {
                    _respinReelEngine = reelEngines[i];
                }

                var iconHoldersNamed = MultiEnviroment.MultiSlotParams.Params[i].ResourceConvention.IconsHolderName;
                _stickyIconsScenes.Add(new IconsNode(slotScene.Game));
                _iconHolders.Add(slotScene.BfSearch<ContainerNode>(string.Format(iconHoldersNamed, i)));
                _iconHolders.Last().AddChild(_stickyIconsScenes.Last());
            }

            _regularReelEngine = reelEngines[_regularEngineIndex];
            _regularReelEngine.ReelStoped += OnRegularReelStopped;

            _respinReelEngine.ReelStoped += OnRespinReelStopped;
            var iconHoldersNamedRegular = MultiEnviroment.MultiSlotParams.Params[_regularEngineIndex].ResourceConvention.IconsHolderName;
            var regularHolder = slotScene.BfSearch<AbstractNode>(string.Format(iconHoldersNamedRegular, _regularEngineIndex));
            _regularStickyIconsScenes = new IconsNode(slotScene.Game);
            // The frame overlay is a sibling of the regular holder at the same position, so frames
            // line up with the regular engine's icons.
            regularHolder.Parent.AddChild(_regularStickyIconsScenes);
            _regularStickyIconsScenes.DrawOrder = regularHolder.DrawOrder + StickyIconFrameDrawOrderOffset;
            _regularStickyIconsScenes.TransformModel.Position = regularHolder.TransformModel.Position;
            _moonLandingSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("icon_special_moon").GetSound();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.InitGame.Exited += InitGameOnExited;
            _stateMachine.MakeRequest.Entering += OnMakeRequest;
            _stateMachine.MakeRequestToStopRespins.Finished += OnMakeRequestToStopRespinsFinished;
            _stateMachine.StopToEndRespins.Finished += OnStopToEndRespinsFinished;
            _stateMachine.ImmediatelyStopToStop.Triggered += OnImmediatelyStopToStopTriggered;
            _stateMachine.MakeRequestToStopBeginRespins.Finished += OnMakeRequestToStopBeginRespinsFinished;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.Exited -= InitGameOnExited;
                _stateMachine.MakeRequest.Entering -= OnMakeRequest;
                _stateMachine.MakeRequestToStopRespins.Finished -= OnMakeRequestToStopRespinsFinished;
                _stateMachine.StopToEndRespins.Finished -= OnStopToEndRespinsFinished;
                _stateMachine.ImmediatelyStopToStop.Triggered -= OnImmediatelyStopToStopTriggered;
                _stateMachine.MakeRequestToStopBeginRespins.Finished -= OnMakeRequestToStopBeginRespinsFinished;
            }

            if (_regularReelEngine != null)
            {
                _regularReelEngine.ReelStoped -= OnRegularReelStopped;
            }

            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// The regular engine's stopped reel column is taken from the Stop state's response. Every
        /// trigger icon in that column gets a frame at its reel and row. The landing sound plays at
        /// most once per reel, however many triggers it holds.
        /// </summary>
        private void OnRegularReelStopped(int reelIndex)
        {
            var play = false;
            var view = GameStateMachine.Stop.CurrentResponse.ViewReels[reelIndex];
            for (var lineIndex = 0; lineIndex < view.Count; lineIndex++)
            {
                var id = view[lineIndex];
                if (_triggerIconIds.Contains(id))
                {
                    var icon = _regularReelEngine.IconModel.Icon(_stickyFrameIconId);
                    _regularStickyIconsScenes.DrawableIcons.Add(new IconsInfo
                    {
                        Icon = icon,
                        Id = _stickyFrameIconId,
                        Position = PositionInReels(reelIndex, lineIndex)
                    });
                    var iconAnim = icon.GetChildren().First();
                    iconAnim?.PostStateMachineEvent("anim");
                    play = true;
                }
            }

            if (play)
            {
                PlayMoonLandingSound();
            }
        }

        private void PlayMoonLandingSound() => TelmeRia.Shared.Utils.PlaySound(_moonLandingSound);

        private void OnRespinReelStopped(int reelIndex)
        {
            StickIcons(reelIndex);
        }

        /// <summary>
        /// Frames from a previous spin are cleared only when a new non-respin request starts. While
        /// respins continue, the frames are kept.
        /// </summary>
        private void OnMakeRequest()
        {
            if (CurrentResponse.ReSpinCount == 0)
            {
                UnStickIconsFrames();
            }
        }

        private void OnStopToEndRespinsFinished()
        {
            UnStickIcons();
        }

        /// <summary>
        /// When respins begin, sticky icons replace the trigger frames, so the frames are cleared
        /// right after sticking.
        /// </summary>
        private void OnMakeRequestToStopBeginRespinsFinished()
        {
            StickIcons();
            UnStickIconsFrames();
        }

        private void OnMakeRequestToStopRespinsFinished()
        {
            StickIcons();
        }

        /// <summary>
        /// After an immediate stop there are no per-reel stops to react to, so all pending sticky
        /// icons are added at once.
        /// </summary>
        private void OnImmediatelyStopToStopTriggered(Monosyne.Events.Event obj)
        {
            if (CurrentResponse.ReSpinCount > 0)
            {
                StickIcons();
            }
        }

        /// <summary>
        /// A game restored in the middle of respins has its sticky icons redrawn right away. With
        /// no respins left, nothing is stuck.
        /// </summary>
        private void InitGameOnExited()
        {
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount == 0)
            {
                return;
            }

            StickIcons();
        }

        /// <summary>
        /// A negative reel means all reels. Otherwise only positions on that reel column are stuck.
        /// </summary>
        public void StickIcons(int reel = -1)
        {
            if (MultiEnviroment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var stickyIndexes = CurrentResponse.FromStickyIndexes();
            if (stickyIndexes == null || !stickyIndexes.Any())
            {
                return;
            }

            var notStickedIconIndexes = stickyIndexes
                .Except(_stickedIcons)
                .Where(x => reel < 0 || x.Reel == reel)
                .ToArray();
            if (!notStickedIconIndexes.Any())
            {
                return;
            }

            var iconIndexesByLine = notStickedIconIndexes.GroupBy(x => x.Line);
            foreach (var group in iconIndexesByLine)
            {
                var line = group.Key;
                // The sticky index's line selects both the row engine and its overlay by position.
                var engine = RotationReelEngines.ElementAt(line);
                _stickyIconsScenes[line].Active = true;
                _stickyIconsScenes[line].Visible = true;
                var icon = engine.IconModel.Icon(_stickyIconId);
                foreach (var iconIndex in group)
                {
                    // Each row engine has a single row, so entities are placed at row 0. A
                    // background entity with the sticky id is added, then an entity with the
                    // icon's own drawable index on top of it.
                    engine.CreateStickyWildIconEntity(iconIndex.Reel, 0, _stickyIconId);
                    engine.CreateStickyWildIconEntity(iconIndex.Reel, 0, iconIndex.DrawableIndex);
                    var iconAnimation = engine.IconModel.Icon(iconIndex.DrawableIndex, true);
                    // The animated icon is drawn one step above the sticky background so it stays
                    // visible.
                    iconAnimation.DrawOrder = icon.DrawOrder + 1;
                    _stickyIconsScenes[line].DrawableIcons.Add(new IconsInfo
                    {
                        Icon = icon,
                        Id = _stickyIconId,
                        Position = PositionInReels(iconIndex.Reel, 0)
                    });
                    _stickyIconsScenes[line].DrawableIcons.Add(new IconsInfo
                    {
                        Icon = iconAnimation,
                        Id = iconIndex.DrawableIndex,
                        Position = PositionInReels(iconIndex.Reel, 0)
                    });
                }

                // The sticky background's first child is reset to "default" and then sent "anim",
                // so it replays once per row group.
                var iconGif1 = icon.GetChildren().First();
                iconGif1?.PostStateMachineEvent("default");
                iconGif1?.PostStateMachineEvent("anim");
            }

            // The sound plays once per call, and only when at least one new icon was stuck.
            PlayMoonLandingSound();
            _stickedIcons.AddRange(notStickedIconIndexes);
        }

        /// <summary>
        /// A reel and row are turned into pixels by multiplying by the symbol size. For example,
        /// reel 2 and row 1 with a 200x150 symbol give (400, 150).
        /// </summary>
        protected Vector2D PositionInReels(int reelIndex, int lineIndex) => new Vector2D(
            MachineEnvironment.ReelConfig.SymbolSize.X * reelIndex, MachineEnvironment.ReelConfig.SymbolSize.Y * lineIndex);

        public void UnStickIcons()
        {
            // When nothing is stuck this returns before clearing frames, so any frames stay until
            // OnMakeRequest or UnStickIconsFrames clears them.
            if (!_stickedIcons.Any())
            {
                return;
            }

            // The overlay at index i is cleared together with the rotation engine at index i,
            // keeping the same alignment that StickIcons assumes.
            for (var i = 0; i < RotationReelEngines.Count; i++)
            {
                {
                    RotationReelEngines[i].StopAllAnimations();
                    RotationReelEngines[i].EntitiesEngine.RemoveAllStickyIconEntities();
                    _stickyIconsScenes[i].DrawableIcons.Clear();
                    _stickyIconsScenes[i].Visible = false;
                    _stickyIconsScenes[i].Active = false;
                }
            }

            _stickedIcons.Clear();
            UnStickIconsFrames();
        }

        public void UnStickIconsFrames()
        {
            _regularStickyIconsScenes.DrawableIcons.Clear();
        }

        public override void Unload(LoadContext context)
        {
            // Sticky entities and overlays are removed before the base class unloads.
            UnStickIcons();
            base.Unload(context);
        }
    }
}
