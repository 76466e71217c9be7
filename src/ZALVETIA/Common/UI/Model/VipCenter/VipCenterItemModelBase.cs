/*
 * Base model for an item; Id is fixed at construction and IsViewed is derived, so ViewCount 0
 * gives false and 1 gives true.
 */
namespace ZALVETIA.Common.UI.Model.VipCenter
{
	public class VipCenterItemModelBase
	{
		public int Id { get; }

		public long InAppId { get; protected set; }
		
		public int Priority { get; protected set; }
		
		public string Title { get; protected set; }
		
		public bool IsLocked { get; protected set; }
		
		public bool InFocus { get; set; }
		
		public bool IsSelected { get; set; }
		
		public int ViewCount { get; set; }
		
		public bool IsViewed => ViewCount > 0;
		
		public VipCenterItemModelBase(int id)
		{
			Id = id;
		}
	}
}
