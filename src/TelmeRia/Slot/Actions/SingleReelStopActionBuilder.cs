using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Actions
{
    /// <summary>
    /// Builds the stop of one reel; its steps run one after another. The anticipations its steps start
    /// are kept until AddStopAllAnticipations ends them.
    /// </summary>
    public class SingleReelStopActionBuilder : ActionBuilder<SingleReelStopActionBuilder>
    {
        private readonly IReelEngine _engine;
        private readonly int _reelIndex;
        private readonly List<IReelAnticipator> _anticipators = new List<IReelAnticipator>();

        public SingleReelStopActionBuilder(IReelEngine engine, int reelIndex)
            : base(BuildType.Sequential)
        {
            _engine = engine;
            _reelIndex = reelIndex;
        }

        public SingleReelStopActionBuilder AddReelStop(IEnumerable<int> iconsOnReel)
        {
            return AddCustom(new ReelStopAction(_engine, _reelIndex, iconsOnReel));
        }

        public SingleReelStopActionBuilder AddWaitReelStop()
        {
            return AddCustom(new WaitForReelStop(_engine, _reelIndex));
        }

        public SingleReelStopActionBuilder AddWaitReelStopIf(Func<bool> condition)
        {
            return AddCustomIf(new WaitForReelStop(_engine, _reelIndex), condition);
        }

        /// <summary>
        /// Holds the reel back while the landing animations of the reel before it play.
        /// </summary>
        public SingleReelStopActionBuilder AddLandingAnimation(IList<ILandingAnimator> landingAnimators, int engineIndex)
        {
            return AddCustom(new LazyAction(() => new DelayAction(landingAnimators.Max(x => x.GetDelayForReel(engineIndex, _reelIndex)))));
        }

        /// <summary>
        /// Starts the reel's anticipator when the provider has an anticipation for this reel.
        /// </summary>
        public SingleReelStopActionBuilder AddStartAnticipation(IAnticipationProvider provider, CancellationToken token)
        {
            return AddCustomIf(new LazyTaskAction(async t =>
            {
                IReelAnticipator anticipator = await provider.GetAnticipationAsync(_reelIndex, t);
                anticipator.StartAnticipation();
                _anticipators.Add(anticipator);
            }, token), () => provider.HasAnticipation(_reelIndex));
        }

        /// <summary>
        /// Starts the reel's anticipation and, on an anticipated reel, lets it run for duration.
        /// </summary>
        public SingleReelStopActionBuilder AddCommonAnticipation(IAnticipationProvider provider, float duration, CancellationToken token)
        {
            return AddStartAnticipation(provider, token)
                .AddDelayIf(duration, () => provider.HasAnticipation(_reelIndex));
        }

        public SingleReelStopActionBuilder AddStopAllAnticipations()
        {
            return AddCustom(new FuncIntervalAction(() =>
            {
                _anticipators.ForEach(x => x.EndAnticipation());
                _anticipators.Clear();
            }));
        }
    }
}
