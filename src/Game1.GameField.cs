/*
 * Draws the scrolling world, converts editor tiles into the playable map, and maps screen taps
 * back to tiles. drawBackground paints the sky colour and three parallax strips. drawGameField
 * then draws the visible tiles, and both read the shared scroll state offsetX/offsetY and
 * tileWidthNew. createMapTexture renders the whole level at a reduced scale into an off-screen
 * texture. processGamefield rebuilds gameField from editorGameField, giving ground tiles their
 * edge shapes and water its surface. editorGetTileX/YFromPosX/Y invert the screen placement used
 * by drawGameField, so any change to one must be mirrored in the other.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;



using Android.Gms.Ads;

using System.Net.Http;
using PCLStorage;



// AWS storeage
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Android.Net;
using Android.Media;

using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using Android.OS;

namespace Crocs_World_Construction_Kit
{
	/// <summary>
	/// This is the main type for your game.
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Must run inside an active spriteBatch. It clears first, then draws the far background,
		/// the clouds and the near background, so each later strip covers the earlier ones.
		/// </summary>
		private void drawBackground()
		{
			// A worldType outside 1 to 6 skips the clear, and the previous frame's pixels stay
			// under the strips.
			if (worldType == 1)
			{
				GraphicsDevice.Clear(new Color(0.168f, 0.713f, 1f));
			} 
			else if (worldType == 2)
			{
				GraphicsDevice.Clear(new Color(0.341f, 0.666f, 0.972f));
			} 
			else if (worldType == 3)
			{
				GraphicsDevice.Clear(new Color(0.29f, 0.764f, 0.917f));
			} 
			else if (worldType == 4)
			{
				GraphicsDevice.Clear(new Color(0.443f, 0.462f, 0.698f));
			} 
			else if (worldType == 5)
			{
				GraphicsDevice.Clear(new Color(22, 18, 30));
			} 
			else if (worldType == 6)
			{
				GraphicsDevice.Clear(new Color(0.004f, 0.078f, 0.059f));
			}

			// Each strip scrolls at its own fraction of the camera: far background at 1/10, clouds
			// at 1/7.5, near background at 1/5, which gives the parallax depth.
			offsetXParalax1 = offsetX / 10;
			float backgroundScaleFactor = 1f;
			// The modulo wraps the scroll into one sprite width, so the first copy starts at or
			// left of x=0. Example: offsetX 3000 gives 300; with a 256-wide sprite the start is
			// -44 * scaleFactor.
			float backgroundPosX = 0f - (int)(offsetXParalax1 % mSpriteBackground1.Width) * scaleFactor * backgroundScaleFactor;
			// A do-while draws at least one copy and then keeps adding copies until the right edge
			// of the canvas is covered.
			do
			{
				spriteBatch.Draw(mSpriteBackground1, new Rectangle((int)backgroundPosX, (int)(0f + offsetY / 10), (int)(mSpriteBackground1.Width * scaleFactor * backgroundScaleFactor), (int)(mSpriteBackground1.Height * scaleFactor * backgroundScaleFactor)), Color.White);
				backgroundPosX += mSpriteBackground1.Width * scaleFactor * backgroundScaleFactor;
			} while (backgroundPosX < mCanvasWidth);

			// cloudPosX adds a drift of its own on top of the camera parallax.
			int cloudOffset = (int)(cloudPosX + offsetX / 7.5f);
			int cloudYOffset = (int)(-1 * mCanvasHeight * 0.1f + offsetY / 10);

			// calc total width of clouds
			float cloudTotalWidth = 0;
			// One cycle of the five cloud sprites, each followed by a gap of 20% of its width, in
			// unscaled pixels.
			for (int i = 0; i < 5; i++)
			{
				cloudTotalWidth += (mSpriteClouds[i].Width * 1.2f);
			}

			// Wraps the offset into one cloud cycle so the sequence repeats seamlessly; the cycle
			// always restarts at sprite 0.
			float cloudPosXWork = 0f - (int)(cloudOffset % cloudTotalWidth) * scaleFactor;
			int currentCloudSprite = 0;

			do
			{
				spriteBatch.Draw(mSpriteClouds[currentCloudSprite], new Rectangle((int)cloudPosXWork, cloudYOffset, (int)(mSpriteClouds[currentCloudSprite].Width * scaleFactor), (int)(mSpriteClouds[currentCloudSprite].Height * scaleFactor)), Color.White);
				cloudPosXWork += mSpriteClouds[currentCloudSprite].Width * scaleFactor * 1.2f;

				currentCloudSprite++;
				// The sprite index cycles 0 to 4, repeating the cloud sequence across wide
				// screens.
				if (currentCloudSprite >= 5)
				{
					currentCloudSprite = 0;
				}
			} while (cloudPosXWork < mCanvasWidth);

			offsetXParalax2 = offsetX / 5;

			// The cast binds before %, so this is 0 - ((int)offsetXParalax2 % width). Example:
			// offsetX 1000 gives 200; with width 512 it starts at -200 * scaleFactor *
			// scaleFactorBackground2.
			float paralax2PosX = (0 - (int)(offsetXParalax2) % mSpriteBackground2.Width) * scaleFactor * scaleFactorBackground2;
			do
			{
				// The near strip is bottom-aligned to the canvas and shifts down by offsetY/5 as
				// the camera moves.
				spriteBatch.Draw(mSpriteBackground2, new Rectangle((int)paralax2PosX, (int)(mCanvasHeight - mSpriteBackground2.Height * scaleFactor * scaleFactorBackground2 + offsetY / 5), (int)(mSpriteBackground2.Width * scaleFactor * scaleFactorBackground2), (int)(mSpriteBackground2.Height * scaleFactor * scaleFactorBackground2)), Color.White);
				paralax2PosX += mSpriteBackground2.Width * scaleFactor * scaleFactorBackground2;
			} while (paralax2PosX < mCanvasWidth);
		}

		/// <summary>
		/// Lists the IDs that drawGameField hides in editor mode; it includes non-creature objects
		/// such as jewels, platforms and fire.
		/// </summary>
		bool isEnemyTile(int tileID)
		{
			if (tileID == const_IDJewel || tileID == const_IDSnail || tileID == const_IDArmadillo || tileID == const_IDBee || tileID == const_IDBeeVert || tileID == const_IDBlueFish || tileID == const_IDCrab || tileID == const_IDFastEnemy || tileID == const_IDFish || tileID == const_IDHedgehog || tileID == const_IDJellyFish || tileID == const_IDJumper || tileID == const_IDPoisonBug || tileID == const_IDPlatform || tileID == const_IDFireball || tileID == const_IDFire || tileID == const_IDMole)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Layer 1 draws only decorations (map layer 3). Layer 2 draws map layer 2, then the game
		/// field (layer 1), then effects (layer 4), so effects end up on top within each cell.
		/// Callers need both passes to get the full picture.
		/// </summary>
		private void drawGameField(int layer)
		{
			int ix;
			int iy;
			Rectangle sourceRectangle = new Rectangle(0, 0, 128, 128);
			ix = 0;
			iy = 0;
			// The row count by which the map is taller than the canvas, so offsetY 0 shows the
			// map's bottom. Example: mapHeight 20, tile 64, canvas 720 gives (1280-720)/64 = 8.75,
			// rounded to 9.
			int yOffset = (int)Math.Round((double)(mapHeight * tileWidthNew - mCanvasHeight) / (double)tileWidthNew);
			int xOffset =  (int)(offsetX / tileWidthNew); 
			int yOffset2 = yOffset - (int)(offsetY / tileWidthNew);
			Microsoft.Xna.Framework.Color wc = Microsoft.Xna.Framework.Color.White;

			// Shifts rows down by the canvas height left over after whole tiles, minus 2 pixels.
			// Example: 720 % 64 = 16, giving 14.
			int canvasHeightOffset = mCanvasHeight % tileWidthNew - 2;

			// Any exception ends this pass early; tiles already queued stay, and the caller gets
			// no error.
			try
			{
				for (ix = 0; ix < (int)((float)mCanvasWidth / (float)tileWidthNew) + 2; ix++) //+2 notwendig für oben links, sonst wird am rand nix anderes gezeichnet
				{
					for (iy = 0; iy < (int)((float)mCanvasHeight / (float)tileWidthNew) + 1; iy++)
					{
						// The -1 row in the lookup pairs with the one-tile upward shift in the
						// draw rectangle. editorGetTileYFromPosY relies on exactly this pairing.
						int tileGID = getTileGID2(ix + xOffset, iy + yOffset2 - 1, 2);

						if (layer == 2 && tileGID > 0)
						{
							// The tileset is 11 cells of 128 pixels per row and GIDs start at 1.
							// Example: GID 13 gives cell index 12, which is column 1, row 1,
							// source (128, 128).
							int x = (tileGID - 1) % 11 * 128;
							int y = ((tileGID - 1) / 11) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							if (tileGID == const_IDWater || (tileGID >= const_firstWater && tileGID <= const_lastWater))
							{
								spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(ix * tileWidthNew - offsetX % tileWidthNew), (int)(iy * tileWidthNew - (tileWidthNew - offsetY % tileWidthNew)) + canvasHeightOffset, tileWidthNew, tileWidthNew), sourceRectangle, wc);

							}
							else
							{
								spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(ix * tileWidthNew - offsetX % tileWidthNew), (int)(iy * tileWidthNew - (tileWidthNew - offsetY % tileWidthNew)) + canvasHeightOffset, tileWidthNew, tileWidthNew), sourceRectangle, Color.White);
							}
						}

						// draw decorations
						tileGID = getTileGID2(ix + xOffset, iy + yOffset2 - 1, 3); 

						if (layer == 1 && tileGID > 0)
						{
							// Decoration GIDs come after the first 132 IDs, so GID 133 becomes
							// cell 0 of the decoration sheet, whose column count is
							// decorationWidth / 128.
							tileGID = tileGID - 132;
							int x = (tileGID - 1) % (decorationWidth / 128) * 128;
							int y = ((tileGID - 1) / (decorationWidth / 128)) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							spriteBatch.Draw(mSpriteTiles[1], new Rectangle((int)(ix * tileWidthNew - offsetX % tileWidthNew), (int)(iy * tileWidthNew - (tileWidthNew - offsetY % tileWidthNew)) + canvasHeightOffset, tileWidthNew, tileWidthNew), sourceRectangle, Color.White);
						}


						// draw game field
						tileGID = getTileGID2(ix + xOffset, iy + yOffset2 - 1, 1);

						if (layer == 2 && tileGID > 0)
						{

							// if in editor mode dont show enemies
							if (!editorMode || !isEnemyTile(tileGID))
							{
								// get x and y position of tileset item
								int x = (tileGID - 1) % 11 * 128;
								int y = ((tileGID - 1) / 11) * 128;
								sourceRectangle.X = x;
								sourceRectangle.Y = y;
								Color color = Color.White;
								// When the editor has water selected, the game-field tiles are
								// drawn at half value on all four channels, dimming them so the
								// water layer stands out.
								if (gamestate >= 50 && editorSelectedTile == const_firstWater)
								{
									
									color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
								}

								spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(ix * tileWidthNew - offsetX % tileWidthNew), (int)(iy * tileWidthNew - (tileWidthNew - offsetY % tileWidthNew)) + canvasHeightOffset, tileWidthNew, tileWidthNew), sourceRectangle, color);
							}
						}
						

						// draw effects
						tileGID = getTileGID2(ix + xOffset, iy + yOffset2 - 1, 4);

						if (layer == 2 && tileGID > 0)
						{
							// get x and y position of tileset item
							int x = (tileGID - 1) % 11 * 128;
							int y = ((tileGID - 1) / 11) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(ix * tileWidthNew - offsetX % tileWidthNew), (int)(iy * tileWidthNew - (tileWidthNew - offsetY % tileWidthNew)) + canvasHeightOffset, tileWidthNew, tileWidthNew), sourceRectangle, Color.White);
						}

					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		

		/// <summary>
		/// Gives edge detection only if oldKeyboardState holds the previous poll. Calling this
		/// twice in the same frame gives the same answer, because the old state is not updated
		/// here.
		/// </summary>
		bool isNewKeyPressed(Keys keys)
		{
			KeyboardState newState = Keyboard.GetState();

			// check if key is not pressed and new state is pressed
			if (oldKeyboardState.IsKeyUp(keys) && newState.IsKeyDown(keys))
			{
				// new key has been pressed
				return true;
			}           

			// key is not new pressed key
			return false;
		}

		/// <summary>
		/// The counterpart of isNewKeyPressed: true only on the transition from down in the stored
		/// state to up now.
		/// </summary>
		bool isNewKeyReleased(Keys keys)
		{
			KeyboardState newState = Keyboard.GetState();

			// check if key was pressed and new state is released
			if (oldKeyboardState.IsKeyDown(keys) && newState.IsKeyUp(keys))
			{
				// key has been released
				return true;
			}

			// key has not just been released
			return false;
		}

		/// <summary>
		/// Layer is 1-based. Coordinates outside the map never throw.
		/// </summary>
		private int getEditorGID(int x, int y, int layer)
		{
			if (x >= 0 && x < mapWidth && y >= 0 && y < mapHeight)
			{
				return editorGameField[x, y, layer - 1];
			}
			else
			{
				// Outside the map, a cell reads as GID 2, which isGroundTile counts as ground. So
				// processGamefield treats the map border as solid, and tiles along it get no outer
				// edge shape.
				return 2;
			}
		}

		/// <summary>
		/// Out-of-range cells or layers outside 1 to 4 are ignored without error. Fractional
		/// coordinates are checked before truncation, so 9.7 with mapWidth 10 writes column 9.
		/// </summary>
		private void setEditorGID(float tileX, float tileY, int layer, int newID)
		{
			if (tileX >= 0 && tileX < mapWidth && tileY >= 0 && tileY < mapHeight && layer >= 1 && layer < 5)
			{
				editorGameField[(int)tileX, (int)tileY, layer - 1] = newID;
			}
		}

		/// <summary>
		/// Allocates a new render target on every call and returns it, with the render target reset
		/// to the back buffer. Each tile becomes actualScale pixels square, and objects and the
		/// player are drawn over the tiles in one deferred batch.
		/// </summary>
		Texture2D createMapTexture(int maxWidth, int maxHeight)
		{
			int ix;
			int iy;
			Rectangle sourceRectangle = new Rectangle(0, 0, 128, 128);
			ix = 0;
			iy = 0;
			Microsoft.Xna.Framework.Color wc = Microsoft.Xna.Framework.Color.White;
			float actualScale;
			// One uniform scale (pixels per tile) fits the whole map inside the box. Example: box
			// 400x300 with a 200x30 map gives 2 and 10; the smaller, 2, wins and yields a 400x60
			// texture.
			float scaleWidth = (float)maxWidth / (float) mapWidth;
			float scaleHeight = (float)maxHeight / (float)mapHeight;
			if ((scaleHeight < scaleWidth) == true)
			{
				actualScale = scaleHeight;
			} 
			else
			{
				actualScale = scaleWidth;
			}
			float xOffsetWork = 0;
			float yOffsetWork = 0;

			RenderTarget2D rt = new RenderTarget2D(this.GraphicsDevice, (int)(actualScale * mapWidth), (int)(actualScale * mapHeight), false,
			GraphicsDevice.PresentationParameters.BackBufferFormat, DepthFormat.Depth24);

			GraphicsDevice.SetRenderTarget(rt);
			GraphicsDevice.DepthStencilState = new DepthStencilState() { DepthBufferEnable = true };

			try
			{

				spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);

				if (worldType == 1)
				{
					GraphicsDevice.Clear(new Color(0.168f, 0.713f, 1f));
				}
				else if (worldType == 2)
				{
					GraphicsDevice.Clear(new Color(0.341f, 0.666f, 0.972f));
				}
				else if (worldType == 3)
				{
					GraphicsDevice.Clear(new Color(0.29f, 0.764f, 0.917f));
				}
				else if (worldType == 4)
				{
					GraphicsDevice.Clear(new Color(0.443f, 0.462f, 0.698f));
				}
				else if (worldType == 5)
				{
					GraphicsDevice.Clear(new Color(22, 18, 30));
				}
				else if (worldType == 6)
				{
					GraphicsDevice.Clear(new Color(0.004f, 0.078f, 0.059f));
				}

				// bgScale maps 768 source pixels onto 13 tiles at the current scale. Sprites and
				// backgrounds use it so they keep their size relative to tiles.
				float bgScale = (13f * actualScale) / 768f;

				//draw background sprite
				float backgroundPosX = 0;
				do
				{
					spriteBatch.Draw(mSpriteBackground1, new Rectangle((int)backgroundPosX, (int)(rt.Height - (mSpriteBackground1.Height * bgScale)), (int)(mSpriteBackground1.Width * bgScale), (int)(mSpriteBackground1.Height * bgScale)), Color.White);
					backgroundPosX += (mSpriteBackground1.Width * bgScale) - 1; // -1 to avoid white strips on all devices
				} while (backgroundPosX < mCanvasWidth);

				float backgroundPos = 0;
				do
				{	
					spriteBatch.Draw(mSpriteBackground2, new Rectangle((int)backgroundPos, (int)(rt.Height - (mSpriteBackground2.Height * bgScale * scaleFactorBackground2)), (int)(mSpriteBackground2.Width * bgScale * scaleFactorBackground2), (int)(mSpriteBackground2.Height * bgScale * scaleFactorBackground2)), Color.White);
					backgroundPos += (mSpriteBackground2.Width * bgScale * scaleFactorBackground2) - 1;
				} while (backgroundPos < mCanvasWidth);



				//draw gamefield
				ix = 0;
				for (ix = 0; ix < mapWidth; ix++)
				{
					// Runs to mapHeight inclusive because the lookup uses iy - 1. Row -1 at the
					// top is looked up too and drawn above the texture.
					for (iy = 0; iy < mapHeight + 1; iy++)
					{
						
						int tileGID = getTileGID2(ix, iy-1, 2);
					
						if (tileGID > 0)
						{						
							// get x and y position of tileset item
							int x = (tileGID - 1) % 11 * 128;
							int y = ((tileGID - 1) / 11) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							if (tileGID == const_IDWater || (tileGID >= const_firstWater && tileGID <= const_lastWater))
							{
								spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(((int)xOffsetWork) + ix * actualScale), (int)(((int)yOffsetWork) + iy * actualScale - (actualScale)), (int)actualScale, (int)actualScale), sourceRectangle, wc);
							}
							else
							{
								// Non-water tiles are drawn one pixel larger than the grid step,
								// covering the gaps left by truncating the scaled positions.
								spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(((int)xOffsetWork) + ix * actualScale), (int)(((int)yOffsetWork) + iy * actualScale - (actualScale)), (int)actualScale + 1, (int)actualScale + 1), sourceRectangle, Color.White);
							}

						}

						// draw decorations
						tileGID = getTileGID2(ix, iy - 1, 3);

						if (tileGID > 0)
						{
							tileGID = tileGID - 132;
							int x = (tileGID - 1) % (decorationWidth / 128) * 128;
							int y = ((tileGID - 1) / (decorationWidth / 128)) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							spriteBatch.Draw(mSpriteTiles[1], new Rectangle((int)(((int)xOffsetWork) + ix * actualScale), (int)(((int)yOffsetWork) + iy * actualScale - (actualScale)), (int)actualScale + 1, (int)actualScale + 1), sourceRectangle, Color.White);
						
						}


						// draw game field
						tileGID = getTileGID2(ix, iy - 1, 1);

						if (tileGID > 0)
						{
							// get x and y position of tileset item
							int x = (tileGID - 1) % 11 * 128;
							int y = ((tileGID - 1) / 11) * 128;
							sourceRectangle.X = x;
							sourceRectangle.Y = y;
							Color color = Color.White;
								
							// Every layer is drawn one tile higher, in step with the iy - 1 lookup.
							spriteBatch.Draw(mSpriteTiles[0], new Rectangle((int)(((int)xOffsetWork) + ix * actualScale), (int)(((int)yOffsetWork) + iy * actualScale - (actualScale)), (int)actualScale + 1, (int)actualScale + 1), sourceRectangle, color);
						}

					}
				}
					
				// draw objects 
				Texture2D currentSprite = mSpriteObjects[0, 0];
				// Three passes draw object layers 1, 2 and 3 in order, so higher layers cover
				// lower ones.
				for (int objectGroup = 1; objectGroup < 4; objectGroup++)
				{
					for (int i = 0; i < objects.Length; i++)
					{
						if (objects[i].visible)
						{
							// Ladders enter every pass: the ladder sprite is drawn in pass 2 and
							// its segments in pass 3, while pass 1 draws nothing for them.
							if (objects[i].layer == objectGroup || objects[i].typ == 40) // SPRITE_TYP_LADDER = 40
							{

								int animOffset = 0;
								// Some end-boss types switch to a later block of animation frames
								// by status. Type 25 in status 10 adds 8. Type 27 adds 8 in status
								// 1 and 16 in status 10.
								if (objects[i].isEndBoss && objects[i].typ == 24)
								{

								}
								else if (objects[i].isEndBoss && objects[i].typ == 25)
								{
									if (objects[i].status == 10)
									{
										animOffset = 8;
									}
								}
								else if (objects[i].isEndBoss && objects[i].typ == 27)
								{
									if (objects[i].status == 1)
									{
										animOffset = 8;
									}

									if (objects[i].status == 10)
									{
										animOffset = 16;
									}
								}

								// Sprite rows are indexed by type minus 1. A hit object with a
								// non-zero killFrame shows that frame instead.
								currentSprite = mSpriteObjects[objects[i].typ - 1, (int)objects[i].animFrame + animOffset];

								if (objects[i].hit == true && objects[i].killFrame != 0)
								{
									currentSprite = mSpriteObjects[objects[i].typ - 1, objects[i].killFrame];
								}

								// This writes size back into the shared object, in tiles, for this
								// and later code. Example: a 128-pixel sprite gives 128 * 13 / 768
								// ≈ 2.17 tiles, whatever the scale.
								objects[i].width = currentSprite.Width * bgScale / actualScale;
								objects[i].height = currentSprite.Height * bgScale / actualScale;
								
								SpriteEffects spriteEffect = SpriteEffects.None;

								// Types 9 and 10 never mirror. Others face by the sign of dx, and
								// dx = 0 keeps the previous facing.
								if (objects[i].typ == 10 || objects[i].typ == 9)
								{
									objects[i].flipX = false;
								}
								else if (objects[i].dx < 0)
								{
									objects[i].flipX = true;
								}
								else if (objects[i].dx > 0)
								{
									objects[i].flipX = false;
								}
								if (objects[i].flipX == true)
								{
									spriteEffect = SpriteEffects.FlipHorizontally;
								}

								// A vertical flip replaces the horizontal one rather than
								// combining with it.
								if (objects[i].flipY == true)
								{
									spriteEffect = SpriteEffects.FlipVertically;
								}

								Color spriteColor = new Color(255, 255, 255, 255);

								// An opacity of 0 counts as fully opaque. Otherwise all four
								// channels are scaled by opacity / 255.
								if (objects[i].opacity != 0)
								{
									spriteColor = new Color(objects[i].opacity / 255f, objects[i].opacity / 255f, objects[i].opacity / 255f, objects[i].opacity / 255f);
								}

								// For type 12, length sets both the drawn height in tiles and the
								// height of the source crop.
								if (objects[i].typ == 12)
								{					
									spriteBatch.Draw(currentSprite, new Rectangle((int)(((int)xOffsetWork) + objects[i].positionx * actualScale), (int)(((int)yOffsetWork) + (actualScale * mapHeight - objects[i].positiony * actualScale)), (int)(objects[i].width * actualScale), (int)(objects[i].length * actualScale)), new Rectangle(0, 0, currentSprite.Width, (int)(objects[i].length / bgScale)), spriteColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(objects[i].anchorPointx * currentSprite.Width, objects[i].anchorPointy * currentSprite.Height), spriteEffect, 0);
						
								}
								else if (objects[i].typ == 40) 
								{
									if (objectGroup == 2)
									{
										spriteBatch.Draw(currentSprite, new Rectangle((int)(((int)xOffsetWork) + objects[i].positionx * actualScale), (int)(((int)yOffsetWork) + (actualScale * mapHeight - objects[i].positiony * actualScale)), (int)(objects[i].width * actualScale), (int)(objects[i].height * actualScale)), null, spriteColor, 0, new Vector2(objects[i].anchorPointx * currentSprite.Width, objects[i].anchorPointy * currentSprite.Height), spriteEffect, 0);
									}

									double posXWork = objects[i].positionx * actualScale + (actualScale) * 0.5f;
									double posYWork = actualScale * mapHeight - objects[i].positiony * actualScale - (actualScale) * 0.5f;

									// Segments are spaced 0.65 tiles apart along the ladder's
									// angle. Each segment is drawn rotated about its centre with
									// sprite row 38.
									if (objectGroup == 3)
									{
										for (int y = 0; y < objects[i].length; y++)
										{	
											// Reassigned on every segment, so it ends up holding
											// the rectangle at the last segment's position.
											objects[i].rectAdjustUp = new Rectangle((int)(((int)xOffsetWork) + posXWork), (int)(((int)yOffsetWork) + posYWork), (int)(mSpriteEditorAdjustArrowUp.Width * bgScale), (int)(mSpriteEditorAdjustArrowUp.Height * bgScale));
									
											spriteBatch.Draw(mSpriteObjects[38, 0], new Rectangle((int)posXWork, (int)posYWork, (int)(mSpriteObjects[38, 0].Width * bgScale), (int)(mSpriteObjects[38, 0].Height * bgScale)), null, spriteColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(mSpriteObjects[38, 0].Width * 0.5f, mSpriteObjects[38, 0].Height * 0.5f), spriteEffect, 0);
											// At 0 degrees x stays and y falls, so the ladder
											// grows upward on screen. Rotating it tilts the growth
											// direction.
											posXWork += Math.Sin(DegreesToRadians(objects[i].degrees)) * actualScale * 0.65f;
											posYWork -= Math.Cos(DegreesToRadians(objects[i].degrees)) * actualScale * 0.65f;
										}
									}

								}
								else
								{
									spriteBatch.Draw(currentSprite, new Rectangle((int)(((int)xOffsetWork) + objects[i].positionx * actualScale), (int)(((int)yOffsetWork) + (actualScale * mapHeight - objects[i].positiony * actualScale)), (int)(currentSprite.Width * bgScale), (int)(currentSprite.Height * bgScale)), null, spriteColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(objects[i].anchorPointx * currentSprite.Width, objects[i].anchorPointy * currentSprite.Height), spriteEffect, 0);

								}
							}
						}
					}
				}

				// draw Player
				spriteBatch.Draw(mSpritePlayerIdle[0], new Rectangle((int)(((int)xOffsetWork) + imagePlayer.positionx * actualScale), (int)(((int)yOffsetWork) + (actualScale * mapHeight - imagePlayer.positiony * actualScale - mSpritePlayerIdle[0].Height* bgScale)) , (int)(mSpritePlayerIdle[0].Width * bgScale), (int)(mSpritePlayerIdle[0].Height * bgScale)), null, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);

			
				spriteBatch.End();
			}
			catch (Exception ex)
			{
			}

            // Sits outside the try, so later drawing goes back to the screen even if rendering
            // failed.
            GraphicsDevice.SetRenderTarget(null);

			return rt;
		}

		/// <summary>
		/// Ground GIDs are the 4x4 block at the top-left of the 11-column tileset: 1-4, 12-15,
		/// 23-26 and 34-37. For example, 12 is cell 11, which is column 0 of row 1.
		/// </summary>
		bool isGroundTile(int x, int y, int layer)
		{
			int gid = getEditorGID(x, y, layer);

			if (gid == 1 || gid == 2 || gid == 3 || gid == 4
				|| gid == 12 || gid == 13 || gid == 14 || gid == 15
				|| gid == 23 || gid == 24 || gid == 25 || gid == 26
				|| gid == 34 || gid == 35 || gid == 36 || gid == 37
			   )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Must run after editing and before play. It allocates a fresh gameField, so values from
		/// earlier runs are dropped. Layer 2 keeps only water, layer 3 is not copied, and the
		/// player is reset to the editor start position.
		/// </summary>
		private void processGamefield()
		{
			// pos1 = oben links
			int gidPos1 = 3;
			// pos2 = oben rechts
			int gidPos2 = 4;
			int gidPos5 = 24;
			int gidPos6 = 26;
			int gidPos7 = 25;
			int gidPos10 = 12;
			int gidPos11 = 13;
			int gidPos12 = 14;
			int gidPos13 = 15;
			int gidPos14 = 35;
			int gidPos15 = 34;
			// Row y - 1 is the cell above, matching the German names: pos1 is top left, pos2 is
			// top right.
			gameField = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
			// change image ids for ground tiles
			for (int x = 0; x < mapWidth; x++)
			{
				for (int y = 0; y < mapHeight; y++)
				{					
					// The croc cell is left empty in gameField. The player is placed from
					// editorImagePlayer instead.
					if (getEditorGID(x, y, 1) != const_IDCroc)
					{
						// copy tile id
						gameField[x, y, 0] = getEditorGID(x, y, 1);
					}

					// Ground cells get a shape from their neighbours, and the first matching rule
					// wins. The order is: top corners and top edge, bottom corners and bottom
					// edge, then inner corners (diagonal gaps), right edge, left edge, and finally
					// the fully enclosed 1.
					if (isGroundTile(x, y, 1))
					{
						gameField[x, y, 0] = 1;

						if (!isGroundTile(x, y - 1, 1) && !isGroundTile(x - 1, y, 1))
						{
							gameField[x, y, 0] = gidPos1;
						}
						else if (!isGroundTile(x, y - 1, 1) && !isGroundTile(x + 1, y, 1))
						{
							gameField[x, y, 0] = gidPos2;
						}
						else if (!isGroundTile(x, y - 1, 1))
						{
							gameField[x, y, 0] = 2;
						}
						else if (!isGroundTile(x, y + 1, 1) && !isGroundTile(x - 1, y, 1))
						{
							gameField[x, y, 0] = gidPos5;
						}
						else if (!isGroundTile(x, y + 1, 1) && !isGroundTile(x + 1, y, 1))
						{
							gameField[x, y, 0] = gidPos6;
						}
						else if (!isGroundTile(x, y + 1, 1))
						{
							gameField[x, y, 0] = gidPos7;
						}
						else if (!isGroundTile(x - 1, y - 1, 1) && isGroundTile(x - 1, y, 1))
						{
							// The diagonals here catch inner corners. For example, with ground to
							// the left but not up-left, the tile gets GID 14.
							gameField[x, y, 0] = gidPos12;
						}
						else if (!isGroundTile(x + 1, y - 1, 1) && isGroundTile(x + 1, y, 1))
						{
							gameField[x, y, 0] = gidPos13;
						}
						else if (!isGroundTile(x + 1, y + 1, 1) && isGroundTile(x + 1, y, 1) && isGroundTile(x, y + 1, 1))
						{
							gameField[x, y, 0] = gidPos14;
						}
						else if (!isGroundTile(x - 1, y + 1, 1) && isGroundTile(x - 1, y, 1) && isGroundTile(x, y + 1, 1))
						{
							gameField[x, y, 0] = gidPos15;
						}
						else if (!isGroundTile(x + 1, y, 1))
						{
							gameField[x, y, 0] = gidPos11;
						}
						else if (!isGroundTile(x - 1, y, 1))
						{
							gameField[x, y, 0] = gidPos10;
						}

						// Every shape GID chosen above is itself a ground GID. Writing it back
						// therefore leaves unchanged the neighbour tests of cells processed later.
						editorGameField[x, y, 0] = gameField[x, y, 0];
					}

					// In a column of water, the top cell keeps const_firstWater as the surface and
					// the cells below become const_IDWater. For example, three stacked water cells
					// give surface, water, water.
					if (getEditorGID(x, y, 2) == const_firstWater )
					{ 
						if(getEditorGID(x, y-1, 2) == const_firstWater)
						{
							gameField[x, y, 1] = const_IDWater;
						}else{	
							gameField[x, y, 1] = const_firstWater;
						}
					}

					// Reapplied after the ground shaping so this ID survives any change made
					// above.
					if(getEditorGID(x, y, 1) == const_IDDisappearingTile1){
						gameField[x, y, 0] = const_IDDisappearingTile1;
					}

					// Effects (editor layer 4) are copied unchanged into index 3.
					gameField[x, y, 3] = getEditorGID(x, y, 4);
				}
			}

			// Clearing mode and velocity means play starts from rest at the editor start position.
			imagePlayer.positionx = editorImagePlayer.positionx;
			imagePlayer.positiony = editorImagePlayer.positiony;
			imagePlayer.mode = 0;
			imagePlayer.dx = 0;
			imagePlayer.dy = 0;
		}

		/// <summary>
		/// Inverts the horizontal placement in drawGameField. Example: tile 64, offsetX 100, posX
		/// 30 gives (30 + 36) / 64 = 1, plus 1 = column 2.
		/// </summary>
		int editorGetTileXFromPosX(int posX)
		{
			int xOffset = (int)(offsetX / tileWidthNew);
			int xRes = (int)(posX + (offsetX % tileWidthNew)) / tileWidthNew + xOffset;
			return xRes;
		}

		/// <summary>
		/// Inverts the vertical placement in drawGameField: the +1 tile from the draw shift cancels
		/// the -1 row of the lookup. Any change to yOffset, canvasHeightOffset or that -1 must be
		/// mirrored here.
		/// </summary>
		int editorGetTileYFromPosY(int posY)
		{
			int yOffset =  (int)Math.Round((double)(mapHeight * tileWidthNew - mCanvasHeight) / (double)tileWidthNew);
			int canvasHeightOffset = mCanvasHeight % tileWidthNew - 2;
			int yOffsetWork = yOffset - (int)(offsetY / tileWidthNew);
			int yRes = (int)(posY - (offsetY % tileWidthNew) - canvasHeightOffset) / tileWidthNew + yOffsetWork;
			return yRes;
		}

	}
}
