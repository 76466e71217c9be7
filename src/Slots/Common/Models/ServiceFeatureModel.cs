/*
 * Settable data: a name, an index, an active flag and a changed-status flag.
 */
namespace Slots.Common.Models
{
    public class ServiceFeatureModel
    {
        public int Index { get; set; }
        public bool IsActive { get; set; }
        public bool IsChangedStatus { get; set; }
        public string Name { get; set; }
    }
}
