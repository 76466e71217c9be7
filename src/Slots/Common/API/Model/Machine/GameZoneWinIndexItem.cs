namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// The value of a spin's "GAME_ZONE_WIN_INDEX_FEATURE": the index of the game zone that won.
    /// </summary>
    public class GameZoneWinIndexItem
    {
        public int Index { get; set; }
    }
}
