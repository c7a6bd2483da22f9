/*
 * Sets up a level and runs the per-frame helpers for the player, shots, particles, collision and
 * camera. loadLevel resets counters, loads the map into gameField, then scans tile layer 1 and
 * replaces marker tiles with pooled game objects, counting enemies and jewels. The map's rows grow
 * downward while object positions grow upward in tile units, so conversions use mapHeight - y - 1,
 * and pixel rectangles multiply by tileWidthNew. getTileGID adds sub-tile shapes for slopes and
 * walls and writes the shared tileDiffX/tileDiffY fields, while getTileGID2 returns raw ids.
 * Shots, particles and animated items reuse the first invisible slot of fixed arrays and are
 * dropped silently when no slot is free.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Util;
using Android.Net;
using Android.Content.Res;
using Android.OS;
using Android.Locations;
using System.Security.Cryptography;
using Android.Views;
using Android.Media;
using Android.Speech;
using Android.Gms.Ads;

using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Net.Http;
using System.Net.Security;
using System.Net.Http.Headers;
using Microsoft.Xna.Framework.Content;


namespace Crocs_World_Construction_Kit
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{

		/// <summary>
		/// Returns false only when loadLevelData fails; the counters are reset either way, but
		/// without data no markers are converted. The order matters: object slots and counters are
		/// cleared before loading, setLevelParameters runs after loading and before the scan, and
		/// scrollScreen runs after the scan has placed the player.
		/// </summary>
		bool loadLevel (int level, string idString)
		{
			initObjects ();
			// The time budget is reset to 180 on every load, including reloads of the same level.
			leveltime = 180;
			numberOfEnemies = 0;
			numberOfJewels = 0;
			jewelsCollected = 0;
			enemiesKilled = 0;
			// A direction released while a board was shown is not seen as released in play.
			hashButton1 = hashButton2 = hashButton3 = 0;

			// On failure the method returns before setLevelParameters and the marker scan, so no
			// objects are spawned.
			bool loaded = loadLevelData (level, idString);
			if (!loaded) {
				return false;
			}

			setLevelParameters ();

			// Counts checkpoint markers found during the scan below.
			counterCheckpoint = 0;
			// Each branch below re-reads the cell, and a converted marker is cleared to 0, so
			// later checks in the same cell no longer match. The stone items, disappearing tile,
			// statue, fireball and hinge cells are not cleared and stay in layer 1.
			for (int x = 0; x < mapWidth; x++) {
				for (int y = 0; y < mapHeight; y++) {
					// The raw reader getTileGID2 is used so that slope and wall geometry cannot
					// hide a marker id.
					if (getTileGID2 ((float)x, (float)y, 1) != 0) {
						if (getTileGID2 ((float)x, (float)y, 1) == 1) {
							// Plain tile 1 gets a 5% chance of becoming 36; failing that, a second
							// independent 5% roll gives 37, so about 4.75% of such tiles become
							// 37.
							if (generator.Next (100) < 5) {
								setTileGID ((float)x, (float)y, 1, 36);
							} else if (generator.Next (100) < 5) {
								setTileGID ((float)x, (float)y, 1, 37);
							}
						}
						// Stone item markers stay in the map; only the type grid at index 0 is
						// tagged with 2, 3 or 1.
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDStoneFireHelmet) {
							gameFieldType [x, y, 0] = 2;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDStoneFastShoes) {
							gameFieldType [x, y, 0] = 3;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDStoneShield) {
							gameFieldType [x, y, 0] = 1;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDJewel) {
							// The map row is converted to upward world y. With mapHeight 20, row 3
							// gives positiony 16. Some types, such as this one, are shifted 0.5 to
							// the right to sit in the middle of the tile.
							newObject (1, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfJewels++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDBee) {
							newObject (2, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDFish) {
							newObject (3, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDSnail) {
							newObject (4, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDMole) {
							newObject (38, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						// The player starts half a tile left of the marker column, and both camera
						// offsets are set to the player's pixel position. scrollScreen clamps them
						// at the end of loading. With several player markers, the last one scanned
						// wins.
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDCroc) {
							imagePlayer.positionx = (float)x - 0.5f;
							imagePlayer.positiony = (float)(mapHeight - y - 1);
							offsetY = imagePlayer.positiony * tileWidthNew;
							offsetX = imagePlayer.positionx * tileWidthNew;
							setTileGID ((float)x, (float)y, 1, 0);
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDCheckpoint) {
							counterCheckpoint++;
							newObject (13, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDHedgehog) {
							newObject (7, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDCrab) {
							newObject (8, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDFastEnemy) {
							newObject (16, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDJumper) {
							newObject (17, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDPoisonBug) {
							newObject (15, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDFire) {
							newObject (18, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDDisappearingTile1) {
							// positiony is mapHeight - y - 0.95, which is 0.05 above the usual row
							// conversion. The tile is left in the map.
							newObject (19, (float)x + 0.5f, (float)(mapHeight - y) - 0.95f);
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDEndBoss1) {
							newObject (24, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDEndBoss2) {
							newObject (25, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDEndBoss3) {
							newObject (26, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDEndBoss4) {
							newObject (27, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						// A platform marker covers four cells of layer 1. Track tiles in layer 4
						// choose the motion: tracks directly above or below mean vertical
						// movement, and a track left of x or at x + 4 means horizontal movement.
						// Vertical is checked first.
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDPlatform) {
							int platformIndex = newObject (9, (float)x, (float)(mapHeight - y - 1));
							if (getTileGID ((float)x, (float)(y + 1), 4) == const_IDPlatformVert || getTileGID ((float)x, (float)(y - 1), 4) == const_IDPlatformVert) {
								int topY = y;
								int bottomY = y;
								// Lower row numbers are higher on screen, so topY-- walks upward.
								// Each consumed track tile is cleared so the scan cannot see it
								// again.
								while (getTileGID ((float)x, (float)(topY - 1), 4) == const_IDPlatformVert) {
									topY--;
									setTileGID ((float)x, (float)topY, 4, 0);
								}
								while (getTileGID ((float)x, (float)(bottomY + 1), 4) == const_IDPlatformVert) {
									bottomY++;
									setTileGID ((float)x, (float)bottomY, 4, 0);
								}
								// Example: a marker at row 10 with track at rows 8 and 9 above and
								// row 11 below gives topY 8 and bottomY 11. That sets limitY1 to
								// positiony + 2 and limitY2 to positiony - 1. The platform starts
								// moving downward with dy -1.
								objects [platformIndex].limitY1 = objects [platformIndex].positiony + (float)Math.Abs (y - topY);
								objects [platformIndex].limitY2 = objects [platformIndex].positiony - (float)Math.Abs (y - bottomY);
								objects [platformIndex].dy = -1f;
							} else if (getTileGID2 ((float)(x - 1), (float)y, 4) == const_IDPlatformHoriz || getTileGID ((float)(x + 4), (float)y, 4) == const_IDPlatformHoriz) {
								// rightX starts at the platform's last cell plus one, and the loop
								// extends it from rightX + 1. Example: x = 10 with track at 8, 9
								// and 14 to 16 gives leftX 8 and rightX 16. That sets limitX1 to
								// positionx - 2 and limitX2 to positionx + 6, and the platform
								// starts moving right with dx 1.
								int leftX = x;
								int rightX = x + 4;
								while (getTileGID2 ((float)(leftX - 1), (float)y, 4) == const_IDPlatformHoriz) {
									leftX--;
									setTileGID ((float)leftX, (float)y, 4, 0);
								}
								while (getTileGID2 ((float)(rightX + 1), (float)y, 4) == const_IDPlatformHoriz) {
									rightX++;
									setTileGID ((float)rightX, (float)y, 4, 0);
								}
								objects [platformIndex].limitX1 = objects [platformIndex].positionx - (float)Math.Abs (x - leftX);
								objects [platformIndex].limitX2 = objects [platformIndex].positionx + (float)Math.Abs (x - rightX);
								objects [platformIndex].dx = 1f;
							}
							// The marker cell and the next three cells are cleared, so the
							// platform's four-tile body is not left as map tiles.
							setTileGID ((float)x, (float)y, 1, 0);
							setTileGID ((float)(x + 1), (float)y, 1, 0);
							setTileGID ((float)(x + 2), (float)y, 1, 0);
							setTileGID ((float)(x + 3), (float)y, 1, 0);
						}
						// The scan searches upward from the ball for a hinge tile in layer 1. If
						// no hinge is found, the search stops at row -1, because getTileGID2
						// returns 0 there, and the hinge object is then placed at world y
						// mapHeight.
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDSpikeball) {
							int ballIndex = newObject (10, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							int hingeY = y;
							while (getTileGID2 ((float)x, (float)hingeY, 1) != const_IDHinge) {
								if (hingeY < 0) {
									break;
								}
								hingeY--;
							}
							int hingeIndex = newObject (11, (float)x, (float)(mapHeight - hingeY - 1));
							// The ball's startPos is the swing pivot: the hinge position plus half
							// the hinge object's size. The chain starts at the same point.
							objects [ballIndex].startPosX = (float)x + objects [hingeIndex].width * 0.5f;
							objects [ballIndex].startPosY = (float)(mapHeight - hingeY - 1) + objects [hingeIndex].height * 0.5f;
							objects [ballIndex].degrees = 270f;
							objects [ballIndex].animTimer = 2.5f;
							int chainIndex = newObject (12, objects [ballIndex].startPosX, objects [ballIndex].startPosY);
							// The pendulum length is the row distance from the hinge to the ball.
							// For example, a ball at row 12 under a hinge at row 8 gives length 4
							// for both the ball and the chain.
							hingeY = y - hingeY;
							objects [ballIndex].length = hingeY;
							objects [chainIndex].length = hingeY;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDArmadillo) {
							newObject (31, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDBlueFish) {
							newObject (32, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDJellyFish) {
							newObject (33, (float)x, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDStatue) {
							newObject (35, (float)x, (float)(mapHeight - y - 1));
						}
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDBeeVert) {
							newObject (36, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
							numberOfEnemies++;
						}
						// A cell holds at most one of these two ids, so else-if only skips a check
						// that cannot match.
						if (getTileGID2 ((float)x, (float)y, 1) == const_IDTimeBonus) {
							newObject (37, (float)x + 0.5f, (float)(mapHeight - y - 1));
							setTileGID ((float)x, (float)y, 1, 0);
						} else if (getTileGID2 ((float)x, (float)y, 1) == const_IDFireball) {
							// The fireball takes its angle, length and direction from
							// layerObjectData for this cell. degreesStart keeps the starting angle
							// truncated to an int.
							int fireballIndex = newObject (40, (float)x, (float)(mapHeight - y - 1));
							objects [fireballIndex].degrees = layerObjectData [x, y].degrees;
							objects [fireballIndex].degreesStart = (int)objects [fireballIndex].degrees;
							objects [fireballIndex].length = layerObjectData [x, y].length;
							objects [fireballIndex].dx = layerObjectData [x, y].direction;
						}
					}
				}
			}
			// With delta 0 the look-ahead shift does not move, but the camera offsets are still
			// recomputed and clamped to the map.
			scrollScreen (0f);
			for (int j = 0; j < objects.Length; j++) {
				// Visible objects already below the bottom of the world are hidden, except those
				// whose typ is 3.
				if (objects [j].visible && objects [j].typ != 3 && objects [j].positiony < -objects [j].height) {
					objects [j].visible = false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sound numbers are 1-based indexes into soundEffect. Zero, negative and too-large numbers
		/// are ignored, and nothing plays while mSound is false.
		/// </summary>
		void playSound(int number)
		{
			if (mSound && number > 0 && number <= soundEffect.Length) {

				soundEffect[number - 1].Play();
			}
		}

		/// <summary>
		/// Candidates must be shootable, visible, not yet hit, and inside the current view; the
		/// pixel offsets are divided by tileWidthNew to get tile units. They must also be on the
		/// side the player faces: flipX requires a target with smaller x. Returns -1 when there is
		/// no candidate. The 99999 start is a distance sentinel.
		/// </summary>
		int getNearestEnemy (float posX, float posY)
		{
			int result = -1;
			double nearestDistance = 99999.0;
			for (int i = 0; i < objects.Length; i++) {
				if (objects [i] != null && objects [i].canBeShot && objects [i].visible && !objects [i].hit && objects [i].positionx > offsetX / tileWidthNew && objects [i].positionx < (offsetX + mCanvasWidth) / tileWidthNew && objects [i].positiony > offsetY / tileWidthNew && objects [i].positiony < (offsetY + mCanvasHeight) / tileWidthNew) {
					double distance = Math.Sqrt (Math.Pow ((double)(posX - objects [i].positionx), 2.0) + Math.Pow ((double)(posY - objects [i].positiony), 2.0));
					if (distance < nearestDistance && ((posX > objects [i].positionx && imagePlayer.flipX) || (posX < objects [i].positionx && !imagePlayer.flipX))) {
						result = i;
						nearestDistance = distance;
					}
				}
			}
			return result;
		}

		void newShot (float shotPositionX, float shotPositionY, bool leftDir, float dx)
		{
			// Nothing happens with no stones left or when all 10 shot slots are busy.
			if (numberStones > 0) {
				for (int i = 0; i < 10; i++) {
					if (!shot [i].visible) {
						// A shot fired in mode 0 gets layer 2; any other mode gives layer 1.
						if (imagePlayer.mode == 0) {
							shot [i].layer = 2;
						} else {
							shot [i].layer = 1;
						}
						numberStones--;
						// Using the last stone also removes the special shot and spawns a typ 6
						// particle. Because this happens before the hasSpecialShot check below,
						// the last stone is never fired as a homing shot.
						if (numberStones <= 0) {
							numberStones = 0;
							imagePlayer.hasSpecialShot = false;
						newParticle (imagePlayer.positionx + 0.5f * imagePlayer.width, imagePlayer.positiony + 0.8f * imagePlayer.height, (float)(-1.0 + this.generator.NextDouble ()), (float)(5.5 + this.generator.NextDouble () * 3.0), 6, 1);
						}
						playSound (10);
						shot [i].visible = true;
						// velX keeps the unsigned speed that moveShots uses when steering a homing
						// shot.
						shot [i].velX = dx;
						shot [i].positionx = shotPositionX;
						if (!leftDir) {
							// A right-facing shot starts at the player's right edge instead of the
							// left.
							shot [i].positionx = shotPositionX + imagePlayer.width;
						}
						shot [i].positiony = shotPositionY;
						shot [i].hit = false;
						shot [i].dy = 0f;
						if (leftDir) {
							shot [i].dx = -dx;
						} else {
							shot [i].dx = dx;
						}
						// A homing shot has typ 1 and stores the target's object index in typ2. If
						// no target exists, it flies straight as typ 0.
						if (imagePlayer.hasSpecialShot) {
							shot [i].typ2 = getNearestEnemy (shot [i].positionx, shot [i].positiony);
							if (shot [i].typ2 == -1) {
								shot [i].typ = 0;
							} else {
								shot [i].typ = 1;
							}
						} else {
							shot [i].typ = 0;
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// The target is stored in startPosX/startPosY. dx and dy hold the whole distance, so at dx
		/// * delta * 3 the item reaches its target in about a third of a time unit, whatever the
		/// distance. The request is dropped when all 20 slots are in use.
		/// </summary>
		void newAnimatedItem (float posX, float posY, float targetX, float targetY)
		{
			for (int i = 0; i < 20; i++) {
				if (!animatedItems [i].visible) {
					animatedItems [i].positionx = posX;
					animatedItems [i].positiony = posY;
					animatedItems [i].startPosX = targetX;
					animatedItems [i].startPosY = targetY;
					animatedItems [i].dx = targetX - posX;
					animatedItems [i].dy = targetY - posY;
					animatedItems [i].visible = true;
					break;
				}
			}
		}
		void moveAnimatedItems (float delta)
		{
			for (int i = 0; i < 20; i++) {
				if (animatedItems [i].visible) {
					animatedItems [i].positionx += animatedItems [i].dx * delta * 3f;
					animatedItems [i].positiony += animatedItems [i].dy * delta * 3f;
					// The item is hidden once it passes the target's y value in its direction of
					// travel.
					if ((animatedItems [i].dy > 0f && animatedItems [i].positiony > animatedItems [i].startPosY) || (animatedItems [i].dy < 0f && animatedItems [i].positiony < animatedItems [i].startPosY)) {
						animatedItems [i].visible = false;
					}
				}
			}
		}
		void moveShots (float delta)
		{
			for (int i = 0; i < 10; i++) {
				if (shot [i].visible) {
					// A shot that hit something stops moving sideways and falls with 0.3 of the
					// player's gravity until it leaves the screen.
					if (shot [i].hit) {
						shot [i].dy += player_acc * delta * 0.3f;
						shot [i].positionx = shot [i].positionx;
						shot [i].positiony += shot [i].dy * delta;
					} else {
						// A homing shot moves diagonally at velX on each axis toward the target,
						// aiming 0.5 above the target's y.
						if (shot [i].typ == 1 && shot [i].typ2 >= 0) {
							float targetX = objects [shot [i].typ2].positionx;
							float targetY = objects [shot [i].typ2].positiony + 0.5f;
							float shotX = shot [i].positionx;
							float shotY = shot [i].positiony;
							float previousDy = shot [i].dy;
							if (targetX >= shotX && targetY >= shotY) {
								shot [i].dx = shot [i].velX;
								shot [i].dy = shot [i].velX;
							} else if (targetX >= shotX && targetY < shotY) {
								shot [i].dx = shot [i].velX;
								shot [i].dy = -shot [i].velX;
							} else if (targetX < shotX && targetY >= shotY) {
								shot [i].dx = -shot [i].velX;
								shot [i].dy = shot [i].velX;
							} else if (targetX < shotX && targetY < shotY) {
								shot [i].dx = -shot [i].velX;
								shot [i].dy = -shot [i].velX;
							}
							if (targetY == shotY) {
								shot [i].dy = 0f;
							}
							// If vertical motion flips sign, the shot would overshoot, so it snaps
							// to the target's y and stops moving vertically.
							if ((previousDy < 0f && shot [i].dy > 0f) || (previousDy > 0f && shot [i].dy < 0f)) {
								shot [i].dy = 0f;
								shot [i].positiony = targetY;
							}
							// When the target has been hit, the shot picks a new target. If none
							// is found, typ2 becomes -1 and the shot flies straight on.
							if (objects [shot [i].typ2].hit) {
								shot [i].typ2 = getNearestEnemy (shot [i].positionx, shot [i].positiony);
							}
						}
						shot [i].positionx += delta * shot [i].dx;
						shot [i].positiony += delta * shot [i].dy;
						// The spin direction follows the horizontal direction, at 200 degrees per
						// time unit.
						if (shot [i].dx > 0f) {
							shot [i].degrees += delta * 200f;
						} else {
							shot [i].degrees -= delta * 200f;
						}
					}
					// Two points 0.2 above and below the shot's centre are tested against layer 1.
					// getTileGID applies slope shapes and returns 1 past the map's left or right
					// edge, so a shot leaving the map sideways counts as a hit.
					float bottomY = shot [i].positiony - 0.2f;
					float topY = shot [i].positiony + 0.2f;
					float x;
					if (shot [i].dx > 0f) {
						x = shot [i].positionx;
					} else {
						x = shot [i].positionx;
					}
					float tileY = (float)mapHeight - bottomY;
					float tileY2 = (float)mapHeight - topY;
					if (getTileGID (x, tileY, 1) != 0 || getTileGID (x, tileY2, 1) != 0) {
						if (!shot [i].hit) {
							shot [i].hit = true;
							shot [i].dx = 0f;
							shot [i].dy = 0f;
						}
					}
					// The shot is freed more than 10% of the canvas width beyond either side of
					// the view, or once it falls below the world.
					if (shot [i].positionx * tileWidthNew - offsetX > (float)mCanvasWidth * 1.1f || shot [i].positionx * tileWidthNew - offsetX < -0.1 * (double)mCanvasWidth || shot [i].positiony < -shot [i].height) {
						shot [i].visible = false;
					}
				}
			}
		}
		/// <summary>
		/// Layers 1 to 4 map to array indexes 0 to 3. Coordinates are truncated by the int cast,
		/// and out-of-range writes are ignored.
		/// </summary>
		void setTileGID (float tileX, float tileY, int layer, int newID)
		{
			if (tileX >= 0f && tileX < (float)mapWidth && (double)tileY >= 0.0 && tileY < (float)mapHeight && layer >= 1 && layer < 5) {
				gameField [(int)tileX, (int)tileY, layer - 1] = newID;
			}
		}
		/// <summary>
		/// Only layer 1 gets partial-tile shapes. A point in the empty part of such a tile returns
		/// 0; a point in the solid part sets tileDiffX or tileDiffY to the tile's edge offset,
		/// which callers read afterwards. Both fields are reset only on in-range calls. Outside the
		/// map, horizontal misses return 1, so the side edges act as walls, while misses above or
		/// below return 0.
		/// </summary>
		int getTileGID (float tileX, float tileY, int layer)
		{
			if (tileX >= 0f && tileX < (float)mapWidth && (double)tileY >= 0.0 && tileY < (float)mapHeight && layer >= 1 && layer < 5) {
				tileDiffX = 0f;
				tileDiffY = 0f;
				int gid = gameField [(int)tileX, (int)tileY, layer - 1];
				if (layer == 1) {
					// tileY grows downward, so its fraction is measured from the top of the row.
					// Ids 24 to 26 are solid only in their upper half, with the edge at 0.5.
					if (gid >= 24 && gid <= 26) {
						if ((double)tileY - (int)tileY > 0.5) {
							gid = 0;
						} else {
							tileDiffY = 0.5f;
						}
					} else if (gid == const_IDBridge && (double)tileY - (int)tileY > 0.5) {
						gid = 0;
					}
					// The left wall is solid up to a horizontal fraction of 0.85, and the right
					// wall up to 0.75; tileDiffX records the empty width.
					if (gid == const_IDLeftWall) {
						if (tileX - (float)((int)tileX) > 0.85f) {
							gid = 0;
						} else {
							tileDiffX = 0.15f;
						}
					}
					if (gid == const_IDRightWall) {
						if (tileX - (float)((int)tileX) > 0.75f) {
							gid = 0;
						} else {
							tileDiffX = 0.25f;
						}
					}
					// The four pieces each drop 0.25 across the tile, starting at 0.99, 0.75, 0.5
					// and 0.25. A point is solid only at or below the surface. Example: id
					// const_IDSlope1 + 1 at x fraction 0.4 gives a height of 0.75 - 0.1 = 0.65. A
					// y fraction of 0.7 is solid with tileDiffY 0.65, while 0.6 returns 0.
					if (gid >= const_IDSlope1 && gid <= const_IDSlope1 + 3) {
						float slopeHeight = 0.99f - (tileX - (float)((int)tileX)) * 0.25f;
						if (gid == const_IDSlope1 + 1) {
							slopeHeight = 0.75f - (tileX - (float)((int)tileX)) * 0.25f;
						} else if (gid == const_IDSlope1 + 2) {
							slopeHeight = 0.5f - (tileX - (float)((int)tileX)) * 0.25f;
						} else if (gid == const_IDSlope1 + 3) {
							slopeHeight = 0.25f - (tileX - (float)((int)tileX)) * 0.25f;
						}
						if (tileY - (float)((int)tileY) < slopeHeight) {
							gid = 0;
						} else {
							tileDiffY = slopeHeight;
						}
					} else if (gid >= const_IDSlope1 + 4 && gid <= const_IDSlope1 + 7) {
						float slopeHeight = 0.74f + (tileX - (float)((int)tileX)) * 0.25f;
						if (gid == const_IDSlope1 + 6) {
							slopeHeight = 0.5f + (tileX - (float)((int)tileX)) * 0.25f;
						} else if (gid == const_IDSlope1 + 5) {
							slopeHeight = 0.25f + (tileX - (float)((int)tileX)) * 0.25f;
						} else if (gid == const_IDSlope1 + 4) {
							slopeHeight = 0f + (tileX - (float)((int)tileX)) * 0.25f;
						}
						if (tileY - (float)((int)tileY) < slopeHeight) {
							gid = 0;
						} else {
							tileDiffY = slopeHeight;
						}
					} else if (gid == const_IDSlope2) {
						float slopeHeight = 0.99f - (tileX - (float)((int)tileX));
						if (tileY - (float)((int)tileY) < slopeHeight) {
							gid = 0;
						} else {
							tileDiffY = slopeHeight;
						}
					} else if (gid == const_IDSlope2 + 1) {
						float slopeHeight = -0.01f + (tileX - (float)((int)tileX));
						if (tileY - (float)((int)tileY) < slopeHeight) {
							gid = 0;
						} else {
							if (slopeHeight < 0f) {
								slopeHeight = 0f;
							}
							tileDiffY = slopeHeight;
						}
					}
				}
				return gid;
			}
			if (!(tileX >= 0f && tileX <mapWidth)) {
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Returns the stored id with no shape rules and no change to tileDiffX/tileDiffY; the
		/// level scan relies on this. Edge values match getTileGID.
		/// </summary>
		int getTileGID2 (float tileX, float tileY, int layer)
		{
			if (tileX >= 0f && tileX < (float)mapWidth && (double)tileY >= 0.0 && tileY < (float)mapHeight && layer >= 1 && layer < 5) {
				return gameField [(int)tileX, (int)tileY, layer - 1];
			}
			if (!(tileX >= 0f && tileX <mapWidth)) {
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// velX scales the spin rate: 1 normally, or 0.1 for typ 5 and 6. The particle is dropped
		/// when every slot is busy.
		/// </summary>
		void newParticle (float particlePositionX, float particlePositionY, float dx, float dy, int typ1, int typ2)
		{
			for (int i = 0; i < particles.Length; i++) {
				if (!particles [i].visible) {
					particles [i].velX = 1f;
					particles [i].typ = typ1;
					particles [i].typ2 = typ2;
					if (typ1 == 5 || typ1 == 6) {
						particles [i].velX = 0.1f;
					}
					particles [i].visible = true;
					particles [i].positionx = particlePositionX;
					particles [i].positiony = particlePositionY;
					particles [i].hit = false;
					particles [i].dy = dy;
					particles [i].dx = dx;
					break;
				}
			}
		}

		void moveParticles (float delta)
		{
			for (int i = 0; i < particles.Length; i++) {
				if (particles [i].visible) {
					// Typ 9 bubbles rise at 2 per time unit and wobble by reversing dx every 0.2.
					// They vanish as soon as the layer-2 tile under them is not water.
					if (particles [i].typ == 9) {
						particles [i].positiony += 2f * delta;
						particles [i].positionx += particles [i].dx * delta;
						particles [i].bubbleTimer -= delta;
						if (particles [i].bubbleTimer < 0f) {
							particles [i].bubbleTimer = 0.2f;
							particles [i].dx = -particles [i].dx;
						}
						if (getTileGID (particles [i].positionx, (float)mapHeight - particles [i].positiony, 2) != const_IDWater) {
							particles [i].visible = false;
						}
					} else if (particles [i].typ == 10) {
						particles [i].positionx += particles [i].dx * delta;
						particles [i].positiony += particles [i].dy * delta;
						if (particles [i].positiony < -particles [i].height) {
							particles [i].positiony = (float)mCanvasHeight + particles [i].height;
						}
						if (particles [i].positionx < -particles [i].width) {
							particles [i].positionx = (float)mCanvasWidth + particles [i].width;
						} else if (particles [i].positionx > (float)mCanvasWidth) {
							particles [i].positionx = -particles [i].width;
						}
					} else {
						// All other particles fall with 0.3 of the player's gravity, spin in their
						// travel direction, and are freed below the world.
						particles [i].dy += player_acc * delta * 0.3f;
						particles [i].positionx += particles [i].dx * delta;
						particles [i].positiony += particles [i].dy * delta;
						if (particles [i].dx > 0f) {
							particles [i].degrees += delta * 100f * particles [i].velX;
						} else {
							particles [i].degrees -= delta * 100f * particles [i].velX;
						}
						if (particles [i].positiony < -particles [i].height) {
							particles [i].visible = false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Leaving the platform (-1) and the slope and setting lockJump are done together with the
		/// upward speed of 7.48. The jump sound plays only in mode 0.
		/// </summary>
		void jump ()
		{
			imagePlayer.dy = 7.48f;
			imagePlayer.standingOnPlatform = -1;
			imagePlayer.lockJump = true;
			imagePlayer.isOnSlope = false;
			if (imagePlayer.mode == 0) {
				playSound (6);
			}
		}
		/// <summary>
		/// A smaller upward push than jump, and it does not touch the platform, slope or lock
		/// flags.
		/// </summary>
		void bumpOffEnemy ()
		{
			imagePlayer.dy = 4.63f;
		}
		/// <summary>
		/// The horizontal camera is offsetXOrig, which follows the player, plus offsetXShift, a
		/// look-ahead kept between -20% of the canvas width and 0. Facing left left of centre moves
		/// the shift toward -20%, and facing right past centre moves it back, at 450 * scaleFactor
		/// per time unit.
		/// </summary>
		void scrollScreen (float delta)
		{
			int playerScreenX = (int)(imagePlayer.positionx * tileWidthNew - offsetX);
			if (playerScreenX < (int)((float)mCanvasWidth * 0.5f) && imagePlayer.flipX) {
				offsetXShift -= delta * 450f * scaleFactor;
			} else if (playerScreenX > (int)((float)mCanvasWidth * 0.5f) && !imagePlayer.flipX) {
				offsetXShift += delta * 450f * scaleFactor;
			}
			if (offsetXShift > 0f) {
				offsetXShift = 0f;
			}
			if (offsetXShift < (float)mCanvasWidth * -0.2f) {
				offsetXShift = (float)mCanvasWidth * -0.2f;
			}
			// Moving right keeps the player at the canvas centre until the view reaches the map's
			// right edge. Example: tile width 64 and canvas 1280 with the player at x 15 (960 px)
			// and offsetXOrig 300 gives a new offsetXOrig of 960 - 640 = 320. Moving left keeps a
			// five-tile margin.
			if (imagePlayer.positionx * tileWidthNew > offsetXOrig + mCanvasWidth / 2) {
				if ((mCanvasWidth + offsetXOrig) < (float)mapWidth * tileWidthNew) {
					offsetXOrig = imagePlayer.positionx * tileWidthNew - mCanvasWidth / 2;
				}
				if ((mCanvasWidth + offsetXOrig) >= (float)mapWidth * tileWidthNew) {
					offsetXOrig = (float)mapWidth * tileWidthNew - (float)mCanvasWidth;
				}
			} else if (imagePlayer.positionx * tileWidthNew < offsetXOrig + tileWidthNew * 5f) {
				offsetXOrig = imagePlayer.positionx * tileWidthNew - tileWidthNew * 5f;
			}
			// The player is kept between 40% and 60% of the canvas height. Scrolling up stops half
			// a tile before the map's top, and scrolling down stops at 0.
			if (imagePlayer.positiony * tileWidthNew > offsetY + (float)mCanvasHeight * 0.6f) {
				if ((float)mCanvasHeight + offsetY + 0.5f * tileWidthNew < (float)mapHeight * tileWidthNew) {
					offsetY = imagePlayer.positiony * tileWidthNew - (float)mCanvasHeight * 0.6f;
				}
			} else if (imagePlayer.positiony * tileWidthNew < offsetY + (float)mCanvasHeight * 0.4f) {
				offsetY = imagePlayer.positiony * tileWidthNew - (float)mCanvasHeight * 0.4f;
				if (offsetY < 0f) {
					offsetY = 0f;
				}
			}
			// The final offset is clamped to the range from 0 to the map width minus the canvas
			// width.
			offsetX = offsetXOrig + offsetXShift;
			if (offsetX < 0f) {
				offsetX = 0f;
			}
			if ((float)mCanvasWidth + offsetX >= (float)mapWidth * tileWidthNew) {
				offsetX = (float)mapWidth * tileWidthNew - (float)mCanvasWidth;
			}
		}

		/// <summary>
		/// The box is in world pixels with y growing upward. In mode 0 it is an upright box 60% of
		/// playerWidth wide, shifted by facing. In other modes it is a wider, lower box 95% wide
		/// and 55% tall, starting 30% up.
		/// </summary>
		Rectangle getPlayerRect ()
		{
			Rectangle result;
			if (imagePlayer.mode == 0) {
				result = new Rectangle ((int)((imagePlayer.positionx + playerWidth * 0.4f) * tileWidthNew), (int)(imagePlayer.positiony * tileWidthNew), (int)(playerWidth * tileWidthNew * 0.6f), (int)(imagePlayer.height * tileWidthNew));
				if (imagePlayer.flipX) {
					result = new Rectangle ((int)((imagePlayer.positionx + playerWidth * 0.2f) * tileWidthNew), (int)(imagePlayer.positiony * tileWidthNew), (int)(playerWidth * tileWidthNew * 0.6f), (int)(imagePlayer.height * tileWidthNew));
				}
			} else {
				result = new Rectangle ((int)((imagePlayer.positionx + playerWidth * 0.1f) * tileWidthNew), (int)((imagePlayer.positiony + imagePlayer.height * 0.3f) * tileWidthNew), (int)(playerWidth * tileWidthNew * 0.95f), (int)(imagePlayer.height * tileWidthNew * 0.55f));
				if (imagePlayer.flipX) {
					result = new Rectangle ((int)((imagePlayer.positionx + playerWidth * 0.2f) * tileWidthNew), (int)((imagePlayer.positiony + imagePlayer.height * 0.3f) * tileWidthNew), (int)(playerWidth * tileWidthNew * 0.95f), (int)(imagePlayer.height * tileWidthNew * 0.55f));
				}
			}
			return result;
		}


		/// <summary>
		/// By default the box is 90% of the object's width and full height, inset 5% on the left.
		/// Particular typ values override it; typ 10's box is centred on its position, and typ 19
		/// gets a fixed strip 0.95 tiles wide and 0.25 tall, 0.9 above its position.
		/// </summary>
		Rectangle getObjectRect (int index)
		{
			Rectangle result = new Rectangle ((int)((objects [index].positionx + objects [index].width * 0.05f) * tileWidthNew), (int)(objects [index].positiony * tileWidthNew), (int)(objects [index].width * 0.9f * tileWidthNew), (int)(objects [index].height * tileWidthNew));
			if (objects [index].typ == 2) {
				result = new Rectangle ((int)((objects [index].positionx + objects [index].width * 0.3f) * tileWidthNew), (int)(objects [index].positiony * tileWidthNew), (int)(objects [index].width * tileWidthNew * 0.7f), (int)(objects [index].height * tileWidthNew * 0.9f));
				if (objects [index].flipX) {
					result = new Rectangle ((int)(objects [index].positionx * tileWidthNew), (int)(objects [index].positiony * tileWidthNew), (int)(objects [index].width * tileWidthNew * 0.7f), (int)(objects [index].height * tileWidthNew * 0.9f));
				}
			}
			if (objects [index].typ == 9) {
				result = new Rectangle ((int)(objects [index].positionx * tileWidthNew), (int)((objects [index].positiony + objects [index].height * 0.25f) * tileWidthNew), (int)(objects [index].width * tileWidthNew * 1.02f), (int)(objects [index].height * tileWidthNew * 0.9f));
			}
			if (objects [index].typ == 10) {
				result = new Rectangle ((int)(objects [index].positionx * tileWidthNew - objects [index].width * tileWidthNew * 0.35f), (int)(objects [index].positiony * tileWidthNew - objects [index].height * tileWidthNew * 0.4f), (int)(objects [index].width * tileWidthNew * 0.7f), (int)(objects [index].height * tileWidthNew * 0.6f));
			}
			if (objects [index].typ == 18) {
				result = new Rectangle ((int)((objects [index].positionx + objects [index].width * 0.2f) * tileWidthNew), (int)((objects [index].positiony + objects [index].height * 0f) * tileWidthNew), (int)(objects [index].width * tileWidthNew * 0.6f), (int)(objects [index].height * tileWidthNew * 1f));
			}
			if (objects [index].typ == 19) {
				result = new Rectangle ((int)((objects [index].positionx + 0.025) * tileWidthNew), (int)((objects [index].positiony + 0.9f) * tileWidthNew), (int)(tileWidthNew * 0.95f), (int)(0.25f * tileWidthNew));
			}
			if (objects [index].typ == 27) {
				result = new Rectangle ((int)((objects [index].positionx + objects [index].width * 0.2f) * tileWidthNew), (int)(objects [index].positiony * tileWidthNew), (int)(objects [index].width * tileWidthNew * 0.6f), (int)(objects [index].height * tileWidthNew));
			}
			if (objects [index].typ == 32) {
				result = new Rectangle ((int)((objects [index].positionx + objects [index].width * 0.1f) * tileWidthNew), (int)((objects [index].positiony + objects [index].height * 0.1f) * tileWidthNew), (int)(objects [index].width * tileWidthNew * 0.8f), (int)(objects [index].height * tileWidthNew * 0.8f));
			}
			return result;
		}
		/// <summary>
		/// The circle is given in tile units and scaled to pixels, while rect is already in pixels.
		/// </summary>
		bool CircleIntersectsRect (float circleX, float circleY, float circleRadius, Rectangle rect)
		{
			circleX *= tileWidthNew;
			circleY *= tileWidthNew;
			circleRadius *= tileWidthNew;
			if (circleY < 0f && (double)circleY > mapHeight && circleX + circleRadius > (float)rect.X && circleX + circleRadius < (float)(rect.X + rect.Width)) {
				return true;
			}
			// Standard test: reject when either distance exceeds the half-extent plus the radius,
			// accept when the centre lies within the rectangle's span on either axis, and
			// otherwise compare the distance to the nearest corner. Half-sizes use integer
			// division, so a width of 7 gives 3.
			float distanceX = Math.Abs (circleX - (float)rect.Center.X);
			float distanceY = Math.Abs (circleY - (float)rect.Center.Y);
			if (distanceX > rect.Width / 2 + circleRadius) {
				return false;
			}
			if (distanceY > rect.Height / 2 + circleRadius) {
				return false;
			}
			if (distanceX <= rect.Width / 2) {
				return true;
			}
			if (distanceY <= rect.Height / 2) {
				return true;
			}
			if ((distanceX - rect.Width / 2) * (distanceX - rect.Width / 2) + (distanceY - rect.Height / 2) * (distanceY - rect.Height / 2) <= circleRadius * circleRadius) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Clears the boss-fight flag, then passes every layer-1 door tile of the const_IDDoor2
		/// kind to destroyStoneBlock.
		/// </summary>
		void destroyDoors ()
		{
			endbossActive = false;
			for (int i = 0; i < mapWidth; i++) {
				for (int j = 0; j < mapHeight; j++) {
					if (getTileGID2 ((float)i, (float)j, 1) == const_IDDoor2) {
						destroyStoneBlock (i, j, 1);
					}
				}
			}
		}
	}
}
