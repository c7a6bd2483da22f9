using System;
using System.IO;
using System.Reflection;
using Crocs_World_Construction_Kit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts Game1 as Activity1.OnCreate does (a new Game1 with the activity as mainActivity),
    /// but drives it one frame at a time instead of Run's endless loop. Local storage goes to a
    /// fresh folder unless one is given, so a second run can see what the first one saved.
    /// </summary>
    sealed class GameRun : IDisposable
    {
        public readonly Activity1 Activity = new Activity1();
        public readonly Game1 Game;
        public readonly string DataHome;

        public GameRun(string dataHome = null)
        {
            DataHome = dataHome ?? Path.Combine(Path.GetTempPath(), "cwck-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            // A disposed Game shuts OpenAL down; the next Game in this process needs it back.
            typeof(Microsoft.Xna.Framework.Audio.SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
                .GetMethod("EnsureInitialized", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            Game = new Game1();
            Game.mainActivity = Activity;
            Game.RunOneFrame();
        }

        public string StoragePath
        {
            get { return PCLStorage.FileSystem.Current.LocalStorage.Path; }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        static readonly MethodInfo runUIThreadQueue = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>
        /// One pass of the desktop run loop: a frame, then the graphics work other threads queued
        /// for this one (a texture made after an await, e.g. a downloaded thumbnail, waits there).
        /// </summary>
        void Frame()
        {
            Game.RunOneFrame();
            runUIThreadQueue.Invoke(null, null);
        }

        /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
        public void Until(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Frame();
            }
        }

        /// <summary>Runs through the logo to the main menu.</summary>
        public void ToMainMenu()
        {
            Until(() => Get<int>("gamestate") == 0);
            Frames(2);
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Game);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(Game, value);
        }

        public object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(Game1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return method.Invoke(Game, args);
        }

        public static object Member(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return field.GetValue(target);
        }

        FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        /// <summary>Entry i of one of the game's row lists (levelSelect, levelSelectOnline).</summary>
        public object Row(string list, int i)
        {
            return ((Array)Get<object>(list)).GetValue(i);
        }

        /// <summary>A row's button rectangle on screen, through the row's own getter.</summary>
        public Rectangle RowRect(object row, string getter)
        {
            return (Rectangle)row.GetType().GetMethod(getter).Invoke(row, new object[] { Get<float>("dragOffsetY") });
        }

        /// <summary>
        /// A tap on a button of a list row, after a frame that lets the list settle its scroll.
        /// A list counts a release as a tap only within 0.33 s of the press, and one frame under
        /// Xvfb can take longer, so the press is made to look fresh.
        /// </summary>
        public void ListTap(object row, string getter)
        {
            Frames(1);
            Rectangle rect = RowRect(row, getter);
            Touch(TouchLocationState.Pressed, rect.Center);
            Frames(1);
            Set("dragTime", 0f);
            Touch(TouchLocationState.Released, rect.Center);
            Frames(2);
        }

        /// <summary>
        /// Writes level{slot}.map in the editor's map format, with the given ground and object
        /// layer and empty other layers, and a small thumbnail map{slot}.png.
        /// </summary>
        public void WriteLevel(int slot, int width, int height, byte[] layer1)
        {
            string empty = Convert.ToBase64String(new byte[width * height]);
            string layer = "<layer name=\"{0}\" width=\"" + width + "\" height=\"" + height + "\"><data encoding=\"base64\">{1}</data></layer>";
            File.WriteAllText(Path.Combine(StoragePath, "level" + slot + ".map"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><map version=\"3\" world=\"1\" orientation=\"orthogonal\" renderorder=\"right-down\" width=\"" + width + "\" height=\"" + height + "\" tilewidth=\"128\" tileheight=\"128\">"
                + string.Format(layer, "Decoration", empty) + string.Format(layer, "Ebene2", empty)
                + string.Format(layer, "Ebene1", Convert.ToBase64String(layer1)) + string.Format(layer, "Platform", empty) + "</map>");
            using (Microsoft.Xna.Framework.Graphics.Texture2D thumbnail = new Microsoft.Xna.Framework.Graphics.Texture2D(Game.GraphicsDevice, width, 6))
            using (FileStream png = File.Create(Path.Combine(StoragePath, "map" + slot + ".png")))
                thumbnail.SaveAsPng(png, width, 6);
        }

        /// <summary>A finger touching the screen at the point for one frame, then lifting.</summary>
        public void Tap(Point point)
        {
            Touch(TouchLocationState.Pressed, point);
            Frames(1);
            Touch(TouchLocationState.Released, point);
            Frames(2);
        }

        public void Tap(Rectangle rect)
        {
            Tap(rect.Center);
        }

        static int touchId = 1;

        public void Touch(TouchLocationState state, Point point)
        {
            if (state == TouchLocationState.Pressed)
            {
                touchId++;
            }
            typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null)
                .Invoke(null, new object[] { touchId, state, new Vector2(point.X, point.Y) });
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
