/*
 * Read-only description of a package, giving its rareness, type id and two counts.
 */
namespace ZALVETIA.Common.UI.Model.Collectibles.Models.UpgradeButtonBet.Package
{
	public interface IUpgradeButtonBetPackageModel
	{
		int Rareness { get; }
		int TypeId { get; } 
		int Count { get; } 
		int AceCardCount { get; }
	}
}
