/*
 * Drives the game through a GameRun harness from startup to the main menu, then taps menu buttons
 * and reads the game's fields by name to check labels, the credits version, link opening and the
 * sound and music settings. Each test builds and disposes its own GameRun. The asserts use
 * menustate 0 for the main menu, 1 for credits and 2 for settings.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Crocs_World_Construction_Kit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsThroughTheLogoToTheMainMenuWithItsLabels()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMainMenu();
                Assert.Equal(0, run.Get<int>("menustate"));
                var loader = run.Get<Android.Content.Res.Resources>("loader");
                Assert.Equal("Create level", loader.GetText(Resource.String.Main_Create_Level));

                // the label is drawn in white near the bottom of the first button
                run.Call("Draw", new GameTime(TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(16)));
                GraphicsDevice device = run.Game.GraphicsDevice;
                Color[] pixels = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
                device.GetBackBufferData(pixels);
                Rectangle button = run.Get<Rectangle[]>("rectButton")[0];
                int white = 0;
                // Only the bottom quarter of the first button is scanned. For a button with Y 100
                // and height 80, rows 160 to 179 are checked.
                for (int y = button.Y + button.Height * 3 / 4; y < button.Bottom; y++)
                {
                    for (int x = button.X; x < button.Right; x++)
                    {
                        // The back buffer is row-major, so the pixel at (x, y) sits at y times the
                        // buffer width plus x.
                        if (pixels[y * device.PresentationParameters.BackBufferWidth + x] == Color.White)
                        {
                            white++;
                        }
                    }
                }
                Assert.True(white > 20, "no label drawn: " + white);
            }
        }

        [Fact]
        public void CreditsShowTheManifestVersionAndALinkButtonOpensItsPage()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMainMenu();
                // On the main menu, the third button opens the credits (menustate 1), and there
                // the first button returns to the main menu.
                run.Tap(run.Get<Rectangle[]>("rectButton")[2]);
                Assert.Equal(1, run.Get<int>("menustate"));
                XElement manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;
                // The manifest's android:versionName must match what the game reports as its
                // version.
                Assert.Equal((string)manifest.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")), run.Call("GetApplicationVersion"));
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(0, run.Get<int>("menustate"));

                // the activity says on the console which page it opens
                TextWriter console = Console.Out;
                StringWriter output = new StringWriter();
                // Console output is captured because the activity reports opened pages there; the
                // finally block restores the real writer even if the tap throws.
                Console.SetOut(output);
                try
                {
                    run.Tap(run.Get<Rectangle[]>("rectButton")[5]);
                }
                finally
                {
                    Console.SetOut(console);
                }
                Assert.Contains("StartActivity: android.intent.action.VIEW https://twitter.com/Miradex", output.ToString());
            }
        }

        [Fact]
        public void SettingsTogglesSwitchSoundAndMusicAndAreSaved()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMainMenu();
                // Music is already playing here, so the later NotEqual shows the toggle stopped
                // it.
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                run.Tap(run.Get<Rectangle[]>("rectButton")[3]);
                Assert.Equal(2, run.Get<int>("menustate"));

                // In settings, the first button toggles sound and the second toggles music; both
                // start on, so one tap each turns them off.
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                Assert.False(run.Get<bool>("mSound"));
                Assert.False(run.Get<bool>("mMusic"));
                Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
                // With sound off, the first settings button shows the off texture.
                Assert.Same(run.Get<Texture2D>("mSpriteGUIButtonOff"), run.Get<Texture2D[]>("mSpriteMenuButtons")[0]);
                // Saving is not awaited, so the test waits until the file exists and records music
                // as off.
                run.Until(() => System.IO.File.Exists(run.StoragePath + "/settings.xml") && System.IO.File.ReadAllText(run.StoragePath + "/settings.xml").Contains("<mMusic>false</mMusic>"));

                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                Assert.True(run.Get<bool>("mMusic"));
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                // The third settings button returns to the main menu.
                run.Tap(run.Get<Rectangle[]>("rectButton")[2]);
                Assert.Equal(0, run.Get<int>("menustate"));
            }
        }
    }
}
