/*
 * Holds the immutable values sent with a scatter request.
 */
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Shared.ServiceFacade
{
    public class ScatterRequestParams
    {
        public int Selection { get; }
        public int LinesCount { get; }
        public int BetId { get; }
        public long BetFeatureValue { get; }
        public int GameSubTypeId { get; }

        public ScatterRequestParams(int selection, int linesCount, int betId, long betFeatureValue, int gameSubTypeId)
        {
            Selection = selection;
            LinesCount = linesCount;
            BetId = betId;
            BetFeatureValue = betFeatureValue;
            GameSubTypeId = gameSubTypeId;
            GameSubTypeId = gameSubTypeId;
        }

        /// <summary>
        /// Builds params with only selection and game sub-type set; FromSelection(2, 5) gives
        /// Selection 2, GameSubTypeId 5 and zero for LinesCount, BetId and BetFeatureValue.
        /// </summary>
        public static ScatterRequestParams FromSelection(int selection, int gameSubType)
        {
            return new ScatterRequestParams(selection, 0, 0, 0, gameSubType);
        }
    }
}
