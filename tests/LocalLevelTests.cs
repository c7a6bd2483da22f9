/*
 * Drives the level editor, the local level list and the settings screen through GameRun, checking
 * what reaches the files in StoragePath and what survives reopening. Editor tests start in
 * OpenNewLevelInEditor, which adds a level and sets gamestate 50. They edit the map either by
 * calling editor methods or by tapping the screen, and they save through EditorMenu. Save, delete,
 * thumbnail and persistence results are checked by reading level files, the list rows or a second
 * GameRun opened on the same data home. Text prompts are answered by putting a line on Console
 * input before the tap that asks for it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Tests
{
    /// <summary>The construction kit's local jobs: level list, editor, save and load, settings.</summary>
    public class LocalLevelTests
    {
        static object Invoke(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name).Invoke(target, args);
        }

        static object Row(GameRun run, int i)
        {
            return run.Row("levelSelect", i);
        }

        static void ListTap(GameRun run, string rect, int row, Func<bool> done)
        {
            // ListTap taps the named rectangle of the given row, then waits for the condition that
            // shows the action took effect.
            run.ListTap(Row(run, row), rect);
            run.Until(done);
        }

        /// <summary>Main menu, a new level in the list, and its editor open.</summary>
        static void OpenNewLevelInEditor(GameRun run, int level)
        {
            run.ToMainMenu();
            run.Call("addNewLevel");
            // mLevel and initEditor both need the new level's number, and gamestate 50 is the
            // editor screen. The two frames let it finish setting up before the first tap.
            run.Set("mLevel", level);
            run.Call("initEditor", level);
            run.Set("gamestate", 50);
            run.Frames(2);
        }

        /// <summary>A new level's editor with palette entry index (placing gid) chosen; returns the tile size.</summary>
        static int EditorWithPaletteEntry(GameRun run, int index, int gid)
        {
            OpenNewLevelInEditor(run, 1);
            // Sets both the palette index and the gid, so that screen taps place that tile. The
            // tile size returned turns map cells into screen points.
            run.Set("editorSelectedTileIndex", index);
            run.Set("editorSelectedTile", gid);
            return run.Get<int>("tileWidthNew");
        }

        /// <summary>Editor menu (gamestate 51) button: 1 save, 2 save and main menu.</summary>
        static void EditorMenu(GameRun run, int button)
        {
            // The editor's main menu button opens the editor menu, and the second tap picks its
            // button.
            run.Tap(run.Get<Rectangle>("rectEditorButtonMainmenu"));
            run.Tap(run.Get<Rectangle[]>("rectButton")[button]);
        }

        static int[] EditorField(GameRun run)
        {
            int[,,] field = run.Get<int[,,]>("editorGameField");
            int w = run.Get<int>("mapWidth"), h = run.Get<int>("mapHeight");
            // Flattens the four layers as x fastest, then y, then layer. With w 120 and h 30,
            // index 3601 is x 1, y 0, layer 1.
            return Enumerable.Range(0, w * h * 4).Select(i => field[i % w, i / w % h, i / (w * h)]).ToArray();
        }

        static string Objects(GameRun run)
        {
            // Lists visible objects as typ@x,y joined by semicolons, so two states can be compared
            // as strings.
            return string.Join(";", ((Array)run.Get<object>("objects")).Cast<object>()
                .Where(o => (bool)GameRun.Member(o, "visible"))
                .Select(o => GameRun.Member(o, "typ") + "@" + GameRun.Member(o, "positionx") + "," + GameRun.Member(o, "positiony")));
        }

        static string StartOf(GameRun run)
        {
            object player = run.Get<object>("editorImagePlayer");
            return GameRun.Member(player, "positionx") + "," + GameRun.Member(player, "positiony");
        }

        static int CrocTilesInFile(string path)
        {
            // Takes the single layer named Ebene1 and counts bytes equal to 46, the croc start
            // tile, in its base64 data.
            XElement layer = XDocument.Load(path).Root.Elements("layer").Single(l => (string)l.Attribute("name") == "Ebene1");
            return Convert.FromBase64String(layer.Element("data").Value).Count(b => b == 46);
        }

        [Fact]
        public void SavedLevelReopensAsSavedWithOneStartAndItsThumbnailInTheList()
        {
            using (GameRun run = new GameRun())
            {
                OpenNewLevelInEditor(run, 1);
                // Builds a level that differs from the defaults in size, world type, tiles in two
                // layers, objects and start position. A reload that dropped any of these would
                // show up in the comparison.
                run.Call("resizeMap", 120, 30);
                run.Set("worldType", 3);
                run.Call("setLevelParameters");
                run.Call("setEditorGID", 20f, 25f, 1, 2);      // ground
                run.Call("setEditorGID", 22f, 25f, 2, 59);     // water
                run.Call("setEditorGID", 24f, 20f, 1, 45);     // jewel
                run.Call("setEditorGID", 26f, 20f, 1, 58);     // snail
                // processGamefield and editorCreateObjects turn the placed tiles into editor
                // objects, so the snapshot includes the jewel and the snail.
                run.Call("processGamefield");
                run.Call("editorCreateObjects");
                object player = run.Get<object>("editorImagePlayer");
                player.GetType().GetField("positionx").SetValue(player, 7f);
                player.GetType().GetField("positiony").SetValue(player, 5f);
                // Snapshot of the state before saving. It is compared after each reopen.
                int[] field = EditorField(run);
                string objects = Objects(run), start = StartOf(run);

                EditorMenu(run, 1);
                string map = Path.Combine(run.StoragePath, "level1.map"), png = Path.Combine(run.StoragePath, "map1.png");
                // The save writes the map and the thumbnail in the background. The PNG must also
                // be non-empty before the test goes on.
                run.Until(() => File.Exists(map) && File.Exists(png) && new FileInfo(png).Length > 0);
                run.Frames(5);

                // Two rounds: the second reopens a level that was itself saved from a reopened
                // editor, where a duplicate start would appear.
                for (int reopen = 0; reopen < 2; reopen++)
                {
                    run.Call("initEditor", 1);
                    run.Set("gamestate", 50);
                    run.Frames(2);
                    Assert.Equal(120, run.Get<int>("mapWidth"));
                    Assert.Equal(30, run.Get<int>("mapHeight"));
                    Assert.Equal(3, run.Get<int>("worldType"));
                    Assert.Equal(start, StartOf(run));
                    Assert.Equal(objects, Objects(run));
                    Assert.Equal(field, EditorField(run));
                    // saving the reopened level again keeps one player start
                    EditorMenu(run, 2);
                    run.Until(() => run.Get<int>("gamestate") == 0);
                    // Exactly one croc tile in the file means the saved start was not written
                    // again next to the player's position.
                    Assert.Equal(1, CrocTilesInFile(map));
                }

                // The list row for the level must end up loaded and holding its thumbnail texture.
                run.Until(() => Row(run, 0).GetType().GetField("mapTexture").GetValue(Row(run, 0)) != null && !(bool)GameRun.Member(Row(run, 0), "uninitialized"));
            }
        }

        [Fact]
        public void PlayTestFromTheEditorAndBackKeepsThePlayerStart()
        {
            using (GameRun run = new GameRun())
            {
                OpenNewLevelInEditor(run, 1);
                string start = StartOf(run);
                // Play-testing from the editor switches to gamestate 1 and writes the map to
                // level.map.
                run.Tap(run.Get<Rectangle>("rectEditorButtonPlay"));
                Assert.Equal(1, run.Get<int>("gamestate"));
                run.Until(() => File.Exists(Path.Combine(run.StoragePath, "level.map")));
                run.Frames(10);
                // While play-testing, the settings button returns to the editor (gamestate 50),
                // and the player start shown there must be the one from before.
                run.Tap(run.Get<Rectangle>("rectButtonSettings"));
                Assert.Equal(50, run.Get<int>("gamestate"));
                Assert.Equal(start, StartOf(run));
            }
        }

        [Fact]
        public void ListNamesSoundMusicAndUserIdLastAcrossANewGame()
        {
            string home;
            string userID;
            using (GameRun run = new GameRun())
            {
                home = run.DataHome;
                run.ToMainMenu();
                run.Set("menustate", 3);
                run.Call("loadLevelSelectScreen");
                run.Frames(10);
                // Tapping the create rectangle on row 0 adds the first level.
                ListTap(run, "getRect", 0, () => run.Get<int>("numberLevels") == 1);          // create new level
                // The name prompt reads its answer from Console input, so the line is supplied
                // before the tap.
                Console.SetIn(new StringReader("My first level\n"));
                ListTap(run, "getRectTextEdit", 0, () => (string)GameRun.Member(Row(run, 0), "name") == "My first level");
                run.Set("menustate", 2);
                run.Frames(2);
                // Menustate 2 is the settings screen, where buttons 0 and 1 toggle sound and
                // music.
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);                      // sound off
                run.Tap(run.Get<Rectangle[]>("rectButton")[1]);                      // music off
                Assert.False(run.Get<bool>("mSound"));
                userID = run.Get<string>("userID");
                // Extra frames let the settings be written before the game is disposed.
                run.Frames(10);
            }
            using (GameRun run = new GameRun(home))
            {
                run.ToMainMenu();
                Assert.Equal(1, run.Get<int>("numberLevels"));
                Assert.Equal("My first level", (string)GameRun.Member(Row(run, 0), "name"));
                // A level that was never published has no guid.
                Assert.Null(GameRun.Member(Row(run, 0), "guid"));
                Assert.False(run.Get<bool>("mSound"));
                Assert.False(run.Get<bool>("mMusic"));
                Assert.Equal(userID, run.Get<string>("userID"));
            }
        }

        [Fact]
        public void DeleteMovesAFinishedLevelWithItsMarkAndLeavesNoFilesBehind()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMainMenu();
                for (int level = 1; level <= 3; level++)
                {
                    // Level 2 is added but never saved, so it has no files. Levels 1 and 3 each
                    // get a map with their own world type.
                    run.Call("addNewLevel");
                    if (level == 2)
                    {
                        continue;   // level 2 stays unsaved: no files
                    }
                    run.Call("initEditor", level);
                    run.Set("worldType", level);
                    Task save = (Task)run.Call("editorSaveLevelData", level);
                    run.Until(() => save.IsCompleted);
                }
                string storage = run.StoragePath;
                string third = File.ReadAllText(Path.Combine(storage, "level3.map"));
                // Only level 3 is marked finished, and its list row shows the mark once it is set.
                run.Call("setLevelFinished", 3);
                run.Until(() => GameRun.Member(Row(run, 2), "levelUnlockedString") != null);

                run.Set("gamestate", 0);
                run.Set("menustate", 3);
                run.Call("loadLevelSelectScreen");
                // Delete on row 0 (level 1) first asks for confirmation with message box 1, and
                // button 0 confirms it.
                ListTap(run, "getRectDelete", 0, () => run.Get<int>("showMessageBox") == 1);
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                // The levels move down one number: numberLevels becomes 2, level3.map disappears,
                // and its former content is now level2.map.
                run.Until(() => run.Get<int>("numberLevels") == 2 && !File.Exists(Path.Combine(storage, "level3.map")));

                Assert.False(File.Exists(Path.Combine(storage, "level1.map")));
                Assert.Equal(third, File.ReadAllText(Path.Combine(storage, "level2.map")));
                Task<bool> finished = (Task<bool>)run.Call("isLevelFinished", 2);
                run.Until(() => finished.IsCompleted);
                // The finished mark moves with the level, so isLevelFinished(2) is now true.
                Assert.True(finished.Result);
            }
        }

        [Fact]
        public void SpikeballIsPlacedOnlyWithItsHinge()
        {
            using (GameRun run = new GameRun())
            {
                // Palette entry 25 places gid 28, and every gid 28 cell needs a gid 29 cell two
                // rows lower in index.
                int tile = EditorWithPaletteEntry(run, 25, 28);
                Point first = new Point(8 * tile, 7 * tile);
                // Three taps: a spikeball, one tile up and three to the right inside its chain
                // span, and one six tiles to the right in free space.
                run.Tap(first);
                // inside the first ball's chain span, three columns right
                run.Tap(new Point(first.X + 3 * tile, first.Y - tile));
                // a free place
                run.Tap(new Point(first.X + 6 * tile, first.Y));
                run.Frames(2);
                int[,,] field = run.Get<int[,,]>("editorGameField");
                int balls = 0;
                for (int x = 0; x < run.Get<int>("mapWidth"); x++)
                {
                    for (int y = 0; y < run.Get<int>("mapHeight"); y++)
                    {
                        if (field[x, y, 0] == 28)
                        {
                            balls++;
                            // Every ball found in layer 0 must have its hinge at y - 2. A ball on
                            // row 0 or 1 has no room for one.
                            Assert.True(y >= 2 && field[x, y - 2, 0] == 29, "spikeball without hinge at " + x + "," + y);
                        }
                    }
                }
                // At least the first and the free placement must have produced balls.
                Assert.True(balls >= 2, "balls: " + balls);
            }
        }

        [Fact]
        public void FireballHandleDraggedStraightUpPointsItUp()
        {
            using (GameRun run = new GameRun())
            {
                // Palette entry 29 places gid 88. Once processed it becomes an object of type 40,
                // found as the only visible one.
                int tile = EditorWithPaletteEntry(run, 29, 88);
                run.Tap(new Point(8 * tile, 7 * tile));
                run.Frames(2);
                object fireball = ((Array)run.Get<object>("objects")).Cast<object>().Single(o => (bool)GameRun.Member(o, "visible") && (int)GameRun.Member(o, "typ") == 40);
                // Pressing the rectAdjustUp handle starts the drag that sets the fireball's
                // direction.
                run.Touch(TouchLocationState.Pressed, ((Rectangle)GameRun.Member(fireball, "rectAdjustUp")).Center);
                run.Frames(1);
                // three tiles straight above the fireball's centre
                Point above = new Point((int)(((float)GameRun.Member(fireball, "positionx") + 0.5f) * tile - run.Get<float>("offsetX")),
                    (int)(run.Get<int>("mCanvasHeight") - ((float)GameRun.Member(fireball, "positiony") + 3.5f) * tile + run.Get<float>("offsetY")));
                run.Touch(TouchLocationState.Moved, above);
                run.Frames(1);
                run.Touch(TouchLocationState.Released, above);
                run.Frames(2);
                // A handle dragged straight up must leave degreesStart at 0.
                Assert.Equal(0, (int)GameRun.Member(fireball, "degreesStart"));
            }
        }

        [Fact]
        public void AFailedSaveKeepsTheSavedLevelAndStaysInTheEditor()
        {
            using (GameRun run = new GameRun())
            {
                OpenNewLevelInEditor(run, 1);
                // A first save of a 100 x 31 map is the reference that must not change.
                run.Call("resizeMap", 100, 31);
                EditorMenu(run, 1);
                string map = Path.Combine(run.StoragePath, "level1.map");
                // The save is complete once the file ends with the closing map tag.
                run.Until(() => File.Exists(map) && File.ReadAllText(map).EndsWith("</map>"));
                string saved = File.ReadAllText(map);
                // a fireball on the top row, then the map loses that row: its data has no cell
                run.Call("setEditorGID", 10f, 0f, 1, 88);
                run.Call("processGamefield");
                run.Call("editorCreateObjects");
                // Shrinking to 30 rows leaves the fireball on row 0 with no cell in the map data,
                // which is the case that makes the save fail.
                run.Call("resizeMap", 100, 30);
                EditorMenu(run, 2);
                run.Frames(10);
                // After the failed save, gamestate stays 51 (the editor menu) and level1.map keeps
                // the earlier content.
                Assert.Equal(51, run.Get<int>("gamestate"));
                Assert.Equal(saved, File.ReadAllText(map));
            }
        }

        [Fact]
        public void ThumbnailLayersLineUpWhateverTheEditorCamera()
        {
            using (GameRun run = new GameRun())
            {
                OpenNewLevelInEditor(run, 1);
                run.Call("setEditorGID", 40f, 15f, 1, 2);      // a lone ground tile
                run.Call("setEditorGID", 44f, 15f, 2, 59);     // a lone water tile, same row
                run.Call("processGamefield");
                // Camera offsets that are not multiples of a tile, so a thumbnail that depended on
                // them would place the layers wrongly.
                run.Set("offsetX", 113f);
                run.Set("offsetY", 107f);
                // 500 px for 100 columns gives 5 px a tile: column 40 starts at x 200 and column
                // 44 at x 220.
                Texture2D map = (Texture2D)run.Call("createMapTexture", 500, 150);
                Color[] pixels = new Color[map.Width * map.Height];
                map.GetData(pixels);
                // 5 px a tile: row 15 starts at y 75 in the ground column and in the water column
                Color tileColor = pixels[77 * map.Width + 202];
                // Finds the first y in column x with that colour, or -1 if it never appears.
                Func<int, int> top = x => Enumerable.Range(0, map.Height).Where(y => pixels[y * map.Width + x] == tileColor).DefaultIfEmpty(-1).First();
                Assert.Equal(75, top(202));
                // The water tile's column must start at the same y 75 as the ground tile's column.
                Assert.Equal(75, top(222));
            }
        }

        [Fact]
        public void MapViewTapJumpsToThatPlaceOnAWideMap()
        {
            using (GameRun run = new GameRun())
            {
                OpenNewLevelInEditor(run, 1);
                // On a 250-column map, a tap in the middle of the map view is column 125.
                run.Call("resizeMap", 250, 30);
                run.Tap(run.Get<Rectangle>("rectEditorButtonMap"));
                Assert.Equal(52, run.Get<int>("gamestate"));
                Rectangle map = run.Get<Rectangle>("rectMap");
                int tile = run.Get<int>("tileWidthNew"), width = run.Game.GraphicsDevice.PresentationParameters.BackBufferWidth;
                run.Tap(new Point(map.X + map.Width / 2, map.Center.Y));
                // The camera centres on column 125: with 32 px tiles and a 1280 px wide screen,
                // offsetX is 4000 - 640 = 3360, with two tiles of slack either way.
                Assert.InRange(run.Get<float>("offsetX"), 125 * tile - width / 2 - 2 * tile, 125 * tile - width / 2 + 2 * tile);
            }
        }
    }
}
