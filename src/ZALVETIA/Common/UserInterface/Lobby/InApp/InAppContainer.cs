/*
 * Holds one user message and turns the image at its URL into a sprite node. Derived classes call
 * LoadSprite, which awaits the loader and wraps a returned frame sheet in a WebImageNode kept in
 * Sprite. Disposing releases that node if one was made.
 */
using Monosyne.Sprite;
using Monosyne.Tools;
using Slots.Common.API.Model.LobbyService.InApp;
using Slots.Common.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.Lobby.InApp
{
    public class InAppContainer : IDisposable
    {
        private WebImageLoader _webImageLoader;
        private Monosyne.Game _game;
        protected WebImageNode Sprite { get; private set; }

        public UserMessage Message { get; }

        protected InAppContainer(Monosyne.Game game, UserMessage message, WebImageLoader webImageLoader)
        {
            Message = message;
            _webImageLoader = webImageLoader;
            _game = game;
        }

        protected async Task<bool> LoadSprite()
        {
            SpriteFrameSheet spriteFrameSheet = await _webImageLoader.LoadAsSpriteFrameSheet(Message.Url, CancellationToken.None);
            // A null sheet returns false and leaves Sprite as it was, so callers should check the
            // result before using Sprite.
            if (spriteFrameSheet == null)
            {
                return false;
            }

            Sprite = new WebImageNode(_game, _webImageLoader, true)
            {
                SpriteFrameSheetReference = spriteFrameSheet
            };
            return true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Sprite stays null until a load succeeds, hence the null-conditional call.
            Sprite?.Dispose();
        }
    }
}
