/*
 * Read-only results of a Reel Travelers game: a board id, a list of prize entries and an end time
 * worked out when the object is built. Each prize entry pairs a prize type with SkuRewards and can
 * add a coins amount into those rewards.
 */
using System;
using System.Collections.Generic;
using Slots.Common.Crafting;
using Slots.Common.RewardsCommon.SkuModel;
using Slots.Common.SkuData;
using Slots.Common.API.Model.SkuData;

namespace ZALVETIA.Common.UI.Model.ReelTravelers
{
    public class ReelTravelersGameProgressInfo
    {
        public int BoardId { get; }
        
        public IEnumerable<GamePrizeInfo> Rewards { get; }
        public DateTime GameTime { get; }
        
        public ReelTravelersGameProgressInfo(int boardId, long gameTime, List<GamePrizeInfo> rewards)
        {
            BoardId = boardId;
            Rewards = rewards;
            // gameTime is read as milliseconds from now, in UTC. For example, 60000 gives a time
            // one minute after construction, while zero or a negative value gives
            // DateTime.MinValue.
            GameTime = gameTime > 0 
                       ? DateTime.UtcNow + TimeSpan.FromMilliseconds(gameTime)
                       : DateTime.MinValue;
        }
    }
    
    public class GamePrizeInfo
    {
        public PrizeType Type { get; }
        
        public SkuRewards Rewards { get; }
        
        public GamePrizeInfo(PrizeType prizeType, SkuRewards rewards, long coinsAmount)
        {
            Type = prizeType;
            Rewards = rewards;
            
            // A positive coins amount is attached to the SkuRewards object that was passed in, so
            // the caller's object is changed. Rewards must not be null in that case.
            if (coinsAmount > 0)
            {
                Rewards.AttachReward(0, new CoinsSkuData {Amount = coinsAmount}, null);
            }
        }
    }
}
