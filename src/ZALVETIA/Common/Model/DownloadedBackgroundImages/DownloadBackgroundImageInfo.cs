/*
 * Immutable pair of a background image type and the URL to download it from, both stored as
 * readonly fields.
 */
namespace ZALVETIA.Common.Model.DownloadedBackgroundImages
{
    public class DownloadBackgroundImageInfo
    {
        public readonly DownloadBackgroundImageType DownloadBackgroundImageType;
        public readonly string Url;

        public DownloadBackgroundImageInfo(DownloadBackgroundImageType downloadBackgroundImageType, string url)
        {
            DownloadBackgroundImageType = downloadBackgroundImageType;
            Url = url;
        }
    }
}
