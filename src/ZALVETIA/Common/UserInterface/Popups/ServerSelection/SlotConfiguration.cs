/*
 * Extends a server entry with an integer id for slot entries.
 */
namespace ZALVETIA.Common.UserInterface.Popups.ServerSelection
{
    public class SlotConfiguration : ServerConfiguration
    {
        public int Id { get; set; }
    }
}
