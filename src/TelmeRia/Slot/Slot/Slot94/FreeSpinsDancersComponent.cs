/*
 * Plays the free-spin dancer appearance when icon 13 lands in the last reel. ProcessEnvironment
 * finds the scene nodes, re-parents wild_show under the last reel point, and takes the first child
 * sound of girl_stop and girl_show. IsNeedRun stores the last reel, so it must run before
 * AppearDancerAsync. AppearDancerAsync picks an animation state from that reel, plays the
 * anticipation and show animations, and then hands over to the base appearance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Binders.V2;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot94
{
    public class FreeSpinsDancersComponent : CabaretRougeBaseDancersComponent
    {
        private const string FirstAnticipationWildBig = "down";
        private const string FirstAnticipationWild = "up";
        private const string LastAnticipationWild = "static";

        private List<int> _reel;
        private AbstractNode _showDancer;
        private AbstractNode _wildAppear;
        private SoundPlayerNode _wildAppearSound;
        private SoundPlayerNode _transformSound;

        protected override int PathIndex => 2;
        protected override int IconIndex => 13;

        public FreeSpinsDancersComponent(IEventAggregator eventAggregator) : base(eventAggregator) { }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            _showDancer = Scene.FindById<AbstractNode>("wild_show");
            // Detached from the scene so it can be re-added under the last reel point below.
            Scene.RemoveChild(_showDancer);
            var iconsHolder = SlotScene.FindById<AbstractNode>("icons_holder");
            _wildAppear = SlotScene.FindById<AbstractNode>("wild_anticipation_reel4");
            // Drawn one step above the icons holder so the show animation covers the reel icons.
            _showDancer.DrawOrder = iconsHolder.DrawOrder + 1;
            ReelsPoints[SlotParams.ReelCount - 1].AddChild(_showDancer);
            Utils.SetVisibility(_showDancer, false);
            var node = SlotScene.FindById<AbstractNode>("girl_stop");
            _wildAppearSound = node.Children[0] as SoundPlayerNode;
            node = SlotScene.FindById<AbstractNode>("girl_show");
            _transformSound = node.Children[0] as SoundPlayerNode;
        }

        public override void Initialize()
        {
            base.Initialize();
            AddAnimation(GameStateMachine.FreeSpinToMakeRequest);
        }

        protected override bool IsNeedRun(List<int> lastReel)
        {
            _reel = lastReel;
            return lastReel.Any(icon => icon == IconIndex);
        }

        protected override async Task AppearDancerAsync(Awaiter<bool> awaiter)
        {
            // The reference spans the whole sequence, so the awaiter waits through the
            // anticipation, show and base appearance.
            awaiter.AddRef();

            var bigWild = _reel[0] == IconIndex;

            var countLong = -1;
            // countLong is the number of icon-13 entries minus one.
            countLong += _reel.Count(t => t == IconIndex);

            // With four entries, [13,13,5,7] gives bigWild and countLong 1, so the state is down1.
            // [5,13,13,13] gives up2. Four 13s give 3, which equals Count−1, so the state is
            // static.
            var state = countLong == _reel.Count - 1 ? LastAnticipationWild : $"{(bigWild ? FirstAnticipationWildBig : FirstAnticipationWild)}{countLong}";
            var rowPosition = FindRowPosition(_reel, IconIndex, 4);
            var entity = ReelEngine.GetStopedEntity(SlotParams.ReelCount - 1, rowPosition);
            _wildAppearSound.Play();
            await ShowWildAnticipationAsync(state);
            // Skipped when no stopped entity exists at that row.
            entity?.Set(DrawIdx, -1);
            Utils.SetVisibility(_showDancer, true);
            _transformSound.Play();
            // The static state is posted without waiting; the other states are awaited before the
            // reset to default.
            if(state == LastAnticipationWild)
                _showDancer.PostStateMachineEvent(state);
            else
                await _showDancer.PostStateMachineEventAsync(state);
            _showDancer.PostStateMachineEvent("default");
            Utils.SetVisibility(_showDancer, false);
            await base.AppearDancerAsync(awaiter);
            Utils.SetVisibility(ReferenceObject, true);
            
            awaiter.Release();
        }

        /// <summary>
        /// Awaits the anticipation state on wild_anticipation_reel4, then resets that node to
        /// default.
        /// </summary>
        protected virtual async Task ShowWildAnticipationAsync(string state)
        {
            await _wildAppear.PostStateMachineEventAsync(state);
            _wildAppear.PostStateMachineEvent("default");
        }

        /// <summary>
        /// If the reel does not start with the icon, returns the first index holding it, so
        /// [5,13,13,13] gives 1. Otherwise counts every occurrence, not only the leading ones. It
        /// returns 0 if all entries match, else the count minus length, so [13,13,5,7] with length
        /// 4 gives −2.
        /// </summary>
        private int FindRowPosition(List<int> reel, int longIconIndex, int length)
        {
            var bigWild = reel[0] == longIconIndex;
            var firstOccurrenceLong = 0;
            for (var i = 0; i < reel.Count; i++)
            {
                if (reel[i] == longIconIndex)
                {
                    if (bigWild)
                    {
                        firstOccurrenceLong++;
                        continue;
                    }
                    
                    return i;
                }
            }

            if (firstOccurrenceLong == reel.Count)
                return 0;
            
            return firstOccurrenceLong - length;
        }

        private void ChangeFreeSpinIcon()
        {
            if(IsFinishReSpin)
                ClearAndApplyShift(12, 0);
        }
    }
}
