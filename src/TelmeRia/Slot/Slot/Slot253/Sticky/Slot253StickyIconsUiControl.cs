/*
 * Manages the sticky coin icons: it creates one coin control inside a scene holder per position,
 * sets and shows coin values, and builds interval actions for flying a value to the footer, for
 * coin wins and for splitting a value from one position to another. Initialize must run before the
 * other calls. It looks up the scene nodes, the sounds and the stage cancellation token, and it
 * moves the flying text under the footer's win holder. Created coins are kept by position, and a
 * second map of in-flight creations lets concurrent requests for one position share a single
 * creation. ResetAll clears the coins, and Dispose also detaches the flying text from the footer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.SomethingWentWrong;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot214.Progress;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    internal class Slot253StickyIconsUiControl : IStickyUiControl, IDisposable
    {
        /// <summary>
        /// A position is used directly as an index into the holder, stub and sparkle lists found
        /// with these patterns, so it must be below each list's count.
        /// </summary>
        private const string SparklePattern = "sparkle_{0}";
        private const string HolderPattern = "holder_{0}";
        private const string StubPattern = "stub_{0}";
        private const string FlyTextId = "flying_txt";
        private const string CoinTextId = "coin_txt";

        /// <summary>
        /// A position has an entry here only after its creation task has completed.
        /// </summary>
        private readonly IDictionary<int, Slot253CoinUiControl> _coins;
        /// <summary>
        /// Holds creations still running, by position; an entry is removed when its task ends,
        /// whether it succeeded or threw.
        /// </summary>
        private readonly IDictionary<int, Task> _pendingCoins = new Dictionary<int, Task>();
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly SlotUiControlFactory _factory;
        private readonly ISpinStopFooter _footer;
        private readonly IStageHolder _stage;
        private readonly Slot253Config _config;

        private ISoundPlayerWrapper _separationSound;
        private ISoundPlayerWrapper _landingSound;
        private ISoundPlayerWrapper _coinWinSound;

        private List<ContainerNode> _coinHolders;
        private List<ControlNode> _sparkles;
        private IList<ControlNode> _stubs;
        private AbstractNode _winHolder;
        private ControlNode _flyText;
        /// <summary>
        /// Taken from the stage that is current when Initialize runs and not refreshed afterwards.
        /// </summary>
        private CancellationToken _sct;

        public Slot253StickyIconsUiControl(
            ISlotSceneProvider sceneProvider,
            SlotUiControlFactory factory,
            ISpinStopFooter footer,
            IStageHolder stage,
            Slot253Config config,
            IMachineOpenPopupManager popupManager)
        {
            _stage = stage;
            _config = config;
            _footer = footer;
            _factory = factory;
            _popupManager = popupManager;
            _sceneProvider = sceneProvider;
            _coins = new Dictionary<int, Slot253CoinUiControl>();
        }

        public void Initialize()
        {
            _sct = _stage.CurrentStage.StageCancellationToken;
            _sparkles = _sceneProvider.SlotScene.FindAllByPattern<ControlNode>(SparklePattern);
            _stubs = _sceneProvider.SlotScene.FindAllByPattern<ControlNode>(StubPattern);
            _flyText = _sceneProvider.SlotScene.FindById<ControlNode>(FlyTextId);
            _winHolder = _footer.SlotFooter.WinHolder;
            _coinHolders = _sceneProvider.SlotScene.FindAllByPattern<ContainerNode>(HolderPattern);

            _separationSound = _sceneProvider.SoundScene.FindById<AbstractNode>("two_to_one").GetSound().ToSoundWrapper();
            _landingSound = _sceneProvider.SoundScene.FindById<AbstractNode>("icon_landing_16_sound").GetSound()
                .ToSoundWrapper();
            _coinWinSound = _sceneProvider.SoundScene.FindById<AbstractNode>("scatter_win").GetSound().ToSoundWrapper();
            // Reparenting the fly text under the win holder lets GetFlyAction place it by an
            // offset from that holder.
            MoveObjectToFooter();
        }

        private void MoveObjectToFooter()
        {
            _flyText.GetParent().RemoveChild(_flyText);
            _winHolder.AddChild(_flyText);
        }

        private void RemoveObjectFromFooter()
        {
            // The null-conditional covers Dispose running when Initialize never set the win
            // holder.
            _winHolder?.RemoveChild(_flyText);
        }

        /// <summary>
        /// Ensures at most one coin per position: it returns at once if a coin exists, awaits the
        /// running creation if one is pending, and otherwise creates the coin in that position's
        /// holder.
        /// </summary>
        public async Task CreateCoin(int position)
        {
            if (_coins.ContainsKey(position))
            {
                return;
            }

            // A second caller for the same position waits for the first creation instead of
            // creating a duplicate control.
            if (_pendingCoins.TryGetValue(position, out var pending))
            {
                await pending;
                return;
            }

            var creation = _factory.CreateAndInitializeAsync<Slot253CoinUiControl>(_coinHolders[position]);
            // The task is recorded before the first await, so a caller arriving during creation
            // finds it.
            _pendingCoins[position] = creation;
            try
            {
                var coin = await creation;
                _coins.Add(position, coin);
            }
            finally
            {
                // If creation throws, the pending entry is still removed and the exception reaches
                // the awaiting caller, so a later call can try again.
                _pendingCoins.Remove(position);
            }
        }

        /// <summary>
        /// As async void, it cannot be awaited by the caller; the coins are created one after
        /// another in list order.
        /// </summary>
        public async void PrepareStickyIcons(IList<int> positions)
        {
            foreach (var position in positions)
            {
                await CreateCoin(position);
            }
        }

        /// <summary>
        /// Also async void: when a coin must first be created, this method returns to its caller
        /// early, and the text, the show and the stub "on" event are applied once creation
        /// finishes.
        /// </summary>
        public async void SetStickyIcon(int position, double value, bool animated, bool doubled)
        {
            // Cancellation is checked only here, before any creation is awaited.
            if (_sct.IsCancellationRequested)
            {
                return;
            }

            if (!_coins.ContainsKey(position))
            {
                await CreateCoin(position);
            }

            SetCoinText(position, value);
            _coins[position].Show(animated, doubled);
            _stubs[position].PostStateMachineEvent("on");
        }

        /// <summary>
        /// Runs two tracks in parallel. One zeroes the coin's text and shows the fly text carrying
        /// the value. The other places the fly text at the coin's offset from the win holder and
        /// interpolates it to default(Vector2D) over FlyWinDuration.
        /// </summary>
        public AbstractIntervalAction GetFlyAction(int position, double value)
        {
            var showAction = new FuncIntervalAction(() =>
            {
                SetCoinText(position, 0);
                _flyText.PostStateMachineEvent("default");
                _flyText.TransformModel.Position = _coinHolders[position].TransformModel.Position;
                _flyText.FindById<TextRendererNode>(CoinTextId).TextLineRenderer.Text = value.ToShortenedStringEx();
                _flyText.PostStateMachineEvent("anim");
            });

            var clearPositionAction = new FuncIntervalAction(() =>
            {
                _flyText.GetTransformModel().Position = GetStartPoint(position);
            });

            var flyAction = new InterpolateIntervalAction<Vector2D>()
                .WithParameters(_config.FlyWinDuration, GetStartPoint(position), default(Vector2D),
                    Vector2D.LinearInterpolationDelegate);

            flyAction.ValueChange += vector2D => { _flyText.GetTransformModel().Position = vector2D; };
            var sequenceInterval = new SequenceInterval(clearPositionAction, flyAction);

            return new ParallelInterval(
                showAction,
                sequenceInterval);
        }

        /// <summary>
        /// Gives the world-space offset of a coin holder from the win holder; for example, a holder
        /// at (300, 200) with the win holder at (100, 50) yields (200, 150).
        /// </summary>
        private Vector2D GetStartPoint(int position)
        {
            return _coinHolders[position].TransformModel.WorldTransform.Position -
                   _winHolder.GetTransformModel().WorldTransform.Position;
        }

        public AbstractIntervalAction GetWinAction(int position)
        {
            // The dictionary indexer throws if no coin was created at this position.
            return _coins[position].GetWinAction();
        }

        public AbstractIntervalAction GetWinSound()
        {
            return new FuncIntervalAction(() => _coinWinSound.Play());
        }

        /// <summary>
        /// Opens and awaits the something-went-wrong popup when any icon's source position has no
        /// created coin, and does nothing otherwise.
        /// </summary>
        public async Task VerifyIconPrizeAsync(IList<SeparateIconInfo> icons, CancellationToken token)
        {
            var allCoinCreated = true;
            foreach (var icon in icons)
            {
                if (!_coins.ContainsKey(icon.From))
                {
                    allCoinCreated = false;
                }
            }

            if (!allCoinCreated)
            {
                await _popupManager.OpenPopupAsync<SlotSomethingWentWrongPopupController, Unit, Unit>(
                    Unit.Nothing, token,
                    BlockingActionCommandType.NonAbandonedAction);
            }
        }

        /// <summary>
        /// Plays the separation sound and every icon's split in parallel. Each split has two
        /// phases. First the source gets its text, plays its separate animation and then turns its
        /// stub on, while a sparkle shows and flies to the target over SeparateDuration. Then the
        /// target gets its text and shows its coin and stub while the sparkle returns to default.
        /// </summary>
        public AbstractIntervalAction GetSeparateAction(IList<SeparateIconInfo> icons)
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(new FuncIntervalAction(() => _separationSound.Play()));
            foreach (var icon in icons)
            {
                // The sparkle is chosen by icon.Id, so two icons with the same Id would drive the
                // same sparkle node at once.
                var sparkle = _sparkles[icon.Id];
                var flyAction = new Slot214FlyAction(sparkle, _coinHolders[icon.From], _coinHolders[icon.To],
                    _config.SeparateDuration);

                var changeAndHidePrevious = new ParallelInterval(
                    new FuncIntervalAction(() => SetCoinText(icon.From, icon.Value)),
                    new SequenceInterval(
                        GetCoinAction(icon.From),
                        _stubs[icon.From].PostStateMachineEventAndWait("on")),
                    sparkle.PostStateMachineEventAndWait("show"),
                    flyAction);

                var changeAndShowNext = new ParallelInterval(
                    new FuncIntervalAction(() => SetCoinText(icon.To, icon.Value)),
                    sparkle.PostStateMachineEventAndWait("default"),
                    GetShowAction(icon.To),
                    _stubs[icon.To].PostStateMachineEventAndWait("on"));

                actions.Add(new SequenceInterval(
                    changeAndHidePrevious, changeAndShowNext));
            }

            return new ParallelInterval(actions);
        }

        /// <summary>
        /// A missing coin yields an empty action, so the surrounding sequence still posts the stub
        /// event.
        /// </summary>
        private AbstractIntervalAction GetCoinAction(int index)
        {
            if (!_coins.ContainsKey(index))
            {
                return new EmptyIntervalAction();
            }

            return _coins[index].GetSeparateAction();
        }

        private AbstractIntervalAction GetShowAction(int index)
        {
            if (!_coins.ContainsKey(index))
            {
                return new EmptyIntervalAction();
            }

            return _coins[index].GetShowAction();
        }

        private void SetCoinText(int position, double value)
        {
            // Silently ignores positions without a coin and positions whose entry is null.
            if (_coins.ContainsKey(position) && _coins[position] != null)
            {
                _coins[position].SetCoinValue(value);
            }
        }

        public void PlayLandingSound()
        {
            _landingSound.Play();
        }

        /// <summary>
        /// Turns every stub off, disposes all children of each holder and clears the coin map;
        /// pending creations are left as they are.
        /// </summary>
        public void ResetAll()
        {
            foreach (var stub in _stubs)
            {
                stub.PostStateMachineEvent("off");
            }

            foreach (var holder in _coinHolders)
            {
                holder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            }
            _coins.Clear();
        }

        /// <summary>
        /// Clears coins and stubs first, then removes the fly text from the win holder without
        /// reattaching it to its previous parent.
        /// </summary>
        public void Dispose()
        {
            ResetAll();
            RemoveObjectFromFooter();
        }
    }
}
