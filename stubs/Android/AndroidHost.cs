// Stand-in for the Android host (Mono for Android's Android.* bindings) on the desktop: only the
// types and members that the game and its Activity1 call. The real thing is the Android OS; here
// an activity is a plain object, a dialog asks on the console and a view intent prints its URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // On Android this copies the app's resource ids into its libraries' Resource classes; the
        // ids here are fixed when the app is built, so there is nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; private set; }

        public virtual ViewStates Visibility { get; set; }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public EditText(Android.Content.Context context) : base(context)
        {
        }

        public string Text { get; set; }
    }
}

namespace Android.Net
{
    public class Uri
    {
        string uriString;

        Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }

    public class NetworkInfo
    {
        public bool IsConnected { get; internal set; }
    }

    public class ConnectivityManager
    {
        // The machine's own network state: some interface other than loopback is up.
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                // Unlike Android, where the active network can exist while it is still connecting,
                // a non-null result here always has IsConnected true.
                if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {
                    return null;
                }
                return new NetworkInfo { IsConnected = true };
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        SensorLandscape = 6
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 16,
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024
    }

    public class PackageInfo
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        // The package of this app is described by its manifest, shipped beside the program.
        internal static XElement Manifest
        {
            get { return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root; }
        }

        internal static string AndroidAttribute(XElement element, string name)
        {
            return (string)element.Attribute(XName.Get(name, "http://schemas.android.com/apk/res/android"));
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            XElement manifest = Manifest;
            // The flags are ignored, and a wrong name throws InvalidOperationException, where
            // Android throws PackageManager.NameNotFoundException.
            if ((string)manifest.Attribute("package") != packageName)
            {
                throw new InvalidOperationException("Package not found: " + packageName);
            }
            return new PackageInfo { PackageName = packageName, VersionName = AndroidAttribute(manifest, "versionName") };
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration
    {
    }

    public class AssetManager
    {
    }

    /// <summary>
    /// The app's compiled resources: string ids map to the entries of Resources/values/Strings.xml.
    /// </summary>
    public class Resources
    {
        static Dictionary<string, string> strings;

        public Resources(AssetManager assets, Android.Util.DisplayMetrics metrics, Configuration config)
        {
            Assets = assets;
        }

        public AssetManager Assets { get; private set; }

        public string GetText(int id)
        {
            if (strings == null)
            {
                // Only the default values folder is read and the configuration is ignored, so
                // qualified folders such as values-fr, which Android picks by locale, are never
                // used.
                strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml")).Root
                    .Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => Unescape(e.Value));
            }
            string name = StringName(id);
            string text;
            if (name == null || !strings.TryGetValue(name, out text))
            {
                throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            }
            return text;
        }

        // aapt removes the quoting of a string resource: \' and \" stand for the bare characters.
        static string Unescape(string value)
        {
            return value.Replace("\\'", "'").Replace("\\\"", "\"");
        }

        // The name behind an id is the constant of that value in the app's Resource.String class.
        static string StringName(int id)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in SafeTypes(assembly).Where(t => t.Name == "String" && t.DeclaringType != null && t.DeclaringType.Name == "Resource"))
                {
                    FieldInfo field = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(f => f.IsLiteral && f.FieldType == typeof(int) && (int)f.GetRawConstantValue() == id);
                    if (field != null)
                    {
                        return field.Name;
                    }
                }
            }
            return null;
        }

        static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";

        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public string PackageName
        {
            get { return (string)Android.Content.PM.PackageManager.Manifest.Attribute("package"); }
        }

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ClipboardService:
                    return ClipboardManager.Instance;
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                default:
                    return null;
            }
        }

        public void StartActivity(Intent intent)
        {
            // No browser or other app here: say what would be opened.
            Console.WriteLine("StartActivity: " + intent.Action + " " + intent.Data);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }
    }

    public class ClipData
    {
        public class Item
        {
            public Item(string text)
            {
                Text = text;
            }

            public string Text { get; private set; }
        }

        Item item;

        ClipData(string label, Item item)
        {
            Label = label;
            this.item = item;
        }

        public string Label { get; private set; }

        public static ClipData NewPlainText(string label, string text)
        {
            return new ClipData(label, new Item(text));
        }

        public Item GetItemAt(int index)
        {
            if (index != 0)
            {
                throw new IndexOutOfRangeException();
            }
            return item;
        }
    }

    /// <summary>The system clipboard, one per process.</summary>
    public class ClipboardManager
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();

        ClipData primaryClip;

        public ClipData PrimaryClip
        {
            get { return primaryClip; }
            set
            {
                primaryClip = value;
                Console.WriteLine("Clipboard (" + value.Label + "): " + value.GetItemAt(0).Text);
            }
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}

namespace Android.App
{
    public enum LaunchMode
    {
        SingleInstance = 3
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>
        /// Empty here; on Android an override must call the base OnCreate, or the system throws
        /// SuperNotCalledException.
        /// </summary>
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        // What the system does when it starts an activity: it calls OnCreate.
        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }

    public class AlertDialog
    {
        /// <summary>
        /// The dialog asks on the console: it shows its title and the text of its EditText, reads
        /// one line, and a typed line is OK (it becomes the EditText's text) while an empty line or
        /// the end of input is Cancel.
        /// </summary>
        public class Builder
        {
            string title;
            Android.Views.View view;
            EventHandler<Android.Content.DialogClickEventArgs> positive, negative;

            public Builder(Android.Content.Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetView(Android.Views.View view)
            {
                this.view = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                positive = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                negative = handler;
                return this;
            }

            /// <summary>
            /// Blocks until a line is read, runs the handler before returning and returns nothing;
            /// Android's Show returns the AlertDialog at once and calls the handlers later, on a
            /// click.
            /// </summary>
            public void Show()
            {
                Android.Widget.EditText editText = view as Android.Widget.EditText;
                Console.WriteLine(title);
                Console.Write("[" + (editText != null ? editText.Text : "") + "] > ");
                string line = Console.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    if (editText != null)
                    {
                        editText.Text = line;
                    }
                    if (positive != null)
                    {
                        positive(this, new Android.Content.DialogClickEventArgs(-1));
                    }
                }
                else if (negative != null)
                {
                    negative(this, new Android.Content.DialogClickEventArgs(-2));
                }
            }
        }
    }
}
