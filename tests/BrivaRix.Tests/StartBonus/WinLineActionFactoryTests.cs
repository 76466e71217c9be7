/*
 * Checks that WinLineActionFactory uses, for a given WinLineActionType, the provider registered
 * last for that type. The Provider stub counts calls to GetAction and returns an empty interval
 * action, so the counts show which provider built the action.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using Xunit;

namespace BrivaRix.Tests.StartBonus
{
    public class WinLineActionFactoryTests
    {
        private class Provider : ISlotActionProvider<WinLineActionType>
        {
            public WinLineActionType ActionType { get; set; }
            public int Made { get; private set; }

            public AbstractIntervalAction GetAction()
            {
                Made++;
                return new EmptyIntervalAction(0);
            }
        }

        [Fact]
        public void AKindIsBuiltByTheLastProviderRegisteredForIt()
        {
            var first = new Provider { ActionType = WinLineActionType.Regular };
            var freeSpin = new Provider { ActionType = WinLineActionType.FreeSpin };
            // Two providers share Regular and the FreeSpin one sits between them; only this last
            // one is expected to build.
            var last = new Provider { ActionType = WinLineActionType.Regular };
            var factory = new WinLineActionFactory(new[] { first, freeSpin, last });

            Assert.NotNull(factory.Create(WinLineActionType.Regular));
            Assert.Equal(0, first.Made);
            Assert.Equal(1, last.Made);
            Assert.Equal(0, freeSpin.Made);
        }
    }
}
