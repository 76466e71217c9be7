/*
 * Checks selection event arguments built from several picked indexes.
 */
using MinigameEngine.Infrastructure.Messaging;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SelectionEventArgsTests
    {
        [Fact]
        public void SeveralPicksMakeTheLastOneCurrentAndSendNoValue()
        {
            var args = new SelectionEventArgs(new[] { 2, 7, 4 });

            Assert.Equal(4, args.Index);
            Assert.Equal(new[] { 2, 7, 4 }, args.AllSelectedIndex);
            // For these three picks, the last one, 4, becomes Index, all three stay in order, and
            // ValueToServer is -1.
            Assert.Equal(-1, args.ValueToServer);
        }
    }
}
