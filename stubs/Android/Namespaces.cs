// Namespaces of the Android bindings, Google Play services, Xamarin and XNA that the game's files
// name in a using directive only. A namespace exists in a library only through a type in it.
namespace Android.Provider { internal static class Namespace { } }
namespace Android.Locations { internal static class Namespace { } }
namespace Android.Media { internal static class Namespace { } }
namespace Android.Speech { internal static class Namespace { } }
namespace Android.Speech.Tts { internal static class Namespace { } }
namespace Android.Hardware { internal static class Namespace { } }
namespace Android.Graphics.Drawables { internal static class Namespace { } }
namespace Android.Gms.Ads.Rewardedvideo { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Ads { internal static class Namespace { } }
namespace Java.Util.Concurrent { internal static class Namespace { } }
namespace Xamarin.Android.Net { internal static class Namespace { } }
namespace Microsoft.Xna.Framework.GamerServices { internal static class Namespace { } }
namespace Microsoft.Xna.Framework.Storage { internal static class Namespace { } }
