/*
 * Exposes an image's Size, typed by the Monosyne library.
 */
using Monosyne;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public interface IWebImageInfoProvider
    {
        Size ImageSize { get; }
    }
}
