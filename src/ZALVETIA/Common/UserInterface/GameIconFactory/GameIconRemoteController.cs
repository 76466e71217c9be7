/*
 * Loads icon images into a new container node, with a fresh LoadImageHelper for each request and a
 * path provider set once for the game_icons folder. On success the container is returned; on
 * failure it is disposed and the result is null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Images;

namespace ZALVETIA.Common.UserInterface.GameIconFactory
{
    /// <summary>
    /// Downloads game icons and custom stamps from the content address. An image that could not be had
    /// gives null.
    /// </summary>
    public class GameIconRemoteController
    {
        public const string Folder = "game_icons";

        private readonly Game _game;
        private readonly Func<LoadImageHelper> _loadImageHelper;
        private readonly ImagePathProvider _imagePathProvider;

        public GameIconRemoteController(Game game, Func<LoadImageHelper> loadImageHelper, ImagePathProvider imagePathProvider)
        {
            _game = game;
            _loadImageHelper = loadImageHelper;
            _imagePathProvider = imagePathProvider;
            // Initialize is called on the injected provider at construction, so every full path
            // this controller asks for is built for the game_icons folder.
            _imagePathProvider.Initialize(Folder);
        }

        /// <summary>The icon of the machine.</summary>
        public Task<AbstractNode> GetMachineIcon(int gameId, CancellationToken token)
        {
            return LoadAsync($"{gameId}.png", token);
        }

        /// <summary>The custom stamp asset laid on an icon.</summary>
        public Task<AbstractNode> GetCustomIconAsync(long assetId, CancellationToken token)
        {
            return LoadAsync($"stamps/{assetId}.png", token);
        }

        private async Task<AbstractNode> LoadAsync(string imageUrl, CancellationToken token)
        {
            // Relative names are "42.png" for game 42 or "stamps/7.png" for asset 7. The name also
            // becomes the holder's Id, and the helper is disposed whether or not the load worked.
            var holder = new ContainerNode(_game) { Id = imageUrl };
            using (var helper = _loadImageHelper())
            {
                if (await helper.LoadImageAsync(holder, _imagePathProvider.GetFullImagePath(imageUrl), token: token))
                {
                    return holder;
                }
            }
            holder.Dispose();
            return null;
        }
    }
}
