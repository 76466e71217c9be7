/*
 * Booster status strings kept as constants; const values are compiled into each caller, so
 * changing one means rebuilding its users.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Boosters
{
	public static class BoosterStatuses
    {
        public const string Purchased = "PURCHASED";
        public const string Active = "ACTIVE";
		public const string Ended = "ENDED";
	}
}
