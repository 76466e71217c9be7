using Monosyne.Scene.V3;
using Slots.Common.Images;

namespace ZALVETIA.Common.Model.Challenges
{
    public interface IChallengesImageManager
    {
        /// <summary>
        /// Should pass the initial data
        /// </summary>
        /// <param name="challengesDataProvider">Current challenge data</param>
        void PrepereImages(IChallengesDataProvider challengesDataProvider);

        /// <summary>
        /// Returns the image path including the domain based on relative url
        /// </summary>
        /// <param name="imageRelativeUrl">Relative url of the image</param>
        /// <returns>Full url</returns>
        string GetFullImagePath(string imageRelativeUrl);

        /// <summary>
        /// Returns the image loading helper
        /// </summary>
        /// <returns>LoadImageHelper instance to use in image nodes</returns>
        LoadImageHelper GetLoadImageHelper();
    }
}
