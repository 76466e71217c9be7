/*
 * Five variants of the Treasure Hunt out-of-wheels popup; TypeA is the default.
 */
namespace ZALVETIA.Common.UI.Model.TreasureHunt
{
	public enum TreasureHuntOutOfWheelsPopupType
	{
        OutOfWheelsPopupTypeA,
        OutOfWheelsPopupTypeB,
        OutOfWheelsPopupTypeC,
        OutOfWheelsPopupTypeD,
        OutOfWheelsPopupTypeE,
    }
}
