// Stand-in for MonoGame-Android's AndroidGameActivity: on Android it hosts the game's view; here
// the desktop MonoGame window is the view, so it is a plain activity.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
