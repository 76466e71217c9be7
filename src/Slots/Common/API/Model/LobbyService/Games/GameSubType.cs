namespace Slots.Common.API.Model.LobbyService.Games
{
    public class GameSubType
    {
        public bool additionalFeatureEnabled { get; set; }
        public long customLabelAssetId { get; set; }
        public bool customLabelEnabled { get; set; }
        public bool featureGame { get; set; }
        public int gameSubTypeId { get; set; }
        public string gameSubTypeName { get; set; }
        public int levelTypeId { get; set; }
        /// <summary>Whether the user has yet to unlock the game.</summary>
        public bool locked { get; set; }
        public bool maintenanceMode { get; set; }
        public bool newGame { get; set; }
        public bool readyForUnlockByMoney { get; set; }
        /// <summary>The room the game is shown in (a RoomName's value).</summary>
        public int roomId { get; set; }
        public bool tallIconEnabled { get; set; }
        public bool upcomming { get; set; }
        public bool vipEnabled { get; set; }
    }
}
