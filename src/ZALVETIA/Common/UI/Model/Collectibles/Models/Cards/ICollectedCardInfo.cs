/*
 * Read-only description of one collected card: its set and card ids, names, type, collection date,
 * image, rareness and count.
 */
namespace ZALVETIA.Common.UI.Model.Collectibles.Models.Cards
{
	public interface ICollectedCardInfo
	{
		int SetId { get; }
        int CardId { get; }
        string CardName { get; } 
        CardType CardType { get; }
        string CardSubType { get; } 
		System.DateTime CollectedDate { get; }
		string DidYouKnow { get; }
		string ImageUrl { get; }
		int Rareness { get; }
		int Count { get; }
		/// <summary>
		/// IsNew is the only member with a setter, so it is the one field holders of this info can
		/// change.
		/// </summary>
		bool IsNew { get; set; } 
	}
}
