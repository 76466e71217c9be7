using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using Monosyne;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// What a slot game is built with: the game it is shown in, the machine it plays, the session,
    /// and the services its start and spin requests go through.
    /// </summary>
    public class GraphicsSlotGameParams
    {
        public readonly Game Game;
        public readonly GameInfo GameInfo;
        public readonly IGameSession GameSession;
        public readonly ISlotRequestFacade RequestFacade;
        public readonly IGameService GameService;
        public readonly ResponseConverter ResponseConverter;
        public readonly bool IsAutoSpinEnabled;

        public GraphicsSlotGameParams(Game game, GameInfo gameInfo, IGameSession gameSession, ISlotRequestFacade requestFacade,
            IGameService gameService, ResponseConverter responseConverter, bool isAutoSpinEnabled)
        {
            Game = game;
            GameInfo = gameInfo;
            GameSession = gameSession;
            RequestFacade = requestFacade;
            GameService = gameService;
            ResponseConverter = responseConverter;
            IsAutoSpinEnabled = isAutoSpinEnabled;
        }
    }
}
