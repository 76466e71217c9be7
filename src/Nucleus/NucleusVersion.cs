/*
 * Gives the library version both as a string constant and as a parsed Version.
 */
using System;

namespace Nucleus
{
    public static class NucleusVersion
    {
        public const string Text = "3.3.0";
        public static readonly Version Value = new Version(Text);
    }
}
