/*
 * Checks CircularIterator starting at -1. The first MoveNext gives 10, and MovePrev from there
 * wraps to 30. Reset puts the iterator back before the first element, so the next MoveNext gives
 * 10 again.
 */
using Slots.Common.Utils;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class CircularIteratorTests
    {
        [Fact]
        public void GoesRoundBothWaysAndResetsToItsStart()
        {
            var iterator = new CircularIterator<int>(new[] {10, 20, 30}, -1);

            iterator.MoveNext();
            Assert.Equal(10, iterator.Current);
            iterator.MovePrev();
            Assert.Equal(30, iterator.Current);
            iterator.MoveNext();
            Assert.Equal(10, iterator.Current);

            iterator.Reset();
            iterator.MoveNext();
            Assert.Equal(10, iterator.Current);
        }
    }
}
