/*
 * Handles slot 238's scatter wins. The component finds this spin's Special landing icons and gives
 * their cells to one scatter line action per engine, all run in parallel. Each action plays the
 * usual scatter lines. When such cells exist, it then hides the sticky layer, animates the icons
 * under it with their sound and shows the stickies again, all through event aggregator messages.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot238.Config;
using TelmeRia.Slot.Slot.Slot213.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238ScatterAnimationComponent : Slot213ScatterAnimationComponent
    {
        /// <summary>
        /// Read on every scatter win for its Special landing icon ids.
        /// </summary>
        private readonly Slot238Config _customConfig;

        public Slot238ScatterAnimationComponent(
            IList<ILandingAnimator> landingAnimators, 
            Slot238Config customConfig
        ) : base(landingAnimators)
        {
            _customConfig = customConfig;
        }
        
        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // The Special landing icons act as sticky substitutes; their positions are taken from
            // this spin's response.
            var substituteStickyIconIndexes = _customConfig.LandingIcons[LandingIconType.Special];
            // The cells of every Special icon on this spin's reels. The same list goes to every
            // engine's action, and an empty one makes those actions fall back to the plain scatter
            // lines.
            var substituteStickyIconPositionList = response.FindIcons(substituteStickyIconIndexes);
            // Only the first Special id's sound is used. At least one Special id must be
            // configured, since First throws on an empty list.
            var iconAnimationSound = MachineEnvironment.ReelEngine.IconModel
                .GetIconSound(substituteStickyIconIndexes.First());
            // One action per engine, all started together. Each gets its own sub view reels, sub
            // win lines, line model, line renderer and that engine's scatter icon ids.
            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i => new Slot238ScatterLineAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _slotParams.MultiLineModels[i],
                    _linesRenderObjects[i],
                    _slotState.GetSpinConfig(_gameConfigs[i]),
                    "repeated",
                    GetRegularSoundModel().GetWinSound(),
                    GetRegularSoundModel().GetStartSpinSound(),
                    _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex),
                    substituteStickyIconPositionList,
                    MachineEnvironment.EventAggregator,
                    MachineEnvironment.ReelEngine,
                    iconAnimationSound
                )
            );
        }
    }

    internal class Slot238ScatterLineAction : ScatterLineAction
    {
        /// <summary>
        /// The cells of the sticky substitutes on the reels. Their count chooses between the plain
        /// animation and the extended series.
        /// </summary>
        private readonly IList<IconIndex> _substituteIconIndexes;
        private readonly IEventAggregator _eventAggregator;
        private readonly ReelEngine _reelEngine;
        private readonly ISoundPlayerWrapper _iconAnimationSound;

        public Slot238ScatterLineAction(
            ReelEngine engine, 
            List<List<int>> viewReels,
            IEnumerable<Line> winLines, 
            ILineModel lineModel, 
            IReelsLinesObject lineRenderer, 
            ISpinConfig config, 
            string animation,
            ISoundPlayerWrapper winLinesSound, 
            ISoundPlayerWrapper spinSound, 
            IEnumerable<int> scatterIcons,
            IList<IconIndex> substituteIconIndexes, 
            IEventAggregator eventAggregator,
            ReelEngine reelEngine,
            ISoundPlayerWrapper iconAnimationSound
        ) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound,
            scatterIcons)
        {
            _substituteIconIndexes = substituteIconIndexes;
            _eventAggregator = eventAggregator;
            _reelEngine = reelEngine;
            _iconAnimationSound = iconAnimationSound;
        }

        /// <summary>
        /// Builds either the base animation alone or a four-step series around it. The hide and
        /// reshow messages go out only when their steps run, through SendMessageAsync, which is not
        /// awaited, so the next step does not wait for their handlers.
        /// </summary>
        protected override AbstractIntervalAction Build()
        {
            // With no sticky substitutes on the reels, the plain scatter line animation runs.
            if (_substituteIconIndexes.Count == 0)
            {
                return base.Build();
            }
            
            // Sent at once, before the series begins, so the sticky icons show while the scatter
            // lines play.
            _eventAggregator.SendMessage(new Slot238ShowStickyIconsEvent());
            // The icons' anim and the sound start together as one step.
            var iconAnimation = new ParallelInterval(
                _reelEngine.GetIconAnimation(_substituteIconIndexes, "anim"),
                new FuncIntervalAction(
                    () => { _iconAnimationSound.Play(); }
                )
            );
            // The order is: win lines, then hide the stickies, then animate the real icons under
            // them, then show the stickies again. Hiding them first keeps the sticky layer from
            // covering the icon animation.
            return new SeriesAction(
                new List<AbstractIntervalAction>
                {
                    base.Build(),
                    new FuncIntervalAction(
                        () => { _eventAggregator.SendMessageAsync(new Slot238HideStickyIconsEvent()); }
                    ),
                    iconAnimation,
                    new FuncIntervalAction(
                        () => { _eventAggregator.SendMessageAsync(new Slot238ShowStickyIconsEvent()); }
                    )
                }
            );
        }
    }
}
