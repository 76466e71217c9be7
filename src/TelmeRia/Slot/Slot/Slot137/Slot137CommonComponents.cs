/*
 * Holds the Slot137 wiring pieces: the names of the respin counter panel and its states, a test
 * for which reel engines are respin engines, a component that turns an extra animation reel engine
 * on and off and copies result reels onto engines, JSON-loaded timing config, shared icon and
 * engine constants, a denomination rule, free-spin background switching, cash icon registration,
 * and the start-game response conversion. Several pieces share the engine indexes in
 * Slot137Constants: the respin helper and the animation component both treat indexes 0 and 4 as
 * the regular and animation engines. On start-game conversion, the two response modifiers run only
 * when the game resumes inside a respin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Newtonsoft.Json.Linq;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using JsonUtils = TelmeRia.Shared.Slot.Config.NRE.JsonUtils;

namespace TelmeRia.Slot.Slot.Slot137
{
    /// <summary>
    /// Fixed scene names and state-machine states for the respin counter panel. PanelName and the
    /// show, hide, recovery and update states are virtual so a subclass can rename them.
    /// CounterTextName, PanelCompletedState and PanelUpdateSoundName cannot be overridden.
    /// </summary>
    public class Slot137RespinCounterNameConvention : ISlot137RespinCounterNameConvention
    {
        public virtual string PanelName
        {
            get { return "respin_panel"; }
        }

        public string CounterTextName
        {
            get { return "respin_txt"; }
        }

        public virtual string PanelShowState
        {
            get { return "respin"; }
        }

        public virtual string PanelHideState
        {
            get { return "default"; }
        }

        public virtual string PanelRecoveryState
        {
            get { return "respin_recovery"; }
        }

        public string PanelCompletedState
        {
            get { return "completed"; }
        }

        public virtual string PanelUpdateState
        {
            get { return "respin_update"; }
        }

        public string PanelUpdateSoundName
        {
            get { return "respin_box_text_change"; }
        }
    }

    /// <summary>
    /// Treats every engine index except the regular and animation engines as a respin engine. For
    /// example, 1, 2 and 3 give true, 0 and 4 give false, and any index above 4 also gives true.
    /// </summary>
    internal class Slot137RespinHelper : IRespinHelper
    {
        public bool IsRespinEngine(int index)
        {
            return index != Slot137Constants.RegularEngineIndex && index != Slot137Constants.AnimEngineIndex;
        }
    }

    /// <summary>
    /// Shows the animation reel engine on winning spins outside respins, and refreshes the stopped
    /// symbols of the animation or regular engine from the current response.
    /// </summary>
    public class Slot137AnimReelEngineComponent : SlotComponent, IRunnerComponent, ISlot137AnimReelEngine
    {
        /// <summary>
        /// Index into ReelEngines of the engine that is shown only while a win is displayed;
        /// defaults to 4.
        /// </summary>
        protected readonly int AnimEngineIndex;
        protected ReadOnlyCollection<ReelEngine> ReelEngines;

        /// <summary>
        /// Component index of the drawable value, looked up once and reused on every engine in
        /// SetViewReels.
        /// </summary>
        private Index _drawIndex;
        private readonly int _regularEngineIndex;

        public Slot137AnimReelEngineComponent(int animEngineIndex = Slot137Constants.AnimEngineIndex,
            int regularEngineIndex = Slot137Constants.RegularEngineIndex)
        {
            AnimEngineIndex = animEngineIndex;
            _regularEngineIndex = regularEngineIndex;
        }

        /// <summary>
        /// Requires the machine environment to be a MultiEngineMachineEnvironment; the cast throws
        /// otherwise. Must run before Run or the enable and disable actions execute, because those
        /// use ReelEngines and _drawIndex.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            // The drawable index comes from the primary reel engine's entity engine but is applied
            // to entities of other engines too, so all engines must share this component layout.
            _drawIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(global::ReelsEngine.Components.ComponentNames.DrawableIndex);
            ReelEngines = environment.MultiReelEngines.ReelEngines;
        }

        /// <summary>
        /// Each read builds a new action. The IsAvailable check runs when the action executes, not
        /// when the property is read, so it sees the spin result current at that moment.
        /// </summary>
        public virtual AbstractIntervalAction DisableAnimEngine
        {
            get
            {
                return new FuncIntervalAction(
                    () =>
                    {
                        if (IsAvailable) 
                            SetActiveAnimEngine(false);
                    });
            }
        }

        public AbstractIntervalAction EnableAnimEngine
        {
            get
            {
                return new FuncIntervalAction(
                    () =>
                    {
                        if (IsAvailable)
                            SetActiveAnimEngine(true);
                    });
            }
        }

        /// <summary>
        /// True only when the spin result exists, has at least one win line that is a numbered line
        /// (lineId above 0) or a scatter, and reSpinCount is 0. A null result, a null or empty
        /// winLines list, or lines that are only lineId 0 without scatter all give false. So does
        /// any win during a respin.
        /// </summary>
        protected virtual bool IsAvailable
        {
            get
            {
                var result = MachineEnvironment.ResponseWrapper.SpinResult;
                if (result?.winLines != null)
                {
                    if (result.winLines.Any(line => line.lineId > 0 || line.scatter))
                        return result.reSpinCount == 0;
                }
                return false;
            }
        }

        /// <summary>
        /// The two checks are independent. A winning non-respin stop shows the animation engine
        /// with the current reels.
        /// </summary>
        public virtual void Run(Awaiter<bool> awaiter)
        {
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var prevResponse = GameStateMachine.Stop.PreviousResponse;

            if (IsAvailable)
            {
                SetViewReels(ReelEngines[AnimEngineIndex], currentResponse.ViewReels);
                SetActiveAnimEngine(true);
            }

            // When a respin sequence has just ended (previous count above 0, current 0), the final
            // reels are written onto the regular engine so it draws the respin outcome.
            if (prevResponse.ReSpinCount > 0 && currentResponse.ReSpinCount == 0)
            {
                SetViewReels(ReelEngines[_regularEngineIndex], currentResponse.ViewReels);
            }
        }

        /// <summary>
        /// The outer list index is the reel and the inner index is the line. Each stopped entity
        /// gets the symbol id as its drawable value; positions with no stopped entity are skipped.
        /// </summary>
        protected virtual void SetViewReels(ReelEngine engine, List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    engine.GetStopedEntity(i, j)?.Set(_drawIndex, viewReels[i][j]);
                }
            }
        }

        protected void SetActiveAnimEngine(bool enable)
        {
            ReelEngines[AnimEngineIndex].Active = enable;
        }
    }

    /// <summary>
    /// Game timings read from JSON, plus fixed slot mode numbers. FreeSpinSlotMode is the only mode
    /// a subclass can override.
    /// </summary>
    public class Slot137Config : ISlot137Config
    {
        public int JackpotShiftDuration { get; private set; }
        public int JackpotCountingDelta { get; private set; }
        public int FreeSpinsStartDelay { get; private set; }
        public int RespinCounterUpdateDelay { get; private set; }
        public int RegularSlotMode
        {
            get { return 0; }
        }

        public virtual int FreeSpinSlotMode
        {
            get { return -1; }
        }

        public int RespinSlotMode
        {
            get { return 1; }
        }

        /// <summary>
        /// Each value falls back to the given default (250, 100, 700, 1500) through
        /// JsonUtils.ReadInt. Until Load is called, all four timings read 0.
        /// </summary>
        public void Load(JObject json)
        {
            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", 250);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", 100);
            FreeSpinsStartDelay = JsonUtils.ReadInt(json, "freeSpinsStartDelay", 700);
            RespinCounterUpdateDelay = JsonUtils.ReadInt(json, "respinCounterUpdateDelay", 1500);
        }
    }

    /// <summary>
    /// Icon ids and engine indexes shared by the Slot137 components. RegularEngineIndex and
    /// AnimEngineIndex are the defaults used by the animation component and the respin helper.
    /// </summary>
    internal static class Slot137Constants
    {
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int RegularEngineIndex = 0;
        public const int AnimEngineIndex = 4;
        public const int StickyFrameIconId = 42;
        public const int StickyMoonIconId = 43;
        public const int EmptyIconId = 26;

        public const int FirstJpIconId = 23;
        public const int SecondJpIconId = 24;
        public const int ThirdJpIconId = 25;


        public static readonly int[] MoonStickyIconsIds = {13, 14, 15, 16, 17, 18, 19, 20, 21, 22};
        public static readonly int[] JackpotStickyIconsIds = {FirstJpIconId, SecondJpIconId, ThirdJpIconId};
    }

    /// <summary>
    /// The denomination feature counts as active while the response has any free spins listed or a
    /// positive respin count.
    /// </summary>
    internal class Slot137DenominationHelper : DenominationHelper
    {
        public Slot137DenominationHelper() : base(3)
        {
        }

        protected override bool IsDenominationFeatureActive(SpinResponse result)
        {
            return result.FreeSpins.Count > 0 || result.ReSpinCount > 0;
        }
    }

    /// <summary>
    /// Switches the top and side background nodes between the free-spin look ("bg_1") and the
    /// normal look ("bg_0").
    /// </summary>
    public class Slot137FreeSpinBackgroundComponent : ListenerSlotComponent, IListener<Events.SoundEvents.StartFreeSpinsClose>
    {
        private readonly IList<ControlNode> _fsBackgrounds = new List<ControlNode>();

        public override void Initialize()
        {
            base.Initialize();
            var slotScene = MachineEnvironment.SlotScene;
            _fsBackgrounds.Add(slotScene.FindById<ControlNode>("bg_top"));
            _fsBackgrounds.Add(slotScene.FindById<ControlNode>("bg_sides"));
        }

        /// <summary>
        /// EndFreeSpinToIdle restores the normal backgrounds. InitGame is hooked only to restore
        /// free-spin backgrounds when the game loads mid free spins.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += ConditionalRecovery;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            base.Unsubscribe();
        }

        private void OnFreeSpinsEnded(Monosyne.Events.Event e)
        {
            DisableFreeSpins();
        }

        /// <summary>
        /// Detaches itself first, so the recovery check runs only on the first InitGame entry after
        /// subscribing.
        /// </summary>
        private void ConditionalRecovery()
        {
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;

            if (CurrentResponse.FreeSpins.Count > 0)
            {
                EnableFreeSpins();
            }
        }

        private void EnableFreeSpins()
        {
            _fsBackgrounds.ForEach(x => x.PostStateMachineEvent("bg_1"));
        }

        private void DisableFreeSpins()
        {
            _fsBackgrounds.ForEach(x => x.PostStateMachineEvent("bg_0"));
        }

        /// <summary>
        /// The free-spin backgrounds are switched on when the free-spins start popup closes.
        /// </summary>
        public void Handle(Events.SoundEvents.StartFreeSpinsClose message)
        {
            EnableFreeSpins();
        }
    }

    /// <summary>
    /// Registers cash icon prices only on the icon models of the engines listed in
    /// staticEngineIndexes. If no indexes are passed, nothing is registered.
    /// </summary>
    internal class Slot137IconsCashComponent : CashIconsComponent
    {
        private readonly int[] _staticEngineIndexes;

        public Slot137IconsCashComponent(ICashIconsController iconsValueProvider,
                                         IList<int> moonStickyIconsIds,
                                         params int[] staticEngineIndexes) : base(iconsValueProvider, moonStickyIconsIds)
        {
            _staticEngineIndexes = staticEngineIndexes;
        }

        protected override void InitializeCashIcons()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            var repeaters = environment.MultiReelEngines.ReelEngines;

            // MultiIconModels is indexed in step with ReelEngines, so engine i's icons go to icon
            // model i. For example, with static indexes {1, 2} and five engines, only models 1 and
            // 2 receive every cash icon with its price.
            for (var i = 0; i < repeaters.Count; i++)
            {
                if (_staticEngineIndexes.Contains(i))
                {
                    for (var j = 0; j < CashIconIds.Count; j++)
                    {
                        var iconId = CashIconIds[j];
                        var price = GetIconPrice(iconId);
                        CashIconsController.RegisterIcon(environment.MultiIconModels[i], iconId, price);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds plain CashIconItem entries; the icon model argument is not used.
    /// </summary>
    internal class Slot137IconsValueProvider : CashIconsController<CashIconItem>
    {
        protected override CashIconItem CreateItem(global::ReelsEngine.IIconModel iconModel, int iconId, IList<Monosyne.Components.GameComponent> text, double price, string prefix)
        {
            return new CashIconItem(iconId, text, price, prefix);
        }
    }

    internal class Slot137StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly IResponseModifier<Core.ReelNetAPI.StartGameResponse> _startModifier;
        private readonly IResponseModifier<SpinResponse> _responseModifier;

        public Slot137StartGameResponseProvider(IResponseModifier<Core.ReelNetAPI.StartGameResponse> startModifier, IResponseModifier<SpinResponse> responseModifier)
        {
            _startModifier = startModifier;
            _responseModifier = responseModifier;
        }

        /// <summary>
        /// Responses that are not mid-respin are returned as converted. Otherwise the start
        /// modifier runs on the whole response first, then the spin modifier on its spin response.
        /// Both get null as the previous response.
        /// </summary>
        public override Core.ReelNetAPI.StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var initResp = base.ConvertObject(gameResponse);
            if (initResp.SpinResponse.ReSpinCount == 0)
                return initResp;

            _startModifier.Modify(initResp, null);
            _responseModifier.Modify(initResp.SpinResponse, null);
            return initResp;
        }
    }

    /// <summary>
    /// Registers the spin, start-game and scatter mini-game converters. Only start-game conversion
    /// carries the Slot137 respin modifiers.
    /// </summary>
    internal class Game137NetApiProviderFactory : ProviderFactory
    {
        public Game137NetApiProviderFactory(IResponseModifier<Core.ReelNetAPI.StartGameResponse> startModifier, IResponseModifier<SpinResponse> responseModifier)
        {
            Register<SpinGameResponse, SpinResponse>(new SpinResponseProvider());
            Register<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(new Slot137StartGameResponseProvider(startModifier, responseModifier));
            Register<ScatterMiniGameMessage, ScatterResponse>(new ScatterGameResponseProvider());
        }
    }

    /// <summary>
    /// Rewrites the initial reels of a start-game response so that every cell whose icon is not in
    /// the keep list becomes the replacement icon.
    /// </summary>
    public class Slot137ResponseReelsModifier: IResponseModifier<Core.ReelNetAPI.StartGameResponse>
    {
        private readonly IList<int> _nonReplaceableIcons;

        private readonly int _replaceIconId;
        public Slot137ResponseReelsModifier(IList<int> nonReplaceableIcons, int replaceIconId)
        {
            _nonReplaceableIcons = nonReplaceableIcons;
            _replaceIconId = replaceIconId;
        }

        /// <summary>
        /// For example, with keep list {5} and replacement 9, a cell holding 3 becomes 9 and a cell
        /// holding 5 stays 5. The previous response is ignored.
        /// </summary>
        public void Modify(Core.ReelNetAPI.StartGameResponse current, Core.ReelNetAPI.StartGameResponse previous)
        {
            current.InitialReels.For((reels, reel, line) => {
                if (_nonReplaceableIcons.Contains(reels[reel][line]))
                    return;
                reels[reel][line] = _replaceIconId;
            });
        }
    }
}
