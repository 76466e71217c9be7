/*
 * Draws sticky icons over the first four rotation reel engines during re-spins and removes them
 * when re-spins end or an immediate stop shows win lines. State machine events drive it. Leaving
 * init with re-spins pending, finishing a stop or begin re-spin request, or an immediate stop with
 * re-spins left all call StickIcons. StickIcons reads restored icons from the spin result, draws
 * only those not already stuck and plays a sound chosen by re-spin count. Free-spin states switch
 * the regular icons between "fs" and "reel" background states. Initialize puts one IconsNode into
 * each "icons_holder_N" container, and Unload removes stuck icons before dropping those
 * references.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Slots.Common.Utils.Machines;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot112
{
    internal class Slot112StickyIconComponent : MultiEngineStickyIconComponent
    {
        private IRespinsStateMachine<SpinResponse> _stateMachine;
        private GameComponent _slotScene;
        private AbstractNode _soundsScene;

        /// <summary>
        /// Taken from the static engine's config in ProcessEnvironment. PositionInReels multiplies
        /// its X by the reel index.
        /// </summary>
        private Vector2D _symbolSize;
        /// <summary>
        /// Set when StickIcons finds restored icons. UnStickIcons does nothing while this is false.
        /// </summary>
        private bool _existsStickyIcons;
        /// <summary>
        /// Records the background state last posted, so SetIconsBackground only repaints on a
        /// change. It starts false, meaning the regular "reel" state.
        /// </summary>
        private bool _fsBackgroundUsed;
        /// <summary>
        /// There is one sticky scene and one holder per row engine, and the array index equals an
        /// IconIndex's Line.
        /// </summary>
        private readonly IconsNode[] _stickyIconsScenes = new IconsNode[4];
        private readonly ContainerNode[] _iconHolders = new ContainerNode[4];

        private const string SoundTemplate = "sticky_sound_{0}";
        private const string RegularIconsBgState = "reel";
        /// <summary>
        /// Background updates cover icon ids 0 to 10. Id 12, the sticky wild, is not touched.
        /// </summary>
        private const int IconsCount = 11;
        /// <summary>
        /// Delay passed to GameTimer.Wait before sticking after a begin-re-spin request or an
        /// immediate stop.
        /// </summary>
        private const int PauseBeforeStickIcons = 300;
        /// <summary>
        /// Caps the sound index, so re-spin counts of 5 or more all play "sticky_sound_5".
        /// </summary>
        private const int LastStickyIconSoundId = 5;

        /// <summary>
        /// Restored icons from the last StickIcons call that drew something. Only icons missing
        /// from this list are drawn next time.
        /// </summary>
        private List<IconIndex> _stickedIcons = new List<IconIndex>();

        /// <summary>
        /// The single static engine index is wrapped in an array for the base class.
        /// _staticEngineIndexes[0] later supplies the symbol size.
        /// </summary>
        public Slot112StickyIconComponent(int staticEngineIndex) : base(new[] { staticEngineIndex })
        {
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _soundsScene = context.SoundsScene;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotScene = MachineEnvironment.SlotScene;
            // The scene must contain containers "icons_holder_0" to "icons_holder_3". Each one
            // receives a fresh IconsNode.
            for (int i = 0; i < _iconHolders.Length; i++)
            {
                _stickyIconsScenes[i] = new IconsNode(_slotScene.Game);
                _iconHolders[i] = _slotScene.FindById<ContainerNode>($"icons_holder_{i}");
                _iconHolders[i].AddChild(_stickyIconsScenes[i]);
            }
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            _symbolSize = MultiEnviroment.MultiReelsConfigs[_staticEngineIndexes[0]].SymbolSize;
        }

        private void OnFreeSpinRecoveryEntered()
        {
            SetIconsBackground(true);
        }

        private void OnEndOfFreeSpinsEntered()
        {
            SetIconsBackground(false);
        }

        private void OnFreeSpinEntered()
        {
            SetIconsBackground(true);
        }

        private void OnMakeRequestToEndReSpinsFinished()
        {
            UnStickIcons();
        }

        private async void OnMakeRequestToStopBeginReSpinsFinished()
        {
            // Waits the fixed pause before the newly restored icons are stuck.
            await GameTimer.Wait(PauseBeforeStickIcons);
            StickIcons();
        }

        private void OnMakeRequestToStopReSpinsFinished()
        {
            StickIcons();
        }

        private async void OnImmediatelyStopToStopTriggered(Monosyne.Events.Event obj)
        {
            // A result with win lines clears the sticky icons. Without win lines, icons are stuck
            // after the pause only if re-spins remain. With no wins and zero re-spins, the icons
            // are left unchanged.
            if (SpinResult.winLines != null && SpinResult.winLines.Any())
            {
                UnStickIcons();
            }
            else if (SpinResult.reSpinCount > 0)
            {
                await GameTimer.Wait(PauseBeforeStickIcons);
                StickIcons();
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.InitGame.Exited += OnInitGameExited;
            _stateMachine.MakeRequestToStopRespins.Finished += OnMakeRequestToStopReSpinsFinished;
            _stateMachine.MakeRequestToEndRespins.Finished += OnMakeRequestToEndReSpinsFinished;
            _stateMachine.FreeSpin.Entered += OnFreeSpinEntered;
            _stateMachine.EndOfFreeSpins.Entered += OnEndOfFreeSpinsEntered;
            _stateMachine.FreeSpinRecovery.Entered += OnFreeSpinRecoveryEntered;
            _stateMachine.ImmediatelyStopToStop.Triggered += OnImmediatelyStopToStopTriggered;
            _stateMachine.MakeRequestToStopBeginRespins.Finished += OnMakeRequestToStopBeginReSpinsFinished;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.Exited -= OnInitGameExited;
                _stateMachine.MakeRequestToStopRespins.Finished -= OnMakeRequestToStopReSpinsFinished;
                _stateMachine.MakeRequestToEndRespins.Finished -= OnMakeRequestToEndReSpinsFinished;
                _stateMachine.FreeSpin.Entered -= OnFreeSpinEntered;
                _stateMachine.EndOfFreeSpins.Entered -= OnEndOfFreeSpinsEntered;
                _stateMachine.FreeSpinRecovery.Entered -= OnFreeSpinRecoveryEntered;
                _stateMachine.ImmediatelyStopToStop.Triggered -= OnImmediatelyStopToStopTriggered;
                _stateMachine.MakeRequestToStopBeginRespins.Finished -= OnMakeRequestToStopBeginReSpinsFinished;
            }

            base.Unsubscribe();
        }

        private void OnInitGameExited()
        {
            // At game start, a response with pending re-spins restores the sticky icons at once,
            // with no pause.
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount == 0)
            {
                return;
            }

            StickIcons();
        }

        private void SetIconsBackground(bool setFreeSpinsBackground)
        {
            // A repeated state is ignored. For example, FreeSpinRecovery after FreeSpin posts
            // nothing, because _fsBackgroundUsed is already true.
            if (setFreeSpinsBackground == _fsBackgroundUsed)
            {
                return;
            }

            _fsBackgroundUsed = setFreeSpinsBackground;
            var state = _fsBackgroundUsed ? "fs" : RegularIconsBgState;
            foreach (var reelEngine in RotationReelEngines)
            {
                for (int i = 0; i < IconsCount; i++)
                {
                    var iconEntity = reelEngine.IconModel.Icon(i);
                    // Icon ids with no entity on an engine are skipped.
                    if (iconEntity == null)
                    {
                        continue;
                    }
                    // The state is posted to the icon entity's first child.
                    iconEntity.GetChildren()[0].PostStateMachineEvent(state);
                }
            }
        }

        private void StickIcons()
        {
            // Nothing is drawn when there is no spin result or when the machine is cancelling.
            if (SpinResult == null || MultiEnviroment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var restoredIcons = SpinResult.FindRestoredIcons();
            if (restoredIcons == null || !restoredIcons.Any())
            {
                return;
            }
            _existsStickyIcons = true;

            // Only icons not already stuck are drawn. For example, restored {A, B, C} after stuck
            // {A, B} draws only C.
            var newIcons = restoredIcons.Except(_stickedIcons).ToArray();
            if (!newIcons.Any())
            {
                // When nothing is new, no sound plays and _stickedIcons keeps its previous value.
                return;
            }

            // Each line maps to the rotation engine and sticky scene at the same index.
            foreach (var group in newIcons.GroupBy(x => x.Line))
            {
                int line = group.Key;
                var reelEngine = RotationReelEngines.ElementAt(line);
                _stickyIconsScenes[line].Active = true;
                _stickyIconsScenes[line].Visible = true;
                // One wild entity, id 12, is shared by every sticky position on this line.
                var wildIconEntity = reelEngine.IconModel.Icon(12);
                foreach (var iconIndex in group)
                {
                    // For each restored position, the code creates a sticky wild entity and then a
                    // sticky entity for the restored icon, both at row 0 of that reel.
                    reelEngine.CreateStickyWildIconEntity(iconIndex.Reel, 0, 12);
                    reelEngine.CreateStickyWildIconEntity(iconIndex.Reel, 0, iconIndex.DrawableIndex);
                    var icon = reelEngine.IconModel.Icon(iconIndex.DrawableIndex);
                    // The wild and the restored icon are both added at the same position, the
                    // reel's x offset.
                    _stickyIconsScenes[line].DrawableIcons.Add(new IconsInfo()
                    {
                        Icon = wildIconEntity,
                        Id = 12,
                        Position = PositionInReels(iconIndex.Reel)
                    });
                    _stickyIconsScenes[line].DrawableIcons.Add(new IconsInfo()
                    {
                        Icon = icon,
                        Id = iconIndex.DrawableIndex,
                        Position = PositionInReels(iconIndex.Reel)
                    });
                }

                // The line's wild is animated once, after all its positions have been added.
                wildIconEntity.GetChildren()[0]?.PostStateMachineEvent("anim");
            }

            // For example, reSpinCount 3 plays "sticky_sound_3", while reSpinCount 7 plays
            // "sticky_sound_5".
            var soundId = SpinResult.reSpinCount < LastStickyIconSoundId ? SpinResult.reSpinCount : LastStickyIconSoundId;
            _soundsScene.FindSound(string.Format(SoundTemplate, soundId)).Play();
            // The record is replaced with the full restored list, not just the newly drawn icons.
            _stickedIcons = restoredIcons;
        }

        private Vector2D PositionInReels(int reelIndex)
        {
            // x is the symbol width times the reel index, and y is fixed at 0.1. With width 120
            // and reel 2, x is 240.
            return new Vector2D(_symbolSize.X * reelIndex, 0.1f);
        }

        private void UnStickIcons()
        {
            if (!_existsStickyIcons)
            {
                return;
            }
            // All four rows are cleared, whichever of them actually held icons.
            for (var i = 0; i < 4; i++)
            {
                RotationReelEngines[i].StopAllAnimations();
                RotationReelEngines[i].EntitiesEngine.RemoveAllStickyIconEntities();
                _stickyIconsScenes[i].DrawableIcons.Clear();
                _stickyIconsScenes[i].Visible = false;
                _stickyIconsScenes[i].Active = false;
            }

            _stickedIcons.Clear();
            _existsStickyIcons = false;
        }

        public override void Unload(LoadContext context)
        {
            // Sticky entities and scenes are cleared while the engines and holders are still
            // referenced.
            UnStickIcons();
            for (int i = 0; i < _stickyIconsScenes.Length; i++)
            {
                _stickyIconsScenes[i] = null;
                _iconHolders[i] = null;
            }
            _slotScene = null;
            base.Unload(context);
        }
    }
}
