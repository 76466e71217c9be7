namespace Facebook.XA.Enumerations
{
    /// <summary>
    /// How the share dialog is shown; the upper-cased name is the SDK's mode name.
    /// </summary>
    public enum ShareDialogMode
    {
        Automatic
    }
}
