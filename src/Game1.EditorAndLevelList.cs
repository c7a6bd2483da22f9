/*
 * Sets up the level editor and manages the list of the player's own levels and a server-provided
 * "spotlight" list. initEditor builds a default 100x30 map with a 5x4 block of tile 2 in the
 * bottom-left corner, or keeps the map that loadLevel provides, then assigns the tile ids the
 * editor uses, fills a 30-entry placement palette, clamps the initial scroll offsets and creates
 * the world objects. addNewLevel and removeLevel change levelSelect and numberLevels, keep the
 * 1-based local files level{n}.map and map{n}.png numbered in step with the list slots, then call
 * loadLevelSelectScreen and saveData. loadLevelSelectScreen and loadSpotlightlevelScreen lay out
 * one row of hit rectangles per level and one spare slot for a trailing big button, so each array
 * needs one slot more than its level count.
 */
using System;
using System.Linq;
using System.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Starts the editor on level number level. The default ground is written before loadLevel
        /// runs and written again if loadLevel returns false, so a failed load always leaves the
        /// same starting map. With mapHeight 30, the block covers columns 0 to 4 and rows 26 to 29
        /// on layer 0.
        /// </summary>
        void initEditor(int level) {

            mapWidth = 100;
            mapHeight = 30;

            editorImagePlayer = new sprite ();
            editorGameField = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
            editorGameField[0, mapHeight-1, 0] = 2;
            editorGameField[1, mapHeight-1, 0] = 2;
            editorGameField[2, mapHeight-1, 0] = 2;
            editorGameField[3, mapHeight-1, 0] = 2;
            editorGameField[4, mapHeight-1, 0] = 2;
            editorGameField[0, mapHeight-2, 0] = 2;
            editorGameField[1, mapHeight-2, 0] = 2;
            editorGameField[2, mapHeight-2, 0] = 2;
            editorGameField[3, mapHeight-2, 0] = 2;
            editorGameField[4, mapHeight-2, 0] = 2;
            editorGameField[0, mapHeight-3, 0] = 2;
            editorGameField[1, mapHeight-3, 0] = 2;
            editorGameField[2, mapHeight-3, 0] = 2;
            editorGameField[3, mapHeight-3, 0] = 2;
            editorGameField[4, mapHeight-3, 0] = 2;
            editorGameField[0, mapHeight-4, 0] = 2;
            editorGameField[1, mapHeight-4, 0] = 2;
            editorGameField[2, mapHeight-4, 0] = 2;
            editorGameField[3, mapHeight-4, 0] = 2;
            editorGameField[4, mapHeight-4, 0] = 2;
            editorMode = true;

            // On failure, the grid is rebuilt from scratch, the player marker is placed at column
            // 2, row 4, and scrolling is reset. A successful load skips this block and keeps
            // whatever map size and player position it leaves behind.
            if (!loadLevel(level, "")) {

                mapWidth = 100;
                mapHeight = 30;
                    
                editorGameField = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
                editorGameField[0, mapHeight-1, 0] = 2;
                editorGameField[1, mapHeight-1, 0] = 2;
                editorGameField[2, mapHeight-1, 0] = 2;
                editorGameField[3, mapHeight-1, 0] = 2;
                editorGameField[4, mapHeight-1, 0] = 2;
                editorGameField[0, mapHeight-2, 0] = 2;
                editorGameField[1, mapHeight-2, 0] = 2;
                editorGameField[2, mapHeight-2, 0] = 2;
                editorGameField[3, mapHeight-2, 0] = 2;
                editorGameField[4, mapHeight-2, 0] = 2;
                editorGameField[0, mapHeight-3, 0] = 2;
                editorGameField[1, mapHeight-3, 0] = 2;
                editorGameField[2, mapHeight-3, 0] = 2;
                editorGameField[3, mapHeight-3, 0] = 2;
                editorGameField[4, mapHeight-3, 0] = 2;
                editorGameField[0, mapHeight-4, 0] = 2;
                editorGameField[1, mapHeight-4, 0] = 2;
                editorGameField[2, mapHeight-4, 0] = 2;
                editorGameField[3, mapHeight-4, 0] = 2;
                editorGameField[4, mapHeight-4, 0] = 2;

                editorImagePlayer.positionx = 2;
                editorImagePlayer.positiony = 4;
                scrollScreen(0);
            }

            processGamefield();
            loadPlayerSprite(1);

            // Ties each named role to a tile index for the code that follows. The palette below
            // reads these fields, so they must be set before it is filled.
            const_IDPlatform = 5;
		    const_IDPlatformVert = 16;
		    const_IDPlatformHoriz = 17;
		    const_IDJewel = 45;
		    const_IDSnail = 58;
		    const_IDCroc = 46;
		    const_IDBee = 57;
		    const_IDFish = 56;
		    const_IDCrab  = 48; 
		    const_IDFastEnemy = 49;
		    const_IDJumper = 50;
		    const_IDPoisonBug = 51; 
		    const_IDHedgehog = 47;
		    const_IDSpikeBoard = 27;
		    const_IDSpikeball = 28;
		    const_IDHinge = 29;
		    const_IDCheckpoint = 30;

		    const_firstStarBlock = 89;
		    const_lastStarBlock = 98;

		    const_firstWater = 59;
		    const_lastWater = 63;
		    const_IDWater = 38;

		    const_IDBridge = 39;
		    const_IDLeftWall = 13;
		    const_IDRightWall = 12;
	
		    const_IDStoneblock = 67;
		    const_IDFire = 31;
		    const_IDDisappearingTile1 = 68;
		    const_IDDisappearingTile2 = 33;
		    const_IDDisappearingTile3 = 44;
		    const_IDDisappearingTile4 = 55;
		    const_IDSlope1 = 69;
		    const_IDSlope2 = 53;
		    const_IDSlope2Edge = 64;
		    const_IDSlope2LevelTile = 2;

		    const_IDStoneShield = 122;
		    const_IDStoneFireHelmet = 111;
		    const_IDStoneFastShoes = 100;
		    const_IDEndBoss1 = 18;
		    const_IDEndBoss2 = 19;
		    const_IDEndBoss3 = 20;
		    const_IDEndBoss4 = 9;

		    const_IDDoor1 = 32;
		    const_IDDoor2 = 43;
				
		    const_IDJellyFish = 78;
		    const_IDBlueFish = 52;
		    const_IDArmadillo = 41;
		    const_IDStatue = 10;
		    const_IDBeeVert = 66;
		    const_IDTimeBonus = 77;
		    const_IDMole = 79;
		    const_IDFireball = 88;
		    const_IDFirebowl = 42;


            // The palette has exactly 30 entries. x runs from 0 to 29, so every slot is filled,
            // and adding an entry means enlarging the array. Entries with isObject set are marked
            // apart from plain tiles. Water gets layer 2, and every other entry keeps its default
            // layer. Platform, spikeball and fireball carry info values 2, 3 and 4.
            editorObject = new EditorObject[30];
            for (int i = 0; i < editorObject.Length; i++) {
                editorObject[i] = new EditorObject ();
            }
            int x = 0;
            editorObject[x].id = 2;	// sloped tiles are hardcoded as 2
            editorObject[++x].id = const_firstWater;
            editorObject[x].layer = 2;
            editorObject[++x].id = const_IDSpikeBoard;
            editorObject[++x].id = const_IDSingleStone;
            editorObject[++x].id = const_IDBridge;
            editorObject[++x].id = const_IDCroc;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDStoneblock;
            editorObject[++x].id = const_IDDoor2;
            editorObject[++x].id = const_firstStarBlock;
            editorObject[++x].id = const_IDDisappearingTile1;
            editorObject[++x].id = const_IDJewel;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDSnail;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDMole;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDArmadillo;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDBee;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDBeeVert;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDBlueFish;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDCrab;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDFastEnemy;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDFish ;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDHedgehog;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDJellyFish;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDJumper;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDPoisonBug;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDPlatform;
                editorObject[x].isObject = true;
                editorObject[x].info = 2;
            editorObject[++x].id = const_IDSpikeball;
                editorObject[x].isObject = true;
                editorObject[x].info = 3;
            editorObject[++x].id = const_IDFirebowl;
            editorObject[++x].id = const_IDFire;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDTimeBonus;
                editorObject[x].isObject = true;
            editorObject[++x].id = const_IDFireball;
                editorObject[x].isObject = true;
                editorObject[x].info = 4;
            // The editor starts with the first palette entry, the sloped tile id 2, selected.
            editorSelectedTile = editorObject [0].id;
            editorSelectedTileIndex = 0;

            editorObjectWorld = new EditorObject[mSpriteEditorWorldItems.Length];

            // The view starts one tile up and to the left of the player marker. Example: marker
            // (2,4) with tileWidthNew 64 gives offsetX 64 and offsetY 192.
            offsetY = (editorImagePlayer.positiony -1) * tileWidthNew;
            offsetX = (editorImagePlayer.positionx -1) * tileWidthNew;
            // offsetX may go at most one tile left of the map. The right edge is then kept inside
            // mapWidth*tileWidthNew-1. With width 100, tile 64 and canvas 1280, the maximum is
            // 6400-1-1280 = 5119. Because the lower clamp comes first, a map narrower than the
            // canvas can end with offsetX below -tileWidthNew.
            if (offsetX < -tileWidthNew) {
                offsetX = -tileWidthNew;
            }
            if (offsetX + mCanvasWidth >= (mapWidth * tileWidthNew)) {
                offsetX = mapWidth * tileWidthNew - 1 - mCanvasWidth;
            }
            // For Y the bottom clamp runs before the clamp to 0, so a map shorter than the canvas
            // always ends with offsetY 0.
            if (offsetY + mCanvasHeight >= (mapHeight * tileWidthNew)) {
                offsetY = mapHeight * tileWidthNew - 1 - mCanvasHeight;
            }
            if (offsetY < 0) {
                offsetY = 0;
            }

            // The world objects must exist before editorCreateObjects runs, because it is called
            // on the array allocated above.
            for (int i = 0; i < editorObjectWorld.Length; i++) {
                editorObjectWorld [i] = new EditorObject ();
            }
            editorCreateObjects();

        }

        /// <summary>
        /// Draws the outline of rect as four lines of width lineWidth. The bottom line is moved up
        /// by lineWidth so it lies inside the rectangle. Example: rect (10,20,100,50) with width 2
        /// puts the top at y 20 and the bottom at y 68, with the sides at x 10 and x 110. The right
        /// side is drawn from bottom to top.
        /// </summary>
        void DrawBox(SpriteBatch sb, Rectangle rect, int lineWidth, Microsoft.Xna.Framework.Color col)
        {
            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;

            DrawLine(spriteBatch, new Microsoft.Xna.Framework.Vector2(x, y),new Microsoft.Xna.Framework.Vector2(x + w, y ), lineWidth, col );
            DrawLine(spriteBatch, new Microsoft.Xna.Framework.Vector2(x, y+h-lineWidth),new Microsoft.Xna.Framework.Vector2(x + w, y+h-lineWidth ), lineWidth, col );
            DrawLine(spriteBatch, new Microsoft.Xna.Framework.Vector2(x, y ),new Microsoft.Xna.Framework.Vector2(x, y + h), lineWidth, col );
            DrawLine(spriteBatch, new Microsoft.Xna.Framework.Vector2(x+w, y+h ),new Microsoft.Xna.Framework.Vector2(x+w , y), lineWidth, col );
        }

		/// <summary>
		/// The last slot of levelSelect is kept free for the trailing button that
		/// loadLevelSelectScreen places at index numberLevels. A new level is therefore only added
		/// while numberLevels &lt; Length-1, and it gets the localized default name. saveData runs
		/// even when the list is full.
		/// </summary>
		void addNewLevel() {
			if (numberLevels < levelSelect.Length-1) {
				levelSelect[numberLevels].name = loader.GetText(Resource.String.newlevelname);
				numberLevels++;
				loadLevelSelectScreen ();
			}
			saveData();
		}
		async void removeLevel(int number) {
			// Shifts every later level down one slot. Slot i-1 takes the name and guid of slot i,
			// and level(i+1).map / map(i+1).png are renamed to level(i) / map(i). Number is
			// 1-based, so removing level 2 of 4 moves 3 to 2 and 4 to 3. The removed level's files
			// go first, so a later level without files does not inherit them.
			try { await (await PCLStorage.FileSystem.Current.LocalStorage.GetFileAsync("level" + number + ".map")).DeleteAsync(); } catch (Exception) {}
			// Each delete has its own try, so a missing map file does not stop the .png delete.
			try { await (await PCLStorage.FileSystem.Current.LocalStorage.GetFileAsync("map" + number + ".png")).DeleteAsync(); } catch (Exception) {}
			// Only the data fields move down. The rectangles and textures are rebuilt by
			// loadLevelSelectScreen at the end from the renamed files.
			for (int i = number; i < numberLevels; i++) {
				levelSelect [i-1].name = levelSelect [i].name;
				levelSelect [i-1].guid = levelSelect [i].guid;
				levelSelect [i-1].version = levelSelect [i].version;
				levelSelect [i-1].levelUnlockedString = levelSelect [i].levelUnlockedString;
				try {
					PCLStorage.IFolder rootFolder = PCLStorage.FileSystem.Current.LocalStorage;
					string file1 = "level" + (i + 1) + ".map";
					string file2 = "level" + (i) + ".map";
					PCLStorage.IFile fileToRename = await rootFolder.GetFileAsync(file1);
					// ReplaceExisting lets a rename succeed even if a file with the lower number
					// is still present. A missing source file throws, and the catch skips the rest
					// of that pair for this i.
					if (fileToRename != null) {
						await fileToRename.RenameAsync(file2, PCLStorage.NameCollisionOption.ReplaceExisting);
					}
					file1 = "map" + (i + 1) + ".png";
					file2 = "map" + (i) + ".png";
					fileToRename = await rootFolder.GetFileAsync(file1);
					if (fileToRename != null) {
						await fileToRename.RenameAsync(file2, PCLStorage.NameCollisionOption.ReplaceExisting);
					}
				} catch (Exception e) {
				}
			}
			// Removes any files still carrying the old highest number, for example after a rename
			// in the loop failed. When the shift worked, the first lookup throws and the error is
			// ignored.
			try {
				PCLStorage.IFolder rootFolder = PCLStorage.FileSystem.Current.LocalStorage;
				PCLStorage.IFile file = await rootFolder.GetFileAsync("level"+(numberLevels)+".map");
				await file.DeleteAsync();
				file = await rootFolder.GetFileAsync("map"+(numberLevels)+".png");
				await file.DeleteAsync();
			} catch (Exception e) {
			}
			// Clamped at zero, so a removal on an empty list cannot make the count negative.
			numberLevels--;
			if (numberLevels < 0) {
				numberLevels=0;
			}
			loadLevelSelectScreen ();
			saveData();
		}

		async void loadLevelSelectScreen() {
            /* Level select screen: Here you can select the level you want to play
            * 
            * Level select screen is list based (depending on the number of levels)
            * eg:
            
            * Level 0 | Button Play
            * Level 0 | Button Edit
            * Level 1 | Button Play
            * Level 1 | Button Edit
            * 
            */
			for (int i = 0; i < numberLevels; i++) {
				// Row i sits at y = i * 1.3 row heights, centered on the canvas, which leaves a
				// gap of 0.3 row heights. Example: height 100 and scaleFactor 1 give rows at 0,
				// 130 and 260. Edit and play are 2.25 button widths from the right edge, and
				// publish and delete are 1.2 widths from it, at 28% and 72% of the row height.
				levelSelect [i].rect = new Rectangle ((int)(mCanvasWidth * 0.5f - mSpriteLevelSelectBackground.Width * scaleFactor * 0.5f), (int)(i * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectBackground.Width * scaleFactor), (int)(mSpriteLevelSelectBackground.Height * scaleFactor));
				levelSelect [i].rectButtonEdit = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*2.25f), (int)(levelSelect [i].rect.Y + levelSelect [i].rect.Height * 0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
				levelSelect [i].rectButtonPlay = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*2.25f), (int)(levelSelect [i].rect.Y + levelSelect [i].rect.Height * 0.72f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                levelSelect [i].rectButtonPublish = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*1.2f), (int)(levelSelect [i].rect.Y + levelSelect [i].rect.Height * 0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                levelSelect [i].rectButtonDelete = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*1.2f), (int)(levelSelect [i].rect.Y + levelSelect [i].rect.Height * 0.72f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                // The text-edit button and the text field start at 48% and 4% of the row width,
                // level with the edit button. The copy button and the ID field below line up with
                // the bottom of the play button.
                levelSelect [i].rectButtonTextEdit = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width*0.48f), levelSelect [i].rectButtonEdit.Y, (int)(mSpriteLevelButtonTextfieldEdit.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                levelSelect [i].rectTextfield = new Rectangle ((int)(levelSelect [i].rect.X + levelSelect [i].rect.Width*0.04f), levelSelect [i].rectButtonEdit.Y, (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
                levelSelect [i].rectButtonCopy = new Rectangle (levelSelect [i].rectButtonTextEdit.X, (int)(levelSelect [i].rectButtonPlay.Y + levelSelect [i].rectButtonPlay.Height - mSpriteLevelButtonTextfieldCopy.Height * scaleFactor *1.0f), (int)(mSpriteLevelButtonTextfieldCopy.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                levelSelect [i].rectIDField = new Rectangle (levelSelect [i].rectTextfield.X, (int)(levelSelect [i].rectButtonPlay.Y + levelSelect [i].rectButtonPlay.Height - mSpriteLevelTextbox.Height * scaleFactor *1.0f), (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
				// Level numbers are 1-based here. Because this method is async void, a caller such
				// as addNewLevel may go on to saveData before the rows below are laid out.
				levelSelect [i].levelUnlocked = await isLevelFinished(i + 1);
			}

			// The spare slot gets only a rectangle, sized from the big button sprite, in the row
			// after the last level.
			levelSelect [numberLevels].rect = new Rectangle ((int)(mCanvasWidth * 0.5f - mSpriteLevelSelectButtonBig.Width * scaleFactor * 0.5f), (int)(numberLevels * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor), (int)(mSpriteLevelSelectButtonBig.Height * scaleFactor));

            // A thumbnail is read from map{i+1}.png. Any failure, such as a missing or unreadable
            // file, falls back to the bundled "mapempty" texture and marks the slot uninitialized.
            for (int i = 0; i < numberLevels; i++) {
                try {
                    var imageFile = await PCLStorage.FileSystem.Current.LocalStorage.GetFileAsync("map" + (i + 1) + ".png");
                        using (System.IO.Stream stream = await imageFile.OpenAsync (PCLStorage.FileAccess.Read)) {
                            levelSelect[i].mapTexture = Texture2D.FromStream(GraphicsDevice, stream);
                    }
                    levelSelect[i].uninitialized = false;
                } catch (Exception e) {
                    levelSelect[i].mapTexture = Content.Load<Texture2D>("mapempty");
                    levelSelect[i].uninitialized = true;
                }
            }
		}

		/// <summary>
		/// Only sets the message box state: box type 3 with a single OK button and the localized
		/// no-internet text.
		/// </summary>
		void showNoInternetBox() {
			showMessageBox = 3;
			messageBoxNumberButtons = 1;
			messageBoxButton1Text = "OK";
			messageBoxText = loader.GetText(Resource.String.nointernet);
		}

		async void loadSpotlightlevelScreen() {
            /* Level select screen: Here you can select the level you want to play.
            * These levels are get from the web server
            * 
            * Level select screen is list based (depending on the number of levels)
            * eg:
            
            * Level 0 | Button Play | RatingBar
            * Level 0 | Button Edit
            * Level 1 | Button Play | RatingBar
            * Level 1 | Button Edit
            * 
            */

            try {
                // The fv=4 query parameter is sent as a fixed value with the request.
                string url = urlAWS + "/getlevelsspotlight.php?fv=4";
                var http = new System.Net.Http.HttpClient();
                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
                request.Headers.Add("UserAgent", "Crocs World app client");
                var response = await http.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);
                // A non-OK status returns to menu state 0 without showing the no-internet box.
                if (response.StatusCode != System.Net.HttpStatusCode.OK) {
                    menustate = 0;
                    return;
                }
                var result = await response.Content.ReadAsStringAsync();
                String[] items = result.Split(';');
                // The reply is a flat ';'-separated list with five fields per level: guid, name,
                // vote sum, vote count, version. One extra slot is allocated after the levels
                // for the trailing big button. Example: 11 items give (10/5)+1 = 3 slots, two
                // levels plus the button.
                levelSelectOnline = new LevelSelectClass[((items.Length-1) / 5) + 1];
                // An empty reply splits into one item and gives (0/5)+1 = 1 slot, so only the
                // trailing button appears. A reply ending in ';' with one level gives 6 items and
                // 2 slots.
                for (int a = 0; a < levelSelectOnline.Length; a++) {
                    levelSelectOnline[a] = new LevelSelectClass();
                    // The last slot has no data fields set. It only receives rectangles.
                    if (a < levelSelectOnline.Length-1) {
                        levelSelectOnline[a].name = items[(a * 5) + 1];
                        levelSelectOnline[a].guid = items[(a * 5) + 0];
                        // Int32.Parse throws on a malformed field. The outer catch then ends the
                        // whole load and shows the no-internet box over the loading screen, as an
                        // online list does when there is no connection.
                        int voteSum = Int32.Parse(items[(a * 5) + 2]);
                        int voteCount = Int32.Parse(items[(a * 5) + 3]);
                        if (voteCount == 0) {
                            voteCount = 1;
                        }
                        // Rating is voteSum divided by voteCount, scaled to a percentage.
                        // Example: 3 and 4 give 75. A voteCount of 0 is treated as 1, so a level
                        // with no votes shows voteSum*100 instead of throwing or dividing by
                        // zero.
                        levelSelectOnline[a].rating = (int)((float)voteSum/(float)voteCount*100);
                        levelSelectOnline[a].version = Int32.Parse(items[(a * 5) + 4]);
                    }

					// Rows are stacked as on the local screen. Here, though, play uses the big
					// button 1.15 widths from the right edge at 28% height. The star container is
					// centered under it at 73% height, and copy and the ID field sit at 93% of the
					// row height.
					levelSelectOnline[a].rect = new Rectangle((int)(mCanvasWidth*0.5f-mSpriteLevelSelectBackground.Width*scaleFactor*0.5f), (int)(a * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectBackground.Width*scaleFactor), (int)(mSpriteLevelSelectBackground.Height*scaleFactor));
					levelSelectOnline[a].rectButtonEdit = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*2.25f), (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height*0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
					levelSelectOnline[a].rectButtonPlay = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width - mSpriteLevelSelectButtonBig.Width * scaleFactor*1.15f), (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height*0.28f - mSpriteLevelSelectButtonBig.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor), (int)(mSpriteLevelSelectButtonBig.Height * scaleFactor));
					levelSelectOnline[a].rectStarContainer = new Rectangle((int)(levelSelectOnline[a].rectButtonPlay.X + levelSelectOnline[a].rectButtonPlay.Width * 0.5f - mSpriteStarContainer.Width * scaleFactor * 0.5f), (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height * 0.73f - mSpriteStarContainer.Height * scaleFactor * 0.5f), (int)(mSpriteStarContainer.Width * scaleFactor), (int)(mSpriteStarContainer.Height * scaleFactor));
					levelSelectOnline[a].rectButtonPublish = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*1.2f), (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height*0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
					levelSelectOnline[a].rectButtonDelete = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor*1.2f), (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height*0.72f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
					levelSelectOnline[a].rectButtonTextEdit = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width*0.48f), levelSelectOnline[a].rectButtonEdit.Y, (int)(mSpriteLevelButtonTextfieldEdit.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
					levelSelectOnline[a].rectTextfield = new Rectangle((int)(levelSelectOnline[a].rect.X + levelSelectOnline[a].rect.Width*0.04f), levelSelectOnline[a].rectButtonEdit.Y, (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
					levelSelectOnline[a].rectButtonCopy = new Rectangle(levelSelectOnline[a].rectButtonTextEdit.X, (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height * 0.93f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelButtonTextfieldCopy.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
					levelSelectOnline[a].rectIDField = new Rectangle(levelSelectOnline[a].rectTextfield.X, (int)(levelSelectOnline[a].rect.Y + levelSelectOnline[a].rect.Height * 0.93f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
				}

				// Runs after the loop and replaces the spare slot's background-sized rectangle
				// with a big-button rectangle in the row after the last level.
				levelSelectOnline [levelSelectOnline.Length - 1].rect = new Rectangle((int)(mCanvasWidth*0.5f-mSpriteLevelSelectButtonBig.Width*scaleFactor*0.5f), (int)((levelSelectOnline.Length - 1) * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectButtonBig.Width*scaleFactor), (int)(mSpriteLevelSelectButtonBig.Height*scaleFactor));

                // The list becomes visible before any thumbnail has been requested.
                showLoadingScreen = false;

                // Thumbnails are requested by index for real levels only. The spare slot is
                // skipped because no guid was set for it.
                for (int i = 0; i < levelSelectOnline.Length - 1; i++) {
                    loadMapTextureFromAWS(i);
                } 	   
            } catch (System.Exception) {
                showNoInternetBox();
            }
        }
    }
}
