using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Components;
using XLog;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.SlotMarket
{
    /// <summary>
    /// The server requests of a machine's market, for the machine's own helper: the state the market was last seen
    /// in (the start-game response, then each one asked again), and the collects, which go through the slot's
    /// request facade (repeated while they fail) and update the session's level and status.
    /// </summary>
    public abstract class BaseSlotMarketRequestHelperComponent : SlotComponent, ISlotMarketRequestHelper
    {
        private readonly Logger _log;

        protected BaseSlotMarketRequestHelperComponent(Logger log)
        {
            _log = log;
        }

        /// <summary>
        /// The machine's last start-game response: the one it started with, then the last one asked for.
        /// </summary>
        protected StartGameResponse LastStartGame { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            LastStartGame = MachineEnvironment.ResponseWrapper.REStartGameResponse;
        }

        public abstract bool IsEnoughGemsToBuyCard(int gemsCount);

        /// <summary>
        /// A start-game response came from the server; the machine's market reads its state from it.
        /// </summary>
        protected abstract void OnStartGameReceived(StartGameResponse startGame);

        public async Task<StartGameResponse> GetStartGameResponseAsync()
        {
            try
            {
                var response = await MachineEnvironment.SlotRequestFacade.CallAndRepeatWhileFails(
                    () => MachineEnvironment.GameService.StateAsync(MachineEnvironment.GameInfo.gameSubTypeId),
                    MachineEnvironment.CancellationTokenSource.Token);
                MachineEnvironment.GameSession.UpdateData(response.userLevel, response.userStatus);

                LastStartGame = MachineEnvironment.ResponseConverter
                    .Convert<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(response);
                OnStartGameReceived(LastStartGame);
                return LastStartGame;
            }
            catch (OperationCanceledException)
            {
                _log.Info("Start game request canceled");
                return null;
            }
        }

        public Task<TResponse> CollectItemAsync<TResponse>(int choice, CancellationToken token) where TResponse : CollectResponse
        {
            return CollectAsync<TResponse>(choice, null, token);
        }

        public Task<TResponse> CollectItemOnPageAsync<TResponse>(int choice, int pageId, CancellationToken token)
            where TResponse : CollectResponse
        {
            return CollectAsync<TResponse>(choice, pageId, token);
        }

        private async Task<TResponse> CollectAsync<TResponse>(int choice, int? pageId, CancellationToken token)
            where TResponse : CollectResponse
        {
            _log.Info($"Collect item {choice}" + (pageId == null ? string.Empty : $" on page {pageId}"));
            var response = await MachineEnvironment.SlotRequestFacade.CallAndRepeatWhileFails(
                () => MachineEnvironment.GameService.CollectAsync<TResponse>(choice, pageId, MachineEnvironment.GameInfo.gameSubTypeId),
                token);
            MachineEnvironment.GameSession.UpdateData(response.userLevel, response.userStatus);
            return response;
        }
    }
}
