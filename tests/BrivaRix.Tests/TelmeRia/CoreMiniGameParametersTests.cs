/*
 * Checks how ParametersProcessor fills a round message. A parameter added later replaces a
 * template parameter of the same name, and a value the game already set is kept.
 */
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.Parameters;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class CoreMiniGameParametersTests
    {
        [Fact]
        public void ParametersFillInOnlyTheRoundDataTheGameLeftUnsetAndTheRoundsOwnWin()
        {
            // prize is a template over the message's win value, but the message already carries a
            // prize, so it keeps the game's value.
            var processor = new ParametersProcessor(new[] {new ParameterConfiguration("title", "template"), new ParameterConfiguration("prize", "x{win}")});
            // Adding title again replaces the template's value, so the message gets "round".
            processor.Add(new[] {new ParameterConfiguration("title", "round")});
            var message = new RoundMessage(MessageResult.Win);
            message.SetValue("win", 5);
            message.SetValue("prize", "set by the game");

            processor.ProceedMessage(message);

            Assert.Equal("round", message.GetPropertyValue("title"));
            Assert.Equal("set by the game", message.GetPropertyValue("prize"));
        }
    }
}
