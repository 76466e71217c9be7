/*
 * Supplies shared slot-game building blocks: a typed spin facade, components that feed reel strips
 * into the icon enumerator, icon-ordering comparers, a long-icon line model and slot params,
 * free-spin and reel-spin sound components, a footer placement component and reel/line grid
 * helpers. The icon enumerator components are driven by an environment lifecycle. Load stores the
 * response wrapper, ProcessEnvironment reads machine state and fills the enumerator, and
 * Subscribe/Unsubscribe attach the handlers that swap reel strips when free spins start or stop.
 * The comparers can be chained through CompositeComparer, which makes a later comparer break ties
 * left by an earlier one.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Common.LineModel;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SoundsComponents;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Polyline;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.DeviceInfo;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.SlotUi.Footer;
using Slots.Common.SlotUi.Footer.Portrait;
using Slots.Common.Utils.Machines;

#endregion

namespace TelmeRia.Slot.SlotCommon {
    /// <summary>
    /// Game variant whose spin facade is built for a concrete spin result type instead of the
    /// untyped default.
    /// </summary>
    public class GraphicsSlotGame<TSpinResult> : GraphicsSlotGame
        where TSpinResult : SpinResult {
        public GraphicsSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams) {
        }

        /// <summary>
        /// Created on first access and cached in _spinFacade, so every later read returns the same
        /// facade instance.
        /// </summary>
        protected override SpinFacade SpinFacade => _spinFacade ??= new SpinFacade<TSpinResult>(
            _requestFacade,
            _gameService,
            _respConverter,
            ResponseWrapper
        );
    }

    /// <summary>
    /// Icon enumerator source that takes its reel strips from the game config rather than the
    /// start-game response, and switches strips between regular and free-spin modes.
    /// </summary>
    public class GameConfigIconEnumeratorComponent : IconEnumeratorComponent {
        protected List<List<int>> _regularSpinReels;
        protected List<List<int>> _freeSpinReels;
        protected List<List<int>> _reSpinReels;
        protected readonly IConfigReelsPreparer _reelsPreparer;
        protected TelmeRia.Core.BaseGame.Config.IGameConfig _gameConfig;
        protected IGraphicsSlotParams _slotParams;
        private SlotStateProvider _slotState;
        /// <summary>
        /// Filled from the start response in ProcessEnvironment, then replaced by
        /// CreateInitialReels when PrepareEnumerator runs.
        /// </summary>
        private List<List<int>> _initialReels;

        protected override List<List<int>> GetInitialReels {
            get { return _initialReels; }
        }

        /// <summary>
        /// Picks the free-spin strips whenever the start response reports a non-zero free-spin
        /// total, so a session resumed mid free spins starts on the free-spin strips.
        /// </summary>
        protected override List<List<int>> GetSpinedReels {
            get {
                if (StartGameResponse.TotalFreeSpins != 0) {
                    return _freeSpinReels;
                }

                return _regularSpinReels;
            }
        }

        /// <summary>
        /// With no preparer given, a DefaultConfigReelsPreparer is used, so _reelsPreparer is never
        /// null after construction.
        /// </summary>
        public GameConfigIconEnumeratorComponent(IConfigReelsPreparer reelsPreparer = null) {
            _reelsPreparer = reelsPreparer ?? new DefaultConfigReelsPreparer();
        }

        /// <summary>
        /// Config, params and slot state must be captured and the reels prepared before
        /// base.ProcessEnvironment, because the base call runs PrepareEnumerator, which reads the
        /// prepared strips.
        /// </summary>
        public override void ProcessEnvironment() {
            _initialReels = _responseWrapper.REStartGameResponse.InitialReels;
            _gameConfig = MachineEnvironment.ReelsGame.GameConfig;
            _slotParams = MachineEnvironment.SlotParams;
            _slotState = MachineEnvironment.SlotState;
            PrepareReels();
            base.ProcessEnvironment();
        }

        /// <summary>
        /// Each mode falls back to the next more general config when its own SpinedReels is null.
        /// Free spins fall back to regular and then static, and re-spins to free, regular and then
        /// static. ReSpinConfig alone is null-checked, so it may be absent from the config.
        /// </summary>
        protected virtual void PrepareReels() {
            _regularSpinReels = _reelsPreparer.PrepareReels(
                _gameConfig.RegularSpinConfig.SpinedReels ?? _gameConfig.StaticConfig.SpinedReels,
                _slotParams
            );
            _freeSpinReels = _reelsPreparer.PrepareReels(
                _gameConfig.FreeSpinConfig.SpinedReels ?? _gameConfig.RegularSpinConfig.SpinedReels ??
                _gameConfig.StaticConfig.SpinedReels,
                _slotParams
            );
            _reSpinReels = _reelsPreparer.PrepareReels(
                _gameConfig.ReSpinConfig?.SpinedReels ?? _gameConfig.FreeSpinConfig.SpinedReels ??
                _gameConfig.RegularSpinConfig.SpinedReels ?? _gameConfig.StaticConfig.SpinedReels,
                _slotParams
            );
        }

        /// <summary>
        /// Requires ProcessEnvironment to have run first, since _slotState is only assigned there.
        /// </summary>
        public override void Subscribe() {
            _slotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
            _slotState.StopFreeSpins += OnStopFreeSpins;
        }

        public override void Unsubscribe() {
            _slotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
            _slotState.StopFreeSpins -= OnStopFreeSpins;
        }

        /// <summary>
        /// Leaving free spins restores the regular strips in the enumerator.
        /// </summary>
        protected virtual void OnStopFreeSpins(SpinResponse spinResponse) {
            _iconEnumerator.SetSpinedReels(_regularSpinReels);
        }

        /// <summary>
        /// Entering free spins swaps the enumerator to the free-spin strips prepared earlier.
        /// </summary>
        protected virtual void OnStartGeneralFreeSpins(SpinResponse spinResponse) {
            _iconEnumerator.SetSpinedReels(_freeSpinReels);
        }

        /// <summary>
        /// Sets spined reels before initial reels, the reverse of the base order, after rebuilding
        /// the initial screen from config.
        /// </summary>
        protected override void PrepareEnumerator() {
            _initialReels = CreateInitialReels();
            _iconEnumerator.SetSpinedReels(GetSpinedReels);
            _iconEnumerator.SetInitialReels(GetInitialReels);
        }

        /// <summary>
        /// Builds the first visible screen. The server's initial reels are used as-is unless the
        /// active spin config lists InitialIcons. In that case each cell is replaced by a random
        /// pick from that list, keeping the server grid's shape.
        /// </summary>
        private List<List<int>> CreateInitialReels() {
            var conf      = MachineEnvironment.ReelsGame.GameConfig;
            var sResponse = _responseWrapper.REStartGameResponse;

            // Free-spin config is used when the start response shows free spins still in progress
            // (CurrentFreeSpins above zero).
            var spinConfig = sResponse.CurrentFreeSpins > 0 ? conf.FreeSpinConfig : conf.RegularSpinConfig;

            if (spinConfig.InitialIcons.IsNullOrEmpty()) {
                return _responseWrapper.REStartGameResponse.InitialReels;
            }

            // Unseeded, so the generated screen differs between calls.
            var random = new Random();

            var initialReels = new List<List<int>>();

            // Example: server reels of 5 columns by 3 rows with InitialIcons [2, 7, 9] give 5 new
            // lists of 3 entries, each entry one of 2, 7 or 9.
            foreach (var reel in sResponse.InitialReels) {
                var newReel = new List<int>();
                for (var i = 0; i < reel.Count; i++) {
                    var index = random.Next(spinConfig.InitialIcons.Length);
                    newReel.Add(spinConfig.InitialIcons[index]);
                }

                initialReels.Add(newReel);
            }

            return initialReels;
        }
    }

    /// <summary>
    /// Base enumerator source that hands the start-game response's initial and spined reels to the
    /// machine's icon enumerator.
    /// </summary>
    public class IconEnumeratorComponent : EnvironmentComponents.EnvironmentComponent {
        protected ResponseWrapper _responseWrapper;
        protected IIconEnumerator _iconEnumerator;

        protected virtual List<List<int>> GetInitialReels {
            get { return _responseWrapper.REStartGameResponse.InitialReels; }
        }

        protected virtual List<List<int>> GetSpinedReels {
            get { return _responseWrapper.REStartGameResponse.SpinedReels; }
        }

        /// <summary>
        /// Only keeps the response wrapper. The enumerator itself is fetched later, in
        /// ProcessEnvironment.
        /// </summary>
        public override void Load(LoadContext context) {
            _responseWrapper = context.ResponseWrapper;
        }

        public override void ProcessEnvironment() {
            _iconEnumerator = MachineEnvironment.IconEnumerator;
            PrepareEnumerator();
        }

        /// <summary>
        /// Initial reels are set before spined reels. Subclasses may override this and change both
        /// the order and the sources.
        /// </summary>
        protected virtual void PrepareEnumerator() {
            _iconEnumerator.SetInitialReels(GetInitialReels);
            _iconEnumerator.SetSpinedReels(GetSpinedReels);
        }
    }

    /// <summary>
    /// Orders icons so that those whose Id is in the upper list come after all others. Within the
    /// same group, icons are ordered by position X and then by Y.
    /// </summary>
    internal class DefaultIconsComparer : IComparer<IconsInfo> {
        protected readonly IList<int> _upperDrawOrderIcons;

        public DefaultIconsComparer(IList<int> upperDrawOrderIcons) {
            _upperDrawOrderIcons = upperDrawOrderIcons;
        }

        public virtual int Compare(IconsInfo a, IconsInfo b) {
            var idAContains = _upperDrawOrderIcons.Contains(a.Id);
            var idBContains = _upperDrawOrderIcons.Contains(b.Id);
            if (idAContains == idBContains) {
                return CompareTo(a, b);
            }

            // Example: a is in the list and b is not, so the result is 1 and a sorts after b.
            return idAContains ? 1 : -1;
        }

        /// <summary>
        /// Column-major order: X decides, and Y only breaks ties within the same X.
        /// </summary>
        protected static int CompareTo(IconsInfo a, IconsInfo b) {
            var xResult = a.Position.X.CompareTo(b.Position.X);
            return xResult != 0 ? xResult : a.Position.Y.CompareTo(b.Position.Y);
        }
    }

    /// <summary>
    /// Comparer with a pluggable "special" test. Non-special icons sort before special ones, and a
    /// pair on the same side is resolved by the supplied tie function.
    /// </summary>
    internal class CustomizeableIconComparer : IComparer<IconsInfo> {
        private readonly Func<IconsInfo, bool> _specialCheckFunc;

        private readonly Func<ComparisonInfo, int> _bothSpecialFunc;

        public CustomizeableIconComparer(
            Func<IconsInfo, bool> specialCheckFunc,
            Func<ComparisonInfo, int> bothSpecialFunc
        ) {
            _specialCheckFunc = specialCheckFunc;
            _bothSpecialFunc = bothSpecialFunc;
        }

        /// <summary>
        /// The tie function receives both flags, so it can tell a both-special pair from a
        /// both-ordinary pair.
        /// </summary>
        public int Compare(IconsInfo a, IconsInfo b) {
            var isASpecial = _specialCheckFunc(a);
            var isBSpecial = _specialCheckFunc(b);

            if (isASpecial == isBSpecial) {
                return _bothSpecialFunc(new ComparisonInfo(a, b, isASpecial, isBSpecial));
            }

            if (!isASpecial) {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Tie function ordering by X only, for use as _bothSpecialFunc.
        /// </summary>
        public static int CompareIconsX(ComparisonInfo info) {
            return info.A.Position.X.CompareTo(info.B.Position.X);
        }

        /// <summary>
        /// Tie function ordering by Y only.
        /// </summary>
        public static int CompareIconsY(ComparisonInfo info) {
            return info.A.Position.Y.CompareTo(info.B.Position.Y);
        }

        /// <summary>
        /// Orders two special icons by X and then Y, and treats two ordinary icons as equal (0).
        /// Because of that, the surrounding sort decides the order of ordinary icons.
        /// </summary>
        public static int CompareSpecialIcons(ComparisonInfo info) {
            if (!info.ASpecial) {
                return 0;
            }

            var xComparisonResult = info.A.Position.X.CompareTo(info.B.Position.X);
            return xComparisonResult == 0 ? info.A.Position.Y.CompareTo(info.B.Position.Y) : xComparisonResult;
        }
    }

    /// <summary>
    /// Orders icons by the batch their Id belongs to. Group i in the constructor array becomes rank
    /// i + 1, and ids not in any group keep rank 0, so they sort first.
    /// </summary>
    internal class GroupedByBatchIconComparer : IComparer<IconsInfo> {
        /// <summary>
        /// Indexed by icon Id. It starts with 20 slots and may grow during construction.
        /// </summary>
        private readonly int[] _groupArray = new int[20];

        public GroupedByBatchIconComparer(int[][] groups) {
            for (var i = 0; i < groups.Length; i++) {
                for (var j = 0; j < groups[i].Length; j++) {
                    var index = groups[i][j];
                    if (index >= _groupArray.Length) {
                        // Grows by doubling when an id reaches the current length. Example: id 25
                        // with length 20 resizes the array to 40.
                        Array.Resize(ref _groupArray, _groupArray.Length * 2);
                    }

                    // If an id appears in several groups, the last group assigned wins.
                    _groupArray[index] = i + 1;
                }
            }
        }

        public int Compare(IconsInfo x, IconsInfo y) {
            // An id beyond the table compares as equal to anything, leaving its order to whatever
            // comparer or sort runs next.
            if (x.Id >= _groupArray.Length || y.Id >= _groupArray.Length) {
                return 0;
            }

            return _groupArray[x.Id].CompareTo(_groupArray[y.Id]);
        }
    }

    /// <summary>
    /// Lexicographic chaining: the second comparer is consulted only when the first returns 0.
    /// </summary>
    internal class CompositeComparer<T> : IComparer<T> {
        private readonly IComparer<T> _firstComparer;

        private readonly IComparer<T> _secondComparer;

        public CompositeComparer(IComparer<T> firstComparer, IComparer<T> secondComparer) {
            _firstComparer = firstComparer;
            _secondComparer = secondComparer;
        }

        public int Compare(T x, T y) {
            var result = _firstComparer.Compare(x, y);
            return result != 0 ? result : _secondComparer.Compare(x, y);
        }
    }

    /// <summary>
    /// Pair of icons being compared, plus their precomputed special flags, passed to
    /// CustomizeableIconComparer tie functions.
    /// </summary>
    internal struct ComparisonInfo {
        public readonly IconsInfo A;
        public readonly IconsInfo B;
        public readonly bool ASpecial;
        public readonly bool BSpecial;

        public ComparisonInfo(IconsInfo a, IconsInfo b, bool aSpecial, bool bSpecial) {
            A = a;
            B = b;
            ASpecial = aSpecial;
            BSpecial = bSpecial;
        }
    }

    /// <summary>
    /// Bundle of services and scene references handed to components in Load. GameEnvironment is the
    /// only field left writable after construction.
    /// </summary>
    [Obsolete("Dont use this class, it will be removed")]
    public class LoadContext {
        /// <summary>
        /// Callback that sends a scatter-game request with the chosen selection index and yields
        /// the server's scatter response.
        /// </summary>
        public delegate Task<ScatterResponse> ScatterGameRequestAsync(int selection);

        public readonly ContainerNode GameScene;
        public readonly IGameSession GameSession;
        public readonly BaseReelsGame ReelsGame;
        public readonly IGraphicsSlotParams SlotParams;
        public readonly ResponseWrapper ResponseWrapper;
        public readonly Game Game;
        public readonly IResourceFactory ResourceFactory;
        public readonly ContainerNode Scene;
        public readonly ScatterGameRequestAsync DoScatterRequestAsync;
        public readonly ISlotRequestFacade SlotRequestFacade;
        public readonly IGameService GameService;
        public readonly GameInfo GameInfo;
        public readonly SlotFeatures PluginFeatures;
        public readonly CancellationTokenSource CancellationTokenSource;
        public readonly TickableObject Tickable;
        public readonly ContainerNode SoundsScene;
        public readonly SlotStateProvider SlotState;
        public readonly IKeyValueStorage Storage;
        public readonly IEventAggregator EventAggregator;
        public TelmeRia.Shared.Slot.EnvironmentComponents.MachineEnvironment GameEnvironment;
        public readonly global::ContentSystem.IContentProvider ContentProvider;

        public LoadContext(
            ContainerNode gameScene,
            IGameSession    gameSession,
            BaseReelsGame   reelsGame,
            IGraphicsSlotParams   slotParams,
            ResponseWrapper responseWrapper,
            Game game,
            IResourceFactory resourceFactory,
            ContainerNode scene,
            TickableObject tickable,
            ScatterGameRequestAsync doScatterRequestAsync,
            ISlotRequestFacade requestFacade,
            IGameService gameService,
            GameInfo gameInfo,
            SlotFeatures pluginFeatures,
            ContainerNode soundsScene,
            SlotStateProvider slotState,
            IKeyValueStorage  storage,
            CancellationTokenSource cancellationTokenSource,
            IEventAggregator eventAggregator, 
            global::ContentSystem.IContentProvider contentProvider
        ) {
            GameScene = gameScene;
            GameSession = gameSession;
            ReelsGame = reelsGame;
            SlotParams = slotParams;
            ResponseWrapper = responseWrapper;
            Game = game;
            ResourceFactory = resourceFactory;
            Scene = scene;
            DoScatterRequestAsync = doScatterRequestAsync;
            SlotRequestFacade = requestFacade;
            GameService = gameService;
            GameInfo = gameInfo;
            PluginFeatures = pluginFeatures;
            CancellationTokenSource = cancellationTokenSource;
            Tickable = tickable;
            SoundsScene = soundsScene;
            SlotState = slotState;
            Storage = storage;
            EventAggregator = eventAggregator;
            ContentProvider = contentProvider;
        }
    }

    /// <summary>
    /// Line model for long icons. Symbol bounds are looked up by icon index alone, ignoring the
    /// reel, except for expanded wild draw ids, which use the base reel-aware bounds.
    /// </summary>
    internal class LongIconsLineModel : DefaultLineModel {
        public LongIconsLineModel(
            PolylineSheet linesData,
            PolylineSheet symbolsBoundData,
            PolylineSheet reelsBoundData,
            float lineWidth,
            List<int> expandedWilds = null
        ) : base(linesData, symbolsBoundData, reelsBoundData, lineWidth) {
            ExpandedWilds = expandedWilds;
        }

        private List<int> ExpandedWilds;

        /// <summary>
        /// Returns the bound stored for this icon index, whatever the reel index.
        /// </summary>
        public override ColoringLine GetReelBoundLine(int reelIndex, int icon) {
            return _drawableSymbolsBound[icon];
        }

        public override PolylinePoints GetReelBoundLineData(int reelIndex, int icon) {
            return _symbolsBoundData.Lines[icon];
        }


        /// <summary>
        /// Overload, not an override, so it is reached only through a LongIconsLineModel reference.
        /// A draw id listed in ExpandedWilds takes the base model's reel-based bound.
        /// </summary>
        public ColoringLine GetReelBoundLine(int reelIndex, int icon, int expandedDrawId) {
            if (ExpandedWilds != null && ExpandedWilds.Contains(expandedDrawId)) {
                return base.GetReelBoundLine(reelIndex, icon);
            }

            return _drawableSymbolsBound[icon];
        }

        /// <summary>
        /// Same selection rule as the three-argument GetReelBoundLine, applied to the raw polyline
        /// points.
        /// </summary>
        public PolylinePoints GetReelBoundLineData(int reelIndex, int icon, int expandedDrawId) {
            if (ExpandedWilds != null && ExpandedWilds.Contains(expandedDrawId)) {
                return base.GetReelBoundLineData(reelIndex, icon);
            }

            return _symbolsBoundData.Lines[icon];
        }
    }

    /// <summary>
    /// Slot params for long-icon games. They build the long-icon line model and enumerator, and
    /// shift the reels vertically by whole symbol heights.
    /// </summary>
    public class LongIconsSlotParams : DefaultGraphicsSlotParams {
        /// <summary>
        /// Draw ids passed to the line model provider. These ids get reel-based bounds instead of
        /// per-icon bounds.
        /// </summary>
        public List<int> ExpandedWilds;
        public int OffSet { get; set; }

        /// <summary>
        /// The provider is stored in _lineModelProvider before the model is created from it.
        /// </summary>
        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory) {
            _lineModelProvider = new LongIconsLineModelProvider(ExpandedWilds);
            return _lineModelProvider.Create(scene, resourceFactory, ResourceConvention);
        }

        public override IIconEnumerator CreateIconEnumerator() {
            return new LongIconEnumerator(ReelCount, LineCount, LongIcons);
        }

        /// <summary>
        /// Moves the reels up by OffSet symbol heights. Example: SymbolSize.Y of 200 and OffSet of
        /// 2 give an offset of (0, -400).
        /// </summary>
        public override IReelsConfig CreateReelConfig(GameComponent so) {
            var reelConfig = base.CreateReelConfig(so) as DefaultReelsConfig;
            reelConfig.Offset = new Vector2D(0, -reelConfig.SymbolSize.Y * OffSet);
            return reelConfig;
        }
    }

    /// <summary>
    /// Free-spin background music with one sound per free-spin mode. It remembers which sound is
    /// playing so that only that one is stopped.
    /// </summary>
    internal class MultiFreeSpinsBgSoundComponent : AlternativeFreeSpinsBgSoundComponent {
        /// <summary>
        /// Sentinel meaning no free-spin sound is playing.
        /// </summary>
        private const int UnactiveIndex = -1;

        private int _activeSoundIndex = UnactiveIndex;

        public MultiFreeSpinsBgSoundComponent(string[] freeSpinSoundNames) : base(freeSpinSoundNames) { }

        /// <summary>
        /// Stops the current sound first, so switching modes never leaves two background tracks
        /// playing at once.
        /// </summary>
        public override void StartFreeSpinsSound(int freeSpinModeId) {
            StopFreeSpinsBgSound();
            PlaySound(_playSoundState, freeSpinModeId);
        }

        /// <summary>
        /// Plays the first sound and marks index 0 as active. It is also the fallback for an
        /// unknown mode.
        /// </summary>
        public override void PlayFreeSpinsBgSound() {
            _freeSpinSounds[0].PostStateMachineEvent(_playSoundState);
            _activeSoundIndex = 0;
        }

        /// <summary>
        /// Example: with 3 sounds, a mode id of 5 or -1 plays sound 0, and a mode id of 2 plays
        /// sound 2.
        /// </summary>
        protected override void PlaySound(string soundState, int soundIndex) {
            if (soundIndex < 0 || soundIndex >= _freeSpinSounds.Length) {
                PlayFreeSpinsBgSound();
                return;
            }

            _freeSpinSounds[soundIndex].PostStateMachineEvent(soundState);
            _activeSoundIndex = soundIndex;
        }

        /// <summary>
        /// Does nothing when nothing is active, and resets to the sentinel so that a second stop is
        /// harmless.
        /// </summary>
        protected override void StopFreeSpinsBgSound() {
            if (_activeSoundIndex != UnactiveIndex) {
                _freeSpinSounds[_activeSoundIndex].PostStateMachineEvent(_stopSoundState);
                _activeSoundIndex = UnactiveIndex;
            }
        }
    }

    /// <summary>
    /// Popup sender that skips the free-spin popup in some cases and resumes the state machine
    /// directly instead.
    /// </summary>
    internal class NoAdditionalPopupEventSenderComponent : Shared.Slot.SlotEventSenders.PopupEventSenderComponent {
        protected override void OnStartFreeSpinPopup(SpinResponse current, SpinResponse previous) {
            var totalFreeSpins = CalculateFreeSpinsQuantity(current, previous);
            // Because && binds tighter than ||, the popup is skipped when the computed quantity is
            // below CurrentFreeSpins. It is also skipped when the quantity is at most
            // CurrentFreeSpins and the previous response already had free spins. Example: quantity
            // 10, CurrentFreeSpins 10 and previous CurrentFreeSpins 3 skip the popup, while the
            // same values with no previous response show it.
            if (totalFreeSpins < current.CurrentFreeSpins
                || totalFreeSpins <= current.CurrentFreeSpins
                && previous != null
                && previous.CurrentFreeSpins > 0
            ) {
                // The state machine must be resumed here, since the base popup path that would
                // otherwise continue the flow is not taken.
                GameStateMachine.Resume();
                return;
            }

            base.OnStartFreeSpinPopup(current, previous);
        }
    }

    /// <summary>
    /// Reel-spin sounds with several alternative start-spin sounds, rotated between manual spins.
    /// </summary>
    internal class NReelSpinSoundComponent : SpinSoundModelsComponent {
        private readonly int _regularSoundsCount;
        private NSoundsReelSoundModel _soundModel;

        public NReelSpinSoundComponent(int soundsCount) {
            _regularSoundsCount = soundsCount;
        }

        /// <summary>
        /// Hooked to MakeRequest entering, so the start sound rotates on each manual spin request
        /// and stays fixed during autospins and free spins.
        /// </summary>
        private void MakeRequestOnEntering() {
            if (!MachineEnvironment.SlotState.IsAutospins && !MachineEnvironment.SlotState.IsFreespins) {
                _soundModel.SwitchSound();
            }
        }

        /// <summary>
        /// Collects the nodes named REEL_SPIN followed by _0 up to _(count-1) from the sounds
        /// scene. The first collected sound doubles as the model's default start sound.
        /// </summary>
        protected override IReelSoundModel CreateRegularSoundModel(
            ISoundPlayerWrapper reelStop,
            ISoundPlayerWrapper slotStart,
            ISoundPlayerWrapper win,
            ISoundPlayerWrapper[] anticipatorsSound,
            ISoundPlayerWrapper speedUp
        ) {
            var sounds = new List<ISoundPlayerWrapper>();
            for (var i = 0; i < _regularSoundsCount; i++) {
                var sound = _soundsScene.BfSearch($"{REEL_SPIN}_{i}").FindByType<GameComponent>().First();
                if (sound != null) {
                    sounds.Add(SoundPlayerWrapperBuilder.ToSoundWrapper(sound));
                }
            }

            _soundModel = new NSoundsReelSoundModel(
                reelStop,
                sounds,
                win,
                anticipatorsSound,
                speedUp,
                sounds.First()
            );
            return _soundModel;
        }

        public override void Subscribe() {
            GameStateMachine.MakeRequest.Entering += MakeRequestOnEntering;
        }

        public override void Unsubscribe() {
            GameStateMachine.MakeRequest.Entering -= MakeRequestOnEntering;
        }
    }

    /// <summary>
    /// Reel sound model that picks its start-spin sound from a rotating list. The base default
    /// start sound is the fallback for an index out of range.
    /// </summary>
    internal class NSoundsReelSoundModel : DefaultReelSoundModel {
        private readonly ISoundPlayerWrapper[] _startSpin;
        /// <summary>
        /// Starts at 0, so the first spin uses the first listed sound.
        /// </summary>
        private int _index;

        public NSoundsReelSoundModel(
            ISoundPlayerWrapper stopReel,
            IEnumerable<ISoundPlayerWrapper> startSpin,
            ISoundPlayerWrapper win,
            IList<ISoundPlayerWrapper> anticipators,
            ISoundPlayerWrapper speedUp,
            ISoundPlayerWrapper defaultStart
        ) : base(stopReel, defaultStart, win, anticipators, speedUp) {
            _startSpin = startSpin.ToArray();
        }

        public override ISoundPlayerWrapper GetStartSpinSound() {
            if (_index < 0 || _index >= _startSpin.Length) {
                return base.GetStartSpinSound();
            }

            return _startSpin[_index];
        }

        /// <summary>
        /// Stops the current start sound before advancing, then wraps around. Example with 3
        /// sounds: 0, 1, 2, 0.
        /// </summary>
        public void SwitchSound() {
            GetStartSpinSound().Stop();
            _index = (_index + 1) % _startSpin.Length;
        }
    }

    /// <summary>
    /// Holds one Awaiter that is consumed by whichever of WaitAsync, AddRef or Release runs first.
    /// Later calls do nothing until Reset supplies a new one.
    /// </summary>
    public class OnceDisposableAwaiter {
        private Awaiter _awaiter;

        public void Reset(Awaiter awaiter) {
            _awaiter = awaiter;
        }

        /// <summary>
        /// The field is cleared before awaiting, so a concurrent or repeated call does not await
        /// the same awaiter again.
        /// </summary>
        public async Task WaitAsync() {
            var awaiter = _awaiter;
            _awaiter = null;
            if (awaiter != null) {
                await awaiter.Task;
            }
        }

        /// <summary>
        /// Like Release, this consumes the stored awaiter, so a following WaitAsync will not wait
        /// on it.
        /// </summary>
        public void AddRef() {
            var awaiter = _awaiter;
            _awaiter = null;
            awaiter?.AddRef();
        }

        public void Release() {
            var awaiter = _awaiter;
            _awaiter = null;
            awaiter?.Release();
        }
    }

    [Obsolete("Should be removed when in FooterInSlotPortrait asset will be added a layout")]
    internal class PortraitFooterBottomAlignedComponent : PortraitFooterComponent {
        public override void Load(LoadContext context) {
            base.Load(context);
            Align();
        }

        /// <summary>
        /// Quits silently unless the game is a SlotsGame and the footer is a portrait control.
        /// Example: projection height 1920, footer height 300 and bottom inset 40 give Y = 1580.
        /// </summary>
        private void Align() {
            var game = MachineEnvironment.Game as SlotsGame;
            if (game == null) {
                return;
            }

            var footer = _footer.SlotFooter as FooterPortraitUiControl;
            if (footer == null) {
                return;
            }

            var size               = footer.GetNodeFullSize();
            var portraitProjection = game.ScreenManager.PortraitProjection;
            var cutout             = game.GameView.CurrentDisplayMode.Cutout;
            footer.TransformModel.Position =
                new Vector2D(0, portraitProjection.Height - size.Height - cutout.SafeInsetBottom);
            // On iPad the footer is moved further down by half of its bounds height.
            if (Shared.Utils.IsIPad) {
                footer.TransformModel.PositionY += _footer.SlotFooter.FooterBounds.BoundingRect.Height * 0.5f;
            }
        }
    }

    /// <summary>
    /// Footer component that builds the portrait footer UI and the PortraitFooter controller around
    /// it.
    /// </summary>
    internal class PortraitFooterComponent : FooterWithTotalWinComponent {
        protected override ISlotFooter CreateFooterScene() {
            return MachineEnvironment.UiFactory.CreateAndInitialize<FooterPortraitUiControl>();
        }

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene) {
            // Side effect: the slot params switch to big-button footers whenever this footer is
            // created.
            MachineEnvironment.SlotParams.FooterType = FooterType.BigButtons;
            return PostConstructionFactory.Create<PortraitFooter, ISlotFooter>(
                () => new PortraitFooter(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator),
                footerScene
            );
        }
    }

    /// <summary>
    /// Converts reel grids between a line-major layout (one list per row) and a reel-major layout
    /// (one list per reel) by transposition.
    /// </summary>
    internal class ReelsProbe {
        /// <summary>
        /// Example: rows [[1,2,3],[4,5,6]] with reelCount 3 give reels [[1,4],[2,5],[3,6]]. Each
        /// row must hold at least reelCount entries, and null or empty input yields null.
        /// </summary>
        public static List<List<int>> ToReelLine(List<List<int>> lineReel, int reelCount) {
            if (lineReel == null || lineReel.Count == 0) {
                return null;
            }

            var reelLine = new List<List<int>>(reelCount);

            for (var i = 0; i < reelCount; i++) {
                var lineCount = lineReel.Count;
                var reel = new List<int>(lineCount);
                reelLine.Add(reel);
                for (var k = 0; k < lineCount; k++) {
                    reel.Add(lineReel[k][i]);
                }
            }

            return reelLine;
        }

        /// <summary>
        /// Inverse of ToReelLine, where the inner length of the first reel gives the number of
        /// rows. Example: [[1,4],[2,5],[3,6]] gives [[1,2,3],[4,5,6]]. Null or empty input yields
        /// null.
        /// </summary>
        public static List<List<int>> ToLineReel(List<List<int>> reelLine) {
            if (reelLine == null || reelLine.Count == 0) {
                return null;
            }

            var lineReel = new List<List<int>>();
            var reelsCount = reelLine[0].Count;
            for (var i = 0; i < reelsCount; i++) {
                var line = new List<int>();
                for (var k = 0; k < reelLine.Count; k++) {
                    line.Add(reelLine[k][i]);
                }

                lineReel.Add(line);
            }

            return lineReel;
        }

        /// <summary>
        /// Pairwise scan that returns true on the first shared value. It returns false if either
        /// sequence is null or empty, and the second sequence is enumerated once per element of the
        /// first.
        /// </summary>
        public static bool HasIntersection(IEnumerable<int> firstArray, IEnumerable<int> secondArray) {
            if (firstArray != null && secondArray != null) {
                foreach (var row in firstArray) {
                    foreach (var next in secondArray) {
                        if (row == next) {
                            return true;
                        }
                    }
                }
            }


            return false;
        }
    }
}
