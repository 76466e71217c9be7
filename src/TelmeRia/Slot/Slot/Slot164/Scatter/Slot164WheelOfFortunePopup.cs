/*
 * Popup that animates two wheels for the scatter bonus: a big eight-sector wheel and a second
 * eight-sector wheel turned half a sector. The controllers wrap the _wheel and _secondWheel nodes
 * that InitializeComponents looks up, and their sector changes play click sounds. ShowAsync starts
 * the background sound and shine. StartRotateAsync waits, then spins both wheels. StopRotateAsync
 * stops the big wheel on the scatter id modulo eight and the second wheel on a random sector from
 * the group given by the id divided by eight. It then plays the win state and resets the shine.
 * Dispose releases both controllers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using TelmeRia.Slot.SlotCommon.Slot106;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot164.Scatter
{
    [SlotResource("slot/popups/scatter/scene.object")]
    internal class Slot164WheelOfFortunePopup : PopupV3Layout<Unit>, IWheelOfFortunePopup
    {
        /// <summary>
        /// Used as the modulo and divisor that split a scatter id into a big-wheel sector and a
        /// second-wheel group.
        /// </summary>
        private const int WildReelWheelSectorsCount = 8;
        /// <summary>
        /// With 8 sectors the second wheel's offset is 360 / 16 = 22.5 degrees, which is half a
        /// 45-degree sector.
        /// </summary>
        private const int SlotsCountWheelSectorsCount = 8;

        /// <summary>
        /// These are the requested stop durations. The controller reports the actual duration
        /// through its out parameter, and that reported value is what the popup waits for.
        /// </summary>
        private const int StopWheelOfFortuneDuration = 5000;
        private const int StopSecondWheelOfFortuneDuration = 3000;

        private const int WheelAcceleration = 2500;
        private const int WheelRotateAdditionalDuration = 1000;

        private const int BeforeRotateWheelDelay = 1000;

        private const string WheelName = "wheel";
        private const string LinesCountWheelName = "wheel_multiplayer";
        private const string SmallWheelSectorChangeId = "click_sound2";
        private const string BigWheelSectorChangeId = "click_sound";
        private const string WinSoundId = "win_sound";
        private const string WheelShineId = "wheel_bg_shine";
        private const string BgSoundId = "sound_background";
        private const string StartRotateSoundId = "sound_wheel_spin_full";
        private const string LinesAroundId = "lines_around";
        private const string SelectorAnimatorName = "btn_and_sectror_anim";

        private RobinHoodWheelController _wheelController;
        private RobinHoodWheelController _slotsCountWheelController;

        private ControlNode _wheel;
        private ControlNode _secondWheel;
        private ControlNode _wheelShine;
        private ControlNode _bgSound;
        private ControlNode _winSound;
        private ControlNode _startRotateSound;
        private ControlNode _linesAround;
        private ControlNode _selectorAnimator;

        private ControlNode _smallWheelSectorChange;
        private ControlNode _bigWheelSectorChange;

        /// <summary>
        /// Second-wheel sectors grouped by scatter id / 8. Group 0 holds the even sectors, while
        /// groups 1 and 2 hold two odd sectors each. A scatter id of 24 or more gives a group index
        /// outside this list.
        /// </summary>
        private readonly List<List<int>> _slotsCountIds = new List<List<int>>
        {
            new List<int> {0, 2, 4, 6},
            new List<int> {1, 5},
            new List<int> {3, 7}
        };

        public Slot164WheelOfFortunePopup(ContainerNode node) : base(node)
        {
        }

        public void InitSectors(long totalBet, float[] multipliers)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            CreateWheelControllers();
        }

        private void CreateWheelControllers()
        {
            _wheelController = new RobinHoodWheelController(_wheel, WildReelWheelSectorsCount);
            _wheelController.SectorChanged += OnBigWheelSectorChanged;

            // Offset of 22.5 for 8 sectors, the half-sector shift of the second wheel against the
            // first.
            var offset = 360f / (SlotsCountWheelSectorsCount * 2);
            _slotsCountWheelController = new RobinHoodWheelController(_secondWheel, SlotsCountWheelSectorsCount, offset);
            _slotsCountWheelController.SectorChanged += OnSmallWheelSectorChanged;
        }

        /// <summary>
        /// Returns a completed task at once, so callers do not wait for the sound or shine
        /// animations.
        /// </summary>
        public Task ShowAsync()
        {
            _bgSound.PostStateMachineEvent("play");
            _wheelShine.PostStateMachineEvent("show");

            return Task.CompletedTask;
        }

        public async Task<int> StartRotateAsync()
        {
            // The wheels start only if no cancellation was requested during this delay. The later
            // wait still runs either way.
            await GameTimer.Wait(BeforeRotateWheelDelay, Game.FramePulse, _cancelationToken);
            if (!_cancelationToken.IsCancellationRequested)
            {
                _linesAround.PostStateMachineEvent("show");
                _startRotateSound.PostStateMachineEvent("play");
                _wheelController.Start(WheelAcceleration, 1);
                _slotsCountWheelController.Start(WheelAcceleration, 1);
            }

            // The returned 0 does not depend on where the wheels stop; the stop positions come
            // later from the response in StopRotateAsync.
            await GameTimer.Wait(WheelRotateAdditionalDuration, null, _cancelationToken);

            return 0;
        }

        public async Task StopRotateAsync(ScatterResponse response)
        {
            var scatterInfo = response.ScatterInfos[response.Choose];
            var scatterInfoId = scatterInfo.Id;

            // Example: scatter id 13 stops the big wheel on sector 13 % 8 = 5.
            _wheelController.Stop(scatterInfoId % WildReelWheelSectorsCount, StopWheelOfFortuneDuration, out var stopWheelDuration);
            await GameTimer.Wait(stopWheelDuration, null, _cancelationToken);

            // Example: 13 / 8 = 1 selects group {1, 5}, and ids 0 to 7 select the even sectors.
            var linesCountAmountIndex = scatterInfoId / WildReelWheelSectorsCount;
            // One sector of the group is picked at random, so the same scatter id can stop the
            // second wheel on different sectors.
            var numberLinesCountAmountId = _slotsCountIds[linesCountAmountIndex][RandomUtils.Next(_slotsCountIds[linesCountAmountIndex].Count)];
            _slotsCountWheelController.Stop(numberLinesCountAmountId, StopSecondWheelOfFortuneDuration, out stopWheelDuration);
            await GameTimer.Wait(stopWheelDuration, null, _cancelationToken);

            // The win state plays before the shine is reset. Because WinAsync awaits the selector
            // animation, the shine is reset only after it finishes.
            await WinAsync();
            await HideAsync();
        }

        #region Sectors Sound
        private void OnSmallWheelSectorChanged(int sector)
        {
            // Posts default before play so the click state is re-entered on every sector change.
            _smallWheelSectorChange.PostStateMachineEvent("default");
            _smallWheelSectorChange.PostStateMachineEvent("play");
        }

        private void OnBigWheelSectorChanged(int sector)
        {
            _bigWheelSectorChange.PostStateMachineEvent("default");
            _bigWheelSectorChange.PostStateMachineEvent("play");
        }
        #endregion

        private Task WinAsync()
        {
            _winSound.PostStateMachineEvent("play");
            _linesAround.PostStateMachineEvent("default");

            // Only the selector's win animation is awaited; the win sound and the reset of the
            // lines around the wheel are posted without waiting.
            return _selectorAnimator.PostStateMachineEventAsync("win");
        }

        private Task HideAsync()
        {
            // Only the shine node is reset here.
            _wheelShine.PostStateMachineEvent("default");
            return Task.CompletedTask;
        }

        #region views
        protected override void Dispose(bool disposing)
        {
            // The null-conditional calls allow disposal when the controllers were never created.
            _wheelController?.Dispose();
            _slotsCountWheelController?.Dispose();

            base.Dispose(disposing);
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _wheel = _sceneObject.FindById<ControlNode>(WheelName);
            _secondWheel = _sceneObject.FindById<ControlNode>(LinesCountWheelName);
            _smallWheelSectorChange = _sceneObject.FindById<ControlNode>(SmallWheelSectorChangeId);
            _bigWheelSectorChange = _sceneObject.FindById<ControlNode>(BigWheelSectorChangeId);
            _winSound = _sceneObject.FindById<ControlNode>(WinSoundId);
            _wheelShine = _sceneObject.FindById<ControlNode>(WheelShineId);
            _bgSound = _sceneObject.FindById<ControlNode>(BgSoundId);
            _startRotateSound = _sceneObject.FindById<ControlNode>(StartRotateSoundId);
            _linesAround = _sceneObject.FindById<ControlNode>(LinesAroundId);
            _selectorAnimator = _sceneObject.FindById<ControlNode>(SelectorAnimatorName);
        }
        #endregion
    }
}
