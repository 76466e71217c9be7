/*
 * Exposes the version text and its parsed System.Version for compatibility checks.
 */
namespace AutomationApi
{
    using System;

    public static class Version
    {
        public const string Text = "3.8.0.0";
        public static readonly System.Version Value = new System.Version(Text);
    }
}
