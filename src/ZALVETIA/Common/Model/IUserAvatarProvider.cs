using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.Authentication;
using Slots.Common.Images;
using Slots.Common.Models;

namespace ZALVETIA.Common.Model
{
    /// <summary>
    /// Provides helpful methods to attach user avatar to the scene.
    /// </summary>
    public interface IUserAvatarProvider : IDisposable
    {
        /// <summary>
        /// Fires when big avatars from RemoteAssets are downloaded.
        /// </summary>
        event Action OnRemotePackageDownloaded;

        /// <summary>
        /// Adds big avatar to the specified <see cref="ContainerNode"/>.
        /// </summary>
        /// <param name="container"><see cref="ContainerNode"/> which will contain specified avatar.</param>
        /// <param name="avatarId">Unical avatar id returned from out API.</param>
        /// <param name="userSnId">Social network id which is used to get avatar if it was not found by avatarId.</param>
        void AddBigAvatar(ContainerNode container, string avatarId, string userSnId = "",
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds small avatar to the specified <see cref="ContainerNode"/>.
        /// </summary>
        /// <param name="container"><see cref="ContainerNode"/> which will contain specified avatar.</param>
        /// <param name="avatarId">Unical avatar id returned from out API.</param>
        /// <param name="userSnId">Social network id which is used to get avatar if it was not found by avatarId.</param>
        void AddSmallAvatar(ContainerNode container, string avatarId, string userSnId = "",
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds small avatar to the specified <see cref="ContainerNode"/>.
        /// </summary>
        /// <param name="container"><see cref="ContainerNode"/> which will contain specified avatar.</param>
        /// <param name="user">User model with a required data for retrieval avatar: Id and if avatarId is empty - user social network Id. </param>
        void AddSmallAvatar(ContainerNode container, IUser user,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds big avatar to the specified <see cref="ContainerNode"/>.
        /// </summary>
        /// <param name="container"><see cref="ContainerNode"/> which will contain specified avatar.</param>
        /// <param name="user">User model with a required data for retrieval avatar: Id and if avatarId is empty - user social network Id. </param>
        void AddBigAvatar(ContainerNode container, IUser user,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Uses only the social network id, with no avatar id lookup.
        /// </summary>
        void AddSocialNetworkAvatar(ContainerNode container, string userSnId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets and attaches small avatar to <see cref="IWebImageControl"/>.
        /// Either <see cref="AvatarType.Url"/> or <see cref="AvatarType.Avatar"/>.
        /// </summary>
        /// <param name="webImageContainer">An implementation of containig small avatars web control.</param>
        /// <param name="avatarId"></param>
        Task AttachSmallAsync(IWebImageControl webImageContainer, string avatarId,
            CancellationToken cancellationToken = default);
    }
}
