/*
 * Runs one in-game bonus round as a series of server bonus requests. StartAsync sends the start
 * request, subclasses drive further choices through ProcessNextAsync and finish with EndAsync.
 * Every request goes through DoRequestAsync, which uses one cancellation source built from the
 * slot's token and a private response source. Because that source is shared, a single cancelled
 * request stops all later ones on the same processor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;

namespace TelmeRia.Slot.Components.InGameBonus
{
  public abstract class InGameBonusProcessor<TBonusResponse, TProcessItem, TProcessItemResult>: IInGameBonusProcessor<TProcessItem,TProcessItemResult>
      where TBonusResponse : BonusLevelResponse
      where TProcessItem : class
  {
    /// <summary>
    /// Linked source that is cancelled when either the slot token given to the constructor or
    /// ResponseTokenSource is cancelled.
    /// </summary>
    protected readonly CancellationTokenSource CancelSource;
    
        protected readonly CancellationTokenSource ResponseTokenSource;

        protected readonly ISlotRequestFacade SlotRequestFacade;
        protected readonly IGameService GameService;
        protected readonly IEventAggregator EventAggregator;
        protected readonly MinigameStartParams StartParams;

        protected TBonusResponse StartResponse;
        protected TBonusResponse CurrentResponse;

        protected CancellationToken CancelToken => CancelSource.Token;

        protected InGameBonusProcessor(ISlotRequestFacade requestFacade,
            IGameService gameService,
            IEventAggregator eventAggregator,
            MinigameStartParams startParams,
            CancellationToken slotToken)
        {
            SlotRequestFacade = requestFacade;
            GameService = gameService;
            EventAggregator = eventAggregator;
            StartParams = startParams;
            
            ResponseTokenSource = new CancellationTokenSource();
            CancelSource = CancellationTokenSource.CreateLinkedTokenSource(slotToken, ResponseTokenSource.Token);
        }
        
        public abstract Task<TProcessItemResult> ProcessNextAsync(TProcessItem item);

        public abstract Task EndAsync();

        public virtual async Task StartAsync()
        {
            // Sends the configured start round with the Start action and keeps the reply in
            // StartResponse, which stays null if the request is cancelled.
            StartResponse = await DoRequestAsync(StartParams.StartRound, BonusAction.Start);
        }

        protected async Task<TBonusResponse> DoRequestAsync(int selection,
            BonusAction action = BonusAction.Choose,
            ApiRequest.Cheat cheat = ApiRequest.Cheat.Default)
        {
            try
            {
                // The lambda lets the facade issue the same call again with this selection,
                // sub-game id, action and cheat.
                return await SlotRequestFacade.CallAndRepeatWhileFails(() =>
                    GameService.BonusAsync<TBonusResponse>(selection, StartParams.SubGameId, action, cheat 
                    ), CancelSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancelling ResponseTokenSource also cancels the linked CancelSource, so every
                // later request on this processor ends at once; callers get null instead of an
                // exception.
                ResponseTokenSource.Cancel();
                return null;
            }
        }
    }
}
