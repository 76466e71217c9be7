namespace Facebook.XA.Enumerations
{
    /// <summary>
    /// How the login dialog is shown; the upper-cased name is the SDK's login behavior name.
    /// </summary>
    public enum AndroidLoginBehavior
    {
        NATIVE_WITH_FALLBACK
    }
}
