namespace ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages
{
    /// <summary>
    /// Card page layouts, named by card count, pegasus count and group count.
    /// </summary>
    public enum CardLayoutTemplate
    {
        //Common - eleven cards, one pegasus layout, one group
        Common11Pegasus1Group,
        //Common - eleven cards, two pegasuses layout, two groups
        Common11Pegasus2Group,
        //Common - twelve cards, one pegasus layout, one group
        Common12Pegasus1Group
    }
}
