/*
 * Turns each frame's mouse, touch and keyboard state into actions for whichever screen is active,
 * all inside one method of the game class. The mouse and the first touch share slot 0 of local
 * coordinate arrays, and a press phase field (just pressed, held, up) carries the mouse button
 * across frames. The editor screens (gamestate 50 and above) handle panning, minimap jumps, map
 * resizing, tile painting, erasing and object dragging. The play, pause, result and menu screens
 * route taps through a press, track and release button pattern. Fields such as offsetX/offsetY,
 * buttonPressed and the stored old mouse and keyboard states link one call to the next, so the
 * method has to run once per update with that frame's delta.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using PCLCrypto;
using PCLStorage;
using Amazon;
using Amazon.Runtime;
using Android.Widget;
using Android.Provider;
using System.Net.Http;
using System.Xml.Serialization;
using Android.Net;
using Android.Content;
using Android.OS;


namespace Crocs_World_Construction_Kit
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{

		/// <summary>
		/// Reads all input once per call and dispatches on gamestate, then on menustate for the
		/// menus. delta scales held-button effects such as arrow scrolling and map resizing, so the
		/// same hold covers the same distance at any frame rate.
		/// </summary>
		private void checkInput(float delta) {

			TouchCollection touchCollection = TouchPanel.GetState();
			int myNumberTouch = 0;
			// Room for up to ten contact points. Slot 0 doubles as the mouse position, so every
			// single-pointer check below reads index 0 whether the input came from a mouse or a
			// finger.
			int[] myArrayTouchX = new int[10];
			int[] myArrayTouchY = new int[10];
			MouseState currentMouseState = Mouse.GetState();
			// mouseButtonPressed becomes 1 on the first frame the left button is down, 2 on every
			// later frame while it stays down, and 0 once it is up. Code below treats 1 as a tap
			// start and 2 as a drag.
			if (currentMouseState.LeftButton == ButtonState.Pressed) {
				if (mouseButtonPressed == 0) {
					mouseButtonPressed = 1;
				} else {
					mouseButtonPressed = 2;
				}
				myArrayTouchX[0] = currentMouseState.X;
				myArrayTouchY[0] = currentMouseState.Y;
			} else if (currentMouseState.LeftButton == ButtonState.Released) {
				mouseButtonPressed = 0;
				// The position is still recorded on release, so release handlers such as menu
				// buttons and level list taps know where the pointer was let go.
				myArrayTouchX [0] = currentMouseState.X;
				myArrayTouchY [0] = currentMouseState.Y;
			}

			// Entries no touch fills stay default TouchLocation values, whose State is Invalid
			// rather than Released. With no finger down, every check on myTouchLocation[0] sees
			// Invalid.
			TouchLocation[] myTouchLocation = new TouchLocation[10];
			foreach (TouchLocation mTouchLocation in touchCollection) {

				// Touches overwrite slot 0, so while a finger is down its position replaces the
				// mouse position copied above.
				myTouchLocation [myNumberTouch] = mTouchLocation;
				myArrayTouchX[myNumberTouch] = (int)myTouchLocation [myNumberTouch].Position.X;
				myArrayTouchY[myNumberTouch] = (int)myTouchLocation [myNumberTouch].Position.Y;
				myNumberTouch++;
			}
			// Forcing the count to 1 makes the play-screen loop look at slot 0 even when no finger
			// is down. There it finds the mouse position and a default touch state.
			if (myNumberTouch == 0)
				myNumberTouch = 1;

			//klarmachen für nächsten drück
			if ( (mouseButtonPressed == 0) &&
				(myTouchLocation[0].State != TouchLocationState.Moved) &&
				(myTouchLocation[0].State != TouchLocationState.Pressed) ) {
				// Once neither the mouse nor the first touch is active, the flags that block
				// painting after a UI press are cleared. The next press on the map then counts as
				// a fresh edit.
				buttonAction = false;
				editorComeFromMenu = false;
			}

				
			// Sampled once for this call. Edge checks use isNewKeyPressed and isNewKeyReleased,
			// and the keyboard state is stored again at the end of the method.
			KeyboardState currentKeyboardState = Keyboard.GetState ();

			// Every editor screen uses a gamestate of 50 or more. The right mouse button pans the
			// map in any of them.
			if (gamestate >= 50) {
				// On the frame the right button goes down only the start point is recorded.
				// Panning begins on the next frame, when oldMouseState holds a position to
				// subtract.
				if ((currentMouseState.RightButton == ButtonState.Pressed) && (oldMouseState.RightButton != ButtonState.Pressed)) {
					mapPanningStartX = myArrayTouchX [0];
					mapPanningStartY = myArrayTouchY [0];
				} else if (currentMouseState.RightButton == ButtonState.Pressed) {
					mapPanningStartX = myArrayTouchX [0];
					mapPanningStartY = myArrayTouchY [0];
					// Dragging right lowers offsetX, and dragging down raises offsetY, because
					// world Y grows upward from the bottom of the canvas. Example: the mouse moves
					// from (100,200) to (130,190), so offsetX falls by 30 and offsetY falls by 10.
					offsetX -= (currentMouseState.Position.X - oldMouseState.Position.X);
					offsetY += (currentMouseState.Position.Y - oldMouseState.Position.Y);
					// The view may start one tile left of the map. Its right and top edges stay
					// one pixel inside mapWidth and mapHeight times tileWidthNew, and it never
					// goes below the map bottom.
					if (offsetX < -tileWidthNew) {
						offsetX = -tileWidthNew;
					}
					if (offsetX + mCanvasWidth >= mapWidth * tileWidthNew) {
						offsetX = mapWidth * tileWidthNew - 1 - mCanvasWidth;
					}
					if (offsetY + mCanvasHeight >= mapHeight * tileWidthNew) {
						offsetY = mapHeight * tileWidthNew - 1 - mCanvasHeight;
					}
					if (offsetY < 0) {
						offsetY = 0;
					}
				}

				// Runs only on the first frame of a press. These hit tests decide whether the
				// press grabs the player, an object handle or an object body before any painting
				// is considered.
				if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
					// Screen coordinates become world coordinates by adding offsetX and flipping
					// Y, so worldY = mCanvasHeight − screenY + offsetY. Example: a canvas 480
					// high, a touch at y 400 and offsetY 64 give worldY 144.
					if (getPlayerRect ().Contains (new Point ((int)(myArrayTouchX [0] + offsetX), (int)(mCanvasHeight - myArrayTouchY [0] + offsetY)))) {
						editorPlayerSelected = true;
					}
					// Object handle rectangles are tested in raw screen coordinates, unlike object
					// bodies, and only while eraser mode is off.
					if (editorEraseMode == 0) {
						for (int i = 0; i < objects.Length; i++) {
							// For typ 9 objects, limitX1 is an extent counted in tiles. The right
							// handle grows it, the left handle shrinks it but not below 0, and the
							// option handle flips typ2 between 0 and 1.
							if (objects [i].typ == 9) {
								if (objects [i].rectAdjustRight.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									objects [i].limitX1++;
									editorSetPlatformOptionTiles (i);
									// buttonAction marks the press as used by a handle, so the
									// same press neither selects an object nor paints tiles below.
									buttonAction = true;
									processGamefield ();
								} else if (objects [i].rectAdjustLeft.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									if (objects [i].limitX1 > 0) {
										objects [i].limitX1--;
									}

									if (objects [i].typ2 == 0) {
										// Shrinking clears the two layer-4 cells just outside the
										// new extent. With typ2 0 they lie on the object's row, at
										// gridX − limitX1 − 1 and gridX + 5 + limitX1; otherwise
										// they lie on its column, above and below. Example: gridX
										// 10 and limitX1 now 2 clear x 7 and x 17.
										setEditorGID (objects [i].gridX - objects [i].limitX1 - 1, (mapHeight - objects [i].gridY), 4, 0);
										setEditorGID (objects [i].gridX + 5 + objects [i].limitX1, (mapHeight - objects [i].gridY), 4, 0);
									} else {
										setEditorGID (objects [i].gridX, (mapHeight - objects [i].gridY) - objects [i].limitX1 - 1, 4, 0);
										setEditorGID (objects [i].gridX, (mapHeight - objects [i].gridY) + objects [i].limitX1 + 1, 4, 0);
									}
									buttonAction = true;
									processGamefield ();
								} else if (objects [i].rectAdjustOption.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									// The old option tiles are removed before typ2 changes,
									// because their placement depends on typ2. They are set again
									// for the new value afterwards.
									editorRemovePlatformOptionTiles (i);
									objects [i].typ2++;
									if (objects [i].typ2 > 1) {
										objects [i].typ2 = 0;
									}
									editorSetPlatformOptionTiles (i);
									buttonAction = true;
									processGamefield ();
								}
							} else if (objects [i].typ == 10) {
								// For typ 10, Up moves the spikeball tile one row higher unless
								// that cell already holds the hinge. Down moves it one row lower
								// without that check. processGamefield and editorCreateObjects are
								// then called for the changed grid.
								if ((objects[i].rectAdjustUp).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									// Editor grid rows count from the top, with row = mapHeight −
									// gridY, so row − 1 is one tile higher on screen. Example:
									// mapHeight 40 and gridY 10 give row 30, and Up writes the
									// spikeball into row 29.
									if (getEditorGID (objects[i].gridX, (mapHeight-objects[i].gridY)-1, 1) != const_IDHinge) {
										setEditorGID (objects[i].gridX, mapHeight-objects[i].gridY, 1, 0);
										setEditorGID (objects[i].gridX, (mapHeight-objects[i].gridY)-1, 1, const_IDSpikeball);
									}
									buttonAction = true;
									processGamefield();
									editorCreateObjects();
								}
								if ((objects[i].rectAdjustDown).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									setEditorGID (objects[i].gridX, mapHeight-objects[i].gridY, 1, 0);
									setEditorGID (objects[i].gridX, (mapHeight-objects[i].gridY)+1, 1, const_IDSpikeball);
									buttonAction = true;
									processGamefield();
									editorCreateObjects();
								}
							} else if (objects [i].typ == 40) {
								if (objects [i].rectAdjustOption.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									// For typ 40 the option handle negates dx and copies the new
									// value into layerObjectData at the object's cell, so the cell
									// data matches the object.
									objects [i].dx = -objects [i].dx;
									int x = objects [i].gridX;
									int y = mapHeight - objects [i].gridY;
									layerObjectData [x, y].direction = (int)objects [i].dx;
									buttonAction = true;
								}
							}
						}
					}

					// A typ 40 Up handle starts a drag that sets that object's length and angle.
					// editorButtonSelected stores index + 1, so 0 can mean no selection.
					if ((editorEraseMode == 0) && (buttonAction == false)) {
						for (int i = 0; i < objects.Length; i++) {
							if (objects [i].typ == 40) {
								if (objects [i].rectAdjustUp.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									editorButtonSelected = i + 1;
								}
							}
						}
					}

					// Object bodies are hit-tested in world coordinates, and typ 12 and 10 are
					// skipped. The grabbed object's editor cell is cleared until release writes it
					// back. A typ 11 also clears its partner at index i − 1, and a typ 9 drops its
					// option tiles.
					if ((editorEraseMode == 0) && (buttonAction == false) && (editorButtonSelected == 0)) {
						for (int i = 0; i < objects.Length; i++) {
							if ((objects [i].typ != 12) && (objects [i].typ != 10)) {
								if (getObjectRect (i).Contains (new Point ((int)(myArrayTouchX [0] + offsetX), (int)(mCanvasHeight - myArrayTouchY [0] + offsetY)))) {
									editorObjectSelected = i + 1;
									setEditorGID (objects [i].gridX, (mapHeight - objects [i].gridY), 1, 0);
									if (objects [i].typ == 11) {
										setEditorGID (objects [i - 1].gridX, (mapHeight - objects [i - 1].gridY), 1, 0);
									}
									if (objects [i].typ == 9) {
										editorRemovePlatformOptionTiles (i);
									}
									processGamefield ();
								}
							}
						}
					}
				}

				//touchlocation[0] wird für mstouch nicht funktionieren, weil in der Reihenfolge mal [0] auf released stehen könnte...
				if (gamestate == 52) {
					// Tapping or dragging inside the minimap centres the view on that map point,
					// and mapTileFactor is the number of minimap pixels per tile. Example: rectMap
					// 300 wide and mapWidth 100 give a factor of 3. A touch 150 px right of
					// rectMap.X is tile 50, so offsetX = 50·tileWidthNew − half the canvas width.
					// Y uses mapHeight − tile because world Y counts upward.
					if (((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (rectMap.Contains (new Point (myArrayTouchX[0], myArrayTouchY[0])))) {
						float mapTileFactor = (float)rectMap.Width / mapWidth;
						offsetX = (myArrayTouchX[0] - rectMap.X) * tileWidthNew / mapTileFactor - (mCanvasWidth * 0.5f);
						offsetY = (mapHeight - ((myArrayTouchY[0] - rectMap.Y) / mapTileFactor)) * tileWidthNew - (mCanvasHeight * 0.5f);
						// Unlike panning, this clamp keeps the whole view inside the map, with no
						// one-tile margin on the left.
						if (offsetX > mapWidth * tileWidthNew - mCanvasWidth) {
							offsetX = mapWidth * tileWidthNew - mCanvasWidth;
						}
						if (offsetY > mapHeight * tileWidthNew - mCanvasHeight) {
							offsetY = mapHeight * tileWidthNew - mCanvasHeight;
						}
						if (offsetX < 0) {
							offsetX = 0;
						}
						if (offsetY < 0) {
							offsetY = 0;
						}
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonClose.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						gamestate = 50;
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed != 0) || (myTouchLocation[0].State != TouchLocationState.Released)) && (rectButtonWidthMinus.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
							buttonResizeMapClicked = true;
							mapWidthMapScreen -= 0.1f;
						} else if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (buttonResizeMapClicked) {
								mapWidthMapScreen -= (delta * 10);
							}
						}
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed != 0) || (myTouchLocation[0].State != TouchLocationState.Released)) && (rectButtonWidthPlus.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
							buttonResizeMapClicked = true;
							mapWidthMapScreen += 1;
						} else if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (buttonResizeMapClicked) {
								mapWidthMapScreen += (delta * 10);
							}
						}
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed != 0) || (myTouchLocation[0].State != TouchLocationState.Released)) && (rectButtonHeightMinus.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
							buttonResizeMapClicked = true;
							mapHeightMapScreen -= 0.1f;
						} else if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (buttonResizeMapClicked) {
								mapHeightMapScreen -= (delta * 10);
							}
						}
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed != 0) || (myTouchLocation[0].State != TouchLocationState.Released)) && (rectButtonHeightPlus.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
							buttonResizeMapClicked = true;
							mapHeightMapScreen += 1;
						} else if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (buttonResizeMapClicked) {
								mapHeightMapScreen += (delta * 10);
							}
						}
						editorComeFromMenu = true;
					} else {
						// With no resize button active, the float sizes snap back to the real map
						// size, so the comparisons below see no change.
						mapWidthMapScreen = mapWidth;
						mapHeightMapScreen = mapHeight;
					}
					// The hold flag is cleared only when the mouse is up and slot 0 reports
					// Released.
					if ((mouseButtonPressed == 0) && (myTouchLocation[0].State == TouchLocationState.Released)) {
						buttonResizeMapClicked = false;
					}

					// Width is checked first, so at most one dimension is applied per call. The
					// size is clamped to 30..MAXWIDTH or 30..MAXHEIGHT, the map is resized, and
					// the minimap texture is rebuilt at half the canvas size. Example: a float of
					// 28.5 becomes 30 before resizing.
					if ((int)mapWidthMapScreen != mapWidth) {
						if (mapWidthMapScreen < 30) {
							mapWidthMapScreen = 30;
						}
						if (mapWidthMapScreen > MAXWIDTH) {
							mapWidthMapScreen = MAXWIDTH;
						}
						resizeMap ((int)mapWidthMapScreen, mapHeight);
						mSpriteMap = createMapTexture ((int)(mCanvasWidth * 0.5f), (int)(mCanvasHeight * 0.5f));
					} else if ((int)mapHeightMapScreen != mapHeight) {
						if (mapHeightMapScreen < 30) {
							mapHeightMapScreen = 30;
						}
						if (mapHeightMapScreen > MAXHEIGHT) {
							mapHeightMapScreen = MAXHEIGHT;
						}
						resizeMap (mapWidth, (int)mapHeightMapScreen);
						mSpriteMap = createMapTexture ((int)(mCanvasWidth * 0.5f), (int)(mCanvasHeight * 0.5f));
					}
				} else if (gamestate == 51) {
					// Menu buttons use press, track and release. A press records button i + 1,
					// moving off that button cancels it, and the action fires on release. If
					// rectangles overlap, the highest index containing the point wins.
					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if ((buttonPressed != 0) && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if ((mouseButtonPressed == 0) || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0) {
							// Case 1 saves and stays in the editor. Case 2 saves and goes to the
							// main menu. Case 3 leaves for the level list without saving. Both
							// save cases first build a 750×150 map texture and write it for
							// mLevel.
							switch (buttonPressed - 1) {
							case 0:
								gamestate = 50; //editor
								break;
							case 1://save
								checkAdTimer ();
								mSpriteMap = createMapTexture (750, 150);
								writeMapTextureAsync (mLevel);
								editorSaveLevelData (mLevel);
								gamestate = 50;
								break;
							case 2:
								checkAdTimer ();
								mSpriteMap = createMapTexture (750, 150);
								writeMapTextureAsync (mLevel);
								editorSaveLevelAndMainmenu ();
								showAds ();
								break;
							case 3://exit
								checkAdTimer ();
								menustate = 3;
								loadLevelSelectScreen ();
								gamestate = 0;
								showAds ();
								editorMode = false;
								break;
							}
						}
						// Cleared after every release, so a stale index never fires on a later
						// release.
						buttonPressed = 0;
					}
				} else if (gamestate == 50) {
					// Toolbar buttons act only on the first frame of a press. The checks run in
					// order, so only the first matching button acts. Play calls editorPlayLevel
					// and switches to gamestate 1.
					if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonPlay.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						editorPlayLevel ();
						gamestate = 1;
						hideAds ();
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonWorldSelect.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						editorComeFromMenu = true;
						editorWorldSelectScreen = true;
						editorTileSelectScreen = false;
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonMainmenu.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						gamestate = 51;
						editorTileSelectScreen = false;
						editorWorldSelectScreen = false;
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonMap.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						mSpriteMap = createMapTexture ((int)(mCanvasWidth * 0.5f), (int)(mCanvasHeight * 0.5f));
						gamestate = 52;
						editorTileSelectScreen = false;
						editorWorldSelectScreen = false;
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonTile.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						editorTileSelectScreen = true;
						editorWorldSelectScreen = false;
						editorComeFromMenu = true;
					} else if (((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) && (rectEditorButtonEraser.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
						// Eraser mode stays on until a tile or a world is picked on the selection
						// screens, both of which reset editorEraseMode to 0.
						editorEraseMode = 1;
						editorTileSelectScreen = false;
						editorWorldSelectScreen = false;
						editorComeFromMenu = true;
					} else if (editorTileSelectScreen) {
						// Picking a tile stores both its id and its index. Painting later reads
						// layer, isObject and info through that index.
						for (int i = 0; i < editorObject.Length; i++) {
							if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
								if (editorObject [i].rect.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									editorTileSelectScreen = false;
									editorSelectedTile = editorObject [i].id;
									editorSelectedTileIndex = i;
									editorComeFromMenu = true;
									editorEraseMode = 0;
								}
							}
						}
					} else if (editorWorldSelectScreen) {
						for (int i = 0; i < editorObjectWorld.Length; i++) {
							if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
								if (editorObjectWorld [i].rect.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
									editorWorldSelectScreen = false;
									// World choices are numbered from 1, so entry i sets worldType
									// to i + 1 before setLevelParameters is called.
									worldType = i + 1;
									setLevelParameters ();
									editorEraseMode = 0;
									editorComeFromMenu = true;
								}
							}
						}

					} else if (editorPlayerSelected) {
						// While dragging, the player moves only onto a cell whose layer-1 game
						// tile is 0. Its position is one tile left of the touched column and uses
						// a bottom-up Y of mapHeight − row − 1.
						if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (getTileGID (editorGetTileXFromPosX (myArrayTouchX [0]) - 1, editorGetTileYFromPosY (myArrayTouchY [0]) - 1, 1) == 0) {
								editorImagePlayer.positionx = editorGetTileXFromPosX (myArrayTouchX [0]) - 1;
								editorImagePlayer.positiony = mapHeight - editorGetTileYFromPosY (myArrayTouchY [0]) - 1;
								imagePlayer.positionx = editorImagePlayer.positionx;
								imagePlayer.positiony = editorImagePlayer.positiony;
							}
						} else if ((mouseButtonPressed == 0) && (myTouchLocation[0].State != TouchLocationState.Moved) && (myTouchLocation[0].State != TouchLocationState.Pressed)) {
							// On release every const_IDCroc cell is cleared from the editor grid.
							// The player's spot is then held only in editorImagePlayer and
							// imagePlayer, not as a tile.
							editorPlayerSelected = false;

							for (int i = 0; i < mapWidth; i++) {
								for (int j = 0; j < mapHeight; j++) {
									if (getEditorGID (i, j, 1) == const_IDCroc) {
										setEditorGID (i, j, 1, 0);
									}
								}
							}
						}
					} else if (editorButtonSelected > 0) {
						if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							if (objects [editorButtonSelected - 1].typ == 40) {
								// The drag point sets length and angle around the object's centre,
								// its position + 0.5 tile. Length is the distance in tiles times
								// 1.53, rounded up and clamped to 4..12. Example: tileWidthNew 64
								// and a distance of 200 px give 3.125 × 1.53 = 4.78, so length 5.
								float px = objects [editorButtonSelected - 1].positionx + 0.5f;
								float py = objects [editorButtonSelected - 1].positiony + 0.5f;
								Point m = new Point ((int)(myArrayTouchX [0] + offsetX), (int)(mCanvasHeight - myArrayTouchY [0] + offsetY));
								double distance = Math.Sqrt (Math.Pow ((px * tileWidthNew) - m.X, 2) + Math.Pow ((py * tileWidthNew) - m.Y, 2));
								objects [editorButtonSelected - 1].length = (float)Math.Ceiling ((distance / tileWidthNew) * 1.53f);
								if (objects [editorButtonSelected - 1].length < 4) {
									objects [editorButtonSelected - 1].length = 4;
								} else if (objects [editorButtonSelected - 1].length > 12) {
									objects [editorButtonSelected - 1].length = 12;
								}
								int angle = calcAngle (px * tileWidthNew, m.Y, m.X, py * tileWidthNew);
								// angle / 15 is integer division, so the angle is cut toward zero
								// to a multiple of 15 before Math.Floor runs. Examples: 37 → 2 →
								// 30, and −20 → −1 → −15.
								angle = (int)(Math.Floor ((double)(angle / 15)) * 15);
								objects [editorButtonSelected - 1].degrees = angle;
								objects [editorButtonSelected - 1].degreesStart = angle;

								// The same values are copied into layerObjectData at the object's
								// grid cell on every drag frame.
								int x = objects [editorButtonSelected - 1].gridX;
								int y = mapHeight - objects [editorButtonSelected - 1].gridY;
								layerObjectData [x, y].length = (int)objects [editorButtonSelected - 1].length;
								layerObjectData [x, y].direction = (int)objects [editorButtonSelected - 1].dx;
								layerObjectData [x, y].degrees = objects [editorButtonSelected - 1].degreesStart;
							}
						} else if ((mouseButtonPressed == 0) && (myTouchLocation[0].State != TouchLocationState.Moved) && (myTouchLocation[0].State != TouchLocationState.Pressed)) {
							editorButtonSelected = 0;
						}
					} else if (editorObjectSelected > 0) {
						// The object follows the touched tile. The move is kept only if the
						// target's layer-1 game tile is 0; otherwise the old position is restored.
						if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
							float tempX = objects [editorObjectSelected - 1].positionx;
							float tempY = objects [editorObjectSelected - 1].positiony;
							objects [editorObjectSelected - 1].positionx = editorGetTileXFromPosX (myArrayTouchX [0]);
							objects [editorObjectSelected - 1].positiony = mapHeight - editorGetTileYFromPosY (myArrayTouchY [0]) - 1;
							if (getTileGID (objects [editorObjectSelected - 1].positionx, (mapHeight - objects [editorObjectSelected - 1].positiony - 1), 1) == 0) {
								// A typ 11 also moves its neighbours at indices −1 and +1 by the
								// same step, but only if both hinge checks pass. fx and fy are old
								// minus new, so subtracting them adds the step. Example: a move
								// from x 10 to 12 gives fx = −2, and both neighbours gain 2.
								if (objects [editorObjectSelected - 1].typ == 11) {
									//prüfen ob hinge früher auch im screen wenn ja nachbarpositionen überprüfen und dann wirklich bewegen
									if ((validPositionForHinge ((int)objects [editorObjectSelected - 1].positionx, (int)(mapHeight - objects [editorObjectSelected - 1].positiony - 1)))
										&& (validPositionForHinge ((int)objects [editorObjectSelected - 1].positionx, (int)(mapHeight - objects [editorObjectSelected - 2].positiony + 1)))) {
										float fx = tempX - (objects [editorObjectSelected - 1].positionx);
										objects [editorObjectSelected - 2].positionx = objects [editorObjectSelected - 2].positionx - fx;
										objects [editorObjectSelected].positionx = objects [editorObjectSelected].positionx - fx;

										float fy = tempY - (objects [editorObjectSelected - 1].positiony);
										objects [editorObjectSelected - 2].positiony = objects [editorObjectSelected - 2].positiony - fy;
										objects [editorObjectSelected].positiony = objects [editorObjectSelected].positiony - fy;

									} else { //move object not possible back to the old position
										objects [editorObjectSelected - 1].positionx = tempX;
										objects [editorObjectSelected - 1].positiony = tempY;
									}
								}
							} else {
								objects [editorObjectSelected - 1].positionx = tempX;
								objects [editorObjectSelected - 1].positiony = tempY;
							}
						} else if ((mouseButtonPressed == 0) && (myTouchLocation[0].State != TouchLocationState.Moved) && (myTouchLocation[0].State != TouchLocationState.Pressed)) {
							// On release the object's tileID is written back to the editor grid at
							// its new cell. gridY is set to positiony + 1, so row = mapHeight −
							// gridY matches the cell just written.
							setEditorGID (objects [editorObjectSelected - 1].positionx, (mapHeight - objects [editorObjectSelected - 1].positiony - 1), 1, objects [editorObjectSelected - 1].tileID);
							objects [editorObjectSelected - 1].gridX = (int)objects [editorObjectSelected - 1].positionx;
							objects [editorObjectSelected - 1].gridY = (int)(objects [editorObjectSelected - 1].positiony + 1);

							if (objects [editorObjectSelected - 1].typ == 9) {
								editorSetPlatformOptionTiles (editorObjectSelected - 1);
							} else if (objects [editorObjectSelected - 1].typ == 11) {
								// A typ 11 also writes its partner at index −1 back to the editor
								// grid and sets that partner's layer-1 game cell to 0.
								setEditorGID (objects [editorObjectSelected - 2].positionx, (mapHeight - (int)(objects [editorObjectSelected - 2].positiony + 1)), 1, objects [editorObjectSelected - 2].tileID);
								objects [editorObjectSelected - 2].gridX = (int)objects [editorObjectSelected - 2].positionx;
								objects [editorObjectSelected - 2].gridY = (int)(objects [editorObjectSelected - 2].positiony + 1);
								setTileGID (objects [editorObjectSelected - 2].positionx, (mapHeight - objects [editorObjectSelected - 2].gridY), 1, 0);
							} else if (objects [editorObjectSelected - 1].typ == 40) {
								int x = objects [editorObjectSelected - 1].gridX;
								int y = mapHeight - objects [editorObjectSelected - 1].gridY;
								layerObjectData [x, y].degrees = objects [editorObjectSelected - 1].degreesStart;
								layerObjectData [x, y].length = (int)objects [editorObjectSelected - 1].length;
								layerObjectData [x, y].direction = (int)objects [editorObjectSelected - 1].dx;
							}

							processGamefield();
							// After processGamefield, the moved object's layer-1 game cell is set
							// to 0 and the selection ends.
							setTileGID (objects [editorObjectSelected - 1].positionx, (mapHeight - objects [editorObjectSelected - 1].positiony - 1), 1, 0);
							editorObjectSelected = 0;
						}
					} else {
						// Arrow buttons scroll by half the canvas width per unit of delta, and up
						// and down also use the width. Example: a canvas 800 wide and delta 0.016
						// give 6.4 px per frame.
						if (((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (rectEditorButtonLeft.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							//map travel left
							offsetX -= mCanvasWidth * delta * 0.5f;
							if (offsetX < -tileWidthNew) {
								offsetX = -tileWidthNew;
							}
						} else if (((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (rectEditorButtonRight.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							//map travel right
							offsetX += mCanvasWidth * delta * 0.5f;
							if (offsetX + mCanvasWidth >= mapWidth * tileWidthNew) {
								offsetX = mapWidth * tileWidthNew - 1 - mCanvasWidth;
							}
						} else if (((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (rectEditorButtonUp.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							//map travel up
							offsetY += mCanvasWidth * delta * 0.5f;
							if (offsetY + mCanvasHeight >= mapHeight * tileWidthNew) {
								offsetY = mapHeight * tileWidthNew - 1 - mCanvasHeight;
							}
						} else if (((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (rectEditorButtonDown.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							//map travel down
							offsetY -= mCanvasWidth * delta * 0.5f;
							if (offsetY < 0) {
								offsetY = 0;
							}
						} else if ((editorComeFromMenu == false) && ((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) && (editorEraseMode != 0)) {
							//editorfield
							int tileX = editorGetTileXFromPosX (myArrayTouchX [0]);
							int tileY = editorGetTileYFromPosY (myArrayTouchY [0]);

							// Erasing leaves platform cells in the editor grid alone; those go
							// when their objects are erased. Every object whose body holds the
							// world point is hidden and its editor cells cleared, together with
							// partners: typ 11 clears i − 1 and typ 10 clears i + 1.
							if ((getEditorGID (tileX, tileY, 1) != const_IDPlatformHoriz) && (getEditorGID (tileX, tileY, 1) != const_IDPlatformVert)) { 
								setEditorGID (tileX, tileY, 1, 0); 
								setEditorGID (tileX, tileY, 2, 0);
								setTileGID (tileX, tileY, 1, 0);
								setTileGID (tileX, tileY, 2, 0);
							}
							for (int i = 0; i < objects.Length; i++) {
								if (getObjectRect (i).Contains (new Point ((int)(myArrayTouchX [0] + offsetX), (int)(mCanvasHeight - myArrayTouchY [0] + offsetY)))) {
									objects [i].visible = false;

									if (objects [i].typ == 9) {
										setEditorGID (objects [i].gridX, mapHeight - objects [i].gridY, 1, 0);
										editorRemovePlatformOptionTiles (i);
									} else if (objects [i].typ == 11) {
										setEditorGID (objects [i - 1].gridX, mapHeight - objects [i - 1].gridY, 1, 0);
									} else if (objects [i].typ == 10) {
										setEditorGID (objects [i + 1].gridX, mapHeight - objects [i + 1].gridY, 1, 0);
										setEditorGID (objects [i].gridX, mapHeight - objects [i].gridY, 1, 0);
									}
								}
							}
							processGamefield ();
							editorCreateObjects ();
						} else if ((editorComeFromMenu == false)&&(buttonAction == false)) {
							// Painting runs on press and drag, unless the press started on a UI
							// element or hit an object handle.
							if ((mouseButtonPressed == 1) || (mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Pressed) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
								int tileX = editorGetTileXFromPosX (myArrayTouchX [0]);
								int tileY = editorGetTileYFromPosY (myArrayTouchY [0]);
								int gid = editorSelectedTile;
								// Placing the player moves editorImagePlayer and imagePlayer and
								// removes every const_IDCroc cell from the editor grid.
								if (editorSelectedTile == const_IDCroc) {
									editorImagePlayer.positionx = editorGetTileXFromPosX (myArrayTouchX [0]) - 1;
									editorImagePlayer.positiony = mapHeight - editorGetTileYFromPosY (myArrayTouchY [0]) - 1;
									imagePlayer.positionx = editorImagePlayer.positionx;
									imagePlayer.positiony = editorImagePlayer.positiony;

									for (int i = 0; i < mapWidth; i++) {
										for (int j = 0; j < mapHeight; j++) {
											if (getEditorGID (i, j, 1) == const_IDCroc) {
												setEditorGID (i, j, 1, 0);
											}
										}
									}
								} else if (editorObject [editorSelectedTileIndex].isObject == false) {
									// A plain tile is placed if the layer-1 game cell is empty,
									// and always when it belongs to layer 2. Ids 2, 0 and
									// const_firstWater trigger processGamefield; other ids are
									// written straight into the game grid.
									if (((getTileGID (tileX, tileY, 1) == 0) || (editorObject [editorSelectedTileIndex].layer == 2))) {
										setEditorGID (tileX, tileY, editorObject [editorSelectedTileIndex].layer, gid);
										if ((gid == 2) || (gid == 0) || (gid == const_firstWater)) {
											processGamefield ();
										} else {
											setTileGID (tileX, tileY, editorObject [editorSelectedTileIndex].layer, gid);
										}
									}
								} else if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
									if (editorObject [editorSelectedTileIndex].info == 2) {
										setEditorGID (tileX, tileY, 1, editorSelectedTile);
										processGamefield ();
										editorCreateObjects ();
									} else if ((editorObject [editorSelectedTileIndex].info == 3) && (validPositionForHinge (tileX, tileY - 2)) && (validPositionForHinge (tileX, tileY))) {
										setEditorGID (tileX, tileY, 1, editorSelectedTile);
										setEditorGID (tileX, tileY - 2, 1, const_IDHinge);
										processGamefield ();
										editorCreateObjects ();
									}
									// For info 4, default rope data of length 4, direction 1 and
									// angle 0 is set. A spikeball is never written without its hinge.
									else if (editorObject [editorSelectedTileIndex].info == 4) {
										setEditorGID (tileX, tileY, 1, editorSelectedTile);
										layerObjectData [tileX, tileY].length = 4;
										layerObjectData [tileX, tileY].direction = 1;
										layerObjectData [tileX, tileY].degrees = 0;
										editorCreateObjects ();
									} else if (editorObject [editorSelectedTileIndex].info == 0) {
										// info 0 writes the object tile and calls
										// editorCreateObjects, without a processGamefield call.
										setEditorGID (tileX, tileY, 1, editorSelectedTile);
										editorCreateObjects ();
									}
								}
							}
						}
					}
				}
			} //end game editor touch

			{ 
				//game touch

				if (gamestate == 1) {
					// Each touch is tested against the on-screen buttons. hashButton1 to
					// hashButton3 hold the touch Id that owns left, right and jump, so lifting a
					// different finger does not release them.
					for (int i = 0; i < myNumberTouch; i++) {
						if ((myTouchLocation[i].State == TouchLocationState.Moved) || (myTouchLocation[i].State == TouchLocationState.Pressed)) {
							if (rectOnscreenButton [0].Contains (new Point (myArrayTouchX[i], myArrayTouchY[i]))) {
								// dx is set only when the button goes from free to held. While the
								// button stays held, this code leaves dx alone.
								if (hashButton1 == 0) {
									imagePlayer.dx = -0.01f;
								}
								hashButton1 = (myTouchLocation [i]).Id;
							}
							if (rectOnscreenButton [1].Contains (new Point (myArrayTouchX[i], myArrayTouchY[i]))) {
								if (hashButton2 == 0) {
									imagePlayer.dx = 0.01f;
								}
								hashButton2 = (myTouchLocation [i]).Id;
							}
							if (rectOnscreenButton [2].Contains (new Point (myArrayTouchX [i], myArrayTouchY [i]))) {
								// jump runs on each frame the jump button is touched, unless
								// imagePlayer.lockJump is set.
								if (!imagePlayer.lockJump) {
									jump ();
								}
								hashButton3 = (myTouchLocation [i]).Id;
							}
						}
						// Fire reacts only to the Pressed state, giving one shot per tap. The shot
						// starts 0.2 of the player width ahead in the facing direction and 0.4 of
						// the height up.
						if (myTouchLocation [i].State == TouchLocationState.Pressed) {
							if (rectOnscreenButton [3].Contains (new Point (myArrayTouchX [i], myArrayTouchY [i]))) {
								if (imagePlayer.flipX) {
									newShot (imagePlayer.positionx - imagePlayer.width * 0.2f, imagePlayer.positiony + imagePlayer.height * 0.4f, imagePlayer.flipX, 11f);
								} else {
									newShot (imagePlayer.positionx + imagePlayer.width * 0.2f, imagePlayer.positiony + imagePlayer.height * 0.4f, imagePlayer.flipX, 11f);
								}
								hashButton4 = 1;
							}
						}
						if (myTouchLocation [i].State == TouchLocationState.Released) {

							if (myTouchLocation [i].Id == hashButton1) {
								hashButton1 = 0;
							}
							if (myTouchLocation [i].Id == hashButton2) {
								hashButton2 = 0;
							}
							if (myTouchLocation [i].Id == hashButton3) {
								hashButton3 = 0;
							}

							// dx drops to 0 only when neither left nor right is still owned by a
							// touch or a key.
							if ((hashButton1 == 0) && (hashButton2 == 0)) {
								imagePlayer.dx = 0;
							}
						}
					}

					// The settings button returns to the editor via initEditor(0) when editorMode
					// is set. Otherwise it opens the pause screen, gamestate 5.
					if (((mouseButtonPressed == 1) || (myTouchLocation [0].State == TouchLocationState.Pressed))) {
						if (rectButtonSettings.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
							if (editorMode) {
								editorComeFromMenu = true;
								initEditor (0);
								gamestate = 50;
							} else {
								gamestate = 5;
							}
						}
					}
					// Keyboard controls mirror the touch buttons. Control and Space fire only on a
					// new press, and held arrow or WASD keys use 1 as the owner marker in
					// hashButton1 to hashButton3, cleared when the key is released.
					if ((isNewKeyPressed (Keys.RightControl)) || (isNewKeyPressed (Keys.LeftControl)) || (isNewKeyPressed (Keys.Space))) {
						if (imagePlayer.flipX) {
							newShot (imagePlayer.positionx - imagePlayer.width * 0.2f, imagePlayer.positiony + imagePlayer.height * 0.4f, imagePlayer.flipX, 11f);
						} else {
							newShot (imagePlayer.positionx + imagePlayer.width * 0.2f, imagePlayer.positiony + imagePlayer.height * 0.4f, imagePlayer.flipX, 11f);
						}
					}
					// Left is checked first, so when both directions are held only left is
					// applied.
					if (currentKeyboardState.IsKeyDown (Keys.Left) || currentKeyboardState.IsKeyDown (Keys.A)) {
						if (hashButton1 == 0) {
							imagePlayer.dx = -0.01f;
						}
						hashButton1 = 1;
					} else if (currentKeyboardState.IsKeyDown (Keys.Right) || currentKeyboardState.IsKeyDown (Keys.D)) {
						if (hashButton2 == 0) {
							imagePlayer.dx = 0.01f;
						}
						hashButton2 = 1;
					}
					if (isNewKeyReleased (Keys.Left) || isNewKeyReleased (Keys.A)) {
						hashButton1 = 0;
					}
					if (isNewKeyReleased (Keys.Right) || isNewKeyReleased (Keys.D)) {
						hashButton2 = 0;
					}
					if (currentKeyboardState.IsKeyDown (Keys.Up) || currentKeyboardState.IsKeyDown (Keys.W)) {
						if (!imagePlayer.lockJump) {
							jump ();
						}
						hashButton3 = 1;
					}
					if (isNewKeyReleased (Keys.Up) || isNewKeyReleased (Keys.W)) {
						hashButton3 = 0;
					}

					// Escape opens the pause screen and calls showAds on every frame it is held.
					if (currentKeyboardState.IsKeyDown (Keys.Escape)) {
						gamestate = 5;
						showAds ();
					}
				}
				else if (gamestate == 2) {
					// This screen has one button, which returns to the menus. unlockLevel, set
					// when a local level is started, leads to the level list. Otherwise analytics
					// are sent and the stored oldMenustate is restored.
					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {

						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if ((buttonPressed != 0) && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if ((mouseButtonPressed == 0) || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0) {
							switch (buttonPressed - 1) {
							case 0:
								gamestate = 0;
								showAds ();
								checkAdTimer ();
								if (unlockLevel) {
									menustate = 3;
								} else {
									setAnalytics (2);
									menustate = oldMenustate;
								}
								break;
							}
						}
						buttonPressed = 0;
					}
				}
				else if (gamestate == 3) {
					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {

						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if ((buttonPressed != 0) && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if ((mouseButtonPressed == 0) || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0) {
							switch (buttonPressed - 1) {
							case 0:
								gamestate = 0;
								showAds ();
								checkAdTimer ();
								if (unlockLevel) {
									menustate = 3;
								} else {
									setAnalytics (2);
									menustate = oldMenustate;
								}
								break;
							case 1:
								// Retry drops to gamestate 2 when lives is below 0. Local levels
								// load by number. Online ones pass −1 and the entry's guid joined
								// with its version.
								if (lives < 0) {
									gamestate = 2;
								} else {
									if (unlockLevel) {
										loadLevel (mLevel, levelObjID);
									} else {
										loadLevel (-1, levelSelectOnline [mLevel - 1].guid + levelSelectOnline [mLevel - 1].version);
									}
									gamestate = 1;
									hideAds ();
								}
								break;
							}
						}
						buttonPressed = 0;
					}
				}
				else if (gamestate == 4) {

					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
						if (rectStarContainer.Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
							// The star strip is split into five equal parts. Example: width 500
							// and a touch 230 px from its left give 230 / 100 = 2.3, plus 1,
							// truncated to 3.
							ratingValue = (int)((myArrayTouchX [0] - rectStarContainer.X) / (rectStarContainer.Width * 0.2f) + 1);
							newRating (currentGUID, ratingValue);
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if (buttonPressed != 0 && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if (mouseButtonPressed == 0 || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0) {
							switch (buttonPressed - 1) {
							case 0:
								HighScoreData tempHiscore = hiscore_world1;
								// World 2 has its own table. A score above that table's Score[2]
								// sets showHighscoreDialog.
								if (worldSelected == 2) {
									tempHiscore = hiscore_world2;
								}
								if (score > tempHiscore.Score [2]) {
									showHighscoreDialog = 1;
								}
								gamestate = 0;
								showAds ();
								checkAdTimer ();
								menustate = 3;
								// For online levels the rating is saved to the server and the
								// previous online menustate restored, in place of the level list.
								if (!unlockLevel) {
									setAnalytics (2);
									saveRatingToServer ();
									menustate = oldMenustate;
								}
								saveData ();

								stopMusic ();
								playMusic (1);
								saveData ();
								break;
							}
						}
						buttonPressed = 0;
					}
				}
				else if (gamestate == 5) {

					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if ((buttonPressed != 0) && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if ((mouseButtonPressed == 0) || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0) {
							switch (buttonPressed - 1) {
							case 5:
								break;
							// Sound and music toggles are saved at once. The music toggle also
							// stops the music and calls playMusic(2).
							case 0:
								mSound = !mSound;
								saveData();
								break;
							case 1:
								mMusic = !mMusic;
								stopMusic ();
								playMusic (2);
								saveData ();
								break;
							case 2:
								gamestate = 0;
								showAds ();
								checkAdTimer ();
								menustate = 3;
								stopMusic ();
								playMusic (1);
								if (!unlockLevel) {
									setAnalytics (2);
									menustate = oldMenustate;
								}
								break;
							case 3://retry
								// Retry calls initReplay, then reloads the same level, local or
								// online, by the same rule as the result screen.
								initReplay ();
								if (unlockLevel) {
									loadLevel (mLevel, levelObjID);
								} else {
									loadLevel (-1, levelSelectOnline [mLevel - 1].guid + levelSelectOnline [mLevel - 1].version);
								}
								gamestate = 1;
								hideAds ();
								break;
							case 4:
								gamestate = 1;
								hideAds ();
								break;
							}
						}
						buttonPressed = 0;
					}
				}
				else if (gamestate == 0) {
					if ((menustate == 3)||(menustate==6)) {
						if (showMessageBox == 0) {
							// The mouse wheel scrolls the list: one notch of 120 units moves
							// dragOffsetY by 24, and scrolling up lowers it.
							dragOffsetY -= (currentMouseState.ScrollWheelValue - oldMouseState.ScrollWheelValue) * 0.2f;
							// A press zeroes dragTime and records the start. While held, the list
							// follows the finger by the change since the last frame.
							if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
								dragStartY = myArrayTouchY [0];
								dragSpeedY = 0;
								dragLastY = myArrayTouchY [0];
								dragTime = 0;
							} else if ((mouseButtonPressed == 2)||(myTouchLocation[0].State == TouchLocationState.Moved)) {
								dragOffsetY += dragLastY - myArrayTouchY [0];
								dragLastY = myArrayTouchY [0];
							} else if ((menustate == 3) && (mouseButtonPressed == 0) && (myTouchLocation[0].State != TouchLocationState.Moved) && (myTouchLocation[0].State != TouchLocationState.Pressed)) {
								// A release counts as a tap if a press was seen (dragLastY not 0)
								// and dragTime is still under 0.33. Otherwise the last movement is
								// stored in dragSpeedY.
								if ((dragLastY != 0) && (dragTime < 0.33f)) {
									// The loop runs one past numberLevels, and that extra entry is
									// the add-level slot. Sub-rectangles are tested in order:
									// edit, play, publish, delete, rename, copy id. Play and
									// publish need an initialized level.
									for (int i = 0; i < (numberLevels + 1); i++) {
										if (levelSelect [i].getRect (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
											if (i == numberLevels) {
												addNewLevel ();
											} else if (levelSelect [i].getRectEdit (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
												mLevel = i + 1;
												initEditor (i + 1);
												gamestate = 50;
												hideAds ();
											} else if ((levelSelect [i].getRectPlay (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) && (!levelSelect [i].uninitialized)) {
												mLevel = i + 1;

												imagePlayer.hasHelmet = false;
												imagePlayer.hasSpecialShot = false;
												imagePlayer.hasFireHelmet = false;
												imagePlayer.flipX = false;

												numberStones = 0;
												bonus = 0;
												loadLevel (mLevel, "");
												loadPlayerSprite (1);
												lives = 2;
												unlockLevel = true;
												gamestate = 1;
												hideAds ();
											} else if ((levelSelect [i].getRectPublish (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) && (!levelSelect [i].uninitialized)) {
												publishLevelAsync (i);
											} else if (levelSelect [i].getRectDelete (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
												// Delete asks first: message box 1 with two buttons
												// keeps the list index in messageBoxSelectedItem.
												// The answer is handled in the menustate 3 button
												// code below.
												showMessageBox = 1;
												messageBoxNumberButtons = 2;
												messageBoxSelectedItem = i;
												messageBoxButton1Text = this.loader.GetText (Resource.String.mbDeleteConfirm);
												messageBoxButton2Text = this.loader.GetText (Resource.String.mbButtonNo);
												messageBoxText = this.loader.GetText (Resource.String.mbDeleteLevel);
											} else if (levelSelect [i].getRectTextEdit (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
												textBoxSelectedLevel = i + 1;
												ShowTextbox (this.loader.GetText (Resource.String.textInputLevelName), levelSelect [i].name);

											} else if ((levelSelect [i].getRectButtonCopy (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) && (levelSelect [i].guid != null)) {
												((Activity1)mainActivity).copyToClipboard (levelSelect [i].guid, "Crocs World Construction Kit");
											}
										}
									}
								} else if (dragLastY != 0) {
									dragSpeedY = dragLastY - myArrayTouchY [0];
								}
								dragLastY = 0;
							} else if ((menustate == 6) && (mouseButtonPressed == 0) && (myTouchLocation[0].State != TouchLocationState.Moved) && (myTouchLocation[0].State != TouchLocationState.Pressed)) {
								if ((dragLastY != 0) && (dragTime < 0.33f)) {
									for (int i = 0; i < levelSelectOnline.Length; i++) {
										if (levelSelectOnline [i].getRect (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
											// The online list's last entry is the next-page slot,
											// so the index advances by Length − 1. Example: 11
											// entries step onlineLevelIndex by 10.
											if (i == (levelSelectOnline.Length - 1)) { //next page
												menustate = 5;
												dragOffsetY = mCanvasHeight * -0.3f;
												onlineLevelIndex += levelSelectOnline.Length-1;
												loadOnlineLevelSelectScreen (onlineLevelMode, onlineLevelIndex);
											} else if (levelSelectOnline [i].getRectPlay (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
												// Playing an online level shows the loading screen
												// and keeps menustate in oldMenustate, so the end
												// screens can return here.
												showLoadingScreen = true;
												textLoadingScreen = "";
												mLevel = i + 1;
												currentGUID = levelSelectOnline [i].guid;
												setAnalytics (1);
												oldMenustate = menustate;
												getLevelFromS3 (currentGUID, levelSelectOnline [i].version);
											}  else if ((levelSelectOnline [i].getRectButtonCopy (dragOffsetY).Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) && (levelSelectOnline [i].guid != null)) {
												((Activity1)mainActivity).copyToClipboard (levelSelectOnline [i].guid, "Crocs World Construction Kit");
											}
										}
									}
								} else if (dragLastY != 0) {
									dragSpeedY = dragLastY - myArrayTouchY [0];
								}
								dragLastY = 0;
							} 


						}
					}

					// The menu buttons use the same press, track and release pattern. The action
					// on release depends on menustate.
					if ((mouseButtonPressed == 1) || (myTouchLocation[0].State == TouchLocationState.Pressed)) {
						for (int i = 0; i < numberOfMenuItems; i++) {
							if (rectButton [i].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0]))) {
								buttonPressed = i + 1;
							}
						}
					}

					if ((mouseButtonPressed == 2) || (myTouchLocation[0].State == TouchLocationState.Moved)) {
						if ((buttonPressed != 0) && (!rectButton [buttonPressed - 1].Contains (new Point (myArrayTouchX [0], myArrayTouchY [0])))) {
							buttonPressed = 0;
						}
					}

					if ((mouseButtonPressed == 0) || (myTouchLocation[0].State == TouchLocationState.Released)) {
						if (buttonPressed != 0 && menustate == 0) {
							switch (buttonPressed - 1) {
							case 0:

								rateGame();
								// promoMode gets a new random value from 0 to 99 on several menu
								// moves. Its remainder mod 4 picks one of four store links for the
								// review button.
								promoMode = generator.Next (100);
								menustate = 3;
								loadLevelSelectScreen ();
								dragOffsetY = mCanvasHeight * -0.3f;
								break;
							case 1:
								rateGame();
								promoMode = generator.Next (100);
								showLoadingScreen = true;
								textLoadingScreen = "";
								loadSpotlightlevelScreen ();
								menustate = 7;
								break;
							case 2:
								menustate = 1;
								promoMode = generator.Next (100);
								break;
							case 3:
								menustate = 2;
								promoMode = generator.Next (100);
								break;
							case 4: // facebook
								// Link buttons pass the address to an ACTION_VIEW intent, which
								// Android hands to an app that can open it.
								Android.Net.Uri uriFacebook = Android.Net.Uri.Parse("https://www.facebook.com/miradex");
								Intent intentFacebook = new Intent(Intent.ActionView, uriFacebook);
								mainActivity.StartActivity(intentFacebook);
								break;
							case 5://twitter
								Android.Net.Uri uriTwitter = Android.Net.Uri.Parse("https://twitter.com/Miradex");
								Intent intentTwitter = new Intent(Intent.ActionView, uriTwitter);
								mainActivity.StartActivity(intentTwitter);
								break;
							case 6://homepage
								Android.Net.Uri uriHomepage = Android.Net.Uri.Parse("https://www.miradex.example/apps/android.php?ref=062");
								Intent intentHomepage = new Intent(Intent.ActionView, uriHomepage);
								mainActivity.StartActivity(intentHomepage);
								break;
							case 7://google review
								string urlRandom = "https://play.google.com/store/apps/details?id=com.miradexug.crocsworld";
								// Remainder 0 keeps the default link, and 1, 2 and 3 each replace
								// it with another.
								if ((promoMode % 4) == 1) {
									urlRandom = "https://play.google.com/store/apps/details?id=com.miradexug.crocsworld2";
								} else if ((promoMode % 4) == 2) {
									urlRandom = "https://play.google.com/store/apps/details?id=com.miradexgmbh.crocsworld3.android";
								} else if ((promoMode % 4) == 3) {
									urlRandom = "https://play.google.com/store/apps/details?id=com.miradexgmbh.crocsworldrun";
								}
								Android.Net.Uri uriGooglePlay = Android.Net.Uri.Parse(urlRandom);
								Intent intentGooglePLay = new Intent(Intent.ActionView, uriGooglePlay);
								mainActivity.StartActivity(intentGooglePLay);
								break;
							}
						} else if (buttonPressed != 0 && menustate == 1) {
							switch (buttonPressed - 1) {
							case 0:
								menustate = 0;
								break;
							}
						} else if (buttonPressed != 0 && menustate == 2) {
							switch (buttonPressed - 1) {
							case 0:
								mSound = !mSound;
								saveData();
								break;
							case 1:
								mMusic = !mMusic;
								stopMusic ();
								playMusic (2);
								saveData ();
								break;
							case 2:
								menustate = 0;
								break;
							case 4:
								// Switching language also calls setFont, so text is drawn with a
								// matching font, and saves the choice.
								LanguageList.setNextLanguage ();
								setFont ();
								saveData ();
								break;
							}
						} else if (buttonPressed != 0 && menustate == 3) {
							if (showMessageBox == 0) {
								switch (buttonPressed - 1) {
								case 0:
									menustate = 0;
									break;
								}
							} else if (showMessageBox == 1) {
								// showMessageBox 1 is the delete dialog: button 0 removes level
								// messageBoxSelectedItem + 1, and button 1 closes it.
								switch (buttonPressed - 1) {
								case 0:
									removeLevel (messageBoxSelectedItem + 1);
									showMessageBox = 0;
									break;
								case 1:
									showMessageBox = 0;
									break;
								}
							} else if (showMessageBox == 2) {
								switch (buttonPressed - 1) {
								case 0://publish level
									// This starts the selected level in play mode with the same
									// resets as the list's play button, then closes the dialog.
									mLevel = messageBoxSelectedItem + 1;
									
									imagePlayer.hasHelmet = false;
									imagePlayer.hasSpecialShot = false;
									imagePlayer.hasFireHelmet = false;
									imagePlayer.flipX = false;


									numberStones = 0;
									bonus = 0;
									loadLevel (mLevel, "");
									loadPlayerSprite (1);
									lives = 2;
									unlockLevel = true;
									gamestate = 1;
									hideAds ();
									showMessageBox = 0;
									break;
								case 1:
									showMessageBox = 0;
									break;

								}
							} else if (showMessageBox == 3) {
								switch (buttonPressed - 1) {
								case 0:
									showMessageBox = 0;
									break;
								}
							} 	                             

						} else if (buttonPressed != 0 && menustate == 4) {
							switch (buttonPressed - 1) {
							case 0:
								menustate = 3;
								break;
							}
						} else if (buttonPressed != 0 && menustate == 5) {
							switch (buttonPressed - 1) {
							case 0:
								menustate = 7;
								showLoadingScreen = true;
								textLoadingScreen = "";
								loadSpotlightlevelScreen ();
								break;
							}
						} else if (buttonPressed != 0 && menustate == 6) {
							switch (buttonPressed - 1) {
							case 0:
								menustate = 7;
								showLoadingScreen = true;
								textLoadingScreen = "";
								loadSpotlightlevelScreen ();
								break;
							}
						} else if (buttonPressed != 0 && menustate == 7) {
							if (showMessageBox == 3) {
								switch (buttonPressed - 1) {
								case 0:
									showMessageBox = 0;
									break;
								}
							} else {
								// Spotlight buttons pick a list mode for
								// loadOnlineLevelSelectScreen and start at index 0. Case 7 plays
								// the first online entry directly.
								switch (buttonPressed - 1) {
								case 0: //recently added
									menustate = 5;
									onlineLevelIndex = 0;
									loadOnlineLevelSelectScreen (6, 0);
									dragOffsetY = mCanvasHeight * -0.3f;
								break; 
							case 1: // most played
									menustate = 5;
									onlineLevelIndex = 0;
									loadOnlineLevelSelectScreen (1, 0);
									dragOffsetY = mCanvasHeight * -0.3f;
									break;
								case 2: // btn_back
									menustate = 0;
									break;
								case 3: //today best rated
									menustate = 5;
									onlineLevelIndex = 0;
									loadOnlineLevelSelectScreen (2, 0);
									dragOffsetY = mCanvasHeight * -0.3f;
									break;							
								case 4:
									menustate = 5;
									onlineLevelIndex = 0;
									loadOnlineLevelSelectScreen (5, 0);
									dragOffsetY = mCanvasHeight * -0.3f;
									break;
								case 5://most liked 
									menustate = 5;
									onlineLevelIndex = 0;
									loadOnlineLevelSelectScreen (3, 0);
									dragOffsetY = mCanvasHeight * -0.3f;
									break;
								case 6: //search
									searchStringLevelname = "";
									onlineLevelIndex = 0;
									searchStringMapID = "";
									menustate = 8;
									break;
								case 7:
									showLoadingScreen = true;
									textLoadingScreen = "";
									mLevel = 1;
									currentGUID = levelSelectOnline [0].guid;
									setAnalytics (1);
									oldMenustate = menustate;
									getLevelFromS3 (currentGUID, levelSelectOnline [0].version);
									break;
								}
							}
						} else if (buttonPressed != 0 && menustate == 8) {
							switch (buttonPressed - 1) {
							// Two button indices open each search text box. The flags record which
							// box is open, so the entered text goes to the right search string.
							case 0: //search in name
							case 4:
								searchBoxNameInputOpen = true;
								ShowTextbox (this.loader.GetText (Resource.String.textInputLevelName), searchStringLevelname);
								break;
							case 1: //search for mapID
							case 5:
								searchBoxMapIDOpen = true;
								ShowTextbox (this.loader.GetText (Resource.String.textInputMapID), searchStringMapID);
								break;
							case 2: //btn_back
								menustate = 7;
								showLoadingScreen = true;
								textLoadingScreen = "";
								loadSpotlightlevelScreen ();
								break;
							case 3:
								menustate = 5;
								loadOnlineLevelSelectScreen (4, 0);
								dragOffsetY = mCanvasHeight * -0.3f;
								break;
							}
						} 
						// Reset after every release, whatever the menustate.
						buttonPressed = 0;
					}
				}
			}


			// These become the previous-frame states for the next call. The right-button edge, the
			// panning delta and the scroll delta all compare against oldMouseState.
			oldKeyboardState = Keyboard.GetState ();
			oldMouseState = currentMouseState;
		}
	}
}
