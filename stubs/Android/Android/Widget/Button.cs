// Stands in for Android.Widget.Button: a button with its text; a click runs what it was given to do.
using System;

namespace Android.Widget
{
    public class Button : Java.Lang.Object
    {
        private readonly Action _click;

        internal Button(string text, Action click)
        {
            Text = text;
            _click = click;
        }

        public string Text { get; }

        public bool PerformClick()
        {
            _click();
            return true;
        }
    }
}
