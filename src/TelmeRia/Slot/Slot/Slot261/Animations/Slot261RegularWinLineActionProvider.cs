/*
 * Supplies the win-line action for regular spins by reusing the Slot236RegularSpinLineAction type.
 * It passes in the current response's reels and win lines, the regular spin config, the wild,
 * bonus and scatter icon ids from the slot params facade, the win sound and the overlapping-icons
 * controller.
 */
using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Shared.Slot.SlotCommon.SlotParams;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot236.Animations;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot261.Animations
{
    public class Slot261RegularWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ILineModelProvider _lineModelProvider;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IGameConfig _gameConfig;
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;
        private readonly SlotParamsFacade _paramsFacade;
        private readonly IReelSoundModel _soundModel;
        
        /// <summary>
        /// Registered under the Regular action type, alongside the AutoSpin provider for the same
        /// action family.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.Regular;

        public Slot261RegularWinLineActionProvider(IReelEngine reelEngine, IResponseProvider<SpinResponse> responseProvider,
            ILineModelProvider lineModelProvider, IReelsLinesObject lineRenderer, IGameConfig gameConfig,
            ReelEngineOverlappingIconsController overlappingIconsController, SlotParamsFacade paramsFacade,
            IReelSoundModel soundModel)
        {
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            _lineModelProvider = lineModelProvider;
            _lineRenderer = lineRenderer;
            _gameConfig = gameConfig;
            _overlappingIconsController = overlappingIconsController;
            _paramsFacade = paramsFacade;
            _soundModel = soundModel;
        }

        public AbstractIntervalAction GetAction()
        {
            // The response is read once, so the view reels and win lines given to the action come
            // from the same spin even if the provider's current response changes later.
            var response = _responseProvider.Current;

            // The "repeated" string is passed through as it stands. The three icon id collections
            // are converted with ToListOrSelf before being handed over, and the action receives
            // its own copy of each id set in the order wild, bonus, scatter.
            return new Slot236RegularSpinLineAction(_reelEngine, response.ViewReels, response.WinLines,
                _lineModelProvider.LineModel, _lineRenderer, _gameConfig.RegularSpinConfig,
                "repeated", _paramsFacade.WildIconIds.ToListOrSelf(), 
                _paramsFacade.BonusIconIds.ToListOrSelf(), _paramsFacade.ScatterIconIds.ToListOrSelf(), 
                _soundModel.GetWinSound(), _overlappingIconsController);
        }
    }
}
