/*
 * Runs one reel nudge with an overlay animation. It creates the animation, attaches it to the
 * holder at the reel's column and starts the engine nudge. It then starts the show action, whose
 * completion removes and disposes the animation. After that it waits for the reel to stop, runs
 * the show action and clears the nudged win indexes that Slot221NudgeReelSystem mapped on the
 * shared icon enumerator.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Slot.Slot221.Nudging;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221NudgingController
    {
        private readonly ReelEngine _engine;
        private readonly ContainerNode _nudgingHolder;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IDynamicNudgingIconEnumerator _iconEnumerator;

        public Slot221NudgingController(ReelEngine engine, ContainerNode nudgingHolder, SlotUiControlFactory uiControlFactory)
        {
            _engine = engine;
            _nudgingHolder = nudgingHolder;
            _uiControlFactory = uiControlFactory;
            // The explicit cast needs the engine's icon enumerator to implement
            // IDynamicNudgingIconEnumerator and throws InvalidCastException otherwise.
            _iconEnumerator = (IDynamicNudgingIconEnumerator) _engine.IconEnumerator;
        }
        
        public async Task NudgeReelAsync(int reel, int offset, IList<int> winTape, Vector2D velocity, CancellationToken token = default)
        {
            var animation = await _uiControlFactory.CreateAndInitializeAsync<Slot221NudgingAnimation>(token:token);
            _nudgingHolder.AddChild(animation);

            // X is the symbol width times the reel index; for example, reel 2 with width 150 sits
            // at 300.
            animation.TransformModel.Position = new Vector2D(_engine.ReelConfig.SymbolSize.X * reel, 0);
            
            _engine.NudgeReel(reel, (uint)offset, winTape, velocity);
            var showAction = animation.ShowAsync();
            // The fire-once subscription removes and disposes the animation a single time, when
            // the show action reports Done.
            EventUtils.SubscribeFireOnceEvent(e => showAction.Done += e, e => showAction.Done -= e, () =>
            {
                _nudgingHolder.RemoveChild(animation, Monosyne.Components.ComponentRemoveMode.Dispose);
            });
            
            await _engine.WaitReelStoppedAsync(reel, token);
            
            await animation.StartActionAsync(showAction, token);
            // Clearing after the animation drops the symbol mappings that the nudge wrote while
            // the reel moved.
            _iconEnumerator.ClearNudgedWinIndexes();
        }
    }
}
