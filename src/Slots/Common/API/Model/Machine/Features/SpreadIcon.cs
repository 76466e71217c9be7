/*
 * Identifies an icon by its id at an integer position.
 */
namespace Slots.Common.API.Model.Machine.Features
{
    public class SpreadIcon
    {
        public int id { get; set; }
        public int position { get; set; }
    }
}
