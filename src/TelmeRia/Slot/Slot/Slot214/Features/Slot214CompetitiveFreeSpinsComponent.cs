/*
 * Tracks two competing sides' points and spin counts, read from the spin response's progress
 * values, and shows them through a Slot214CompetitiveFreeSpinsController built in Initialize. At
 * initialization the start-game response is written straight to the counters, and the side states
 * are set from its free-spin mode. As a runner, Run acts only for modes 1 and 2. It reads the
 * current response and animates whatever grew or changed compared with the previous response. It
 * then rewrites all counters, holding the awaiter until done. A Start message with mode 1
 * refreshes the counters and sets both sides static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214CompetitiveFreeSpinsComponent : ListenerSlotComponent, IRunnerComponent, IListener<Start>
    {
        private const int SherlockPointsId = 8;
        private const int IrenePointsId = 9;

        private const int SherlockSpinsId = 10;
        private const int IreneSpinsId = 11;

        private readonly Slot214Config _slotConfig;

        private Slot214CompetitiveFreeSpinsController _controller;

        private int _sherlockPoints;
        private int _sherlockSpins;

        private int _irenePoints;
        private int _ireneSpins;

        public Slot214CompetitiveFreeSpinsComponent(Slot214Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            var scene = MachineEnvironment.SlotScene.FindById(Slot214Constants.SherlockSpinsSceneId);
            _controller = new Slot214CompetitiveFreeSpinsController(scene, _slotConfig.FlyAnimationDuration);
            _controller.Initialize();
            // StartGameResponse seeds the values so the counters are right before any spin; the
            // controller must already be initialized because this writes to its nodes.
            InitializeValues(StartGameResponse);
        }

        private void InitializeValues(SpinResponse response)
        {
            UpdateValues(response);
            ShowCurrentValues();
            SetSideStates(response.freeSpinModeId);
        }

        private void UpdateValues(SpinResponse response)
        {
            _sherlockPoints = response.GetProgressValue(SherlockPointsId);
            _sherlockSpins = response.GetProgressValue(SherlockSpinsId);

            _irenePoints = response.GetProgressValue(IrenePointsId);
            _ireneSpins = response.GetProgressValue(IreneSpinsId);
        }

        private void ShowCurrentValues()
        {
            _controller.SetHerPoint(_irenePoints);
            _controller.SetHisPoint(_sherlockPoints);
            _controller.SetSpinsCount(_sherlockSpins, _ireneSpins);
        }

        private void SetSideStates(int mode)
        {
            // Outside mode 2 both sides stay static. In mode 2 the side with more points idles and
            // the other is dimmed, and a tie favours the Sherlock side through >=, so 5 against 5
            // leaves his side idle.
            if (mode != 2)
            {
                _controller.SetHisSideState(SideState.Static);
                _controller.SetHerSideState(SideState.Static);
                return;
            }

            var isSherlockLeading = _sherlockPoints >= _irenePoints;
            _controller.SetHisSideState(isSherlockLeading ? SideState.Idle : SideState.Dimmed);
            _controller.SetHerSideState(!isSherlockLeading ? SideState.Idle : SideState.Dimmed);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            var mode = CurrentResponse.freeSpinModeId;
            // Other modes return before AddRef, so the awaiter is never held for them.
            if (mode != 1 && mode != 2) return;

            awaiter.AddRef();
            // Fields are updated first so ShowAnimationsAsync compares the new values with
            // PreviousResponse; ShowCurrentValues afterwards writes the final numbers even when no
            // animation ran.
            UpdateValues(CurrentResponse);
            await ShowAnimationsAsync(mode);
            ShowCurrentValues();
            awaiter.Release();
        }

        private async Task ShowAnimationsAsync(int mode)
        {
            // Points animate only when they rose; an equal or lower value skips the animation and
            // is written later by ShowCurrentValues.
            if (_sherlockPoints > PreviousResponse.GetProgressValue(SherlockPointsId))
            {
                await _controller.UpdateHisPointAsync(_sherlockPoints);
            }

            if (_irenePoints > PreviousResponse.GetProgressValue(IrenePointsId))
            {
                await _controller.UpdateHerPointAsync(_irenePoints);
            }

            // Spin counts animate on any change, up or down, on either side.
            if (_sherlockSpins != PreviousResponse.GetProgressValue(SherlockSpinsId) ||
                _ireneSpins != PreviousResponse.GetProgressValue(IreneSpinsId))
            {
                await _controller.UpdateSpinsCountAsync(_sherlockSpins, _ireneSpins);
            }

            var dynamicIcons = CurrentResponse.GetDynamicIcons();
            // In mode 2 with dynamic icons, each dynamic icon's position becomes a flight, marked
            // animated when an icon with id 23 sits at the same cell; after the flights an
            // UpdateCount message carries the current and total free-spin counts.
            if (mode == 2 && !dynamicIcons.IsNullOrEmpty())
            {
                var icons = CurrentResponse.FindIcons(new[] { 23 });
                var collides = dynamicIcons.Select(x => GetCrossIcon(icons, x.position, SherlockSpinsId)).ToList();
                await _controller.ShowCollidesAsync(collides);
                MachineEnvironment.EventAggregator.SendMessageAsync(new UpdateCount(CurrentResponse.FreeSpins.Count, CurrentResponse.TotalFreeSpins, 0));
            }

            // Moving from mode 1 to mode 2 starts the leading side's spins, and ties go to the
            // Sherlock side as in SetSideStates.
            if (mode == 2 && PreviousResponse.freeSpinModeId == 1)
            {
                if (_sherlockPoints >= _irenePoints)
                {
                    await _controller.StartHisSpinsAsync(_sherlockSpins);
                }
                else
                {
                    await _controller.StartHerSpinsAsync(_ireneSpins);
                }
            }
        }

        private IconIndex GetCrossIcon(IList<IconIndex> collides, int position, int reelCount)
        {
            var reel = position % reelCount;
            var line = position / reelCount;
            var collide = collides.FirstOrDefault(x => x.Line == line && x.Reel == reel);
            if (collide != null)
            {
                collides.Remove(collide);
                return new IconIndex(reel, line, 0, true); // animated collide
            }

            return new IconIndex(reel, line, 0, false);

        }

        public void Handle(Start message)
        {
            // Only mode 1 starts are handled here; other modes keep the display that Initialize or
            // Run set.
            if (message.FreeSpinModeId == 1)
            {
                UpdateValues(CurrentResponse);
                ShowCurrentValues();
                _controller.SetHisSideState(SideState.Static);
                _controller.SetHerSideState(SideState.Static);
            }
        }

        public override void Dispose()
        {
            // Releases the controller's action launcher before the base component's cleanup.
            _controller.Dispose();
            base.Dispose();
        }
    }
}
