/*
 * Builds the surprise-wilds feature action from a spin response. A feature scene is loaded over
 * the feature holder and its tower and oil nodes play their show state. Partway through the
 * tower's show, wild positions not already holding 2 are turned into icon 19. At the end all
 * sticky icon entities are removed and the scene is unloaded, so the next call loads it afresh.
 * Initialize must run before BuildAnimation.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot105
{
    internal class TexasOilSurpriseWildsAnimationBuilder
    {
        /// <summary>
        /// Share of the tower's show duration to wait before the icons change.
        /// </summary>
        private const float TIME_PERCENT = 0.7f;
        private const string SHOW_STATE = "show";
        private const string SCENE_PATH = "slot/feature/scene.object";
        private const string FEATURE_HOLDER = "feature_holder";
        private const string OIL = "oil";
        private const string TOWER = "tower";

        private readonly LoadContext _context;
        private readonly ContainerNode _gameScene;

        private float _halfWildIconAnimDuration;
        private IIconModel _iconModel;
        private ReelEngine _reelEngine;
        private BaseReelsGame _reelsGame;

        private Monosyne.Entities.Index _drawableIndex;
        private ControlNode _featureHolder;

        private AbstractNode _videoScene;

        public TexasOilSurpriseWildsAnimationBuilder(LoadContext context)
        {
            _context = context;
            _gameScene = context.Scene;
        }

        public void Initialize(BaseReelsGame reelsGame)
        {
            _reelsGame = reelsGame;
            _reelEngine = reelsGame.ReelEngine;
            _iconModel = _context.GameEnvironment.IconModel;
            _drawableIndex =
                _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            // Half of icon 19's animation length, the moment when reel icons switch draw index;
            // for example, 1000 gives 500.
            _halfWildIconAnimDuration =
                 _iconModel.Icon(19).GetActions()[string.Empty].DurationInMilliseconds / 2f;

            _featureHolder = _context.Scene.BfSearch<ControlNode>(FEATURE_HOLDER);
        }

        protected AbstractIntervalAction ShowFeatureActions(SpinResponse response)
        {
            LoadVideoScene(SCENE_PATH);

            // Returns a zero-length action when loading left no scene.
            if (_videoScene == null)
                return new EmptyIntervalAction(0);

            var tower = _videoScene.BfSearch<ControlNode>(TOWER);
            var oil = _videoScene.BfSearch<ControlNode>(OIL);
            // Oil is moved into the feature holder before the sequence is built.
            CorrectOilPosition(oil);

            // Example: a tower show of 2000 gives a wait of 1400 before the transform starts.
            // After the parallel part, all sticky icon entities are removed, including those the
            // transform created, and then the scene is unloaded.
            return new SequenceInterval(
                new ParallelInterval(
                    tower.PostStateMachineEventAndWait(SHOW_STATE),
                    oil.PostStateMachineEventAndWait(SHOW_STATE),
                    new SequenceInterval(
                        new EmptyIntervalAction((float) Math.Round(tower.FindStateDuration(SHOW_STATE) * TIME_PERCENT)),
                        GetTransformIconAnimation(response))),
                new FuncIntervalAction(
                    () => _reelsGame.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities(), true),
                new FuncIntervalAction(UnLoadVideoScene, true));
        }

        private void CorrectOilPosition(ControlNode oil)
        {
            // Re-parenting under the feature holder with a zero position puts the oil at the
            // holder's origin; UnLoadVideoScene removes it from there.
            _videoScene.RemoveChild(oil);
            _featureHolder.AddChild(oil);
            oil.TransformModel.Position = Monosyne.Vector2D.Zero;
        }

        private AbstractIntervalAction GetTransformIconAnimation(SpinResponse response)
        {
            // Positions are flat indices split by the number of view reels: with 5 reels, position
            // 7 is reel 2, row 1.
            var reelCount = response.ViewReels.Count;
            var actionList = new List<AbstractIntervalAction>(response.WildPositions.Count);
            foreach (var position in response.WildPositions)
            {
                var reelIndex = position % reelCount;
                var lineIndex = position / reelCount;
                // Positions already holding icon 2 are left alone.
                if (response.ViewReels[reelIndex][lineIndex] != 2)
                {
                    // Looked up when the action is built, so it is the entity stopped at that
                    // time.
                    var iconEntity = _reelEngine.GetStopedEntity(reelIndex, lineIndex);
                    // The sticky entity is created at once, while the reel entity's draw index
                    // changes to 19 only after half the icon animation.
                    actionList.Add(
                        new ParallelInterval(
                            new FuncIntervalAction(() =>
                                _reelsGame.ReelEngine.CreateStickyWildEntity(reelIndex, lineIndex, 19, _iconModel),
                                true),
                            new SequenceInterval(
                                new EmptyIntervalAction((float) Math.Round(_halfWildIconAnimDuration)),
                                new FuncIntervalAction(
                                    () => iconEntity.Set(_drawableIndex, 19),
                                    true)
                            )
                        ));
                }
            }

            return new ParallelInterval(actionList);
        }

        public AbstractIntervalAction BuildAnimation(SpinResponse response)
        {
            return
                ShowFeatureActions(response);
        }

        protected void LoadVideoScene(string scenePath)
        {
            // Loads only when no scene is loaded; the scene is drawn on top and moved to the
            // holder's world position.
            if (_videoScene == null)
            {
                _videoScene = _context.ResourceFactory.Load<AbstractNode>(scenePath);
                _gameScene.AddChild(_videoScene);
                _videoScene.DrawOrder = int.MaxValue;
                _videoScene.TransformModel.Position = _featureHolder.TransformModel.WorldTransform.Position;
            }
        }

        public void UnLoadVideoScene()
        {
            // Clearing the holder removes the moved oil node, and nulling the field lets the next
            // load start fresh.
            _featureHolder?.RemoveAllChildren();
            _gameScene?.RemoveChild(_videoScene);
            _videoScene = null;
        }
    }
}
