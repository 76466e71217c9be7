/*
 * Contract for downloaded background images keyed by DownloadBackgroundImageType: verify on
 * update, clear, check availability and fetch the image as T.
 */
using Monosyne.Components;

namespace ZALVETIA.Common.Model.DownloadedBackgroundImages
{
    /// <summary>
    /// T is declared out because it appears only as GetImage's return type, so a manager of a
    /// GameComponent subclass can stand where one of GameComponent is expected.
    /// </summary>
    public interface IDownloadBackgroundImagesManager<out T> where T : GameComponent
    {
        void VerifyImageOnUpdate(DownloadBackgroundImageInfo info);
        void Clear(DownloadBackgroundImageType downloadBackgroundImageType);

        T GetImage(DownloadBackgroundImageType downloadBackgroundImageType);
        bool IsImageAvailable(DownloadBackgroundImageType downloadBackgroundImageType);
    }
}
