// Stands in for Android.Content.Intent: an action, data, categories, flags, a target component and extras,
// holding what is put in them.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        /// <summary>
        /// Package is not copied, though Android's copy constructor carries it over with the rest.
        /// </summary>
        public Intent(Intent original)
        {
            Action = original.Action;
            Data = original.Data;
            Type = original.Type;
            Flags = original.Flags;
            Component = original.Component;
            _categories.AddRange(original._categories);
            if (original.Extras != null)
                Extras = new Bundle(original.Extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ComponentName Component { get; set; }

        public string Package { get; private set; }

        /// <summary>The extras put in; null while there are none, as on Android.</summary>
        public Bundle Extras { get; private set; }

        public ICollection<string> Categories => _categories.Count == 0 ? null : _categories;

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>
        /// Type stays as it was; on Android SetData clears the type and SetType clears the data.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            return this;
        }

        public Intent SetClassName(Context packageContext, string className)
        {
            Component = new ComponentName(packageContext.PackageName, className);
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            if (!_categories.Contains(category))
                _categories.Add(category);
            return this;
        }

        public bool HasCategory(string category) => _categories.Contains(category);

        /// <summary>
        /// The Extras property hands out this same bundle, so editing it edits the intent;
        /// Android's Extras returns a copy.
        /// </summary>
        private Bundle EnsureExtras() => Extras ?? (Extras = new Bundle());

        public Intent PutExtra(string name, string value)
        {
            EnsureExtras().PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            EnsureExtras().PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, long value)
        {
            EnsureExtras().PutLong(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            EnsureExtras().PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, Bundle value)
        {
            EnsureExtras().PutBundle(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            EnsureExtras().PutAll(extras);
            return this;
        }

        public Intent ReplaceExtras(Bundle extras)
        {
            Extras = extras == null ? null : new Bundle(extras);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);

        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);

        /// <summary>An intent that asks the user to pick the activity for the target, under the title.</summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            // The title goes in even when null; Android adds it only when one is given.
            chooser.EnsureExtras().PutString(ExtraTitle, title);
            // Held in Target, not in the ExtraIntent extra where Android puts it, so
            // HasExtra(ExtraIntent) is false here.
            chooser.Target = target;
            return chooser;
        }

        internal Intent Target { get; private set; }
    }
}
