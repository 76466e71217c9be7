namespace ZALVETIA.Common.Model
{
    /// <summary>
    /// A control that holds small avatar web images; the avatar provider attaches the image to it.
    /// </summary>
    public interface IWebImageControl
    {
    }
}
