/*
 * Drives the scene darkening overlay and the rose animations used during reel anticipation by
 * posting named states to nodes found in Initialize. Those nodes are the darkening node, the rose
 * darkening node and one rose node per view row. Initialize must run before any other method,
 * since it looks up the nodes and creates the frame-driven launcher used for timed waits.
 * DropRosesAnim reads reel 2 of the current response and shows the rose darkening. After 450 ms it
 * plays a sound and drops a rose for each wild row, from bottom to top, 150 ms apart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot210.ReelAnticipator
{
    internal class Slot210SpecialReelAnimatorComponent : SlotComponent, ISpecialReelAnimator
    {

        private const string WholeDimState = "full";
        private const string WholeDimNoRosesState = "full_no_roses";
        private const string WildAppearSound = "wild_appear_sound";
        private const string Darkening = "darkening";
        private const string Anim2 = "anim_2_";

        private GameComponent _darkening;
        private GameComponent _roseDarkening;

        private ActionLauncher _actionLauncher;
        private readonly List<GameComponent> _droppedRoses = new List<GameComponent>();
        private readonly ISlot210Helper _helper;
        public Slot210SpecialReelAnimatorComponent(ISlot210Helper helper)
        {
            _helper = helper;
        }

        public override void Initialize()
        {
            base.Initialize();
            _darkening = MachineEnvironment.SlotScene.FindById(Darkening);

            _roseDarkening = MachineEnvironment.SlotScene.FindById("anim_2_darkening");

            // One rose node per view row, so row i of reel 2 maps to _droppedRoses[i].
            for (int i = 0; i < MachineEnvironment.ReelConfig.LineCount; i++)
            {
                _droppedRoses.Add(MachineEnvironment.SlotScene.FindById($"{Anim2}{i}"));
            }
            _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse);
        }

        public void DimWholeScene()
        {
            _darkening.PostStateMachineEvent(WholeDimState);
        }

        public Task DimWholeSceneNoRosesAsync()
        {
            return _darkening.PostStateMachineEventAsync(WholeDimNoRosesState);
        }


        /// <summary>
        /// async void cannot be awaited, so callers resume before the state change completes.
        /// </summary>
        public async void UnDimWholeScene()
        {
            await _darkening.PostStateMachineEventAsync("default");
        }


        public async void OpenLeftReel()
        {
            await _darkening.PostStateMachineEventAsync("left");
        }

        public void OpenRightReel()
        {
            _darkening.PostStateMachineEvent("right");
        }

        public async void Open3HolesPortal()
        {
            await _darkening.PostStateMachineEventAsync("center");
        }

        public async void DropRosesAnim()
        {
            // Reel 2 is fixed. Each pair holds the reel index and the row in its Value.
            IReadOnlyList<KeyValuePair<int, int>> wilds = FindWildsOnReel(2, CurrentResponse.ViewReels[2]);

            var actions = new List<AbstractIntervalAction>();

            _roseDarkening.PostStateMachineEvent("appear");

            await _actionLauncher.StartActionAsync(new EmptyIntervalAction(450));

            _helper.PlaySound(WildAppearSound);

            // Rows are walked bottom to top. With wilds on rows 0 and 2, row 2 drops, then after
            // 150 ms row 0 drops.
            for (int i = wilds.Count - 1; i >= 0; i--)
            {
                _droppedRoses[wilds[i].Value].PostStateMachineEvent("drop");

                actions.Add(new SequenceInterval(new AbstractIntervalAction[]
                {
                    new EmptyIntervalAction(150)
                }));

                // The list grows by one 150 ms entry per pass and runs in parallel, so each gap
                // between drops stays 150 ms.
                await _actionLauncher.StartActionAsync(new ParallelInterval(actions));
            }
        }

        public async void ClearRosesAnim()
        {
            var actions = new List<AbstractIntervalAction>();


            actions.Add(new SequenceInterval(new AbstractIntervalAction[]
            {
                new EmptyIntervalAction(100),
            }));

            // The 100 ms wait starts before the roses are reset, so it overlaps the resets rather
            // than following them.
            Task task = _actionLauncher.StartActionAsync(new ParallelInterval(actions));

            _droppedRoses.ForEach(x => x.PostStateMachineEvent("default"));

            await task;
        }

        public void HideReelDarkening()
        {
            _roseDarkening.PostStateMachineEvent("disappear");
        }

        private IReadOnlyList<KeyValuePair<int, int>> FindWildsOnReel(int index, IReadOnlyList<int> reel)
        {
            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();

            for (int i = 0; i < reel.Count; i++)
            {
                // Cells with id 2 are collected. The key holds the given reel index and the value
                // holds the row.
                if (reel[i] == 2)
                {
                    result.Add(new KeyValuePair<int, int>(index, i));
                }
            }

            return result;
        }



    }
}
