/*
 * Runs the princess feature. It checks whether a princess or wild symbol shows on each of reels 1
 * to 3, plays a one-off princess overlay animation, and starts or stops a sound taken from the
 * free-spins background. A fresh overlay node is loaded on each RunPrincessAnimation call, drawn
 * above everything and removed when its "play" state exits, and a spin start returns any live
 * overlay to "default". The sound node is found on first use and moved under the game scene. The
 * re-spin sound calls act only outside auto spins and free spins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.Machines;
using Monosyne.Modules.Sound;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74PrincessComponent : EnvironmentComponent
    {
        /// <summary>
        /// Either ID counts toward the big-princess check.
        /// </summary>
        private readonly List<int> _PRINCESS_ID = new List<int>() { Slot74IconsID.Princess, Slot74IconsID.Wild };
        private const float PRINCESS_ANIMATION_DURATION = 3417f;
        /// <summary>
        /// Number of reels that must each show a princess or wild; it equals the number of reels
        /// IsBigPrincessIconNeed scans.
        /// </summary>
        private const int MAX_PRINCESS_ITEMS_COUNT = 3;
        private const string PRINCESS_ANIM_ID = "play";

        protected GameComponent _scene;
        protected IReelsConfig _reelConfig;
        protected GraphicsSlotGame _gameScene;
        protected IResourceFactory _resourceFactory;

        private ControlNode _princess;
        private BaseReelsGame _reelsGame;
        private GameComponent _freeSpinsBg;
        private SoundPlayerNode _freeSpinsBgSound;
        private AbstractNode _iconRendererObject;

        public override void ProcessEnvironment()
        {
            _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
            _iconRendererObject = (AbstractNode)MachineEnvironment.IconRenderObject;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _scene = context.Scene;
            _gameScene = context.GameScene as GraphicsSlotGame;
            _resourceFactory = context.ResourceFactory;
        }

        public override void Initialize()
        {
            base.Initialize();

            if (_reelsGame?.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
            }
        }

        public override void Unload(LoadContext context)
        {
            if (_reelsGame?.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
            }
            _scene = null;
            _gameScene = null;
            _iconRendererObject = null;
            _reelConfig = null;

            base.Unload(context);
        }

        public override void OnSlotStarted()
        {
            if (_freeSpinsBg == null)
            {
                _freeSpinsBg = _gameScene.GetFreeSpinsBackground();
            }
        }

        public bool IsReSpin => SpinResult.reSpinCount > 0;

        public void PlayReSpinSound()
        {
            if (FreeSpinsBgSound != null && !_gameScene.SlotStateListener.IsAutoSpins && !_gameScene.SlotStateListener.IsFreeSpins)
            {
                FreeSpinsBgSound.Play();
            }
        }

        public void StopReSpinSound()
        {
            if (FreeSpinsBgSound != null && !_gameScene.SlotStateListener.IsAutoSpins && !_gameScene.SlotStateListener.IsFreeSpins)
            {
                FreeSpinsBgSound.Stop();
            }
        }

        private void OnSpin()
        {
            if (_princess != null)
            {
                _princess.PostStateMachineEventAsync("default");
            }
        }

        public void RunPrincessAnimation(List<List<int>> viewReels)
        {
            // A new node is loaded on every call and stored in _princess, so the field tracks only
            // the latest overlay.
            _princess = _resourceFactory.Load<AbstractNode>("slot/princess.object") as ControlNode;

            if (_princess == null)
            {
                return;
            }

            _gameScene.AddChild(_princess);

            // Puts the overlay one scaled symbol width right of the icon renderer's world
            // position, converted into game-scene space; e.g. width 200 at scene scale 0.5 shifts
            // it by 100.
            _princess.TransformModel.Position = _gameScene.CalculateWorldToLocal(_iconRendererObject.TransformModel.WorldTransform.Position + new Vector2D(_reelConfig.SymbolSize.X * _scene.GetTransformModel().Scale.X, 0));

            _princess.TransformModel.Scale = new Vector2D(_scene.GetTransformModel().Scale.X, _scene.GetTransformModel().Scale.Y);

            var anim = _princess.StateMachine.FindStateById(PRINCESS_ANIM_ID);

            _princess.DrawOrder = int.MaxValue;

            // Declared before assignment so the handler can remove itself, which makes it run once
            // per overlay.
            Action exitAction = null;
            exitAction = () =>
            {
                anim.Exited -= exitAction;

                _princess.PostStateMachineEventAsync("default");
                _gameScene.RemoveChild(_princess);

                _princess = null;
            };

            anim.Exited += exitAction;

            _princess.PostStateMachineEventAsync(PRINCESS_ANIM_ID);
        }

        public float PrincessAnimationDuration()
        {
            return PRINCESS_ANIMATION_DURATION;
        }

        public bool IsBigPrincessIconNeed(List<List<int>> viewReels)
        {
            int princessCount = 0;

            // Scans only reels 1, 2 and 3, and the break counts each reel at most once. A princess
            // on reels 1 and 3 plus a wild on reel 2 gives 3, so the result is true. viewReels
            // must hold at least four reels.
            for (int i = 1; i < 4; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    if (_PRINCESS_ID.Contains(viewReels[i][j]))
                    {
                        princessCount++;
                        break;
                    }
                }
            }

            return princessCount == MAX_PRINCESS_ITEMS_COUNT;
        }

        private GameComponent FreeSpinsBg
        {
            get
            {
                if (_freeSpinsBg == null)
                {
                    _freeSpinsBg = _gameScene.GetFreeSpinsBackground();
                }

                return _freeSpinsBg;
            }
        }

        private SoundPlayerNode FreeSpinsBgSound
        {
            get
            {
                // Resolved once; later reads return the cached node.
                if (_freeSpinsBgSound == null && FreeSpinsBg != null)
                {
                    _freeSpinsBgSound = FreeSpinsBg.FindByType<SoundPlayerNode>().FirstOrDefault();

                    if (_freeSpinsBgSound != null)
                    {
                        // The field is already set, so the getter calls inside
                        // ExtractFreeSpinsBgSound return it directly instead of coming back here.
                        ExtractFreeSpinsBgSound();
                    }
                }

                return _freeSpinsBgSound;
            }
        }

        private void ExtractFreeSpinsBgSound()
        {
            if (FreeSpinsBgSound == null)
            {
                return;
            }

            // Stops the sound and moves it from the free-spins background to the game scene, where
            // the later Play and Stop calls reach it.
            FreeSpinsBgSound.Stop();
            FreeSpinsBgSound.Parent.RemoveChild(FreeSpinsBgSound);
            _gameScene.AddChild(FreeSpinsBgSound);
        }
    }
}
