// Stand-in for the Android host at launch: it creates the activity that the app marks as
// MainLauncher and calls its OnCreate, as Android does when the app's icon is tapped.
using System;
using System.Linq;
using Android.App;

static class Program
{
    static void Main()
    {
        Type launcher = typeof(Crocs_World_Construction_Kit.Game1).Assembly.GetTypes()
            .Single(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
        Activity activity = (Activity)Activator.CreateInstance(launcher);
        activity.PerformCreate(null);
    }
}
