/*
 * Runs GameService against a LoopbackGameServer with a real user session. A user is registered
 * with a guid and logged in, and the resulting session token goes through
 * AuthorizedHttpServiceDecorator on every call. The test makes a spin, reads the machine state
 * back, and checks the reels and bet both in the raw replies and after the ReelNetAPI providers
 * convert them. Finally the token is replaced by an unknown value, and the state call is expected
 * to fail with Core.AppException.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using GameServer;
using GartaVan;
using Slots.Common.API.Model.Machine;
using Slots.Common.Slot;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Telrania.Serialization;
using UserService.Authorization;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class GameServiceTests
    {
        /// <summary>
        /// Returns whatever Token currently holds. Refreshing always throws UnauthorizedException,
        /// so a rejected token cannot be renewed.
        /// </summary>
        private class Session : IAuthorizationFacade
        {
            public string Token;
            public Task<string> GetSessionTokenAsync() => Task.FromResult(Token);
            public Task<string> RefreshSessionTokenAsync() => throw new UnauthorizedException("no refresh");
        }

        [Fact]
        public async Task ASpinGoesWithTheUsersSessionAndItsReelsAndBetsAreTheMachinesStateAfterwards()
        {
            using var server = new LoopbackGameServer { Log = _ => { } };
            server.Start();
            // Only the login token from registration is carried over. The login body also gets
            // each field named in the list below, each set to x.
            var login = new JsonObject { ["loginToken"] = server.Users.RegisterAndroid(new JsonObject { ["guid"] = "g-1" }).Body["loginToken"].DeepClone() };
            foreach (var field in new[] { "clientType", "clientVersion", "clientLanguage", "timeZone", "platformType", "containerType", "marketType" })
                login[field] = "x";
            var session = new Session { Token = server.Users.Login(login).Body["sessionToken"].GetValue<string>() };
            var service = new GameService(new AuthorizedHttpServiceDecorator(new HttpService(), session), new JsonDtoFormatter(), new Uri(server.Address), new Slots.Common.GameSession());

            var spin = await service.SpinAsync<SpinGameResponse>(20, 2, 4, null);
            // The state is read right after the spin so that its last spin result can be compared
            // with that spin's reels.
            var state = await service.StateAsync(4);

            var reels = new SpinResponseProvider().ConvertObject(spin).ViewReels;
            // The converted spin shows five reels of three visible symbols each.
            Assert.Equal(5, reels.Count);
            Assert.All(reels, reel => Assert.Equal(3, reel.Count));
            Assert.Equal(500, spin.spinResult.bet.value);
            Assert.Equal(spin.spinResult.viewReels.SelectMany(l => l), state.lastSpinResult.viewReels.SelectMany(l => l));
            var bet = new StartGameResponseProvider().ConvertObject(state).GameFeatures[1];
            // The converted state's second game feature is the bet, with Id 2 and a value of 500
            // matching the spin's bet.
            Assert.Equal((2, 500L, global::TelmeRia.Core.ReelNetAPI.GameFeatureType.Bet), (bet.Id, bet.Value, bet.Type));
            session.Token = "expired";
            await Assert.ThrowsAsync<Core.AppException>(() => service.StateAsync(4));
        }
    }
}
