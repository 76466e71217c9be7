/*
 * Item model built from a UserMessage. Title, priority, message id and view count are copied into
 * the base at construction, while ContentType and Url are read from the message on each access.
 * The image and video subclasses add no behavior of their own.
 */
using Slots.Common.API.Model.LobbyService.InApp;

namespace ZALVETIA.Common.UI.Model.VipCenter
{
	public class VipCenterInAppItemModel : VipCenterItemModelBase
	{
		private readonly UserMessage _userMessage;
		
		public MessageContentType ContentType
		{
			get { return _userMessage.ContentType; }
		}

		public string Url
		{
			get { return _userMessage.Url; }
		}
		
		public VipCenterInAppItemModel(int id, UserMessage userMessage) : base(id)
		{
			_userMessage = userMessage;
			
			// A null title becomes an empty string.
			Title = _userMessage.Data.Title ?? string.Empty;
			Priority = _userMessage.Priority;
			InAppId = _userMessage.Id;
			ViewCount = _userMessage.ViewCount;
		}
	}
	
	public class VipCenterImageInAppItemModel : VipCenterInAppItemModel
	{
		public VipCenterImageInAppItemModel(int id, UserMessage userMessage) : base(id, userMessage)
		{
		}
	}
	
	public class VipCenterVideoInAppItemModel : VipCenterInAppItemModel
	{
		public VipCenterVideoInAppItemModel(int id, UserMessage userMessage) : base(id, userMessage)
		{
		}
	}
}
