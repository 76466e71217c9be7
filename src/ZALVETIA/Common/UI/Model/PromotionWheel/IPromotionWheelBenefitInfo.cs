/*
 * Describes one promotion wheel benefit by id, icon URL and a label with a title and text.
 */
namespace ZALVETIA.Common.UI.Model.PromotionWheel
{
	public interface IPromotionWheelBenefitInfo
	{
		long Id { get; }
		IPromotionWheelBenefitLabel Label { get; }
		string BenefitIconUrl { get; }
	}
	
	/// <summary>
	/// The label is its own interface, so a benefit can hand back any implementation of it.
	/// </summary>
	public interface IPromotionWheelBenefitLabel
	{
		string Title { get; }
		string Text { get; }
	}
}
