/*
 * Hides the upper stopped piece of a long symbol while an animation plays on one of its cells, and
 * shows it again when that animation stops. ProcessEnvironment must run first: it hooks the reel
 * engine's AnimationStarted and AnimationStopped events and caches the entity component indices
 * that the handlers read.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using Monosyne.Entities;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.EnvironmentComponents
{
    class HideLongStaticsComponent : EnvironmentComponent
    {
        ReelEngine _reelsEngine;
        Index _drawIndex, _reelIndex, _lineIndex, _visibleIndex;
        /// <summary>
        /// A drawable index of 100 or more marks a long symbol piece: 250 / 100 = 2 passes, while
        /// 99 / 100 = 0 does not.
        /// </summary>
        const int FACTOR_FOR_LONGS = 100;

        public override void ProcessEnvironment()
        {
            if (MachineEnvironment.ReelEngine != null)
            {
                _reelsEngine = MachineEnvironment.ReelEngine;
                _reelsEngine.AnimationStarted += OnAnimStarted;
                _reelsEngine.AnimationStopped += OnAnimStopped;
                if (_reelsEngine.EntitiesEngine != null)
                {
                    var engine = _reelsEngine.EntitiesEngine;
                    _drawIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);
                    _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
                    _lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
                    _visibleIndex = engine.GetComponentIndex(ComponentNames.Visible);
                }

            }
        }

        void OnAnimStarted(Entity entity)
        {
            SetVisibleForStaticPart(entity, false);
        }

        void OnAnimStopped(Entity entity)
        {
            SetVisibleForStaticPart(entity, true);
        }

        /// <summary>
        /// Only pieces of long symbols are touched; a null entity or an ordinary index is ignored.
        /// </summary>
        void SetVisibleForStaticPart(Entity entity, bool visible)
        {
            if (entity != null)
            {
                var drawIndex = entity.Get<int>(_drawIndex);
                if (IsLong(drawIndex))
                {
                    var staticPart = GetUpperPartOfLong(entity);
                    staticPart?.Set(_visibleIndex, visible);
                }
            }
        }

        bool IsLong(int drawId)
        {
            return drawId / FACTOR_FOR_LONGS > 0;
        }

        Entity GetUpperPartOfLong(Entity entity)
        {
            Entity res = null;
            var line = entity.Get<int>(_lineIndex);
            var reel = entity.Get<int>(_reelIndex);
            var drawIndex = entity.Get<int>(_drawIndex);
            for (int i = line - 1; i >= 0; i--)
            {
                drawIndex -= 1;
                var id = _reelsEngine.GetStopedIconIndex(reel, i);
                if (id != drawIndex)
                {
                    break;
                }
                res = _reelsEngine.GetStopedEntity(reel, i);
            }

            return res;
        }
    }
}
