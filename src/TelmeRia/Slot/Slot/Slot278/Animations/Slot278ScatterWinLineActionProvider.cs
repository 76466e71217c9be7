/*
 * Supplies the GivePrizePage win action for one engine of a multi-engine slot. It is a
 * ScatterLineAction built from that engine's reels, view reels, win lines, line model and regular
 * spin config. The action is drawn with the shared line renderer and played with both the win and
 * start-spin sounds.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot278.Animations
{
    /// <summary>
    /// The scatter win that gives the respins prize page: on the one reel engine (the int the
    /// builder passes) the scatter icons of the given ids are framed and play with the win sound.
    /// </summary>
    public class Slot278ScatterWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IReelSoundModel _soundModel;
        private readonly IList<int> _scatterIcons;
        /// <summary>
        /// Indexes every per-engine list below alike; each must have an entry at this index.
        /// </summary>
        private readonly int _engineIndex;

        public WinLineActionType ActionType => WinLineActionType.GivePrizePage;

        public Slot278ScatterWinLineActionProvider(IMultiEngineResponseHolder responseHolder, IMultiReelEngine multiReelEngines, IMultiGameConfig multiGameConfig,
            IMultiEngineSlotParams multiSlotParams, IReelsLinesObject lineRenderer, IReelSoundModel soundModel, IList<int> scatterIcons, int engineIndex)
        {
            _responseHolder = responseHolder;
            _multiReelEngines = multiReelEngines;
            _multiGameConfig = multiGameConfig;
            _multiSlotParams = multiSlotParams;
            _lineRenderer = lineRenderer;
            _soundModel = soundModel;
            // Stored as given; the same list instance reaches every action this provider builds.
            _scatterIcons = scatterIcons;
            _engineIndex = engineIndex;
        }

        public AbstractIntervalAction GetAction()
        {
            // Built afresh on each call from the holder's current view reels and win lines. The
            // regular spin config is used, and the string repeated is passed as is.
            return new ScatterLineAction(_multiReelEngines.ReelEngines[_engineIndex], _responseHolder.SubViewReels[_engineIndex],
                _responseHolder.SubWinLines[_engineIndex], _multiSlotParams.MultiLineModels[_engineIndex], _lineRenderer,
                _multiGameConfig.GameConfigs[_engineIndex].RegularSpinConfig, "repeated", _soundModel.GetWinSound(),
                _soundModel.GetStartSpinSound(), _scatterIcons);
        }
    }
}
