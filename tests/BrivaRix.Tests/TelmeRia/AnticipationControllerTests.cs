/*
 * Checks how AnticipationController and CompositeAnticipationController fill an
 * AnticipationProvider from a five-reel view. Controller builds a controller for one icon, using a
 * OnePerReelCalculator over reels 0 to 4 that needs at least minCount of that icon. The Factory
 * stub records the reel index of each anticipator requested and returns null, so only the
 * provider's lookups are exercised.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class AnticipationControllerTests
    {
        private class Factory : IReelAnticipatorFactory
        {
            public readonly List<int> Reels = new List<int>();

            public Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
            {
                Reels.Add(result.ReelIndex);
                return Task.FromResult<IReelAnticipator>(null);
            }
        }

        /// <summary>
        /// Icon 7 lands on reels 0 and 1, icon 8 on reels 2, 3 and 4.
        /// </summary>
        private static readonly List<List<int>> ViewReels = new List<List<int>>
        {
            new List<int> { 7, 1, 2 },
            new List<int> { 3, 7, 4 },
            new List<int> { 5, 6, 8 },
            new List<int> { 8, 2, 3 },
            new List<int> { 1, 8, 4 },
        };

        private static AnticipationController Controller(int icon, int minCount, IAnticipationProvider provider) =>
            new AnticipationController(new[] { icon },
                new OnePerReelCalculator(new AnticipationCalculatorConfig
                {
                    IconCountLimit = new Range(minCount, 5),
                    ReelIndexLimit = new Range(0, 4)
                }), provider);

        [Fact]
        public void TheProviderServesTheReelsTheControllerFound()
        {
            var factory = new Factory();
            var provider = new AnticipationProvider(factory);
            Assert.False(provider.HasAnticipation(2));

            // Two 7s on reels 0 and 1 reach the minimum of 2, so reels 2 to 4 are anticipated. No
            // further 7 lands, so the anticipation on reel 3 is not successful.
            Controller(7, 2, provider).ProcessAnticipation(ViewReels);

            Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(0, 5).Select(provider.HasAnticipation));
            Assert.False(provider.GetAnticipationResult(3).IsAnticipationSuccessful);
            // Asking for reel 4's anticipator calls the factory once, with that reel.
            provider.GetAnticipationAsync(4, CancellationToken.None).Wait();
            Assert.Equal(new[] { 4 }, factory.Reels);
        }

        [Fact]
        public void TheCompositeJoinsItsControllersAndTheFirstKeepsASharedReel()
        {
            var provider = new AnticipationProvider(new Factory());
            var sevens = Controller(7, 2, provider);
            var eights = Controller(8, 1, provider);
            var composite = new CompositeAnticipationController(new IAnticipationController[] { sevens, eights }, provider);

            composite.ProcessAnticipation(ViewReels);

            Assert.Equal(new[] { 7, 8 }, composite.AnticipatedIconIds);
            // The two controllers' reels join to 2, 3 and 4. Reel 3 is claimed by both, and it
            // keeps the sevens' result because that controller comes first.
            Assert.Equal(new[] { 2, 3, 4 }, Enumerable.Range(0, 5).Where(provider.HasAnticipation));
            Assert.Equal(new[] { 7 }, provider.GetAnticipationResult(3).AnticipatedIcons);
        }
    }
}
