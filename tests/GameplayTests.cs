/*
 * Builds a 40 x 15 level file, opens it from the level list the way a player would, and then
 * checks the game's rules by changing fields and calling methods on the running game through
 * GameRun. PlayLevel is the entry point for every test: it adds level 1, writes its map, waits for
 * the list row to load and taps Play until gamestate reads 1. The tests then change the player,
 * the objects or game fields directly, and either run frames or call collisionDetection once
 * through Touch. Finished, Await and AtPlayer hide the task waiting and object setup. Each test
 * disposes its own GameRun, and the first test reopens its data home to check what was saved.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plays levels as the level list starts them (Play on a row) and checks the rules a round
    /// rests on: finishing, dying, jewels, power-ups, enemies and animation frames.
    /// </summary>
    public class GameplayTests
    {
        /// <summary>
        /// Level size in tiles, plus the tile ids that the layer-1 data uses for the croc start, a
        /// snail and the door the end boss opens.
        /// </summary>
        const int W = 40, H = 15, Croc = 46, Snail = 58, Door2 = 43;

        /// <summary>Writes level1.map in the editor's format: ground under rows 12-14, the croc
        /// at column 2 and the given layer-1 tiles.</summary>
        static void WriteLevel(GameRun run, params int[] xRowGid)
        {
            // One byte per cell, row-major: cell (x, row) is at x + row * W, so (5, 11) is byte
            // 445.
            byte[] layer = new byte[W * H];
            // Row 12 gets tile 2 and rows 13 and 14 get tile 1, giving a floor across the full
            // width.
            for (int x = 0; x < W; x++)
                for (int row = 12; row < H; row++)
                    layer[x + row * W] = (byte)(row == 12 ? 2 : 1);
            // The croc stands on row 11, directly above the floor at column 2, and that is where
            // the player starts.
            layer[2 + 11 * W] = Croc;
            // Reads the arguments as (x, row, gid) triples: 5, 11, 45 puts gid 45 at byte 445. A
            // trailing group of fewer than three values would index past the array.
            for (int i = 0; i < xRowGid.Length; i += 3)
                layer[xRowGid[i] + xRowGid[i + 1] * W] = (byte)xRowGid[i + 2];
            run.WriteLevel(1, W, H, layer);
        }

        /// <summary>
        /// Runs the game until the task completes, so reading Result afterwards does not block the
        /// thread the game needs to finish the task.
        /// </summary>
        static T Await<T>(GameRun run, Task<T> task)
        {
            run.Until(() => task.IsCompleted);
            return task.Result;
        }

        /// <summary>Adds level 1 with the given tiles and a thumbnail, opens the level list and taps
        /// Play on its row.</summary>
        static GameRun PlayLevel(params int[] xRowGid)
        {
            // A fresh GameRun with its own data home, so levels and settings from other tests do
            // not leak in.
            GameRun run = new GameRun();
            run.ToMainMenu();
            run.Call("addNewLevel");
            WriteLevel(run, xRowGid);
            // Menustate 3 is the local level list, which the later asserts in this class return
            // to.
            run.Set("menustate", 3);
            run.Call("loadLevelSelectScreen");
            object row = run.Row("levelSelect", 0);
            // Play is tapped only once the row has finished loading and its thumbnail exists, the
            // same state a player would see before tapping.
            run.Until(() => !(bool)GameRun.Member(row, "uninitialized") && GameRun.Member(row, "mapTexture") != null);
            run.ListTap(row, "getRectPlay");
            // Gamestate 1 is a running round, and every test starts from it.
            run.Until(() => run.Get<int>("gamestate") == 1);
            return run;
        }

        static object Player(GameRun run) => run.Get<object>("imagePlayer");
        static object Obj(GameRun run, int i) => run.Row("objects", i);
        static void Put(object target, string name, object value) => target.GetType().GetField(name).SetValue(target, value);
        static T Of<T>(object target, string name) => (T)GameRun.Member(target, name);
        /// <summary>
        /// isLevelFinished is asynchronous, so Await drives frames until its Task&lt;bool&gt; is
        /// done.
        /// </summary>
        static bool Finished(GameRun run) => Await(run, (Task<bool>)run.Call("isLevelFinished", 1));

        [Fact]
        public void FinishedLevelIsMarkedAndStaysSoAfterARestartUntilItIsEdited()
        {
            string home;
            using (GameRun run = PlayLevel(5, 11, 45, 10, 11, Snail))
            {
                // Kept so the second GameRun below can reopen the same saved data.
                home = run.DataHome;
                // Column 38 of a 40-wide level counts as the end, and one frame is enough to
                // switch to gamestate 4.
                Put(Player(run), "positionx", W - 2f);
                run.Frames(1);
                Assert.Equal(4, run.Get<int>("gamestate"));
                // One jewel (gid 45 at 5, 11) and one snail were placed, and the results screen
                // counts both even though neither was collected or killed.
                Assert.Equal(1, run.Get<int>("numberOfJewels"));
                Assert.Equal(1, run.Get<int>("numberOfEnemies"));
                // The finished mark is written in the background, so the test waits for it before
                // leaving the results screen.
                run.Until(() => Finished(run));
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(3, run.Get<int>("menustate"));
                Assert.Equal(0, run.Get<int>("gamestate"));
                // The row's levelUnlockedString is the mark that has to reach settings.xml on disk
                // for the second run to see the level as finished.
                string mark = (string)GameRun.Member(run.Get<Array>("levelSelect").GetValue(0), "levelUnlockedString");
                run.Until(() => File.ReadAllText(Path.Combine(run.StoragePath, "settings.xml")).Contains(mark));
            }
            using (GameRun run = new GameRun(home))
            {
                run.ToMainMenu();
                // Reopening the same data home with a new game still reports level 1 as finished.
                Assert.True(Finished(run));
                // a change saved by the editor no longer matches the fingerprint
                run.Call("initEditor", 1);
                // Puts tile 2 at (20, 8) in layer 1, which makes the saved level data differ from
                // what was finished.
                run.Call("setEditorGID", 20f, 8f, 1, 2);
                Await(run, (Task<int>)run.Call("editorSaveLevelData", 1));
                Assert.False(Finished(run));
            }
        }

        [Fact]
        public void ADirectionHeldToTheEndOfALevelDoesNotBlockTheFirstPressInTheNextPlay()
        {
            using (GameRun run = PlayLevel())
            {
                // Index 1 of the on-screen buttons is the right button, and the touch stays down
                // across the end of the level.
                Point right = run.Get<Rectangle[]>("rectOnscreenButton")[1].Center;
                run.Touch(TouchLocationState.Pressed, right);
                run.Frames(3);
                Put(Player(run), "positionx", W - 2f);
                run.Frames(1);
                Assert.Equal(4, run.Get<int>("gamestate"));
                // The release arrives only after the results screen is up, which is the case under
                // test.
                run.Touch(TouchLocationState.Released, right);
                run.Frames(2);
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                // Replays the same row straight from the list that the results button returned to.
                run.ListTap(run.Get<Array>("levelSelect").GetValue(0), "getRectPlay");
                Assert.Equal(1, run.Get<int>("gamestate"));

                float start = Of<float>(Player(run), "positionx");
                // After the new play starts, one press held for five frames must move the player
                // right. A direction left latched from the earlier play would block it.
                run.Touch(TouchLocationState.Pressed, right);
                run.Frames(5);
                Assert.True(Of<float>(Player(run), "positionx") > start, "the first press did not move the player");
            }
        }

        [Fact]
        public void LosingTheLastLifeEndsInGameOverAndLeadsBackToTheList()
        {
            using (GameRun run = PlayLevel(20, 11, Snail))
            {
                object snail = Obj(run, 0);
                // Type 4 is the object that tile 58 (Snail) became when the level loaded.
                Assert.Equal(4, Of<int>(snail, "typ"));
                // an enemy, the timer and a fall each cost one of the two lives and the spare one
                Action[] deaths = {
                    () => Put(snail, "positionx", Of<float>(Player(run), "positionx")),
                    () => run.Set("leveltime", 0.01f),
                    () => Put(Player(run), "positiony", -5f) };
                // Worked run with 1 life and a spare: after the first death lives reads 1, after
                // the second 0, and after the third -1, which ends in gamestate 2.
                for (int i = 0; i < 3; i++)
                {
                    deaths[i]();
                    // Each cause only takes effect on a later frame, so the test waits until the
                    // round leaves gamestate 1.
                    run.Until(() => run.Get<int>("gamestate") != 1);
                    Assert.Equal(1 - i, run.Get<int>("lives"));
                    if (i < 2)
                    {
                        Assert.Equal(3, run.Get<int>("gamestate"));
                        // Button 1 on the death screen (gamestate 3) restarts the round, and the
                        // restart also resets the timer to above 170.
                        run.Tap(run.Get<Rectangle[]>("rectButton")[1]);
                        Assert.Equal(1, run.Get<int>("gamestate"));
                        Assert.True(run.Get<float>("leveltime") > 170f);
                    }
                }
                // Gamestate 2 is reached only after the third death, and its button 0 leads back
                // to the list (menustate 3).
                Assert.Equal(2, run.Get<int>("gamestate"));
                run.Tap(run.Get<Rectangle[]>("rectButton")[0]);
                Assert.Equal(0, run.Get<int>("gamestate"));
                Assert.Equal(3, run.Get<int>("menustate"));
            }
        }

        /// <summary>Puts a new object of the type where the player stands and returns it.</summary>
        static object AtPlayer(GameRun run, int typ)
        {
            // newObject returns the slot index of the new object. The y coordinate and oldPosY are
            // set again afterwards so the object has no movement from the previous step to its
            // current one.
            object player = Player(run);
            object o = Obj(run, (int)run.Call("newObject", typ, Of<float>(player, "positionx"), Of<float>(player, "positiony")));
            Put(o, "positiony", Of<float>(player, "positiony"));
            Put(o, "oldPosY", Of<float>(player, "positiony"));
            // Status 1 is set so the new object takes part in the collision pass straight away.
            Put(o, "status", 1);
            return o;
        }

        /// <summary>
        /// A single collision pass with a 16 ms step, with no frame update or drawing around it.
        /// </summary>
        static void Touch(GameRun run) => run.Call("collisionDetection", 0.016f);

        [Fact]
        public void JewelsTheTimeBonusAndPowerUpsFromStarBlocksAreCollected()
        {
            // The star block (gid 89) sits at (2, 8), three rows above the croc at (2, 11).
            using (GameRun run = PlayLevel(2, 8, 89))
            {
                object player = Player(run);
                // a jump into the star block above the start opens it and releases a helmet
                Put(player, "dy", 7.48f);
                // Sets dy and the jump button flag so the jump reaches row 8. The tile changing
                // from 89 shows the block was opened.
                run.Set("hashButton3", 1);
                run.Until(() => run.Get<int[,,]>("gameField")[2, 8, 0] != 89);
                run.Until(() => Of<int>(Obj(run, 0), "typ") == 5);

                // the hundredth jewel gives a life with the extra-life sound, number 11
                int lives = run.Get<int>("lives");
                // With bonus at 99, one jewel (type 1) makes 100: lives goes up by one and bonus
                // goes back to 0.
                run.Set("bonus", 99);
                AtPlayer(run, 1);
                Touch(run);
                Assert.Equal(lives + 1, run.Get<int>("lives"));
                Assert.Equal(0, run.Get<int>("bonus"));
                SoundEffect[] sounds = run.Get<SoundEffect[]>("soundEffect");
                // Clearing sound slot 10 and repeating the same pickup makes the call fail with a
                // NullReferenceException as its inner exception, which proves this path plays the
                // sound from slot 10.
                sounds[10] = null;
                run.Set("bonus", 99);
                AtPlayer(run, 1);
                Assert.IsType<NullReferenceException>(Assert.ThrowsAny<Exception>(() => Touch(run)).InnerException);

                float time = run.Get<float>("leveltime");
                // Type 37 adds 99 seconds to the level timer. The comparison is rounded to one
                // decimal place.
                AtPlayer(run, 37);
                Touch(run);
                Assert.Equal(time + 99f, run.Get<float>("leveltime"), 1);

                // Five pickups at the same spot are all handled in the same collision pass.
                // Together they set the four player flags and raise the stone count to 40.
                AtPlayer(run, 5); AtPlayer(run, 6); AtPlayer(run, 20); AtPlayer(run, 21); AtPlayer(run, 22);
                Touch(run);
                Assert.True(Of<bool>(player, "hasHelmet") && Of<bool>(player, "hasSpecialShot") && Of<bool>(player, "hasFireHelmet") && Of<bool>(player, "hasInvincibleShield"));
                Assert.Equal(40, run.Get<int>("numberStones"));
            }
        }

        [Fact]
        public void EnemiesAreStompedOrShotAndTheirTouchTakesTheShotTheStonesTheHelmetThenTheLife()
        {
            using (GameRun run = PlayLevel())
            {
                object player = Player(run);
                // stomp: falling onto it from above
                object snail = AtPlayer(run, 4);
                // Falling (dy -1) from two units higher in the previous step (oldPlayerY) counts
                // as landing on the snail from above.
                Put(player, "dy", -1f);
                run.Set("oldPlayerY", Of<float>(player, "positiony") + 2f);
                Touch(run);
                Assert.True(Of<bool>(snail, "hit"));
                Assert.Equal(1, run.Get<int>("enemiesKilled"));

                // shot: a stone thrown into it
                run.Set("numberStones", 20);
                snail = AtPlayer(run, 4);
                // newShot uses up one stone (20 down to 19). The shot starts 0.4 above the
                // player's feet, at the snail's height.
                run.Call("newShot", Of<float>(player, "positionx"), Of<float>(player, "positiony") + 0.4f, true, 11f);
                Assert.Equal(19, run.Get<int>("numberStones"));
                Touch(run);
                Assert.True(Of<bool>(snail, "hit"));
                Assert.Equal(2, run.Get<int>("enemiesKilled"));

                // touch: each hit takes the best protection left, the last one the life
                Assert.False(Of<bool>(player, "hit"), "before");
                // Player protections here: special shot, stones and helmet. Each touch takes away
                // one of them in that order, and only the touch after that sets hit.
                Put(player, "hasSpecialShot", true);
                Put(player, "hasHelmet", true);
                run.Set("numberStones", 20);
                Put(player, "dy", 0f);
                snail = AtPlayer(run, 4);
                string[] lost = { "hasSpecialShot", "numberStones", "hasHelmet" };
                foreach (string what in lost)
                {
                    // The timer is reset before every touch, because the previous hit would
                    // otherwise protect the player from the next one.
                    Put(player, "invincibleTimer", 0f);
                    Touch(run);
                    // numberStones is an int field on the game, while the other two are bool
                    // fields on the player, so the check depends on which one is expected to be
                    // gone.
                    Assert.False(what == "numberStones" ? run.Get<int>(what) > 0 : Of<bool>(player, what), what);
                    Assert.False(Of<bool>(player, "hit"), "hit after " + what);
                }
                Put(player, "invincibleTimer", 0f);
                Touch(run);
                Assert.True(Of<bool>(player, "hit"));
                // Once hit is set, the round moves on to the death screen (gamestate 3) by itself.
                run.Until(() => run.Get<int>("gamestate") == 3);
            }
        }

        [Fact]
        public void EndBossTakesSevenStompsShrugsOffStonesAndThenItsDoorsOpen()
        {
            // Two Door2 tiles at (20, 11) and (20, 10). The test expects both to read 0 once the
            // boss is beaten.
            using (GameRun run = PlayLevel(20, 11, Door2, 20, 10, Door2))
            {
                object player = Player(run);
                object boss = AtPlayer(run, 24);
                run.Set("endbossActive", true);
                run.Set("numberStones", 5);
                // A stone thrown at the boss leaves its energy at 7, so stones do not harm it.
                run.Call("newShot", Of<float>(player, "positionx"), Of<float>(player, "positiony") + 0.4f, true, 11f);
                Touch(run);
                Assert.Equal(7f, Of<float>(boss, "energy"));
                for (int i = 0; i < 7; i++)
                {
                    Assert.False(Of<bool>(boss, "hit"));
                    // Status is reset to 0 before each stomp, and oldPlayerY is set to 3 above the
                    // player so every pass counts as a fresh landing from above. After seven
                    // stomps hit is set and endbossActive is cleared.
                    Put(boss, "status", 0);
                    run.Set("oldPlayerY", Of<float>(player, "positiony") + 3f);
                    Touch(run);
                }
                Assert.True(Of<bool>(boss, "hit"));
                Assert.False(run.Get<bool>("endbossActive"));
                Assert.Equal(0, run.Get<int[,,]>("gameField")[20, 11, 0]);
                Assert.Equal(0, run.Get<int[,,]>("gameField")[20, 10, 0]);
            }
        }

        [Fact]
        public void ANewObjectTakesTheLastSlotWhenEverySlotIsInUse()
        {
            using (GameRun run = PlayLevel())
            {
                Array objects = run.Get<Array>("objects");
                // Marks every slot as in use, so newObject finds no free slot.
                foreach (object o in objects)
                    Put(o, "visible", true);
                // With no free slot, newObject returns the last index and takes that slot over.
                Assert.Equal(objects.Length - 1, (int)run.Call("newObject", 1, 3f, 4f));
            }
        }

        [Fact]
        public void AnimationFramesNeverPassTheLoadedTextures()
        {
            using (GameRun run = PlayLevel())
            {
                // A long invincibility timer keeps the player alive among the 28 objects placed
                // around the start.
                Put(Player(run), "invincibleTimer", 100f);
                Texture2D[,] textures = run.Get<Texture2D[,]>("mSpriteObjects");
                // Every object type that has animation frames loaded in mSpriteObjects, indexed by
                // typ - 1.
                int[] types = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 15, 16, 17, 18, 20, 21, 22, 24, 25, 26, 27, 31, 32, 33, 35, 36, 37, 38 };
                for (int i = 0; i < types.Length; i++)
                {
                    // each one on the frame just past its last one
                    object o = Obj(run, (int)run.Call("newObject", types[i], 3f + i % 10, 4f + i / 10 * 2));
                    // animFrame equals numberFrames, one past the last frame, and the huge
                    // frameRate makes the next frame step as large as it can be.
                    Put(o, "animFrame", (float)Of<int>(o, "numberFrames"));
                    Put(o, "frameRate", 1e9f);
                }
                // One frame must bring every animFrame back to a loaded texture.
                run.Frames(1);
                for (int i = 0; i < types.Length; i++)
                {
                    // Reads slot i, because the objects were created into slots 0 to 27 in the
                    // same order as types.
                    object o = Obj(run, i);
                    // Objects that disappeared or have no frames are skipped, since they draw no
                    // animation texture.
                    if (Of<bool>(o, "visible") && Of<int>(o, "numberFrames") > 0)
                        Assert.True(textures[Of<int>(o, "typ") - 1, (int)Of<float>(o, "animFrame")] != null, "type " + Of<int>(o, "typ"));
                }
            }
        }
    }
}
