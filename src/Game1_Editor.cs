/*
 * Turns the editor's tile grid into live game objects and keeps platform range markers in step
 * with those objects. editorCreateObjects hides every object, then scans each cell of layer 1. For
 * most recognised ids it creates an object at that cell, with the row flipped to a bottom-up y. It
 * records the id on the object, bumps the jewel, checkpoint or enemy counter where one applies,
 * and clears the tile. Spikeballs and platforms read further cells to size their swing or travel,
 * and the two platform helpers write or erase the layer-4 markers around object i from its typ2
 * and limitX1.
 */
using Microsoft.Xna.Framework;

namespace Crocs_World_Construction_Kit
{
	public partial class Game1 : Game
	{
		void editorCreateObjects()
		{
			// Every slot is hidden first, and the scan below then builds objects from the tiles.
			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].visible = false;
			}

			for (int x = 0; x < mapWidth; x++)
			{
				for (int y = 0; y < mapHeight; y++)
				{
					// Only layer 1 of the editor grid is tested here, and ids that match no branch
					// are left in place.
					int gid = getEditorGID(x, y, 1);
					int pX = x;
					int pY = y;
					if (gid == const_IDJewel)
					{
						// Grid rows count down from the top while object y counts up: with
						// mapHeight 20, row 0 becomes y 19 and row 19 becomes 0. The 0.5 added to
						// x puts some types half a tile right of the cell's left edge.
						int oID = newObject(1, pX + 0.5f, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						// setTileGID zeroes the cell in the tile grid, while the croc branch below
						// clears the editor grid through setEditorGID instead.
						setTileGID(pX, pY, 1, 0);
						numberOfJewels++;
					}
					else if (gid == const_IDCheckpoint)
					{
						counterCheckpoint++;
						int oID = newObject(13, pX, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						setTileGID(pX, pY, 1, 0);
					}
					else if (gid == const_IDSnail)
					{
						int oID = newObject(4, pX, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						setTileGID(pX, pY, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDMole)
					{
						int oID = newObject(38, pX, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						setTileGID(pX, pY, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDFire)
					{
						int oID = newObject(18, pX + 0.5f, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						setTileGID(pX, pY, 1, 0);
					}
					else if (gid == const_IDTimeBonus)
					{
						int oID = newObject(37, pX + 0.5f, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						setTileGID(pX, pY, 1, 0);
					}
					else if (gid == const_IDArmadillo)
					{
						int oID = newObject(31, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDBee)
					{
						int oID = newObject(2, x + 0.5f, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDBeeVert)
					{
						int oID = newObject(36, x + 0.5f, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDBlueFish)
					{
						int oID = newObject(32, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDCrab)
					{
						int oID = newObject(8, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDFastEnemy)
					{
						int oID = newObject(16, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDFish)
					{
						int oID = newObject(3, x + 0.5f, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDHedgehog)
					{
						int oID = newObject(7, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDJellyFish)
					{
						int oID = newObject(33, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDJumper)
					{
						int oID = newObject(17, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDPoisonBug)
					{
						int oID = newObject(15, x, mapHeight - y - 1);
						objects[oID].tileID = gid;
						setTileGID(x, y, 1, 0);
						numberOfEnemies++;
					}
					else if (gid == const_IDCroc)
					{
						// The start marker creates no object. It places both the editor image and
						// the live player on the marker column, where the save wrote it, and is
						// cleared from the editor grid, so a save writes the one start again.
						editorImagePlayer.positionx = x;
						editorImagePlayer.positiony = mapHeight - y - 1;
						imagePlayer.positionx = editorImagePlayer.positionx;
						imagePlayer.positiony = editorImagePlayer.positiony;
						setEditorGID(x, y, 1, 0);
					}
					else if (gid == const_IDSpikeball)
					{
						int oID = newObject(10, x, mapHeight - y - 1);
						objects[oID].tileID = const_IDSpikeball;
						setTileGID(x, y, 1, 0);
						int yy;
						// Walks upward from the ball's row through getTileGID2 until a hinge tile
						// is found; with no hinge, the loop stops once yy has gone below 0, after
						// reading row -1.
						for (yy = y; ; yy--)
						{
							int gidH = getTileGID2(x, yy, 1);
							if (gidH == const_IDHinge)
							{
								break;
							}
							if (yy < 0) { break; }
						}
						// The hinge object is placed on the row where the walk stopped.
						int hingeID = newObject(11, x, mapHeight - yy - 1);
						objects[hingeID].tileID = const_IDHinge;
						// The swing centre is the hinge cell plus half the hinge object's width
						// and height.
						objects[oID].startPosX = x + (objects[hingeID].width * 0.5f);
						objects[oID].startPosY = mapHeight - yy - 1 + (objects[hingeID].height * 0.5f);
						objects[oID].degrees = 0;
						objects[oID].animTimer = 2.5f;
						int oID2 = newObject(12, objects[oID].startPosX, objects[oID].startPosY);
						// length is the row gap between ball and hinge: a ball on row 7 and a
						// hinge on row 3 give 4 tiles.
						yy = y - yy;
						objects[oID].length = yy;
						objects[oID2].length = yy;

						float tempPosX2, tempPosY2;
						float tempDegrees = 270f;
						float tempLength = objects[oID].length;
						// At 270 degrees cos is 0 and sin is -1, so the ball starts straight below
						// the centre: centre (5.5, 12.5) with length 4 gives (5.5, 8.5).
						tempPosX2 = (float)(tempLength * System.Math.Cos(DegreesToRadians(tempDegrees)) + objects[oID].startPosX);
						tempPosY2 = (float)(tempLength * System.Math.Sin(DegreesToRadians(tempDegrees)) + objects[oID].startPosY);

						// The stored angle is -(270 + 90) = -360, and it is copied to the object
						// two slots after the ball.
						objects[oID].degrees = -(tempDegrees + 90f);
						objects[oID + 2].degrees = objects[oID].degrees;
						objects[oID].positionx = tempPosX2;
						objects[oID].positiony = tempPosY2;
					}
					else if (gid == const_IDPlatform)
					{
						int oID = newObject(9, x + 0.75f, mapHeight - y - 1);
						objects[oID].tileID = gid;

						#region horizontal/vertical platform
						// Layer 4 holds travel markers, and a vertical marker directly above or
						// below the platform cell makes it a vertical mover.
						int gid2a = getEditorGID(x, y + 1, 4);
						int gid2b = getEditorGID(x, y - 1, 4);
						if (gid2a == const_IDPlatformVert || gid2b == const_IDPlatformVert)
						{
							int dist = 0;
							int yy;
							// Only markers stacked above are counted, starting at row y-1: with
							// markers on rows y-1 and y-2 and none on y-3, dist is 2.
							// editorSetPlatformOptionTiles later writes that count both above and
							// below.
							for (yy = y; ; yy--)
							{
								int gid3 = getEditorGID(x, yy - 1, 4);
								if (gid3 != const_IDPlatformVert)
								{
									break;
								}
								else
								{
									dist++;
								}
							}
							objects[oID].typ2 = 1;
							objects[oID].limitX1 = dist;
						}
						else
						{
							// A horizontal platform is taken to span columns x to x+3, so its
							// markers are looked for at x-1 and x+4.
							int gid3 = getEditorGID(x - 1, y, 4);
							int gid3b = getEditorGID(x + 4, y, 4);
							if (gid3 == const_IDPlatformHoriz || gid3b == const_IDPlatformHoriz)
							{
								int dist = 0;
								int xx;
								// As with the vertical case, only the markers to the left are
								// counted, and that count is used for both sides.
								for (xx = x; ; xx--)
								{
									int gid4 = getEditorGID(xx - 1, y, 4);
									if (gid4 != const_IDPlatformHoriz)
									{
										break;
									}
									else
									{
										dist++;
									}
								}
								objects[oID].typ2 = 0;
								objects[oID].limitX1 = dist;
							}
						}
						#endregion
						// Only the layer-4 cell under the platform anchor is cleared. If no marker
						// is found either way, typ2 and limitX1 keep whatever newObject gave them.
						setTileGID(x, y, 4, 0);
					}
					else if (gid == const_IDFireball)
					{
						// processGamefield runs before each fireball is spawned. The fireball's
						// start angle, length and direction are then read from layerObjectData for
						// this cell.
						processGamefield();
						int oID = newObject(40, pX, mapHeight - pY - 1);
						objects[oID].tileID = gid;
						objects[oID].degreesStart = layerObjectData[pX, pY].degrees;
						objects[oID].degrees = objects[oID].degreesStart;
						objects[oID].length = layerObjectData[pX, pY].length;
						objects[oID].dx = layerObjectData[pX, pY].direction;
						setTileGID(pX, pY, 1, 0);
					}
				}
			}
		}

		void editorRemovePlatformOptionTiles(int i)
		{
			// Erases platform i's markers in editor layer 4: rows above and below gridX for typ2
			// 1, otherwise columns left of gridX and right of gridX+4, limitX1 cells on each side,
			// on row mapHeight - gridY.
			if (objects[i].typ2 == 1)
			{
				for (int ax = 1; ax <= objects[i].limitX1; ax++)
				{
					setEditorGID(objects[i].gridX, mapHeight - objects[i].gridY - ax, 4, 0);
					setEditorGID(objects[i].gridX, mapHeight - objects[i].gridY + ax, 4, 0);
				}
			}
			else
			{
				for (int ax = 1; ax <= objects[i].limitX1; ax++)
				{
					// With gridX 10 and limitX1 2, this clears columns 9, 8, 15 and 16.
					setEditorGID(objects[i].gridX - ax, mapHeight - objects[i].gridY, 4, 0);
					setEditorGID(objects[i].gridX + 4 + ax, mapHeight - objects[i].gridY, 4, 0);
				}
			}
		}

		void editorSetPlatformOptionTiles(int i)
		{
			// Writes the same cells the remove helper clears, picking horizontal when typ2 is 0
			// and vertical otherwise, so the range shows symmetrically from the one-sided count
			// taken at creation.
			if (objects[i].typ2 == 0)
			{
				for (int ax = 1; ax <= objects[i].limitX1; ax++)
				{
					setEditorGID(objects[i].gridX - ax, mapHeight - objects[i].gridY, 4, const_IDPlatformHoriz);
					setEditorGID(objects[i].gridX + 4 + ax, mapHeight - objects[i].gridY, 4, const_IDPlatformHoriz);
				}
			}
			else
			{
				for (int ax = 1; ax <= objects[i].limitX1; ax++)
				{
					setEditorGID(objects[i].gridX, mapHeight - objects[i].gridY - ax, 4, const_IDPlatformVert);
					setEditorGID(objects[i].gridX, mapHeight - objects[i].gridY + ax, 4, const_IDPlatformVert);
				}
			}
		}

	}
}
