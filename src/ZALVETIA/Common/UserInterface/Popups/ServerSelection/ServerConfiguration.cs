/*
 * Holds a server entry's display text and whether it is selected.
 */
namespace ZALVETIA.Common.UserInterface.Popups.ServerSelection
{
    public class ServerConfiguration
    {
        public string Text { get; set; }
        public bool IsSelected { get; set; }
    }
}
