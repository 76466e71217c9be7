/*
 * Places an overlay object above each pig symbol that lands during respins and hides the reel
 * entity under it. Pig icons are read from the last spin response, either one reel at a time as
 * reels stop or for all reels at once, and queued in _iconsToStick. StickIconsAsync then plays a
 * pre-win pass followed by the bank, plus-spin, copper and red pig animations built by the pig
 * processor controller, handing those processors _stickedIcons by reference. Two running totals
 * for the copper and red pigs live in fields and in text nodes, and event-aggregator messages add
 * to them. Initialize resolves the scene nodes and sounds that these handlers use, and Unload
 * disposes every overlay and makes all reel entities visible again.
 */
using ZALVETIA.Common.UI;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot242.PigProcessors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot242;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot242.Sticky
{
    internal class Slot242StickyIconComponent : MultiEngineStickyIconComponent, ISlot242StickyProcessor, IListener<Slot242Events.OnCopperPigWinUpdate>, IListener<Slot242Events.OnRedPigWinUpdate>, IListener<Slot242Events.OnPigPriceUpdate>
    {
        /// <summary>
        /// Both price calculations multiply by this value: a dynamic value of 5 with a feature
        /// value of 20 gives a price of 100.
        /// </summary>
        private long Bet
        {
            get
            {
                return _betManagerProvider.BetManager.FeatureValue;
            }
        }

        /// <summary>
        /// The regular engine index is handed to the base constructor as a one-element array.
        /// </summary>
        public Slot242StickyIconComponent(TelmeRia.Slot.SlotCommon.Slot242.Slot242Config slotConfig, Slot242PigProcessorController pigProcessorFactory, ISlotSceneProvider slotSceneProvider, IBetManagerProvider betManagerProvider, ActionLauncher actionLauncher) : base(new int[]
        {
            slotConfig.Regular.RegularEngineIndex
        })
        {
            _slotConfig = slotConfig;
            _pigProcessorController = pigProcessorFactory;
            _slotSceneProvider = slotSceneProvider;
            _betManagerProvider = betManagerProvider;
            _actionLauncher = actionLauncher;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // The result is also stored in _stateMachine so that Subscribe can reach the
            // respins-specific states. Unsubscribe checks it for null because it may never have
            // been assigned.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();
            _reelEngines = MultiEnviroment.MultiReelEngines.ReelEngines;
            // Only engines whose index is not in _staticEngineIndexes get a holder, so positions
            // in _stickyHolders count the non-static engines in ascending order.
            for (int i = 0; i < _reelEngines.Count; i++)
            {
                if (!_staticEngineIndexes.Contains(i))
                {
                    string animIconHolderName = MultiEnviroment.MultiSlotParams.Params[i].ResourceConvention.AnimIconHolderName;
                    // The holder name is a format string that takes the engine index, and each
                    // engine supplies its own convention.
                    AbstractNode stickyLayer = _slotSceneProvider.SlotScene.BfSearch<AbstractNode>(string.Format(animIconHolderName, i));
                    _stickyHolders.Add(stickyLayer);
                }
            }
            // Both pig counters sit under the respin panel, and each pig's text is the "txt" node
            // inside its own counter child.
            var respinHolder = _slotSceneProvider.SlotScene.FindById<AbstractNode>("respin_panel");
            _copperPig = respinHolder.FindById<AbstractNode>("pig_copper");
            _redPig = respinHolder.FindById<AbstractNode>("pig_red");

            _copperPigWinText = _copperPig.FindById<AbstractNode>("pig_copper_counter").FindById<AbstractTextRendererNode>("txt");
            _redPigWinText = _redPig.FindById<AbstractNode>("pig_red_counter").FindById<AbstractTextRendererNode>("txt");
            _copperPigLandingSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("landing_copper_piggy_sound").GetSound();
            _redPigLandingSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("landing_red_piggy_sound").GetSound();
            _copperPigWinSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("win_bronze_piggy_sound").GetSound();
            _redPigWinSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("win_red_piggy_sound").GetSound();
            _pigPriceUpdateSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("number_piggy_update_sound").GetSound();
            _respinsEndSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("finish_respin_win_sound").GetSound();
            _bankPigWinSound = _slotSceneProvider.SoundScene.FindById<AbstractNode>("win_bank_piggy_sound").GetSound();

            // Each stop of a reel on the first rotation engine queues the pigs that just landed on
            // that reel.
            RotationReelEngines.First().ReelStoped += OnRespinReelStopped;
            _slotSceneProvider.GameScene.ActiveChanged += OnActiveChanged;
        }

        private void OnActiveChanged(Monosyne.Components.GameComponent pulser)
        {
            // The launcher is paused whenever the game scene goes inactive and resumes when the
            // scene becomes active again.
            _actionLauncher.Pause = !pulser.Active;
        }

        /// <summary>
        /// These three handlers are reached through the event aggregator once Subscribe has
        /// registered this component as a listener.
        /// </summary>
        public void Handle(Slot242Events.OnCopperPigWinUpdate message)
        {
            IncrementCopperPigWin(message.WinAmount);
        }

        public void Handle(Slot242Events.OnRedPigWinUpdate message)
        {
            IncrementRedPigWin(message.WinAmount);
        }

        public void Handle(Slot242Events.OnPigPriceUpdate message)
        {
            Utils.PlaySound(_pigPriceUpdateSound);
        }

        /// <summary>
        /// The path comes from PigIconTemplate, so a pig name "x" loads "slot/x.object". The icon
        /// is placed at its reel column on row 0 because each holder in _stickyHolders already
        /// represents a single row, which lineIndex selects.
        /// </summary>
        private AbstractNode LoadStickyObject(string pigName, ReelEngine engine, int reelIndex, int lineIndex)
        {
            string path = string.Format(PigIconTemplate, pigName);
            var icon = MachineEnvironment.ResourceFactory.Load<AbstractNode>(path);
            icon.TransformModel.Position = GetPositionInReels(engine, reelIndex, 0);
            ReelsEngine.V2ToV3Migration.GameComponentExtensions.AddChild(_stickyHolders[lineIndex], icon);
            return icon;
        }

        /// <summary>
        /// Both totals are reset to zero and written to their text nodes, which discards any
        /// earlier increments.
        /// </summary>
        public void InitPigCounters()
        {
            SpinResponse lastResponse = LastResponse;
            var countFeatures = lastResponse.GetCountFeatures();
            _copperPigWin = 0d;
            _redPigWin = 0d;
            _copperPigWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();
            _redPigWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
        }

        /// <summary>
        /// The totals are recomputed from the last response and the current bet, so they replace
        /// any amounts that Handle has accumulated.
        /// </summary>
        public void UpdatePigCounters()
        {
            _copperPigWin = Slot242Helper.GetCopperPigWin(LastResponse, Bet);
            _redPigWin = Slot242Helper.GetRedPigWin(LastResponse, Bet);

            _copperPigWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();
            _redPigWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
        }

        /// <summary>
        /// Amounts add to a running total, so a total of 150 followed by a message of 50 displays
        /// the shortened form of 200.
        /// </summary>
        private void IncrementCopperPigWin(double amount)
        {
            _copperPigWin += amount;
            _copperPigWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();
            _copperPig.PostStateMachineEvent("static");
            _copperPig.PostStateMachineEvent("anim");
        }

        private void IncrementRedPigWin(double amount)
        {
            _redPigWin += amount;
            _redPigWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
            _redPig.PostStateMachineEvent("static");
            _redPig.PostStateMachineEvent("anim");
        }

        private void SetIconPrice(Slot242StickedIcon icon)
        {
            PayTableItem payTableItem;
            if (MachineEnvironment.ResponseWrapper.REStartGameResponse.Paytable.TryGetValue(icon.Icon.DrawableIndex, out payTableItem))
            {
                long price = payTableItem.Prizes.First() * Bet;
                SetIconPrice(icon, price);
            }
            var dynamicIcons = CurrentResponse.GetDynamicIcons();

            int position = icon.Icon.Line * _slotConfig.Regular.ReelCount + icon.Icon.Reel;
            var dynamicIcon = dynamicIcons.FirstOrDefault(x => x.position == position);
            if (dynamicIcon != null)
            {
                long price = dynamicIcon.value * Bet;
                SetIconPrice(icon, price);
            }
        }

        /// <summary>
        /// Every "coin_txt" text node in the overlay shows the shortened price, and the numeric
        /// value is kept on the icon.
        /// </summary>
        private void SetIconPrice(Slot242StickedIcon icon, double price)
        {
            icon.IconScene
                .FindAllById<AbstractTextRendererNode>(PriceTextName)
                .ForEach(x => x.TextRenderer.Text = price.ToShortenedStringEx());

            icon.Price = price;
        }

        private void SetDynamicIconPrices(IReadOnlyList<Slots.Common.API.Model.Machine.DynamicIcon> icons)
        {
            foreach (Slots.Common.API.Model.Machine.DynamicIcon dynamicIcon in icons)
            {
                int reelIndex = dynamicIcon.position % _slotConfig.Regular.ReelCount;
                int lineIndex = dynamicIcon.position / _slotConfig.Regular.ReelCount;
                long price = dynamicIcon.value * Bet;
                Slot242StickedIcon iconToStick = _stickedIcons.FirstOrDefault(x => x.Icon.Reel == reelIndex && x.Icon.Line == lineIndex);
                if (iconToStick != null)
                {
                    iconToStick.IconScene
                        .FindAllById<AbstractTextRendererNode>(PriceTextName)
                        .ForEach(x => x.TextRenderer.Text = price.ToShortenedStringEx());
                }
            }
        }

        /// <summary>
        /// Passing the stopped reel limits collection to that column, which also triggers the
        /// landing sound and the "anim" state.
        /// </summary>
        private void OnRespinReelStopped(int reelIndex)
        {
            PreStickIcons(reelIndex);
        }

        /// <summary>
        /// -1 collects from every reel, with no landing sound and with the overlays in the "show"
        /// state.
        /// </summary>
        private void OnMakeRequestToStopRespinsFinished()
        {
            PreStickIcons(-1);
        }

        /// <summary>
        /// Icons are queued only while respins remain in the current response.
        /// </summary>
        private void OnImmediatelyStopToStopTriggered(Event obj)
        {
            if (CurrentResponse.ReSpinCount > 0)
            {
                PreStickIcons();
            }
        }

        /// <summary>
        /// Subscribe hooks the respins state events and registers with the aggregator. Unsubscribe
        /// undoes these and also removes the scene and reel handlers that Initialize attached.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.InitGame.Exited += InitGameOnExited;
            _stateMachine.MakeRequestToStopRespins.Finished += OnMakeRequestToStopRespinsFinished;
            _stateMachine.ImmediatelyStopToStop.Triggered += OnImmediatelyStopToStopTriggered;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.Exited -= InitGameOnExited;
                _stateMachine.MakeRequestToStopRespins.Finished -= OnMakeRequestToStopRespinsFinished;
                _stateMachine.ImmediatelyStopToStop.Triggered -= OnImmediatelyStopToStopTriggered;
            }
            _slotSceneProvider.GameScene.ActiveChanged -= OnActiveChanged;
            RotationReelEngines.First().ReelStoped -= OnRespinReelStopped;
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// When initialization ends with respins pending, overlays are rebuilt straight into
        /// _stickedIcons, skipping the queue and its animation sequence.
        /// </summary>
        private void InitGameOnExited()
        {
            if (CurrentResponse.ReSpinCount > 0)
            {
                RestoreStickedIcons();
            }
        }

        /// <summary>
        /// An icon's line picks the rotation engine, because each engine is one row. Inside that
        /// engine the entity sits at the icon's reel, on row 0.
        /// </summary>
        private void HideEntities(List<Slot242StickedIcon> icons)
        {
            foreach (Slot242StickedIcon icon in icons)
            {
                var engine = RotationReelEngines.ElementAt(icon.Icon.Line);
                var entity = engine.GetForceStopedEntity(icon.Icon.Reel, 0);
                if (entity != null)
                {
                    engine.SetVisible(entity, false);
                }
            }
        }

        /// <summary>
        /// Entities hidden by HideEntities become visible again, because every entity of every
        /// rotation engine is shown.
        /// </summary>
        private void ShowAllEntities()
        {
            foreach (ReelEngine reelEngine in RotationReelEngines)
            {
                var allEntities = reelEngine.EntitiesEngine.GetAllEntities();
                foreach (var entity in allEntities.Array)
                {
                    reelEngine.SetVisible(entity, true);
                }
            }
        }

        /// <summary>
        /// The icons go directly into the stuck list, unlike PreStickIcons, which only queues them
        /// for StickIconsAsync.
        /// </summary>
        public void RestoreStickedIcons()
        {
            List<Slot242StickedIcon> icons = GetIconsToStick(-1);
            _stickedIcons.AddRange(icons);
        }

        public void PreStickIcons(int reel = -1)
        {
            List<Slot242StickedIcon> icons = GetIconsToStick(reel);
            _iconsToStick.AddRange(icons);
        }

        /// <summary>
        /// Returns an empty list if the multi-engine cancellation token has been cancelled.
        /// Otherwise it takes the pig icons of the last response, keeps those on the requested
        /// reel, and drops any already queued or stuck. For each icon left it hides the entity
        /// underneath, loads and prices an overlay, and sets its state.
        /// </summary>
        private List<Slot242StickedIcon> GetIconsToStick(int reel = -1)
        {
            var result = new List<Slot242StickedIcon>();
            if (MultiEnviroment.CancellationTokenSource.IsCancellationRequested)
            {
                return result;
            }

            result = Slot189Helper
                .GetIcons(LastResponse, _pigProcessorController.IsPigIcon)
                .Select(x => new Slot242StickedIcon(x))
                .ToList();

            if (result.Count == 0)
            {
                return result;
            }

            // A negative reel keeps every icon, and reel 2 keeps only icons whose Reel is 2.
            result = result.Where(x => reel < 0 || x.Icon.Reel == reel).ToList();
            // The comparer removes icons that are already handled, so a reel that stops again does
            // not load a second overlay for the same pig.
            result = result
                .Except(_stickedIcons, _overlayIconsAnimationComparer)
                .Except(_iconsToStick, _overlayIconsAnimationComparer)
                .ToList();

            if (result.Count == 0)
            {
                return result;
            }

            // The landing sound plays only for single-reel collection: the red sound if any red
            // pig is among the new icons, otherwise the copper sound.
            if (reel >= 0)
            {
                bool hasRedPigIcon = Slot242Helper.GetRedPigIcons(_slotConfig.Respins, result).Count > 0;
                Utils.PlaySound(hasRedPigIcon ? _redPigLandingSound : _copperPigLandingSound);
            }

            HideEntities(result);

            // Icons are grouped by line because each line has its own engine and its own sticky
            // holder.
            var groupIcons = result.GroupBy(x => x.Icon.Line);
            foreach (var group in groupIcons)
            {
                int groupLocation = group.Key;
                var engine = RotationReelEngines.ElementAt(groupLocation);
                foreach (var icon in group)
                {
                    string pigName = _pigProcessorController.GetPigName(icon);
                    icon.IconScene = LoadStickyObject(pigName, engine, icon.Icon.Reel, groupLocation);
                    SetIconPrice(icon);
                    // "default" is posted before "anim" or "show" on every new overlay.
                    icon.IconScene.PostStateMachineEvent("default");
                    icon.IconScene.PostStateMachineEvent(reel >= 0 ? "anim" : "show");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns at once when nothing is queued. Otherwise it sorts the queue by position and
        /// splits it into bank, plus-spin, copper and red pig lists. It waits for the whole
        /// sequence and then empties the queue.
        /// </summary>
        public async Task StickIconsAsync()
        {
            if (_iconsToStick.Count == 0) 
            {
                return;
            }

            _iconsToStick = Slot242Helper.SortByPosition(_iconsToStick);
            var bankPigIcons = Slot242Helper.GetBankPigIcons(_slotConfig.Respins, _iconsToStick);
            var plusSpinIcons = Slot242Helper.GetPlusSpinPigIcons(_slotConfig.Respins, _iconsToStick);
            var copperPigIcons = Slot242Helper.GetCopperPigIcons(_slotConfig.Respins, _iconsToStick);
            var redPigIcons = Slot242Helper.GetRedPigIcons(_slotConfig.Respins, _iconsToStick);
            // SequenceInterval runs its steps in the listed order. The processors receive
            // _stickedIcons by ref, so they can change or replace the list this component keeps.
            var animations = new SequenceInterval(new[]
            {
                GetPreWinAnimation(_iconsToStick, bankPigIcons),
                _pigProcessorController.GetBankPigAnimation(ref _stickedIcons, bankPigIcons),
                _pigProcessorController.GetPlusSpinPigAnimation(ref _stickedIcons, plusSpinIcons),
                _pigProcessorController.GetCopperPigAnimation(ref _stickedIcons, copperPigIcons),
                _pigProcessorController.GetRedPigAnimation(ref _stickedIcons, redPigIcons)
            });

            await _actionLauncher.StartActionAsync(animations);

            _iconsToStick.Clear();
        }

        /// <summary>
        /// Non-bank icons play "additional_win" in parallel with one sound, the red win sound if
        /// any red pig is among them and the copper one otherwise. If every icon is a bank pig, an
        /// empty action is returned so the sequence can still run.
        /// </summary>
        private AbstractIntervalAction GetPreWinAnimation(List<Slot242StickedIcon> icons, List<Slot242StickedIcon> bankIcons)
        {
            List<AbstractIntervalAction> animations = new List<AbstractIntervalAction>();
            var nonBankIcons = icons.Except(bankIcons).ToList();
            if (nonBankIcons.Count == 0) 
            {
                return new EmptyIntervalAction();
            }

            var redPigIcons = Slot242Helper.GetRedPigIcons(_slotConfig.Respins, nonBankIcons);
            animations.Add(Utils.GetPlaySoundAnimation(redPigIcons.Count > 0 ? _redPigWinSound : _copperPigWinSound));
            foreach (Slot242StickedIcon icon in nonBankIcons)
            {
                animations.Add(icon.IconScene.GetAnimation("additional_win"));
            }

            return new ParallelInterval(animations);
        }

        /// <summary>
        /// Bank pig icons are taken from the current response and animated on the reel entities of
        /// the first engine, with the bank win sound played alongside them.
        /// </summary>
        public AbstractIntervalAction GetBankPigIconsWinAnimation()
        {
            var icons = Slot189Helper.GetIcons(CurrentResponse, _pigProcessorController.IsBankPigIcon);
            if (icons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            var animations = icons
                .Select(x => GetStartIconAnimation(_reelEngines.First(), x, "anim"))
                .Cast<AbstractIntervalAction>()
                .ToList();

            animations.Add(Utils.GetPlaySoundAnimation(_bankPigWinSound));

            return new ParallelInterval(animations);
        }

        /// <summary>
        /// The function action starts the entity animation, and the completion callback skips the
        /// wait, so the series lasts until that animation ends.
        /// </summary>
        public AbstractIntervalAction GetStartIconAnimation(ReelEngine reelEngine, IconIndex icon, string animation)
        {
            var localWaitAction = new WaitAction();
            int stopedIconIndex = reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
            var anInterval = new FuncIntervalAction(delegate
            {
                var entity = reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                reelEngine.StartAnimation(entity, animation, delegate
                {
                    localWaitAction.Skip = true;
                });
            }, true);

            return new SeriesAction(new AbstractIntervalAction[] { anInterval, localWaitAction });
        }

        /// <summary>
        /// Every stuck overlay plays "win" in parallel with the respins end sound.
        /// </summary>
        public AbstractIntervalAction GetWinAnimation()
        {
            List<AbstractIntervalAction> animations = _stickedIcons
                .Select(x => x.IconScene.GetAnimation("win"))
                .Cast<AbstractIntervalAction>()
                .ToList();

            animations.Add(Utils.GetPlaySoundAnimation(_respinsEndSound));

            return new ParallelInterval(animations);
        }

        protected Vector2D GetPositionInReels(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(
                engine.ReelConfig.SymbolSize.X * reelIndex,
                engine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        /// <summary>
        /// Overlays in both lists are removed and disposed, then every reel entity hidden beneath
        /// them is shown again.
        /// </summary>
        public void UnStickIcons()
        {
            _iconsToStick.ForEach(x => x.IconScene.RemoveFromParentAndDispose());
            _iconsToStick.Clear();

            _stickedIcons.ForEach(x => x.IconScene.RemoveFromParentAndDispose());
            _stickedIcons.Clear();

            ShowAllEntities();
        }
       
        /// <summary>
        /// Overlays are cleared before the base unload runs.
        /// </summary>
        public override void Unload(SlotCommon.LoadContext context)
        {
            UnStickIcons();
            base.Unload(context);
        }

        /// <summary>
        /// The action launcher was injected through the constructor and is disposed here.
        /// </summary>
        public override void Dispose()
        {
            _actionLauncher?.Dispose();
            base.Dispose();
        }

        private readonly TelmeRia.Slot.SlotCommon.Slot242.Slot242Config _slotConfig;
        private readonly Slot242PigProcessorController _pigProcessorController;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly ActionLauncher _actionLauncher;
        
        protected IReadOnlyCollection<ReelEngine> _reelEngines;
        
        private IRespinsStateMachine<SpinResponse> _stateMachine;
        
        private AbstractNode _copperPig;
        
        private AbstractNode _redPig;
        
        private double _copperPigWin;
        
        private double _redPigWin;
        
        private AbstractTextRendererNode _copperPigWinText;
        
        private AbstractTextRendererNode _redPigWinText;
        
        private SoundPlayerNode _copperPigLandingSound;
        
        private SoundPlayerNode _redPigLandingSound;
        
        private SoundPlayerNode _copperPigWinSound;
        
        private SoundPlayerNode _redPigWinSound;
        
        private SoundPlayerNode _pigPriceUpdateSound;
        
        private SoundPlayerNode _respinsEndSound;

        private SoundPlayerNode _bankPigWinSound;
        
        /// <summary>
        /// The {0} placeholder receives the pig name returned by the processor controller.
        /// </summary>
        private const string PigIconTemplate = "slot/{0}.object";
                
        /// <summary>
        /// This is the id of the text nodes inside an overlay that show its price.
        /// </summary>
        private const string PriceTextName = "coin_txt";
        
        private const int CopperPigWinIndex = 0;
        
        private const int RedPigWinIndex = 1;
        
        /// <summary>
        /// Entries are filled in Initialize and indexed by line in LoadStickyObject.
        /// </summary>
        private readonly List<AbstractNode> _stickyHolders = new List<AbstractNode>();
        
        /// <summary>
        /// Used by both Except calls in GetIconsToStick to recognise icons that are already
        /// handled.
        /// </summary>
        private readonly Slot242StickedIconComparer _overlayIconsAnimationComparer = new Slot242StickedIconComparer();
        
        /// <summary>
        /// Filled by PreStickIcons and emptied by StickIconsAsync or UnStickIcons.
        /// </summary>
        private List<Slot242StickedIcon> _iconsToStick = new List<Slot242StickedIcon>();
        
        /// <summary>
        /// Filled by RestoreStickedIcons and by the processors through the ref arguments, and
        /// emptied by UnStickIcons.
        /// </summary>
        private List<Slot242StickedIcon> _stickedIcons = new List<Slot242StickedIcon>();
        
    }
}
