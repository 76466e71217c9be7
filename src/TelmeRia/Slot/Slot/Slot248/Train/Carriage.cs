/*
 * Drives a train animation that scrolls a head and a row of prize carriages across the scene and
 * stops on a chosen win sequence. The controller component finds eleven car nodes, maps every
 * wheel prize to a view event and size, wraps the nodes as carriages and hands them, with the
 * head, to a TrainController. The TrainController is ticked by the frame pulse. It moves the
 * on-screen carriages, brings pooled carriages in one spacing behind the last one, gives each the
 * next prize, and brakes once the carriage holding the win sequence appears. SetWins relies on a
 * prior SetPrizes, and Update reads the last carriage that RollOut sets, so RollOut must come
 * before RollStartAsync.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot203;
using Core.Utils;
using Slots.Common.Helpers;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.SceneView.Components;
using Slots.Common.SceneView.Model;
using Slots.Common.SceneView.Stuff.Path;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static TelmeRia.Slot.Slot.Slot248.Slot248Constants;

namespace TelmeRia.Slot.Slot.Slot248.Train
{
    /// <summary>
    /// A prize carriage. SetWin posts the matching view event on the car node. Coin prizes are
    /// shown as the prize value multiplied by the current total bet.
    /// </summary>
    public class Carriage : CarriageBase, ICarriage
    {
        /// <summary>
        /// View entries built by MapPrizesToView. SetWin uses the first entry whose prize type and
        /// value match.
        /// </summary>
        readonly IReadOnlyList<WheelPrizeView> _prizeView;
        /// <summary>
        /// Sub-nodes for the coin and free-spin badges. Each SetWin sizes and labels at most one of
        /// them.
        /// </summary>
        readonly AbstractNode _coins;
        readonly AbstractNode _fs;

        protected long _totalBet;

        public Carriage(AbstractNode car, IReadOnlyList<WheelPrizeView> prizeView) :
            base(car)
        {
            _prizeView = prizeView;
            _coins = car.FindById<AbstractNode>("car_type_coins");
            _fs = car.FindById<AbstractNode>("car_type_fs");
        }

        public void SetWin(WheelPrize prize)
        {
            // The view list is matched on type and the exact value, so each prize must map to at
            // least one view entry; none throws here.
            var prizeView = _prizeView.First(x => x.Key.Type == prize.Type && x.Key.Value == prize.Value);
            Node.PostStateMachineEvent(prizeView.Event);
            // Jackpot prizes only post the view event. Coin and free-spin prizes also post the
            // size event on their badge and set its text.
            if (prize.Type == PrizeType.Fs || prize.Type == PrizeType.Coins)
            {
                var isCoins = prize.Type == PrizeType.Coins;
                var targetPrizeCar = isCoins ? _coins : _fs;
                targetPrizeCar.PostStateMachineEvent(prizeView.Size);
                // Coins show the bet-scaled amount, while free spins show the raw prize value.
                targetPrizeCar.FindById<AbstractTextRendererNode>("txt").TextRenderer.Text = isCoins
                    ? FormatReward(prize)
                    : prize.Value.ToString();
            }
        }

        public void SetTotalBet(long totalBet)
        {
            _totalBet = totalBet;
        }

        public virtual string FormatReward(WheelPrize prize)
        {
            // The multiplication is done in long. For example, a value of 5 with a total bet of
            // 200 gives 1000, which is then passed to ToShortenedString(3).
            var converted = prize.Value * _totalBet;
            return converted.ToShortenedString(3);
        }
    }

    /// <summary>
    /// Wraps a scene node and exposes its X and Y position. The train controller moves carriages
    /// only through these properties.
    /// </summary>
    public abstract class CarriageBase
    {
        protected readonly AbstractNode Node;

        public float PositionX
        {
            get => Node.TransformModel.PositionX;
            set => Node.TransformModel.PositionX = value;
        }

        public float PositionY
        {
            get => Node.TransformModel.PositionY;
            set => Node.TransformModel.PositionY = value;
        }

        protected CarriageBase(AbstractNode car)
        {
            Node = car;
        }

        public void Draw(GameTime gameTime, RenderContext renderContext)
        {
          // The node is updated before drawing so that each frame renders its current state.
          Node.Update(gameTime);
          Node.Draw(renderContext);
        }
    }

    /// <summary>
    /// The train head. It implements ICarriage so it can act as the first rear reference in the
    /// chain, but it never takes a prize. Start and Stop switch its state machine between "loop"
    /// and "default".
    /// </summary>
    public class CarriageHead : CarriageBase, IHeadCarriage, ICarriage
    {
        public CarriageHead(AbstractNode car) : base(car)
        {
        }

        public void SetWin(WheelPrize prize)
        {
          // no need to set
        }

        public void Start()
        {
            Node?.PostStateMachineEvent("loop");
        }

        public void Stop()
        {
            Node.PostStateMachineEvent("default");
        }
    }

    /// <summary>
    /// Builds the carriages and the TrainController at initialization, then forwards every
    /// ITrainController call to that controller. It also keeps each carriage's total bet in step
    /// with bet changes.
    /// </summary>
    public class Slot248TrainControllerComponent : ListenerSlotComponent,
        ITrainController,
        IListener<BetChanged>
    {
        readonly ITrainCarriages _trainCarriages;
        protected readonly ITrainPrizes _trainPrizes;
        protected readonly ITrainSound _trainSound;

        protected readonly ISlotSceneProvider _sceneProvider;
        protected ITrainController _trainController;

        /// <summary>
        /// Carriages wrapped from car_0 to car_10 in that order. They are filled in Initialize.
        /// </summary>
        protected IEnumerable<Carriage> _cars;

        public Slot248TrainControllerComponent(
            ITrainCarriages trainCarriages,
            ITrainPrizes trainPrizes,
            ITrainSound trainSound,
            ISlotSceneProvider sceneProvider
        )
        {
            _trainCarriages = trainCarriages;
            _trainPrizes = trainPrizes;
            _trainSound = trainSound;
            _sceneProvider = sceneProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            var cars = new List<AbstractNode>();
            // Order matters here. The controller takes its spacing from the first two cars and
            // pulls spare carriages from the front of the list.
            for (int i = 0; i < 11; i++)
            {
                var c = _sceneProvider.SlotScene.FindById<AbstractNode>($"car_{i}");
                cars.Add(c);
            }

            // The view map is built before the carriages because each carriage keeps it.
            // SetCarriagesBet then gives each carriage its starting bet.
            var viewMap = MapPrizesToView(_trainPrizes.AllPrizes);
            _cars = cars.Select(x => GetCarriage(x, viewMap)).ToList();
            SetCarriagesBet();

            _trainController = GetController();
            // The re-spin sequence from the carriages source is the controller's initial prize
            // sequence.
            _trainController.SetPrizes(_trainCarriages.ReSpins);
        }

        protected virtual Carriage GetCarriage(AbstractNode car, IReadOnlyList<WheelPrizeView> prizeView)
        {
          return new Carriage(car, prizeView);
        }

        protected virtual TrainController GetController()
        {
            // The stop, off-screen and initial markers are scene nodes. Only their X position is
            // used.
            var train = _sceneProvider.SlotScene.FindById<AbstractNode>("train");
            var stopPos = GetPositionX("stop_position");
            var offScreenPos = GetPositionX("offscreen_position");
            var initialPos = GetPositionX("initial_position");
            return new TrainController(
                _sceneProvider.GameScene.GetFramePulse(),
                _trainPrizes.AllPrizes,
                new CarriageHead(train),
                _cars.ToList<ICarriage>(),
                initialPos,
                stopPos,
                offScreenPos,
                _trainSound);
        }

        float GetPositionX(string id)
        {
            var node = _sceneProvider.SlotScene.FindById<AbstractNode>(id);
            return node.TransformModel.Position.X;
        }

        /// <summary>
        /// This and the following methods are virtual pass-throughs to the controller built in
        /// Initialize.
        /// </summary>
        public virtual void SetPrizes(IReadOnlyList<int> allPrizes)
        {
            _trainController.SetPrizes(allPrizes);
        }

        public virtual void SetWins(IReadOnlyList<int> wins)
        {
            _trainController.SetWins(wins);
        }

        public virtual void RollOut()
        {
            _trainController.RollOut();
        }

        public virtual Task RollStartAsync(CancellationToken token)
        {
            return _trainController.RollStartAsync(token);
        }

        public virtual void Reset()
        {
            _trainController.Reset();
        }

        /// <summary>
        /// Only the stored bet changes here. Text already shown on a carriage updates only on its
        /// next SetWin.
        /// </summary>
        public virtual void Handle(BetChanged message)
        {
            SetCarriagesBet();
        }

        protected void SetCarriagesBet()
        {
            _cars.ForEach(x => x.SetTotalBet(MachineEnvironment.BetManager.TotalFeatureValue));
        }

        /// <summary>
        /// Coin entries come first, then free-spin entries, then jackpot entries. Each prize gets
        /// exactly one entry.
        /// </summary>
        protected IReadOnlyList<WheelPrizeView> MapPrizesToView(IReadOnlyDictionary<int, WheelPrize> allPrizes)
        {
            var res = new List<WheelPrizeView>();
            res.AddRange(PartitionPrizes(allPrizes, PrizeType.Coins, "coins"));
            res.AddRange(PartitionPrizes(allPrizes, PrizeType.Fs, "freespins"));

            res.AddRange(PartitionJackpots(allPrizes));

            return res;
        }

        private List<WheelPrizeView> PartitionJackpots(IReadOnlyDictionary<int, WheelPrize> allPrizes)
        {
            // Jackpots are sorted by ascending value and named in reverse. With values 10, 50 and
            // 100 the events are jp2, jp1 and jp0, so the largest gets jp0. Size stays null for
            // jackpots.
            var jackpots = allPrizes.Select(x => x.Value).Where(x => x.Type == PrizeType.Jackpot)
                .OrderBy(x => x.Value)
                .ToList();

            var res = new List<WheelPrizeView>();
            for (int i = 0; i < jackpots.Count; i++)
            {
                res.Add(new WheelPrizeView
                {
                    Key = jackpots[i],
                    Event = $"jp{jackpots.Count - 1 - i}"
                });
            }

            return res;
        }

        /// <summary>
        /// Sorts prizes of one type by ascending value and spreads them over AvailableSizes in
        /// equal-sized groups.
        /// </summary>
        List<WheelPrizeView> PartitionPrizes(IReadOnlyDictionary<int, WheelPrize> prizes, PrizeType type, string state)
        {
            var result = new List<WheelPrizeView>();
            var prizesSorted = prizes.Where(x => x.Value.Type == type)
                .OrderBy(x => x.Value.Value).ToList();
            // For example, with 7 prizes and 3 sizes, count is 2. Prizes 0-1 get size 0, prizes
            // 2-3 get size 1, and prizes 4-6 get size 2 because the index is clamped to the last
            // size. With fewer prizes than sizes, count is 1.
            int count = Math.Max(1, prizesSorted.Count / AvailableSizes.Count);

            for (int i = 0; i < prizesSorted.Count; i++)
            {
                int index = Math.Min(i / count, AvailableSizes.Count - 1);
                result.Add(new WheelPrizeView { Key = prizesSorted[i].Value, Event = state, Size = AvailableSizes[index] });
            }

            return result;
        }
    }

    /// <summary>
    /// Plays the train's start, running and stop sounds through scene nodes found in Initialize.
    /// </summary>
    public class Slot248TrainSoundComponent : SlotComponent, ITrainSound
    {
        protected readonly ISlotSceneProvider _sceneProvider;
        AbstractNode _start;
        AbstractNode _main;
        AbstractNode _stop;

        public Slot248TrainSoundComponent(ISlotSceneProvider sceneProvider)
        {
            _sceneProvider = sceneProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            _start = _sceneProvider.SlotScene.FindById<AbstractNode>("train_sound_start");
            _main = _sceneProvider.SlotScene.FindById<AbstractNode>("train_sound_running");
            _stop = _sceneProvider.SlotScene.FindById<AbstractNode>("train_sound_stop");
        }

        public virtual void Start()
        {
            _start?.PostStateMachineEvent("play");
            _main?.PostStateMachineEvent("play");
        }

        /// <summary>
        /// Silences the running sound and returns the stop sound's play task. The brake awaits this
        /// task before completing the roll.
        /// </summary>
        public virtual Task StopAsync()
        {
            _main.PostStateMachineEvent("default");
            return _stop.PostStateMachineEventAsync("play");
        }
    }

    public class TrainController : ITrainController
    {
        /// <summary>
        /// Speed limit in X units per frame. Acceleration adds 0.1 each frame, so reaching 15 from
        /// rest takes about 150 frames.
        /// </summary>
        protected const int TopSpeed = 15;
        readonly IFramePulse _framePulse;
        protected readonly IReadOnlyDictionary<int, WheelPrize> _allPrizes;
        protected readonly float _stopPosition;
        protected readonly float _offScreenPosition;
        /// <summary>
        /// Taken from the first two carriages, so at least two are required. New carriages are
        /// placed this far behind the last one, on the lower-X side, because speed is added to X.
        /// </summary>
        protected float _spaceBeetweenItems;
        protected readonly Random _random;
        protected readonly IHeadCarriage _train;
        /// <summary>
        /// Each carriage is in exactly one of these lists. Spare carriages are taken from the front
        /// of the off-screen list.
        /// </summary>
        protected readonly List<ICarriage> _onScreenItems;
        protected readonly List<ICarriage> _offScreenItems;
        protected readonly ITrainSound _trainSound;
        protected readonly float _initialPosition;

        protected TrainState _state;

        /// <summary>
        /// The carriage that braking brings to the stop position.
        /// </summary>
        protected ICarriage _stopCursor;
        /// <summary>
        /// The rearmost item placed so far. It starts as the head after RollOut.
        /// </summary>
        protected ICarriage _last;

        protected List<int> _currentPrizes;
        /// <summary>
        /// Index in _currentPrizes of the most recently assigned prize. A value of -1 means none
        /// yet.
        /// </summary>
        protected int _prizeIndex;
        protected int _winStartIndex;
        protected float _currentSpeed;
        protected TaskCompletionSource<bool> _tcs;

        protected int _prizesSequenceLength;
        /// <summary>
        /// The sequence is stored three times over. The middle copy is searched for the wins, and
        /// the copies around it leave room to roll.
        /// </summary>
        protected int _queueMultiplier = 3;

        public TrainController(IFramePulse framePulse,
            IReadOnlyDictionary<int, WheelPrize> allPrizes,
            IHeadCarriage train,
            List<ICarriage> carriages,
            float initialPosition,
            float stopPosition,
            float offScreenPosition,
            ITrainSound trainSound)
        {
            _random = new Random();

            _state = TrainState.Steady;

            _framePulse = framePulse;
            _allPrizes = allPrizes;
            _train = train;
            _initialPosition = initialPosition;
            _stopPosition = stopPosition;
            _offScreenPosition = offScreenPosition;
            _spaceBeetweenItems = carriages[0].PositionX - carriages[1].PositionX;
            _offScreenItems = carriages;
            _trainSound = trainSound;

            _onScreenItems = new List<ICarriage>();
            // Update runs on every pulse from construction onward, but it does nothing while
            // Steady.
            _framePulse.FramePulsate += OnFramePulsate;
            _prizeIndex = -1;
        }

        void OnFramePulsate(float time)
        {
            Update();
        }

        /// <summary>
        /// For example, the sequence [4,7,2] becomes [4,7,2,4,7,2,4,7,2] with a length of 3. The
        /// entries are keys into _allPrizes.
        /// </summary>
        public void SetPrizes(IReadOnlyList<int> trainPrizesSequence)
        {
            _prizesSequenceLength = trainPrizesSequence.Count;
            _currentPrizes = new List<int>();

            for (int i = 0; i < _queueMultiplier; i++)
            {
                _currentPrizes.AddRange(trainPrizesSequence);
            }
        }

        public virtual void SetWins(IReadOnlyList<int> wins)
        {
            var start = 0;
            var end = _prizesSequenceLength - wins.Count;
            // This prefers a match in the middle copy. Otherwise the start is chosen as end +
            // Next(end): with a length of 10 and 3 wins, end is 7 and the start falls between 7
            // and 13.
            _winStartIndex = FindStartIndexOnReels(wins, ref start) ? start : end + _random.Next(end);
            _currentPrizes.RemoveRange(_winStartIndex, wins.Count);
            // The wins are written in reverse. The carriage at _winStartIndex appears first, is
            // the one braking stops on, and holds the last win.
            _currentPrizes.InsertRange(_winStartIndex, wins.Reverse());
        }

        /// <summary>
        /// The returned task completes once braking reaches Steady and the stop sound has finished.
        /// It is wrapped with the token through WithCancellation.
        /// </summary>
        public virtual Task RollStartAsync(CancellationToken token)
        {
            _state = TrainState.Accelerating;
            _tcs = new TaskCompletionSource<bool>();
            return _tcs.Task.WithCancellation(token);
        }

        public virtual void RollOut()
        {
            // With the head as _last, the first carriage appears one spacing behind it once the
            // head has moved that far past the initial position.
            _train.PositionX = _initialPosition;

            _train.Start();
            _trainSound.Start();

            _last = _train;
        }

        public void Reset()
        {
            // Items are removed from the back so the RemoveAt indices stay valid. Every carriage
            // goes back to the pool at the off-screen X.
            for (int i = _onScreenItems.Count - 1; i >= 0; i--)
            {
                PutOffScreen(i);
            }

            _prizeIndex = -1;
        }

        protected virtual void PutOffScreen(int index)
        {
            _onScreenItems[index].PositionX = _offScreenPosition;
            _offScreenItems.Add(_onScreenItems[index]);
            _onScreenItems.RemoveAt(index);
        }

        /// <summary>
        /// Runs once per frame. It moves the head and the on-screen carriages, brings at most one
        /// pooled carriage in, then sends back every carriage past the off-screen X.
        /// </summary>
        protected virtual void Update()
        {
            if (_state == TrainState.Steady)
            {
                return;
            }

            var speed = UpdateSpeed();

            _train.PositionX += speed;
            _onScreenItems.ForEach(c => c.PositionX += speed);
            // A new carriage enters once the spot behind _last reaches the initial X. For example,
            // with an initial X of 0, a spacing of 200 and _last at 205, the new carriage is
            // placed at 5.
            if (_last.PositionX - _spaceBeetweenItems >= _initialPosition && _offScreenItems.Any())
            {
                _prizeIndex++;
                var positionX = _last.PositionX - _spaceBeetweenItems;
                _last = _offScreenItems[0];
                _last.PositionX = positionX;
                // Prizes are assigned in _currentPrizes order. _prizeIndex must stay within that
                // list.
                _last.SetWin(_allPrizes[_currentPrizes[_prizeIndex]]);
                _offScreenItems.RemoveAt(0);
                _onScreenItems.Add(_last);
                // Braking starts when the first carriage of the win sequence enters.
                if (_prizeIndex == _winStartIndex)
                {
                    StartBraking(_last);
                }
            }

            // Carriages sent back keep their X until they are placed again behind _last.
            var cursors = _onScreenItems.Where(x => x.PositionX > _offScreenPosition).ToList();
            foreach (var cursor in cursors)
            {
                _onScreenItems.Remove(cursor);
                _offScreenItems.Add(cursor);
            }
        }

        protected float UpdateSpeed()
        {
            if (_state == TrainState.Accelerating)
            {
                Accelerate();
            }
            else if (_state == TrainState.Braking)
            {
                Brake();
            }

            return _currentSpeed;
        }

        protected virtual void Accelerate()
        {
            if (_currentSpeed < TopSpeed)
            {
                _currentSpeed += 0.1f;
            }
        }

        /// <summary>
        /// Speed is the base-3 log of the distance left, clamped between 0 and TopSpeed. A distance
        /// of 81 gives 4, and a distance of 1 or less gives 0. The stop comes once the distance
        /// falls below about 1.116, where the speed drops under 0.1.
        /// </summary>
        protected virtual async void Brake()
        {
            if (_state == TrainState.Steady)
            {
                return;
            }

            var distance = _stopPosition - _stopCursor.PositionX;
            _currentSpeed = (float)Math.Max(0, Math.Min(TopSpeed, Math.Log(distance, 3)));
            if (_currentSpeed < 0.1f)
            {
                _state = TrainState.Steady;
                // Because this method is async void, Update keeps being called but returns early
                // once the state is Steady. The task from RollStartAsync completes only after the
                // stop sound finishes.
                await _trainSound.StopAsync();
                _tcs.SetResult(true);
            }
        }

        /// <summary>
        /// Tries start positions from length up to twice the length minus one, which with the
        /// multiplier of 3 is the middle copy. It returns the first position where all the wins
        /// match in order.
        /// </summary>
        protected bool FindStartIndexOnReels(IReadOnlyList<int> wins, ref int startIndex)
        {
            for (var i = _prizesSequenceLength; i < (_queueMultiplier - 1) * _prizesSequenceLength; i++)
            {
                for (int w = 0; w < wins.Count; w++)
                {
                    if (_currentPrizes[i + w] != wins[w])
                    {
                        break;
                    }

                    if (w == wins.Count - 1)
                    {
                        startIndex = i;
                        return true;
                    }
                }
            }

            return false;
        }

        protected void StartBraking(ICarriage car)
        {
            // Switches the head back to its default state, then sets the carriage that must reach
            // the stop position.
            _train.Stop();
            _state = TrainState.Braking;
            _stopCursor = car;
        }
    }

    /// <summary>
    /// Keys the wheel-feature prizes from the start-game response by their list position, from 0 to
    /// count-1. Prize sequences refer to prizes by these keys.
    /// </summary>
    public class TrainPrizesProviderComponent : SlotComponent, ITrainPrizes
    {
        Dictionary<int, WheelPrize> _prizes;

        public IReadOnlyDictionary<int, WheelPrize> AllPrizes => _prizes;

        public override void Initialize()
        {
            base.Initialize();
            var wheelResult = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetWheelFeature();

            _prizes = new Dictionary<int, WheelPrize>();
            for (int i = 0; i < wheelResult.Count; i++)
            {
                _prizes.Add(i, wheelResult[i]);
            }
        }
    }

    /// <summary>
    /// Links a prize to the event posted on its car node and, for coins and free spins, the size
    /// event posted on its badge.
    /// </summary>
    public class WheelPrizeView
    {
        public WheelPrize Key { get; set; }
        public string Event { get; set; }

        public string Size { get; set; }
    }
}
