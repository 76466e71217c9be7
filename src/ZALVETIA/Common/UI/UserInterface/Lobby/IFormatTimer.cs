namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    /// <summary>
    /// A countdown shown as separate, already formatted text fields; the timer interfaces that
    /// extend it name the fields.
    /// </summary>
    public interface IFormatTimer
    {
    }
}
