/*
 * Draws the level editor's overlay and saves the edited level to local storage. drawEditorGUI runs
 * in one draw pass and does several things in turn: it stacks ten square buttons down the left
 * edge, marks placed objects with arrows and adjust controls, draws the help or map panel for the
 * current gamestate, draws the tile or world palettes, and pulses the active tool. Each hit
 * rectangle is recomputed on every draw, so the fields always hold the layout of the last frame
 * drawn. editorSaveLevelData merges the editor and game grids into four byte layers and builds a
 * Tiled-style XML map in memory. Only after that does it replace the file, returning 0 on success
 * and 1 on failure. editorPlayLevel saves to slot 0 and loads it, while editorSaveLevelAndMainmenu
 * saves under mLevel and then returns to level select.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;
using System.Xml;
using System.Threading.Tasks;
using PCLStorage;

namespace Crocs_World_Construction_Kit
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		private void drawEditorGUI()
		{
			
			// Each button's side is a tenth of the canvas height, so ten stacked buttons fill the
			// height. For example, 720 gives 72 px buttons with the last at Y=648. Integer
			// division drops any remainder, so 725 also gives 72 and leaves 5 px unused.
			int WidthEditorButton = mCanvasHeight / 10;

			// Each rectangle sits directly below the one before it, because its Y is the previous
			// Y plus the button width. The screen order is therefore main menu, play, world
			// select, tile, eraser, map, up, left, right, down.
			rectEditorButtonMainmenu = new Rectangle(0, 0, WidthEditorButton, WidthEditorButton);
			rectEditorButtonPlay = new Rectangle(0, rectEditorButtonMainmenu.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonWorldSelect = new Rectangle(0, rectEditorButtonPlay.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonTile = new Rectangle(0, rectEditorButtonWorldSelect.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonEraser = new Rectangle(0, rectEditorButtonTile.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);



			rectEditorButtonMap = new Rectangle(0, rectEditorButtonEraser.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonUp = new Rectangle(0, rectEditorButtonMap.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonLeft = new Rectangle(0, rectEditorButtonUp.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonRight = new Rectangle(0, rectEditorButtonLeft.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);
			rectEditorButtonDown = new Rectangle(0, rectEditorButtonRight.Y + WidthEditorButton, WidthEditorButton, WidthEditorButton);


			// While either palette is open, a black rectangle with alpha 120 of 255 covers the
			// canvas. It is drawn before the markers and buttons that follow.
			if (editorTileSelectScreen || editorWorldSelectScreen)
			{
				
					spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
			
			}

			// Screen X is positionx * tileWidthNew - offsetX, and screen Y flips the axis to
			// mCanvasHeight - (positiony + 1) * tileWidthNew + offsetY. For example, with
			// tileWidthNew 64, canvas height 720 and offsetY 0, positiony 0 lands at Y=656, the
			// bottom tile row.
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].visible)
				{
					
					// Types 2 and 36 get an extra horizontal or vertical arrow. The vertical one
					// is centred with +0.5 tile and raised 0.4 tile further than the row's top.
					if (objects[i].typ == 2)
					{
						
							spriteBatch.Draw(mSpriteEditorBeeArrowHoriz, new Rectangle((int)((objects[i].positionx + 0.1f) * tileWidthNew - offsetX), (int)(mCanvasHeight - ((objects[i].positiony + 1) * tileWidthNew) + offsetY), (int)(mSpriteEditorBeeArrowHoriz.Width * scaleFactor), (int)(mSpriteEditorBeeArrowHoriz.Height * scaleFactor)), Color.White);
						
					}
					else if (objects[i].typ == 36)
					{
						
							spriteBatch.Draw(mSpriteEditorBeeArrowVert, new Rectangle((int)((objects[i].positionx + 0.5f) * tileWidthNew - offsetX), (int)(mCanvasHeight - ((objects[i].positiony + 1.4f) * tileWidthNew) + offsetY), (int)(mSpriteEditorBeeArrowVert.Width * scaleFactor), (int)(mSpriteEditorBeeArrowVert.Height * scaleFactor)), Color.White);
						
					}

					// Every visible object except types 10 and 12 also gets a directional arrow.
					// The listed types get it 0.05 tile from their left edge and all others get it
					// at half a tile, so types 2 and 36 end up with both arrows.
					if (objects[i].typ == 1 || objects[i].typ == 11 || objects[i].typ == 37 || objects[i].typ == 18 || objects[i].typ == 40)
					{
						
							spriteBatch.Draw(mSpriteEditorDirectionalArrow, new Rectangle((int)((objects[i].positionx + 0.05f) * tileWidthNew - offsetX), (int)(mCanvasHeight - ((objects[i].positiony + 1) * tileWidthNew) + offsetY), (int)(mSpriteEditorDirectionalArrow.Width * scaleFactor), (int)(mSpriteEditorDirectionalArrow.Height * scaleFactor)), Color.White);

						
					}
					else if (objects[i].typ != 10 && objects[i].typ != 12)
					{
						
							spriteBatch.Draw(mSpriteEditorDirectionalArrow, new Rectangle((int)((objects[i].positionx + 0.5f) * tileWidthNew - offsetX), (int)(mCanvasHeight - ((objects[i].positiony + 1) * tileWidthNew) + offsetY), (int)(mSpriteEditorDirectionalArrow.Width * scaleFactor), (int)(mSpriteEditorDirectionalArrow.Height * scaleFactor)), Color.White);
						
					}

					// For type 9 the option button starts 2.5 tiles right of the object and 0.85
					// tile above its row line. The minus button is placed against its left side,
					// overlapping by 1 px, and the plus button starts at its right edge. The
					// rectangles are stored on the object so they match what is drawn.
					if (objects[i].typ == 9)
					{

						objects[i].rectAdjustOption = new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX + 2.5f * tileWidthNew), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - 0.85f * tileWidthNew), (int)(mSpriteEditorButtonPlatformHoriz.Width * scaleFactor), (int)(mSpriteEditorButtonPlatformHoriz.Height * scaleFactor));
						objects[i].rectAdjustLeft = new Rectangle((int)(objects[i].rectAdjustOption.X - (mSpriteEditorButtonPlatformMinus.Width * scaleFactor) + 1), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - 0.85f * tileWidthNew), (int)(mSpriteEditorButtonPlatformMinus.Width * scaleFactor), (int)(mSpriteEditorButtonPlatformMinus.Height * scaleFactor));
						objects[i].rectAdjustRight = new Rectangle((int)(objects[i].rectAdjustOption.X + (mSpriteEditorButtonPlatformHoriz.Width * scaleFactor)), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - 0.85f * tileWidthNew), (int)(mSpriteEditorButtonPlatformPlus.Width * scaleFactor), (int)(mSpriteEditorButtonPlatformPlus.Height * scaleFactor));

						
							spriteBatch.Draw(mSpriteEditorButtonPlatformMinus, objects[i].rectAdjustLeft, Color.White);
							spriteBatch.Draw(mSpriteEditorButtonPlatformPlus, objects[i].rectAdjustRight, Color.White);
						 

						// A typ2 of 0 picks the horizontal image, and any other value picks the
						// vertical one.
						if (objects[i].typ2 == 0)
						{
							
								spriteBatch.Draw(mSpriteEditorButtonPlatformHoriz, objects[i].rectAdjustOption, Color.White);
							
						}
						else
						{
							
								spriteBatch.Draw(mSpriteEditorButtonPlatformVert, objects[i].rectAdjustOption, Color.White);
						
						}										

					}

					// For type 10 the up arrow sits 0.37 tile left of the object and half a tile
					// above its row line. The down arrow uses the same X and sits half a tile
					// below.
					if (objects[i].typ == 10)
					{
						objects[i].rectAdjustUp = new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX - 0.37f * tileWidthNew), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - 0.5f * tileWidthNew), (int)(mSpriteEditorAdjustArrowUp.Width * scaleFactor), (int)(mSpriteEditorAdjustArrowUp.Height * scaleFactor));
						objects[i].rectAdjustDown = new Rectangle(objects[i].rectAdjustUp.X, (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY + 0.5f * tileWidthNew), (int)(mSpriteEditorAdjustArrowDown.Width * scaleFactor), (int)(mSpriteEditorAdjustArrowDown.Height * scaleFactor));


						
							spriteBatch.Draw(mSpriteEditorAdjustArrowUp, objects[i].rectAdjustUp, Color.White);
							spriteBatch.Draw(mSpriteEditorAdjustArrowDown, objects[i].rectAdjustDown, Color.White);

					}
				}
			}

			
				spriteBatch.Draw(mSpriteEditorButtonMainmenu, rectEditorButtonMainmenu, Color.White);
				spriteBatch.Draw(mSpriteEditorButtonPlay, rectEditorButtonPlay, Color.White);

				// The world button shows the current world's icon. worldType counts from 1, so
				// worldType 1 uses mSpriteEditorWorldItems[0] and worldType must be at least 1.
				spriteBatch.Draw(mSpriteEditorButtonBlank, rectEditorButtonWorldSelect, Color.White);
				// The icon is inset by 10% of the button on each side and sized to 80%. With a 72
				// px button that gives an offset of 7 px and a size of 57 px after truncation.
				spriteBatch.Draw(mSpriteEditorWorldItems[worldType - 1], new Rectangle((int)(rectEditorButtonWorldSelect.X + 0.1f *WidthEditorButton), (int)(rectEditorButtonWorldSelect.Y + 0.1f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.8f)), Color.White);

				spriteBatch.Draw(mSpriteEditorButtonBlank, rectEditorButtonTile, Color.White);

				// Entries with info 2 take a 512x128 source region, which is 4:1. They are drawn
				// in a strip 80% wide and 20% tall, starting 40% down, so the strip is centred
				// vertically at 0.4 + 0.1 = 0.5. Other entries use the full rectangle from
				// getRectFromID.
				if (editorObject[editorSelectedTileIndex].info == 2)
				{
					spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(rectEditorButtonTile.X + 0.1f * WidthEditorButton), (int)(rectEditorButtonTile.Y + 0.4f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.2f)), new Rectangle(getRectFromID(editorSelectedTile).X, getRectFromID(editorSelectedTile).Y, 512, 128), Color.White);

				}
				else
				{
					spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(rectEditorButtonTile.X + 0.1f * WidthEditorButton), (int)(rectEditorButtonTile.Y + 0.1f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.8f)), getRectFromID(editorSelectedTile), Color.White);
				}

				spriteBatch.Draw(mSpriteEditorButtonEraser, rectEditorButtonEraser, Color.White);
				spriteBatch.Draw(mSpriteEditorButtonMap, rectEditorButtonMap, Color.White);

				spriteBatch.Draw(mSpriteEditorButtonUp, rectEditorButtonUp, Color.White);
				spriteBatch.Draw(mSpriteEditorButtonLeft, rectEditorButtonLeft, Color.White);
				spriteBatch.Draw(mSpriteEditorButtonRight, rectEditorButtonRight, Color.White);
				spriteBatch.Draw(mSpriteEditorButtonDown, rectEditorButtonDown, Color.White);
			

			// The four buttons are spaced 1.2 button heights apart, starting two spacings above
			// the canvas centre. For example, a button height of 100 at scale 1 on a 720 px canvas
			// gives rows at Y 120, 240, 360 and 480.
			if (gamestate == 51)
			{

					spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
				
				float menuOffset = mSpriteGUIButtonOn.Height *1.2f * scaleFactor;
				int menuStart = (int)((float)mCanvasHeight * 0.5f - menuOffset * 2);

				rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5f - mSpriteGUIButtonOn.Width * 0.5f * scaleFactor), (int)(menuStart + menuOffset * 0), (int)(mSpriteGUIButtonOn.Width *scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
				mSpriteMenuButtons[0] = mSpriteGUIButtonOn;

				rectButton[1] = new Rectangle((int)(mCanvasWidth * 0.5f - mSpriteGUIButtonOn.Width * 0.5f * scaleFactor), (int)(menuStart + menuOffset * 1), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
				mSpriteMenuButtons[1] = mSpriteGUIButtonOn;

				rectButton[2] = new Rectangle((int)(mCanvasWidth * 0.5f - mSpriteGUIButtonOn.Width * 0.5f * scaleFactor), (int)(menuStart + menuOffset * 2), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
				mSpriteMenuButtons[2] = mSpriteGUIButtonOn;

				rectButton[3] = new Rectangle((int)(mCanvasWidth * 0.5f - mSpriteGUIButtonOn.Width * 0.5f * scaleFactor), (int)(menuStart + menuOffset * 3), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
				mSpriteMenuButtons[3] = mSpriteGUIButtonOn;
			
				// The first four rectButton and mSpriteMenuButtons slots are filled above, before
				// drawMenu is called with a count of 4. Each label is centred on its button's
				// centre Y and wraps at 90% of the button width, and the OK label is drawn at 0.8
				// size.
				drawMenu(4, false);

				drawText(loader.GetText(Resource.String.instTitle1), (int)((float)mCanvasWidth*0.5f), rectButton[0].Center.Y, textColor2, Font2, 1 * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9f));
				drawText(loader.GetText(Resource.String.instTitle2), (int)((float)mCanvasWidth * 0.5f), rectButton[1].Center.Y, textColor2, Font2, 1 * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9f));
				drawText(loader.GetText(Resource.String.instTitle3), (int)((float)mCanvasWidth * 0.5f), rectButton[2].Center.Y, textColor2, Font2, 1 * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9f));
				drawText(loader.GetText(Resource.String.buttonOK), (int)((float)mCanvasWidth * 0.5f), rectButton[3].Center.Y, textColor2, Font2, 0.8f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9f));
			}
			else if (gamestate == 52)
			{
				
					spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
				

				// The minimap is centred at its own pixel size, without scaleFactor. Only the
				// frame and buttons around it scale.
				rectMap = new Rectangle((int)((float)mCanvasWidth * 0.5f - mSpriteMap.Width * 0.5f), (int)((float)mCanvasHeight * 0.5f - mSpriteMap.Height * 0.5f), mSpriteMap.Width, mSpriteMap.Height);
				spriteBatch.Draw(mSpriteMap, rectMap, Color.White);

				// mapScale is the number of minimap pixels per tile, taken from the height alone.
				// The viewport box converts the camera offsets to tiles and flips Y from the top.
				// For example, with tileWidthNew 64, mapHeight 50, offsetY 0 and a 720 px canvas,
				// the box starts (3200 - 720) / 64 = 38.75 tiles down. At a minimap height of 200
				// (mapScale 4) that is 155 px.
				float mapScale = (float)rectMap.Height / mapHeight;
				DrawBox(spriteBatch, new Rectangle((int)(rectMap.X + offsetX / tileWidthNew * mapScale), (int)(rectMap.Y + ((float)tileWidthNew * mapHeight - offsetY - mCanvasHeight) / tileWidthNew * mapScale), (int)((float)mCanvasWidth / tileWidthNew * mapScale), (int)((float)mCanvasHeight / tileWidthNew * mapScale)), 1, Color.White);

				// The frame extends 3 scaled pixels beyond the minimap on every side.
				drawBox(new Rectangle((int)(rectMap.X - 3 * scaleFactor), (int)(rectMap.Y - 3 * scaleFactor), (int)(rectMap.Width + 6 * scaleFactor), (int)(rectMap.Height + 6 * scaleFactor)));

				// The close button is placed just outside the minimap's top-left corner, with its
				// bottom-right corner touching that corner.
				rectEditorButtonClose = new Rectangle((int)(rectMap.X - mSpriteEditorButtonX.Width * scaleFactor * 1), (int)(rectMap.Y - mSpriteEditorButtonX.Height * scaleFactor * 1), (int)(mSpriteEditorButtonX.Width * scaleFactor), (int)(mSpriteEditorButtonX.Height * scaleFactor));
				
					spriteBatch.Draw(mSpriteEditorButtonX, rectEditorButtonClose, Color.White);
				

				// The width buttons sit 10 scaled pixels below the minimap and meet at the canvas
				// centre, with the minus overlapping by 1 px. The height buttons sit to the right
				// of the minimap, with plus above the vertical centre and minus below it.
				rectButtonWidthMinus = new Rectangle((int)(mCanvasWidth * 0.5f - (mSpriteEditorMapButtonHorizMinus.Width * scaleFactor * 1) + 1), (int)(rectMap.Y + rectMap.Height + 10 * scaleFactor), (int)(mSpriteEditorMapButtonHorizMinus.Width * scaleFactor), (int)(mSpriteEditorMapButtonHorizMinus.Height * scaleFactor));
				rectButtonWidthPlus = new Rectangle((int)(mCanvasWidth * 0.5f), rectButtonWidthMinus.Y, (int)(mSpriteEditorMapButtonHorizPlus.Width * scaleFactor), (int)(mSpriteEditorMapButtonHorizPlus.Height * scaleFactor));




				rectButtonHeightPlus = new Rectangle((int)(rectMap.X + rectMap.Width + 10 * scaleFactor), (int)(mCanvasHeight * 0.5f - mSpriteEditorMapButtonVertPlus.Height *  scaleFactor * 1 + 1), (int)(mSpriteEditorMapButtonVertPlus.Width * scaleFactor), (int)(mSpriteEditorMapButtonVertPlus.Height * scaleFactor));
				rectButtonHeightMinus = new Rectangle(rectButtonHeightPlus.X, (int)(mCanvasHeight * 0.5f), (int)(mSpriteEditorMapButtonVertMinus.Width * scaleFactor), (int)(mSpriteEditorMapButtonVertMinus.Height * scaleFactor));




					spriteBatch.Draw(mSpriteEditorMapButtonHorizMinus, rectButtonWidthMinus, Color.White);
					spriteBatch.Draw(mSpriteEditorMapButtonHorizPlus, rectButtonWidthPlus, Color.White);
					spriteBatch.Draw(mSpriteEditorMapButtonVertMinus, rectButtonHeightMinus, Color.White);
					spriteBatch.Draw(mSpriteEditorMapButtonVertPlus, rectButtonHeightPlus, Color.White);
				

				// The current mapWidth and mapHeight are printed centred between their button
				// pairs at 1.5 times scale, with a wrap width of 0.
				drawText("" + mapWidth, (int)((float)mCanvasWidth * 0.5f), rectButtonWidthMinus.Y + (int)(rectButtonWidthMinus.Height * 0.5f), Color.White, Font1, 1.5f * scaleFactor, 0);
				drawText("" + mapHeight, rectButtonHeightMinus.X + (int)(rectButtonHeightMinus.Width * 0.5f), (int)((float)mCanvasHeight * 0.5f), Color.White, Font1, 1.5f * scaleFactor, 0);
			}

			// Palette cells start beside the tile button on its row and advance one button width
			// each. The wrap test runs after advancing, once X passes 65% of the canvas width. For
			// example, with a width of 1280 and 72 px cells the limit is 832, cells start at 72
			// through 792, and the twelfth cell wraps, giving 11 per row.
			if (editorTileSelectScreen)
			{
				int tileStartx = rectEditorButtonTile.X + WidthEditorButton;
				int tileStarty = rectEditorButtonTile.Y;			

				for (int i = 0; i < editorObject.Length; i++)
				{
					
					editorObject[i].rect = new Rectangle(tileStartx, tileStarty, WidthEditorButton, WidthEditorButton);

					tileStartx += WidthEditorButton;
					if (tileStartx > mCanvasWidth * 0.65f)
					{
						tileStartx = rectEditorButtonTile.X + WidthEditorButton;
						tileStarty += WidthEditorButton;
					}

					
						spriteBatch.Draw(mSpriteEditorButtonBlank, editorObject[i].rect, Color.White);

						if (editorObject[i].info == 2)
						{
							spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(editorObject[i].rect.X + 0.1f * WidthEditorButton), (int)(editorObject[i].rect.Y + 0.4f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.2f)), new Rectangle(getRectFromID(editorObject[i].id).X, getRectFromID(editorObject[i].id).Y, 512, 128), Color.White);

						}
						else
						{
							spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(editorObject[i].rect.X + 0.1f * WidthEditorButton), (int)(editorObject[i].rect.Y + 0.1f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.8f)), getRectFromID(editorObject[i].id), Color.White);
						}
					
				}
			}

			// The world palette starts on the world button's row and wraps at 80% of the width. It
			// resets X beside the tile button, which is the same column because every button has X
			// 0. Entry i draws icon i, so mSpriteEditorWorldItems needs at least as many entries
			// as editorObjectWorld.
			if (editorWorldSelectScreen)
			{
				int tileStartx = rectEditorButtonWorldSelect.X + WidthEditorButton;
				int tileStarty = rectEditorButtonWorldSelect.Y;

				for (int i = 0; i < editorObjectWorld.Length; i++)
				{
					
					editorObjectWorld[i].rect = new Rectangle(tileStartx, tileStarty, WidthEditorButton, WidthEditorButton);

					tileStartx += WidthEditorButton;
					if (tileStartx > mCanvasWidth * 0.8f)
					{
						tileStartx = rectEditorButtonTile.X + WidthEditorButton;
						tileStarty += WidthEditorButton;
					}

					
						spriteBatch.Draw(mSpriteEditorButtonBlank, editorObjectWorld[i].rect, Color.White);					
						spriteBatch.Draw(mSpriteEditorWorldItems[i], new Rectangle((int)(editorObjectWorld[i].rect.X + 0.1f * WidthEditorButton), (int)(editorObjectWorld[i].rect.Y + 0.1f * WidthEditorButton), (int)(WidthEditorButton * 0.8f), (int)(WidthEditorButton * 0.8f)), Color.White);				
				}
			}

			// The active tool pulses only in gamestate 50 with no palette open. Values of Wert
			// above 1 are mirrored back down, so 1.5 becomes 0.5, and the highlight colour uses
			// Wert for all four channels.
			if (gamestate == 50 && !editorTileSelectScreen && !editorWorldSelectScreen)
			{
				float Wert = (float)((now % 512) / 255);
				if (Wert > 1)
					Wert = 1f - (Wert - 1f);

				Color color2 = new Color(Wert, Wert, Wert, Wert);

				// A non-zero editorEraseMode highlights the eraser button. Otherwise the tile
				// button is highlighted.
				if (editorEraseMode != 0)
				{

					spriteBatch.Draw(mSpriteEditorButtonSelected, new Rectangle(rectEditorButtonEraser.X, rectEditorButtonEraser.Y, WidthEditorButton, WidthEditorButton), color2);
				}
				else
				{
					
					spriteBatch.Draw(mSpriteEditorButtonSelected, new Rectangle(rectEditorButtonTile.X, rectEditorButtonTile.Y, WidthEditorButton, WidthEditorButton), color2);

				}
			}
		}

		private async void editorPlayLevel()
		{

			// The save is awaited so the file is written before the player state is reset and the
			// level loads. In an async void method, exceptions are not seen by the caller. A failed
			// save goes back to the editor instead of playing an older level.map.
			if (await editorSaveLevelData(0) != 0)
			{
				gamestate = 50;
				return;
			}

			// After a successful save, the helmet, special shot, fire helmet and flipX flags,
			// numberStones and bonus are reset. loadLevel is then called with index 0, the same
			// index the save just used.
			imagePlayer.hasHelmet = false;
			imagePlayer.hasSpecialShot = false;
			imagePlayer.hasFireHelmet = false;
			imagePlayer.flipX = false;
			numberStones = 0;
			bonus = 0;

			loadLevel(0, "");
		}

		private async void editorSaveLevelAndMainmenu()
		{

			// When returning to the menu, the level is saved under its own number, not the play
			// slot 0. A failed save stays in the editor menu, so the edits are not lost.
			if (await editorSaveLevelData(mLevel) != 0)
				return;
			
			// Only after a successful save is the level select screen loaded, editorMode cleared,
			// and menustate and gamestate set.
			loadLevelSelectScreen();
			editorMode = false;
			menustate = 3;
			gamestate = 0;
		}


		/// <summary>
		/// Returns 0 once the file is written and 1 on any exception. Index 0 writes level.map, and
		/// any other index n writes leveln.map, for example 7 gives level7.map.
		/// </summary>
		private async Task<int> editorSaveLevelData(int index)
		{
			// Holds the four layers per cell. The first index runs across mapWidth and the second
			// across mapHeight.
			int[,,] layerData = new int[mapWidth, mapHeight, numberLayers];

			// The editor player's row is flipped with mapHeight - positiony - 1, so positiony 0
			// becomes the last grid row. setEditorGID is given that cell, layer 1 and
			// const_IDCroc.
			setEditorGID(editorImagePlayer.positionx, mapHeight - editorImagePlayer.positiony-1, 1, const_IDCroc);


			// Layers 0, 2 and 3 come from editorGameField and layer 1 from gameField. Where
			// editorGameField layer 0 holds 2, that cell's layer 0 is taken from gameField
			// instead.
			for (int x = 0; x < mapWidth; x++)
			{
				for (int y = 0; y < mapHeight; y++)
				{
					layerData[x, y, 0] = editorGameField[x, y, 0];
					layerData[x, y, 1] = gameField[x, y, 1];
					layerData[x, y, 2] = editorGameField[x, y, 2];
					layerData[x, y, 3] = editorGameField[x, y, 3];

					if (editorGameField[x, y, 0] == 2)
					{
						layerData[x, y, 0] = gameField[x, y, 0];
					}
				}
			}

			// Each layer is flattened row by row at index x + y * mapWidth. With width 20, cell
			// (3, 2) becomes index 43. The byte cast keeps only the low 8 bits, so only values 0
			// to 255 survive unchanged and 256 becomes 0.
			byte[] layer1 = new byte[(mapWidth * mapHeight)];
			byte[] layer2 = new byte[(mapWidth * mapHeight)];
			byte[] layer3 = new byte[(mapWidth * mapHeight)];
			byte[] layer4 = new byte[(mapWidth * mapHeight)];

			for (int x = 0; x < mapWidth; x++)
			{
				for (int y = 0; y < mapHeight; y++)
				{
					layer1[x + (y * mapWidth)] = (byte)layerData[x, y, 0];
					layer2[x + (y * mapWidth)] = (byte)layerData[x, y, 1];
					layer3[x + (y * mapWidth)] = (byte)layerData[x, y, 2];
					layer4[x + (y * mapWidth)] = (byte)layerData[x, y, 3];
				}
			}

			// Each layer is stored as Base64 of one byte per cell.
			string stringData1 = Convert.ToBase64String(layer1);
			string stringData2 = Convert.ToBase64String(layer2);
			string stringData3 = Convert.ToBase64String(layer3);
			string stringData4 = Convert.ToBase64String(layer4);

			XmlWriterSettings Settings = new XmlWriterSettings();
			Settings.Indent = true;

			// We write the whole XML file at once:
			string mapXMLPath = "level" + index + ".map";


			if (index == 0)
			{
				mapXMLPath = "level.map";
			}

			// PCLStorage's local storage folder is the target for every map written here.
			IFolder rootFolder = FileSystem.Current.LocalStorage;
			// The map is written to memory first and the file is replaced only once all of it is
			// written. A failed save returns 1 and leaves the previous file as it was; a good one
			// returns 0.
			MemoryStream xml = new MemoryStream();
			try
			{
				// The XmlWriter writes into the MemoryStream and is disposed at the end of the
				// using block, before any file is touched.
				using (XmlWriter writer = XmlWriter.Create(xml, Settings))
				{
					//Write the XML-Header
					writer.WriteStartDocument();

					//Start our first Element
					writer.WriteStartElement("map");
					writer.WriteAttributeString("version", "3");
					writer.WriteAttributeString("world", "" + worldType);
					writer.WriteAttributeString("orientation", "orthogonal");
					writer.WriteAttributeString("renderorder", "right-down");
					writer.WriteAttributeString("width", mapWidth.ToString());
					writer.WriteAttributeString("height", mapHeight.ToString());
					writer.WriteAttributeString("tilewidth", "128");
					writer.WriteAttributeString("tileheight", "128");

					//Write tileset
					writer.WriteStartElement("tileset");
					writer.WriteAttributeString("firstgid", "1");
					writer.WriteAttributeString("name", "Layer1");
					writer.WriteAttributeString("tilewidth", "128");
					writer.WriteAttributeString("tileheight", "128");

					writer.WriteStartElement("image");
					writer.WriteAttributeString("source", "tileset1.PNG");
					writer.WriteAttributeString("width", "1408");
					writer.WriteAttributeString("height", "1536");
					writer.WriteEndElement();

					writer.WriteEndElement();

					//Write tileset
					writer.WriteStartElement("tileset");
					writer.WriteAttributeString("firstgid", "133");
					writer.WriteAttributeString("name", "Decoration");
					writer.WriteAttributeString("tilewidth", "128");
					writer.WriteAttributeString("tileheight", "128");

					writer.WriteStartElement("image");
					writer.WriteAttributeString("source", "World_01_Decor.PNG");
					writer.WriteAttributeString("width", "1280");
					writer.WriteAttributeString("height", "1280");
					writer.WriteEndElement();

					writer.WriteEndElement();

					//Write Layer
					writer.WriteStartElement("layer");
					writer.WriteAttributeString("name", "Decoration");
					writer.WriteAttributeString("width", mapWidth.ToString());
					writer.WriteAttributeString("height", mapHeight.ToString());
					writer.WriteStartElement("data");
					writer.WriteAttributeString("encoding", "base64");
					// Layer index 2 is written under the name Decoration. The file order is
					// Decoration (index 2), Ebene2 (index 1), Ebene1 (index 0) and Platform (index
					// 3), which differs from the array order.
					writer.WriteString(stringData3);
					writer.WriteEndElement();
					writer.WriteEndElement();

					//Write Layer
					writer.WriteStartElement("layer");
					writer.WriteAttributeString("name", "Ebene2");
					writer.WriteAttributeString("width", mapWidth.ToString());
					writer.WriteAttributeString("height", mapHeight.ToString());
					writer.WriteStartElement("data");
					writer.WriteAttributeString("encoding", "base64");
					writer.WriteString(stringData2);
					writer.WriteEndElement();
					writer.WriteEndElement();

					//Write Layer
					writer.WriteStartElement("layer");
					writer.WriteAttributeString("name", "Ebene1");
					writer.WriteAttributeString("width", mapWidth.ToString());
					writer.WriteAttributeString("height", mapHeight.ToString());
					writer.WriteStartElement("data");
					writer.WriteAttributeString("encoding", "base64");
					writer.WriteString(stringData1);
					writer.WriteEndElement();
					writer.WriteEndElement();

					//Write Layer
					writer.WriteStartElement("layer");
					writer.WriteAttributeString("name", "Platform");
					writer.WriteAttributeString("width", mapWidth.ToString());
					writer.WriteAttributeString("height", mapHeight.ToString());
					writer.WriteStartElement("data");
					writer.WriteAttributeString("encoding", "base64");
					writer.WriteString(stringData4);
					writer.WriteEndElement();
					writer.WriteEndElement();


					// Only type 40 objects get an objectdatafireball element. Y is flipped as
					// mapHeight - gridY, for example mapHeight 30 and gridY 5 give 25. length,
					// degrees and direction are read from layerObjectData at that flipped cell.
					for (int i = 0; i < objects.Length; i++)
					{
						if (objects[i].typ == 40)
						{
							int ox = objects[i].gridX;
							int oy = mapHeight - objects[i].gridY;
							writer.WriteStartElement("objectdatafireball");
							writer.WriteAttributeString("x", ox.ToString());
							writer.WriteAttributeString("y", oy.ToString());
							writer.WriteAttributeString("type", objects[i].typ.ToString());
							writer.WriteAttributeString("length", layerObjectData[ox, oy].length.ToString());
							writer.WriteAttributeString("degrees", layerObjectData[ox, oy].degrees.ToString());
							writer.WriteAttributeString("direction", layerObjectData[ox, oy].direction.ToString());
							writer.WriteEndElement();
						}
					}

					//Finalize the document
					writer.WriteEndElement();
					writer.WriteEndDocument();
					writer.Flush();
				}
				// CreateFileAsync with ReplaceExisting empties or creates the file, which is then
				// fetched by name and opened. MemoryStream.WriteTo copies the whole buffer
				// whatever its current position.
				await rootFolder.CreateFileAsync(mapXMLPath, CreationCollisionOption.ReplaceExisting);
				IFile file = await rootFolder.GetFileAsync(mapXMLPath);
				using (Stream stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
				{
					xml.WriteTo(stream);
				}
			}
			catch (Exception)
			{
				// Any exception, whether from building the XML or from file access, is reported as
				// 1 instead of being thrown from the returned task.
				return 1;
			}


			return 0;



		}
	}
}
