/*
 * After a spin, scans the visible grid for icon ids above the bush threshold. For each such cell
 * it plays the icon's unnamed animation for that animation's length, then swaps the entity's
 * drawable to the corrected icon id and stops the animation. All cells run in parallel as one
 * action driven by the game's frame pulse. Run holds the caller's awaiter until that combined
 * action is done. Load must run before Initialize, because Initialize reads the reel engine that
 * Load stores to find the drawable index used for the swap.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot91;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Slots.Common.API.Model.Machine;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.Components;
using ReelsEngine;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot115.Components
{
    class Slot115BushAnimComponent : SlotComponent, IRunnerComponent
    {
        private ResponseWrapper _responseWrapper;
        /// <summary>
        /// Ticks the combined bush action on each frame pulse; Unload stops it.
        /// </summary>
        private ActionActivator _iconsActivator;
        protected BaseReelsGame _reelsGame;
        protected Index _drawableIndex;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _responseWrapper = context.ResponseWrapper;
            _iconsActivator = new ActionActivator(context.Game.FramePulse);
        }

        public override void Initialize()
        {
            base.Initialize();
            if (_reelsGame.ReelEngine != null)
            {
                // If the reel engine is absent at this point, the index keeps its default value.
                _drawableIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            }
        }

        public override void Unload(LoadContext context)
        {
            _responseWrapper = null;
            _drawableIndex = default(Index);
            _reelsGame = null;
            _iconsActivator?.Stop();
            base.Unload(context);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (_responseWrapper == null) return;
            var iconsData = FindIconsData(SpinResult.viewReels);
            // With no bush icons the awaiter is never referenced, so the caller does not wait at
            // all.
            if (iconsData.Count == 0) return;
            // The reference is taken before the activator starts, and the fire-once subscription
            // on Done releases it a single time when the combined action ends.
            awaiter.AddRef();
            AbstractIntervalAction action = CreateStartBushActions(iconsData);
            _iconsActivator.Action = action;
            EventUtils.SubscribeFireOnceEvent(a => action.Done += a,
                a => action.Done -= a,
                () => awaiter.Release());
            _iconsActivator.Start();
        }

        private IList<IconData> FindIconsData(List<List<int>> viewReels)
        {
            IList<IconData> iconsData = new List<IconData>();
            for (int line = 0; line < viewReels.Count; line++)
            {
                for (int reel = 0; reel < viewReels[line].Count; reel++)
                {
                    var value = viewReels[line][reel];
                    if (value > Slot115Constants.BushIconIndex)
                    {
                        iconsData.Add(new IconData { Id = value, Reel = reel, Line = line, Entity = _reelsGame.ReelEngine.GetStopedEntity(reel, line) });
                    }
                }
            }
            return iconsData;
        }

        protected virtual AbstractIntervalAction CreateStartBushActions(IList<IconData> iconsData)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            var engine = _reelsGame.ReelEngine;
            foreach (var iconData in iconsData)
            {
                // The wait length is the duration of the icon's action stored under the empty
                // name, the same name that is started and stopped below.
                float bushAnimationDuration = engine.IconModel.Icon(iconData.Id).GetActions()[string.Empty].DurationInMilliseconds;
                // The drawable is set before the animation stops, so the stopped entity shows the
                // corrected icon rather than the bush frame.
                actions.Add(new SequenceInterval(new FuncIntervalAction(() => engine.StartAnimation(iconData.Entity, string.Empty)),
                    new EmptyIntervalAction(bushAnimationDuration),
                    new FuncIntervalAction(() => iconData.Entity.Set(_drawableIndex, Slot115Utils.CorrectIconId(iconData.Id))),
                    new FuncIntervalAction(() => engine.StopAnimation(iconData.Entity, string.Empty))));
            }

            // Because the sequences run in parallel, the total length equals that of the longest
            // icon animation.
            return new ParallelInterval(actions);
        }
    }
}
