namespace Slots.Common.Images
{
    /// <summary>
    /// Makes the full address of an image from its relative url: the images of a feature lie in their own
    /// folder under the content address.
    /// </summary>
    public class ImagePathProvider
    {
        private string _folder;

        public string ContentUrl { get; set; }

        public void Initialize(string folder)
        {
            _folder = folder;
        }

        public string GetFullImagePath(string imageUrl)
        {
            return $"{ContentUrl?.TrimEnd('/')}/{_folder}/{imageUrl.TrimStart('/')}";
        }
    }
}
