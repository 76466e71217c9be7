/*
 * Plays the free-spin win-line animation on all reel engines in parallel, with no box-scaling
 * phase before it. The action factory gets each engine index from MultiEngineUtils. It pairs that
 * engine with its win lines, render object and free-spin config, all taken from index-aligned
 * collections, plus the shared line model and the win sound. It reports the same FreeSpinLine
 * action type as the box variant.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinLineAnimationProvider : ISlotActionProvider<WinLineActionType>
    {
	    private readonly IMultiEngineResponseHolder _responseHolder;
	    private readonly IMultiReelEngine _multiReelEngines;
	    private readonly IMultiGameConfig _multiGameConfig;
	    private readonly ILineModelProvider _lineModelProvider;
	    private readonly IMultiEngineReelsLinesObject _multiEngineReelsLinesObject;
	    private readonly IReelSoundModel _soundModel;
	    public Slot277FreeSpinLineAnimationProvider(IMultiEngineResponseHolder responseHolder, 
		    IMultiReelEngine multiReelEngines,
		    IMultiGameConfig multiGameConfig, 
		    ILineModelProvider lineModelProvider, 
		    IMultiEngineReelsLinesObject multiEngineReelsLinesObject, 
		    IReelSoundModel soundModel)
	    {
		    _responseHolder = responseHolder;
		    _multiReelEngines = multiReelEngines;
		    _multiGameConfig = multiGameConfig;
		    _lineModelProvider = lineModelProvider;
		    _multiEngineReelsLinesObject = multiEngineReelsLinesObject;
		    _soundModel = soundModel;

	    }
        public WinLineActionType ActionType => WinLineActionType.FreeSpinLine;

        public AbstractIntervalAction GetAction()
        {
	        // SubWinLines, MultiLinesRenderObjects and GameConfigs are read at index i, so each
	        // must have an entry for every engine. The win sound is fetched separately for each
	        // engine's action.
	        return MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines,
		        i => new FreeSpinLineAction(_multiReelEngines.ReelEngines[i],
			        _responseHolder.SubWinLines[i],
			        _lineModelProvider.LineModel,
			        _multiEngineReelsLinesObject.MultiLinesRenderObjects[i],
			        _multiGameConfig.GameConfigs[i].FreeSpinConfig,
			        _soundModel.GetWinSound()));
        }
    }
}
