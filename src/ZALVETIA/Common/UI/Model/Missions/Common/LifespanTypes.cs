/*
 * Holds the lifespan type string that serves as the default.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Common
{
	public static class LifespanTypes
    {
        public const string DefaultLifespanType = "FIXED_START_END_DATE";
    }
}
