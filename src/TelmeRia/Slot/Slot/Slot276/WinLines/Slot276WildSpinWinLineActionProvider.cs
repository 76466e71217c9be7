/*
 * Builds the wild-reel free spin win presentation. GetAction asks MultiEngineUtils to build one
 * Slot276FreeSpinWildLineAction per reel engine and run them in parallel. Each one takes its
 * engine's win lines and view reels from the response holder, its engine's free spin config, a win
 * sound, and the scene holder found for that engine index. Actions are built fresh on each call,
 * so they use the response held at that moment.
 */
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using TelmeRia.Slot.Slot.Slot276.Characters.Cleo;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    /// <summary>
    /// Wild-reel free spin provider: builds one wild line action per reel engine and runs them in
    /// parallel.
    /// </summary>
    public class Slot276WildSpinWinLineActionProvider : ISlotActionProvider<WinLineActionType>
    {
        private readonly IReelSoundModel _soundModel;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IMultiEngineSlotParams _multiSlotParams;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly Slot276WildReelDataProvider _dataProvider;
        private readonly Slot276WildReelController _wildReels;
        /// <summary>
        /// Reports the same type as Slot276FreeSpinWinLineActionProvider, so both providers are
        /// registered under FreeSpin.
        /// </summary>
        public WinLineActionType ActionType => WinLineActionType.FreeSpin;
        public Slot276WildSpinWinLineActionProvider(IMultiEngineResponseHolder responseHolder, IMultiEngineSlotParams multiSlotParams, ISlotSceneProvider slotSceneProvider, 
            IMultiReelEngine multiReelEngines, IReelSoundModel soundModel, IMultiGameConfig multiGameConfig, Slot276WildReelDataProvider dataProvider, Slot276WildReelController wildReels)
        {
            _responseHolder = responseHolder;
            _multiGameConfig = multiGameConfig;
            _multiSlotParams = multiSlotParams;
            _multiReelEngines = multiReelEngines;
            _slotSceneProvider = slotSceneProvider;
            _dataProvider = dataProvider;
            _soundModel = soundModel;
            _wildReels = wildReels;
        }
        public AbstractIntervalAction GetAction()
        {
            // Index i must be valid for SubWinLines, SubViewReels, GameConfigs and Params, or
            // CreateAction throws.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_multiReelEngines.ReelEngines, CreateAction);
        }
        /// <summary>
        /// All engines share the same wild reel data provider and controller.
        /// </summary>
        private Slot276FreeSpinWildLineAction CreateAction(int i)
        {
            // GetWinSound is called once per engine. The wild reel data is read later, when each
            // action builds.
            return new Slot276FreeSpinWildLineAction(_multiReelEngines.ReelEngines[i], _responseHolder.SubWinLines[i],
                _responseHolder.SubViewReels[i], _multiGameConfig.GameConfigs[i].FreeSpinConfig, _soundModel.GetWinSound(),
                GetObjectsToScale(i), _dataProvider, _wildReels);
        }
        /// <summary>
        /// Same holder lookup as the other providers: the name format is filled with the engine id.
        /// </summary>
        private GameComponent GetObjectsToScale(int engineId)
        {
            // String.Format fills a {0} placeholder in the holder name with the engine id, so
            // engine 1 looks up the name with 1 in place of {0}.
            return _slotSceneProvider.SlotScene.FindById<GameComponent>(
                string.Format(_multiSlotParams.Params[engineId].ResourceConvention.AnimIconHolderName, engineId));
        }
    }
}
