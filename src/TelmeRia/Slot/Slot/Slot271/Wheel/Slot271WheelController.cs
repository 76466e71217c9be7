/*
 * Drives a prize wheel through the train controller's vertical scrolling. Items move down in Y
 * each frame and are recycled between on-screen and off-screen lists. Each newly placed item takes
 * the next prize from _currentPrizes. SetWins must run before the spin reaches the win slot,
 * because it writes the winning prizes at _winStartIndex. Placing the item at that index starts
 * braking. Speed rises to a cap of 15, drops toward 3 near the win, and then follows the distance
 * to the stop position until the wheel settles and the completion source is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot248;
using TelmeRia.Slot.Slot.Slot248.Train;
using Monosyne;
using XLog;

namespace TelmeRia.Slot.Slot.Slot271.Wheel
{
    public class Slot271WheelController : TrainController
    {
        /// <summary>
        /// RollOut lays out this many items.
        /// </summary>
        private const int CapacityOfWheel = 7;
        private const float LowSpeed = 3f;
        private const float PartIndexBeforeWin = 0.75f;
        private const float SlowDownOfWheel = 0.1f;
        private const float SpeedUpOfWheel = 0.2f;

        public Slot271WheelController(IFramePulse framePulse, IReadOnlyDictionary<int, Slots.Common.API.Model.Machine.WheelPrize> allPrizes, IHeadCarriage train, List<ICarriage> carriages, float initialPosition,
            float stopPosition, float offScreenPosition, ITrainSound trainSound)
            : base(framePulse, allPrizes, train, carriages, initialPosition, stopPosition, offScreenPosition, trainSound)
        {
            _queueMultiplier = 4;
            // Item spacing is taken from the first two carriages, so at least two are needed.
            _spaceBeetweenItems = carriages[0].PositionY - carriages[1].PositionY;
        }

        public override void RollOut()
        {
            _train.PositionY = _initialPosition;
            _train.Start();
            _trainSound.Start();
            _last = _train;
            // ResetReel moves the train to the off-screen position. Its seven items are stacked
            // one spacing apart above it, so the pool must hold at least seven items.
            ResetReel();
        }

        private void ResetReel()
        {
            _train.PositionY = _offScreenPosition;
            for (int i = 0; i < CapacityOfWheel; i++)
            {
                _prizeIndex++;
                float newPositionY = _last.PositionY - _spaceBeetweenItems;
                _last = _offScreenItems[0];
                _last.PositionY = newPositionY;
                _last.SetWin(_allPrizes[_currentPrizes[_prizeIndex]]);
                _offScreenItems.RemoveAt(0);
                _onScreenItems.Add(_last);
            }
        }

        public override void SetWins(IReadOnlyList<int> wins)
        {
            // Example: a sequence length of 10 with multiplier 4 and 3 wins gives 10*3-3 = 27.
            // Prizes 27 to 29 are replaced by the wins in reverse, so wins[2] lands at 27 and
            // wins[0] at 29.
            _winStartIndex = _prizesSequenceLength * (_queueMultiplier - 1) - wins.Count;
            _currentPrizes.RemoveRange(_winStartIndex,  wins.Count);
            _currentPrizes.InsertRange(_winStartIndex, wins.Reverse());
        }

        protected override void PutOffScreen(int index)
        {
            _onScreenItems[index].PositionY = _offScreenPosition;
            _offScreenItems.Add(_onScreenItems[index]);
            _onScreenItems.RemoveAt(index);
        }

        protected override void Update()
        {
            if (_state == TrainState.Steady)
            {
                return;
            }

            var speed = UpdateSpeed();
            _train.PositionY += speed;
            _onScreenItems.ForEach(c => c.PositionY += speed);
            
            // A new item is pulled in only when the gap above the last item reaches the initial
            // position and the pool still has an item. Each new item advances _prizeIndex by one.
            if (_last.PositionY - _spaceBeetweenItems >= _initialPosition && _offScreenItems.Any())
            {
                _prizeIndex++;
                float newPositionY = _last.PositionY - _spaceBeetweenItems;
                _last = _offScreenItems[0];
                _last.PositionY = newPositionY;
                _last.SetWin(_allPrizes[_currentPrizes[_prizeIndex]]);
                _offScreenItems.RemoveAt(0);
                _onScreenItems.Add(_last);

                // Braking starts from the item that carries the first winning prize.
                if (_prizeIndex == _winStartIndex)
                {
                    StartBraking(_last);
                }
            }

            // The loop runs over a copy, so items can be removed from _onScreenItems inside it. An
            // item past the off-screen position returns to the pool.
            foreach (var item in _onScreenItems.ToList().Where((x => x.PositionY > _offScreenPosition)))
            {
                _onScreenItems.Remove(item);
                _offScreenItems.Add(item);
            }
        }
        
        protected override void Accelerate()
        {
            // Past the slowdown point, speed drops toward LowSpeed; otherwise it climbs to a cap
            // of 15.
            if (_prizeIndex >= PartIndexBeforeWin * _winStartIndex && _currentSpeed > LowSpeed)
            {
                // Once speed reaches 3 or less, the else branch adds 0.2 again, so speed hovers
                // around LowSpeed until braking. With _winStartIndex 27, the slowdown begins at
                // prize index 21, the first index at or above 20.25.
                _currentSpeed -= SlowDownOfWheel;
            }
            else if (_currentSpeed < 15f)
            {
                _currentSpeed += SpeedUpOfWheel;
            }
        }
        
        // ReSharper disable once AsyncVoidMethod
        protected override async void Brake()
        {
            // This guard also stops _tcs from being completed twice.
            if (_state == TrainState.Steady)
            {
                return;
            }
            
            var distance = _stopPosition - _stopCursor.PositionY;
            
            // Speed is the base-3 logarithm of the remaining distance, clamped to [0, 3]. A
            // distance of 27 gives 3, 9 gives 2 and 3 gives 1. The wheel stops when the result
            // drops below 0.1, which is a distance under about 1.12.
            _currentSpeed = (float) Math.Max(0, Math.Min(3, Math.Log(distance, 3)));

            if (_currentSpeed < SlowDownOfWheel)
            {
                _state = TrainState.Steady;
                _trainSound.StopAsync();
                // Awaiting an already-completed task continues synchronously, so SetResult runs in
                // the same call right after the stop sound is requested.
                await Task.FromResult(0);
                _tcs.SetResult(true);
            }
        }
    }
}
