/*
 * Runs the online features against a LevelServer on a loopback port: publishing, the online lists,
 * search, download, play and rating. Start points the game at the server through CWCK_SERVER_URL
 * before GameRun creates it. LocalLevel and Publish then build, finish, name and upload a level
 * through taps on the list. Results are checked either in the game's fields or by sending the
 * server's own list request with Get and comparing the raw reply. Text prompts are answered ahead
 * of time with Answer, because the game reads them from Console input.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using Android.Content;
using Crocs_World_Construction_Kit;
using LevelServerStub;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Online levels against the level server stand-in on a free loopback port: publish, lists,
    /// search, download, play and rating. The game is driven through its own methods and taps;
    /// what reached the server is read back through the server's list replies.
    /// </summary>
    public class OnlineTests
    {
        static GameRun Start(LevelServer server)
        {
            // urlAWS is a field initializer, so the variable must be set before Game1 exists.
            Environment.SetEnvironmentVariable("CWCK_SERVER_URL", server.Url);
            GameRun run = new GameRun();
            run.ToMainMenu();
            return run;
        }

        static string Get(LevelServer server, string path)
        {
            // Sends a blocking GET to the server and returns the body, which is the same text the
            // game parses.
            using (HttpClient http = new HttpClient())
                return http.GetStringAsync(server.Url + path).Result;
        }

        static T Of<T>(object row, string field)
        {
            return (T)GameRun.Member(row, field);
        }

        static void Answer(string line)
        {
            // The next text prompt in the game reads this one line.
            Console.SetIn(new StringReader(line + "\n"));
        }

        /// <summary>
        /// Adds a level in the local list with a map and thumbnail, plays it from the list to its
        /// end when finish is set, and names it when a name is given; returns its slot index.
        /// </summary>
        static int LocalLevel(GameRun run, string name, bool finish = true)
        {
            run.Set("menustate", 3);
            run.Call("addNewLevel");
            // The new level takes the last slot, and level numbers are one higher than the slot
            // index.
            int i = run.Get<int>("numberLevels") - 1;
            // a 30 x 30 map with two rows of ground and the croc at column 2
            byte[] ground = new byte[30 * 30];
            for (int x = 0; x < 30; x++)
            {
                ground[x + 28 * 30] = 2;
                ground[x + 29 * 30] = 2;
            }
            ground[2 + 27 * 30] = 46;
            run.WriteLevel(i + 1, 30, 30, ground);
            run.Call("loadLevelSelectScreen");
            object row = run.Row("levelSelect", i);
            // The row must have finished loading before any tap on it is handled.
            run.Until(() => !Of<bool>(row, "uninitialized"));
            run.Frames(2);
            if (finish)
            {
                run.ListTap(row, "getRectPlay");
                run.Until(() => run.Get<int>("gamestate") == 1);
                object player = run.Get<object>("imagePlayer");
                player.GetType().GetField("positionx").SetValue(player, 29f);
                // Waits both for the results screen and for the finished mark, since publishing
                // refuses levels that are not finished.
                run.Until(() => run.Get<int>("gamestate") == 4 && Of<string>(row, "levelUnlockedString") != null);
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(3, run.Get<int>("menustate"));
            }
            if (name != null)
            {
                // The rename prompt reads the supplied name when getRectTextEdit is tapped.
                Answer(name);
                run.ListTap(row, "getRectTextEdit");
                Assert.Equal(name, Of<string>(row, "name"));
            }
            return i;
        }

        static object Publish(GameRun run, string name)
        {
            object row = run.Row("levelSelect", LocalLevel(run, name));
            run.ListTap(row, "getRectPublish");
            // Menustate 4 shows the upload progress. The test waits for it to reach at least 100,
            // then expects exactly 100, since failures end above 100.
            run.Until(() => run.Get<int>("menustate") == 4 && run.Get<float>("publishPercentage") >= 100);
            Assert.Equal(100, run.Get<float>("publishPercentage"));
            // Button 0 closes the progress screen after the upload succeeds.
            run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
            return row;
        }

        /// <summary>Loads an online list (mode as the popup buttons use it) and waits for it.</summary>
        static Array OnlineList(GameRun run, int mode)
        {
            // Menustate 5 is set while loading, and menustate 6 means the list has arrived.
            run.Set("menustate", 5);
            run.Call("loadOnlineLevelSelectScreen", mode, 0);
            run.Until(() => run.Get<int>("menustate") == 6);
            run.Frames(2);
            return run.Get<Array>("levelSelectOnline");
        }

        [Fact]
        public void PublishedLevelGetsItsMapIdAndIsListed()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                object row = Publish(run, "Croc Alpha");
                string guid = Of<string>(row, "guid");
                Assert.NotNull(guid);
                // The server's list reply for the published level: its guid, its name, 0 and 0
                // while unrated, and 1.
                Assert.Equal(guid + ";Croc Alpha;0;0;1;", Get(server, "/getlevels5.php?i=0&fv=4"));

                run.ListTap(row, "getRectButtonCopy");
                // The copy button puts the level's guid on the Android clipboard as the first item
                // of the primary clip.
                ClipboardManager clipboard = (ClipboardManager)run.Activity.GetSystemService(Context.ClipboardService);
                Assert.Equal(guid, clipboard.PrimaryClip.GetItemAt(0).Text);
            }
        }

        [Fact]
        public void OnlineLevelIsListedDownloadedPlayedAndRated()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                string guid = Of<string>(Publish(run, "Croc Beta"), "guid");

                // the popup's featured slot and the "recently added" list, with thumbnails
                run.Set("menustate", 0);
                run.Frames(1);
                // Button 1 on the main menu opens the online popup (menustate 7). Its featured
                // slot loads the published level together with its thumbnail.
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                Assert.Equal(7, run.Get<int>("menustate"));
                run.Until(() => run.Get<Array>("levelSelectOnline") != null && Of<Texture2D>(run.Row("levelSelectOnline", 0), "mapTexture") != null);
                Assert.Equal(guid, Of<string>(run.Row("levelSelectOnline", 0), "guid"));
                Array list = OnlineList(run, 6);
                // The list array holds one entry more than the levels returned, so one level gives
                // 2. An empty search gives 1.
                Assert.Equal(2, list.Length);
                object online = list.GetValue(0);
                Assert.Equal("Croc Beta", Of<string>(online, "name"));
                run.Until(() => Of<Texture2D>(online, "mapTexture") != null);

                // play: the level downloads and runs, then ends on the results board
                run.ListTap(online, "getRectPlay");
                run.Until(() => run.Get<int>("gamestate") == 1);
                // Playing an online level first downloads it as level + guid + 1.map in storage.
                Assert.True(File.Exists(Path.Combine(run.StoragePath, "level" + guid + "1.map")));
                object player = run.Get<object>("imagePlayer");
                player.GetType().GetField("positionx").SetValue(player, 29f);
                run.Until(() => run.Get<int>("gamestate") == 4);

                // three stars: a tap in the middle fifth of the star container
                Rectangle stars = run.Get<Rectangle>("rectStarContainer");
                // A tap at the horizontal middle of the star container gives 3 stars.
                run.Tap(new Point(stars.X + stars.Width / 2, stars.Center.Y));
                Assert.Equal(3, run.Get<int>("ratingValue"));
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(6, run.Get<int>("menustate"));
                // After one rating of 3, the third and fourth fields of the reply read 3 and 1.
                run.Until(() => Get(server, "/getlevels5.php?i=0&fv=4") == guid + ";Croc Beta;3;1;1;");

                // List ratings are the average times 100, so one rating of 3 shows as 300.
                Assert.Equal(300, Of<int>(OnlineList(run, 6).GetValue(0), "rating"));
            }
        }

        [Fact]
        public void FeaturedLevelThatCannotBeFetchedShowsTheNoInternetBox()
        {
            // Not wrapped in using, because it is disposed inside the test to make every request
            // fail.
            LevelServer server = new LevelServer(0);
            using (GameRun run = Start(server))
            {
                server.Dispose();   // nothing answers any more
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                Assert.Equal(7, run.Get<int>("menustate"));
                // The featured level cannot be fetched, so message box 3 appears. Button 0 closes
                // it and button 2 leaves the popup for the main menu.
                run.Until(() => run.Get<int>("showMessageBox") == 3);
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(0, run.Get<int>("showMessageBox"));
                run.Tap(run.Get<Rectangle[]>("rectButton")[2]);
                Assert.Equal(0, run.Get<int>("menustate"));
            }
        }

        [Fact]
        public void SearchFindsALevelByNameAndByMapId()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                string guid = Of<string>(Publish(run, "Croc Gamma"), "guid");
                // A second level named Other is added straight on the server, so the search must
                // leave it out.
                Get(server, "/newlevel.php?mapid=other&version=1&userid=u&name=Other&sys=2&fv=4");

                run.Set("searchStringLevelname", "");
                run.Set("searchStringMapID", "");
                run.Set("menustate", 8);
                run.Frames(2);
                // Button 4 opens the name prompt, which reads gamma. Button 3 then starts the
                // search.
                Answer("gamma");
                run.Tap(run.Get<Rectangle[]>("rectButton")[4]);
                Assert.Equal("gamma", run.Get<string>("searchStringLevelname"));
                run.Tap(run.Get<Rectangle[]>("rectButton")[3]);
                run.Until(() => run.Get<int>("menustate") == 6);
                Array list = run.Get<Array>("levelSelectOnline");
                // One hit plus the extra entry, and the hit is the Gamma level, found by a
                // lower-case part of its name.
                Assert.Equal(2, list.Length);
                Assert.Equal(guid, Of<string>(list.GetValue(0), "guid"));

                run.Set("menustate", 8);
                run.Set("searchStringLevelname", "");
                run.Frames(2);
                // Button 1 opens the map id prompt. The name field is cleared first so that only
                // the id selects the level.
                Answer(guid);
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                list = OnlineList(run, 4);
                Assert.Equal(2, list.Length);
                Assert.Equal("Croc Gamma", Of<string>(list.GetValue(0), "name"));
            }
        }

        [Fact]
        public void SearchWithoutHitsShowsAnEmptyList()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                run.Set("searchStringLevelname", "nothing like it");
                // No hits gives just the extra entry, and the screen stays on the list (menustate
                // 6) afterwards.
                Assert.Single(OnlineList(run, 4));
                run.Frames(10);
                Assert.Equal(6, run.Get<int>("menustate"));
            }
        }

        [Fact]
        public void ListShowsHalfStarsOfTheAverageRating()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                Get(server, "/newlevel.php?mapid=rated&version=1&userid=u&name=Rated&sys=2&fv=4");
                Get(server, "/ratelevel.php?id=rated&value=4&user=a");
                Get(server, "/ratelevel.php?id=rated&value=3&user=b");
                // Ratings of 4 and 3 average 3.5, which the list holds as 350, a half star.
                Assert.Equal(350, Of<int>(OnlineList(run, 2).GetValue(0), "rating"));
            }
        }

        [Fact]
        public void CancelledMapIdBoxLeavesTheNextNameInTheNameField()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                run.Set("searchStringLevelname", "");
                run.Set("searchStringMapID", "");
                run.Set("menustate", 8);
                run.Frames(2);
                // The map id prompt gets an empty answer, and the name prompt that follows must
                // get croc, not the empty line.
                Answer("");
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                Answer("croc");
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal("croc", run.Get<string>("searchStringLevelname"));
                Assert.Equal("", run.Get<string>("searchStringMapID"));
            }
        }

        [Fact]
        public void UnfinishedLevelOffersToBePlayedFirst()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                // The level is added without being played to its end.
                object row = run.Row("levelSelect", LocalLevel(run, "Unfinished", false));
                run.ListTap(row, "getRectPublish");
                // Publishing an unfinished level shows message box 2, whose button 0 starts
                // playing it. Nothing reaches the server.
                run.Until(() => run.Get<int>("showMessageBox") == 2);
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(1, run.Get<int>("gamestate"));
                Assert.Equal("", Get(server, "/getlevels5.php?i=0&fv=4"));
            }
        }

        [Fact]
        public void DefaultNamedLevelIsNamedBeforeItIsPublished()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                // With a null name the level keeps its default name.
                object row = run.Row("levelSelect", LocalLevel(run, null));
                Answer("Named now");
                run.ListTap(row, "getRectPublish");
                // Publish first asks for a name and takes the supplied answer, but stays in the
                // list (menustate 3) and uploads nothing.
                run.Until(() => Of<string>(row, "name") == "Named now");
                Assert.Equal(3, run.Get<int>("menustate"));
                Assert.Equal("", Get(server, "/getlevels5.php?i=0&fv=4"));
            }
        }

        [Fact]
        public void RefusedRegistrationShowsError9()
        {
            using (LevelServer server = new LevelServer(0))
            using (GameRun run = Start(server))
            {
                object row = run.Row("levelSelect", LocalLevel(run, "No user"));
                // An empty userID makes publishing end at a percentage of 109 instead of 100, and
                // nothing reaches the server.
                run.Set("userID", "");
                run.ListTap(row, "getRectPublish");
                run.Until(() => run.Get<float>("publishPercentage") >= 100);
                Assert.Equal(109, run.Get<float>("publishPercentage"));
                Assert.Equal("", Get(server, "/getlevels5.php?i=0&fv=4"));
            }
        }
    }
}
