/*
 * Adds custom challenge assets and a description for the completed state to the challenge inbox
 * control.
 */
using System;
using ZALVETIA.Common.UserInterface.Challenges.Custom.Assets;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
   public interface IInboxCustomChallengeUiControl : IInboxChallengeUiControl, IInboxUiControl, IScrollItem, IDisposable
   {
      void SetChallengeAssets(CustomChallengeInboxAssets assets);
      
      void SetCompletedStateDescription(string description);
   }
}
