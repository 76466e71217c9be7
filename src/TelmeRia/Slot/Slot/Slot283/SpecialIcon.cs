namespace TelmeRia.Slot.Slot.Slot283
{
    /// <summary>
    /// The machine's special icons; the external bonus game is told the diamond's id as its game uid.
    /// </summary>
    public enum SpecialIcon
    {
        Diamond
    }
}
