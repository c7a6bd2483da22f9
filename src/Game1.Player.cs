/*
 * Moves the player through the tile map each frame and handles what the player touches. movePlayer
 * applies gravity or water sinking to dy, resolves horizontal motion against layer-1 tiles using
 * three probe heights, then resolves falling or rising motion using two probe columns. Landing on
 * a spike board, opening a door tile, bumping blocks from below and riding a platform are all
 * handled inside that frame step. Tile queries use y = mapHeight - positiony, so tile rows count
 * the opposite way to sprite y. The shared field tileDiffY is read after getTileGID calls and
 * reset to 0 after each use. initObjects and initReplay reset separate parts of this state.
 */
using Microsoft.Xna.Framework;
using System;
namespace Crocs_World_Construction_Kit
{


    public partial class Game1 : Game
    {
        /// <summary>
        /// Converts degrees to radians by multiplying by π/180; for example, 180 gives π.
        /// </summary>
        public double DegreesToRadians(double angle)
        {
            return (Math.PI / 180) * angle;
        }

        /// <summary>
        /// Converts radians to degrees; the inverse of DegreesToRadians.
        /// </summary>
        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);

        }

        /// <summary>
        /// Returns the whole-degree heading from point 1 to point 2, measured clockwise. Smaller y
        /// is 0, larger x is 90, larger y is 180 and smaller x is 270. The four axis-aligned cases
        /// are handled first so that the Atan divisions below never divide a non-zero value by
        /// zero. Each remaining quadrant adds the Atan angle to a base of 0, 180 or 360. For
        /// example, (0,0)-&gt;(1,-1) gives 45, (0,0)-&gt;(1,1) gives 135, (0,0)-&gt;(-1,1) gives
        /// 225 and (0,0)-&gt;(-1,-1) gives 315. The cast to int truncates the fraction.
        /// </summary>
        private int calcAngle(float x1, float y1, float x2, float y2)
        {
            int result = 0;
            if ((y1 - y2 == 0) && (x1 > x2)) result = 270;
            else
                if ((y1 - y2 == 0) && (x1 < x2)) result = 90;
            else
                if (((x1 - x2) == 0) && (y1 < y2)) result = 180;
            else
                if (((x1 - x2) == 0) && (y1 > y2)) result = 0;

            else
                if ((x2 >= x1) && (y2 <= y1))
            {
                // In this quadrant, point 2 is right of and above point 1 (smaller y). The angle
                // from the 0 direction is atan(dx/dy) taken directly.
                result = (int)(RadianToDegree(Math.Atan((x2 - x1) / (y1 - y2))));

            }
            else
                if ((x2 >= x1) && (y2 >= y1))
            {
                // Right and below: measured back from 180. For a 45° offset the result is 135.
                result = (int)(180 - RadianToDegree(Math.Atan((x2 - x1) / (y2 - y1))));

            }
            else

                if ((x2 <= x1) && (y2 <= y1))
            {
                // Left and above: measured back from 360. For a 45° offset the result is 315.
                result = (int)(360 - RadianToDegree(Math.Atan((x1 - x2) / (y1 - y2))));

            }
            else
            {

                // Left and below, the only quadrant left, is 180 plus the offset.
                result = (int)(180 + RadianToDegree(Math.Atan((x1 - x2) / (y2 - y1))));

            }

            return result;
        }

		/// <summary>
		/// Advances the player by delta seconds. While the player is not hit and gamestate is 1 or
		/// 4, the steps run in order: vertical speed, invincibility countdown, water mode,
		/// horizontal collision, vertical collision, platform. Once hit is set, only the plain fall
		/// at the end runs, without tile collision. The old position is saved first so that other
		/// code can undo the move.
		/// </summary>
		private void movePlayer(float delta)
		{
            if (imagePlayer.hit == false)
            {
              
                if ((gamestate == 1) || (gamestate == 4))
                {
                    oldPlayerX = imagePlayer.positionx;
                    oldPlayerY = imagePlayer.positiony;

                    // Horizontal distance for this frame. For example, dx = 1 at delta = 1/60
                    // moves 0.095 tiles.
                    float move = imagePlayer.dx * 5.7f * delta;
                
                    float newPosX = 0;
                    float newPosY = 0;
                    // Mode 0 is normal air or ground movement; any other mode is the water mode
                    // set below. player_acc is negative (-36 from initObjects), so adding it
                    // lowers dy, and negative dy means falling. For example, at delta = 1/60 dy
                    // drops by 0.18 each frame. While rising with hashButton3 at 0, an extra 0.54
                    // is taken off, which cuts the jump short.
                    if (imagePlayer.mode == 0)
                    {
                        imagePlayer.dy += player_acc * delta * 0.3f;
                        if ((hashButton3 == 0) && (imagePlayer.dy > 0)) imagePlayer.dy += player_acc * 3.0f * delta * 0.3f;
                    }
                    else
                    {
                        // In water, a bubble particle is emitted whenever the countdown runs out.
                        // It then restarts at a random 0.5 to 1.0 seconds.
                        imagePlayer.bubbleTimer -= delta;
                        if (imagePlayer.bubbleTimer < 0)
                        {
                            float bubbleX = imagePlayer.positionx + imagePlayer.width * 0.2f;
                            // The bubble comes from the side the player faces: 80% of the width
                            // when not flipped, 20% when flipped.
                            if (imagePlayer.flipX == false) bubbleX = imagePlayer.positionx + imagePlayer.width * 0.8f;
                            newParticle(bubbleX, imagePlayer.positiony + imagePlayer.height * 0.5f, 1, 0, 9,0);
                            imagePlayer.bubbleTimer = (float)(0.5 + generator.NextDouble() * 0.5);
                        }
                        // In water, jumping is always allowed. Upward speed is braked hard (15
                        // times the normal gravity factor). Otherwise dy is set to a fixed slow
                        // sink instead of accumulating: with player_acc = -36 and delta = 1/60, dy
                        // = -1.2.
                        imagePlayer.lockJump = false;
                        if (imagePlayer.dy > 0) imagePlayer.dy += player_acc * 15f * delta * 0.3f;
                        else imagePlayer.dy = player_acc * 1.0f * delta * 2f;
                    }

                   
                    // The 2.0 factor means vertical position moves twice as far per unit of dy as
                    // the hit-state fall at the end of this method.
                    newPosY = imagePlayer.positiony + 2.0f * imagePlayer.dy * delta;

                    // Counts down invincibility and flickers the sprite with a random opacity of 0
                    // to 254. The >= test means a timer of exactly 0, as initObjects leaves it,
                    // still enters once; it goes negative and immediately restores full opacity
                    // and clears the shield.
                    if (imagePlayer.invincibleTimer >= 0) {
                        imagePlayer.invincibleTimer = imagePlayer.invincibleTimer - delta;
                        imagePlayer.opacity = generator.Next(255);
                        if (imagePlayer.invincibleTimer <= 0)
                        {
                            imagePlayer.opacity = 255;
                            imagePlayer.hasInvincibleShield = false;
                        }
                    }

                    // Sample point for the water test in layer 2: horizontally 0.5 in from
                    // positionx, vertically 0.2 above positiony in position units.
                    float x = imagePlayer.positionx + 0.5f;
                    float y = (mapHeight-imagePlayer.positiony - 0.2f);

                    // Leaving water: with no layer-2 tile at the sample point, normal mode
                    // resumes. Jumping is locked until the player lands again, dy keeps 75% of its
                    // value, and the new vertical position is taken at once. Entering water needs
                    // the exact const_IDWater tile.
                    if (imagePlayer.mode == 1 && getTileGID(x, y, 2) == 0)
                    {
                        imagePlayer.mode = 0;
                        imagePlayer.lockJump = true;
                        imagePlayer.dy = imagePlayer.dy * 0.75f;
                        imagePlayer.positiony = newPosY;
                    } else if (imagePlayer.mode == 0 && getTileGID(x, y, 2) == const_IDWater){
                        imagePlayer.mode = 1;
                    }

                    // Moving left: the leading edge is probed at 10%, 50% and 90% of the height
                    // above positiony. The probe sits 0.25 in from the left of the new x, clamped
                    // at the map's left edge.
                    if (imagePlayer.dx<0)
                    {
                        float front = imagePlayer.positiony + imagePlayer.height * 0.1f;
                        float middle = imagePlayer.positiony + imagePlayer.height * 0.5f;
                        float back = imagePlayer.positiony + imagePlayer.height * 0.9f;
                        newPosX = imagePlayer.positionx + move;
                        if (newPosX < 0) newPosX = 0;
                        float xx = newPosX + 0.25f;
                        float yf = mapHeight-front;
                        float ym = (mapHeight-middle);
                        float yb = (mapHeight-back);
                        // debugObjects 2 to 4 mark the three horizontal probe points. Their
                        // positiony is converted back from tile rows to sprite y.
                        debugObjects[2].positionx = xx;
                        debugObjects[2].positiony = mapHeight-yf;
                        debugObjects[2].visible = true;
                        debugObjects[3].positionx = xx;
                        debugObjects[3].positiony = mapHeight- ym;
                        debugObjects[3].visible = true;
                        debugObjects[4].positionx = xx;
                        debugObjects[4].positiony = mapHeight- yb;
                        debugObjects[4].visible = true;

                        imagePlayer.flipX = true;
                        // Bridge tiles never block sideways movement, so any bridge hit on the
                        // three probes lets the move through unchanged.
                        if (getTileGID(xx, yf, 1) == const_IDBridge || getTileGID(xx, ym, 1) == const_IDBridge || getTileGID(xx, yb, 1) == const_IDBridge)
                        {
                            imagePlayer.positionx = newPosX;
                        }
                        else if (((getTileGID(xx, yf, 1) != 0 && getTileGID(xx, yf, 1) != const_IDSlope2Edge + 1 && getTileGID(xx, yf, 1) != const_IDSlope2LevelTile) ||(getTileGID(xx, ym, 1) != 0 || getTileGID(xx, yb, 1) != 0))
                            && getTileGID2(xx, yf, 1) != const_IDSlope2 + 1 && (getTileGID2(xx, yf, 1) < const_IDSlope1 + 4 || getTileGID2(xx, yf, 1) > const_IDSlope1 + 7))
                        {
                            getTileGID(xx, ym, 1);
                            imagePlayer.positionx = (int)(xx + 1) - tileDiffX - 0.25f;
                        }
                        else if (getTileGID(xx, yf, 1) != 0 || getTileGID(xx, ym, 1) != 0 || getTileGID(xx, yb, 1) != 0)
                        {
                            if ((getTileGID(xx, yf, 1) >= const_IDSlope1 + 4 && getTileGID(xx, yf, 1) <= const_IDSlope1 + 7) || getTileGID(xx, yf, 1) == const_IDSlope2 + 1 || getTileGID2(xx, yf, 1) == const_IDSlope2Edge + 1 || getTileGID2(xx, yf, 1) == const_IDSlope2LevelTile)  {
                                imagePlayer.positionx = newPosX - tileDiffX;
                                }
                            else { 
                               imagePlayer.positionx = (int)xx - tileDiffX;
                            }
                        } else {
                            imagePlayer.positionx = newPosX;
                        }

                    } else if (imagePlayer.dx>0) {
                        float front = imagePlayer.positiony + imagePlayer.height * 0.1f;
                        float middle = imagePlayer.positiony + imagePlayer.height * 0.5f;
                        float back = imagePlayer.positiony + imagePlayer.height * 0.9f;
                        newPosX = imagePlayer.positionx + move;
                        if (newPosX > mapWidth - 2+0.2f) newPosX = mapWidth - 2 + 0.2f;
                        float x1 = newPosX + playerWidth;
                        float yf =(mapHeight-front);
                        float ym =(mapHeight-middle);
                        float yb=(mapHeight-back);
                        debugObjects[2].positionx = x1;
                        debugObjects[2].positiony = mapHeight-yf;
                        debugObjects[2].visible = true;
                        debugObjects[3].positionx = x1;
                        debugObjects[3].positiony = mapHeight- ym;
                        debugObjects[3].visible = true;
                        debugObjects[4].positionx = x1;
                        debugObjects[4].positiony = mapHeight- yb;
                        debugObjects[4].visible = true;
                        imagePlayer.flipX = false;
                        if (getTileGID(x1, yf, 1) == const_IDBridge || getTileGID(x1, ym, 1) == const_IDBridge || getTileGID(x1, yb, 1) == const_IDBridge)
                        {
                            imagePlayer.positionx = newPosX;
                        }
                        else if (((getTileGID(x1, yf, 1) != 0 && getTileGID(x1, yf, 1) != const_IDSlope2Edge && getTileGID(x1, yf, 1) != const_IDSlope2LevelTile) || (getTileGID(x1, ym, 1) != 0 || getTileGID(x1, yb, 1) != 0))
                            && getTileGID2(x1, yf, 1) != const_IDSlope2 && (getTileGID2(x1, yf, 1) < const_IDSlope1 || getTileGID2(x1, yf, 1) > const_IDSlope1 + 3))
                        {
                            imagePlayer.positionx = (int)x1 - playerWidth + tileDiffX;
                        }
                        else if (getTileGID(x1, yf, 1) != 0 || getTileGID(x1, ym, 1) != 0 || getTileGID(x1, yb, 1) != 0)
                        {
                            // On a walkable slope the full move is kept, and tileDiffY is cleared
                            // so that the next vertical snap starts from 0.
                            if ((getTileGID2(x1, yf, 1) >= const_IDSlope1 && getTileGID2(x1, yf, 1) <= const_IDSlope1 + 3) || getTileGID2(x1, yf, 1) == const_IDSlope2 || getTileGID2(x1, yf, 1) == const_IDSlope2Edge || getTileGID2(x1, yf, 1) == const_IDSlope2LevelTile) {
                                imagePlayer.positionx = newPosX;
                                tileDiffY=0;
                            } else { 
                                imagePlayer.positionx = (int)x1 - playerWidth + tileDiffX;
                            }
                        } else {
                            imagePlayer.positionx = newPosX;
                        }
                    }
                    // Falling: two probe columns under the feet at the new y. They cover 45% to
                    // 85% of the width, or 25% to 65% when flipped, so they stay under the body on
                    // the side the sprite faces. debugObjects 0 and 1 mark them.
                    if (imagePlayer.dy < 0)
                    {
                        float ll = imagePlayer.positionx + playerWidth * 0.45f;
                        float rr = imagePlayer.positionx + playerWidth * 0.85f;
                        if (imagePlayer.flipX==true)
                        {
                            ll = imagePlayer.positionx + playerWidth * 0.25f;
                            rr = imagePlayer.positionx + playerWidth * 0.65f;
                        }
                        float yy = (mapHeight - newPosY);
                        float xl = ll;
                        float xr = rr;
                        debugObjects[0].positionx = xl;
                        debugObjects[0].positiony = mapHeight-yy;
                        debugObjects[0].visible = true;
                        debugObjects[1].positionx = xr;
                        debugObjects[1].positiony =mapHeight- yy;
                        debugObjects[1].visible = true;
                        int tileHitL = getTileGID(xl, yy, 1);
                        int tileHitR = getTileGID(xr, yy, 1);
                        // Landing outcomes in priority order: spike board, then door, then any
                        // other solid tile.
                        if (tileHitL != 0 || tileHitR != 0)
                        {
                            // Spike damage while not invincible removes one protection and grants
                            // 2 seconds of invincibility. The order is special shot, then all
                            // stones, then helmet. With none of these the death animation starts.
                            // In every spike case positiony is not updated this frame.
                            if (tileHitL == const_IDSpikeBoard || tileHitR == const_IDSpikeBoard)
                            {
                                imagePlayer.lockJump = false;
                                if (imagePlayer.invincibleTimer > 0)
                                {
                                    imagePlayer.dy = 0;
                                } else { 
                                    if (imagePlayer.hasSpecialShot == true)
                                    {
                                        playSound(5);

                                        imagePlayer.hasSpecialShot = false;
                                        imagePlayer.invincibleTimer = 2;
                                        newParticle(imagePlayer.positionx + imagePlayer.width*0.5f, imagePlayer.positiony + imagePlayer.height*0.8f, (float)(-1 + generator.NextDouble()), (float)(5 + generator.NextDouble()), 20, 1);
                                    }else {
                                        if (numberStones > 0)
                                        {
                                            playSound(5);

                                            numberStones = 0;
                                            imagePlayer.invincibleTimer = 2;
                                            newParticle(imagePlayer.positionx + imagePlayer.width * 0.5f, imagePlayer.positiony + imagePlayer.height * 0.8f, (float)(-1 + generator.NextDouble()), (float)(5 + generator.NextDouble()), 6, 1);
                                        }
                                        else
                                        {
                                            if (imagePlayer.hasHelmet == true)
                                            {
                                                playSound(5);

                                                imagePlayer.hasHelmet = false;
                                                imagePlayer.invincibleTimer = 2;
                                                newParticle(imagePlayer.positionx + imagePlayer.width * 0.5f, imagePlayer.positiony + imagePlayer.height * 0.8f, (float)(-1 + generator.NextDouble()), (float)(5 + generator.NextDouble()), 5, 1);
                                            }
                                            else
                                            {
                                                playerDieAnimation();
                                            }
                                        }
                                    }
                                }
                            } else if ( (tileHitL == const_IDDoor1 || tileHitR == const_IDDoor1) ){

                                if (tileHitL == const_IDDoor1) {
                                    setTileGID(xl, yy, 1, const_IDSlope2LevelTile);


                                    int obj=newObject(30, xl-0.35f, (mapHeight-yy-2.25f));
                                    objects[obj].maxEnergy = xl;
                                    objects[obj].energy = yy-1;
                                    endbossActive = true;
                                    
                                } else if (tileHitR == const_IDDoor1) {
                                    setTileGID(xr, yy, 1, const_IDSlope2LevelTile);


                                    int obj = newObject(30, xr - 0.35f, (mapHeight - yy - 2.25f)); 
                                    objects[obj].maxEnergy = xr;
                                    objects[obj].energy = yy - 1;
                                    endbossActive = true;
                                }

                            } else { 
                                // Ordinary ground: the fall stops and jumping is allowed again.
                                // isOnSlope is set when either probe lies on a slope ID; && binds
                                // tighter than ||, so each range test pairs its two bounds.
                                imagePlayer.lockJump = false;
                                imagePlayer.dy = 0;
                                if (getTileGID2(xl, yy, 1) >= const_IDSlope1 && getTileGID(xl, yy, 1) <= const_IDSlope1 + 7 ||
                                    getTileGID2(xr, yy, 1) >= const_IDSlope1 && getTileGID(xr, yy, 1) <= const_IDSlope1 + 7 ||
                                    getTileGID2(xl, yy, 1) == const_IDSlope2 || getTileGID2(xl, yy, 1) == const_IDSlope2 + 1 ||
                                    getTileGID2(xr, yy, 1) == const_IDSlope2 || getTileGID2(xr, yy, 1) == const_IDSlope2 + 1)
                                    imagePlayer.isOnSlope = true; else imagePlayer.isOnSlope = false;

                                // If the tile one unit higher is a slope, yy is nudged 0.01 lower
                                // in tile space. An exact row like 5.0 then truncates to 4 instead
                                // of 5, snapping the feet onto the upper tile.
                                if (getTileGID2(xl, yy-1f, 1) >= const_IDSlope1 && getTileGID(xl, yy-1f, 1) <= const_IDSlope1 + 7 ||
                                getTileGID2(xr, yy-1f, 1) >= const_IDSlope1 && getTileGID(xr, yy-1f, 1) <= const_IDSlope1 + 7 ||
                                getTileGID2(xl, yy-1f, 1) == const_IDSlope2 || getTileGID2(xl, yy-1f, 1) == const_IDSlope2 + 1 ||
                                getTileGID2(xr, yy-1f, 1) == const_IDSlope2 || getTileGID2(xr, yy-1f, 1) == const_IDSlope2 + 1)
                                    yy-=0.01f;


                                // Both getTileGID results are discarded; only the tileDiffY each
                                // call leaves behind is used. The right probe's offset is the
                                // fallback when the left probe gives 0.
                                getTileGID(xr, yy, 1);
                                float diffOld = tileDiffY;
                                getTileGID(xl, yy, 1);
                                if (tileDiffY == 0) tileDiffY = diffOld;

                                    // Snaps the feet to the top of the tile row that was hit. For
                                    // example, mapHeight 20 and newPosY 14.7 give yy 5.3, so
                                    // positiony becomes 15 - tileDiffY.
                                    imagePlayer.positiony = (mapHeight-(int)yy - tileDiffY);
                                tileDiffY = 0;

                            }
                        }
                        else
                        {
                            // Nothing below: the player keeps falling freely and cannot jump while
                            // airborne in normal mode.
                            imagePlayer.positiony = newPosY;
                            if (imagePlayer.mode == 0) imagePlayer.lockJump = true;
                        }
                    }
                    else

                        if (imagePlayer.dy > 0)
                    {

                        float ll = imagePlayer.positionx + playerWidth * 0.45f;
                        float rr = imagePlayer.positionx + playerWidth * 0.85f;
                        if (imagePlayer.flipX == true)
                        {
                            ll = imagePlayer.positionx + playerWidth * 0.25f;
                            rr = imagePlayer.positionx + playerWidth * 0.65f;
                        }
                        float yy=mapHeight-newPosY-imagePlayer.height;
                        float xl = ll;
                        float xr = rr;
                        debugObjects[0].positionx = xl;
                        debugObjects[0].positiony = mapHeight-yy;
                        debugObjects[0].visible = true;
                        debugObjects[1].positionx = xr;
                        debugObjects[1].positiony = mapHeight-yy;
                        debugObjects[1].visible = true;
                        if (getTileGID(xl, yy, 1) != 0 || getTileGID(xr, yy, 1) != 0)
                        {
                            // Bridges let the player jump through from below. Any other solid tile
                            // stops the rise and puts the head just under that tile. For example,
                            // mapHeight 20, height 1 and newPosY 13.8 give yy 5.2, so positiony =
                            // 20 - 6 - 1 = 13 (plus tileDiffY).
                            if (getTileGID(xl, yy, 1) != const_IDBridge && getTileGID(xr, yy, 1) != const_IDBridge) { 
                            imagePlayer.dy = 0;
                            imagePlayer.positiony = (mapHeight-(int)(yy+1)- imagePlayer.height+tileDiffY);
                            tileDiffY = 0;
                            // A block in the range const_firstStarBlock to const_IDStoneShield + 9
                            // becomes a stone block. The object type to spawn comes from
                            // gameFieldType at that cell. For 0 it depends on the player's current
                            // protection: 21 with fire helmet, otherwise 22 with special shot, 20
                            // with stones, 6 with helmet, else 5. For 1, 2 or 3 it is 21, 22 or
                            // 23; any other value stays 5.
                            if (getTileGID(xl, yy, 1) >= const_firstStarBlock && getTileGID(xl, yy, 1) <= const_IDStoneShield + 9)
                            {

                                setTileGID((int)xl, (int)yy, 1, const_IDStoneblock);

                                int typ = 5;
                                if (gameFieldType[(int)xl, (int)yy, 0] == 0)
                                {
                                    if (imagePlayer.hasFireHelmet)
                                    {
                                        typ = 21;
                                    }
                                    else
                                    {
                                        if (imagePlayer.hasSpecialShot)
                                        {
                                            typ = 22;
                                        }
                                        else if (numberStones > 0)
                                        {
                                            typ = 20;
                                        }
                                        else if (imagePlayer.hasHelmet)
                                        {
                                            typ = 6;
                                        }
                                    }
                                }
                                else if (gameFieldType[(int)xl, (int)yy, 0] == 1) { typ = 21; }
                                else if (gameFieldType[(int)xl, (int)yy, 0] == 2) { typ = 22; }
                                else if (gameFieldType[(int)xl, (int)yy, 0] == 3) { typ = 23; }


                            // The object spawns at the block's column with a whole-row y.
                            // destroyStoneBlock with type 2 or 3 only plays the sound and emits
                            // particles, so the stone block just written stays in the map.
                            newObject(typ, (int)xl, (mapHeight-(int)yy));
                            
                                    if (gameFieldType[(int)xl, (int)yy, 0] == 0)
                                    {
                                        destroyStoneBlock( xl, yy, 2);
                                    } else {
                                        destroyStoneBlock( xl, yy, 3);
                                    }
                                }
                            else if (getTileGID(xr, yy, 1) >= const_firstStarBlock && getTileGID(xr, yy, 1) <= const_IDStoneShield + 9)
                            {

                                setTileGID((int)xr, (int)yy, 1, const_IDStoneblock);

                                int typ = 5;
                                if (gameFieldType[(int)xr, (int)yy, 0] == 0)
                                {
                                    if (imagePlayer.hasFireHelmet)
                                    {
                                        typ = 21;
                                    }
                                    else
                                    {
                                        if (imagePlayer.hasSpecialShot)
                                        {
                                            typ = 22;
                                        }
                                        else if (numberStones > 0)
                                        {
                                            typ = 20;
                                        }
                                        else if (imagePlayer.hasHelmet)
                                        {
                                            typ = 6;
                                        }
                                    }
                                }
                                else if (gameFieldType[(int)xr, (int)yy, 0] == 1) { typ = 21; }
                                else if (gameFieldType[(int)xr, (int)yy, 0] == 2) { typ = 22; }
                                else if (gameFieldType[(int)xr, (int)yy, 0] == 3) { typ = 23; }
                                newObject(typ, (int)xr, (mapHeight-(int)yy));
                                if (gameFieldType[(int)xr, (int)yy, 0] == 0)
                                {
                                    destroyStoneBlock( xr, yy, 2);
                                }
                                else
                                {
                                    destroyStoneBlock( xr, yy, 3);
                                }
                            }
                            else if (imagePlayer.hasHelmet && getTileGID(xl, yy, 1) == const_IDStoneblock)
                                {

                                    destroyStoneBlock(xl, yy, 1);
                                }
                                else if (imagePlayer.hasHelmet && getTileGID(xr, yy, 1) == const_IDStoneblock)
                                {

                                    destroyStoneBlock(xr, yy, 1);
                                }
                              
                            }
                            else
                            {
                                imagePlayer.positiony = newPosY;
                            }
                        }
                        else
                        {
                            imagePlayer.positiony = newPosY;
                        }
                    }
                    // Check Platform
                    if (imagePlayer.standingOnPlatform != -1)
                    {
                        if (objects[imagePlayer.standingOnPlatform].typ == 9 ) imagePlayer.positiony = objects[imagePlayer.standingOnPlatform].positiony + 0.8f;
                        imagePlayer.dy = 0;
                        imagePlayer.lockJump = false;
                        if(imagePlayer.standingOnPlatform != -1) { 
                            if (getPlayerRect().Intersects(getObjectRect(imagePlayer.standingOnPlatform)) == false)
                            {
                                imagePlayer.standingOnPlatform = -1;
                                imagePlayer.lockJump = true;
                            }
                        }
                    }

                }
              
            }
            // A hit player falls with simple gravity and no tile collision. This uses dy * delta
            // rather than the 2 * dy * delta used above.
            if (imagePlayer.hit == true)
            {
                imagePlayer.dy+=player_acc * delta * 0.3f;
                imagePlayer.positiony += imagePlayer.dy * delta;
            }

        }

        /// <summary>
        /// Breaks a block at tile column posX and tile row posY, with a sound and four debris
        /// particles. Only type 1 removes the layer-1 tile and the layer-3 tile one row up. It then
        /// defeats enemies overlapping the block: objects not yet hit with killsPlayer set. Each
        /// one scores 30, counts as killed and is flipped.
        /// </summary>
        void destroyStoneBlock(float posX,float posY,int typ)
        {
            playSound(9);
            if (typ == 1) { 
            setTileGID((int)posX, (int)posY, 1, 0);
            if (getTileGID(posX,posY-1,3) != 0) setTileGID((int)posX, (int)posY - 1, 3, 0);
            // The block's rectangle is in pixels, with tileWidthNew used for both width and
            // height. The row is converted back to sprite y before scaling, to match
            // getObjectRect.
            Rectangle blockRect = new Rectangle((int)(posX * tileWidthNew), (int)(((mapHeight - (int)posY)) * tileWidthNew), tileWidthNew , tileWidthNew);
                    for (int loop = 0; loop < objects.Length; loop++)
                    {
                    if (objects[loop] != null)
                    {
                        if (objects[loop].hit == false)
                        {
                            if (objects[loop].killsPlayer == true)
                            {
                                if (getObjectRect(loop).Intersects(blockRect))
                                {
                                    objects[loop].hit = true;
                                    score += 30;
                                    enemiesKilled++;
                                    objects[loop].flipY = true;
                                }
                            }
                        }
                    }
                    }}
            // Type 3 is emitted as particle type 8; types 1 and 2 are passed through as the
            // particle type.
            if (typ == 3) typ = 8;
            // Four particles start at the corners of the block's inner quarter points. The left
            // pair drifts between -1 and 0 horizontally, the right pair between 1 and 2, and all
            // move upward at 5.5 to 6.5. The last argument numbers them 1 to 4.
            newParticle(posX  + 0.2f, mapHeight-posY  + 0.2f, (float)(-1 + generator.NextDouble()), (float)(5.5 + generator.NextDouble()), typ,1);
            newParticle(posX  + 0.8f, mapHeight-posY  + 0.2f, (float)(1 + generator.NextDouble()), (float)(5.5 + generator.NextDouble()), typ,2);
            newParticle(posX  + 0.2f, mapHeight-posY  + 0.8f, (float)(-1 + generator.NextDouble()), (float)(5.5 + generator.NextDouble()), typ,3);
            newParticle(posX + 0.8f, mapHeight-posY  + 0.8f, (float)(1 + generator.NextDouble()), (float)(5.5 + generator.NextDouble()), typ,4);

        }
        
 
        /// <summary>
        /// Prepares a level start by replacing every slot in objects with a fresh sprite. It resets
        /// the player's motion, platform link, invincibility and facing, and sets gravity to -36.
        /// Power-ups and numberStones are left as they are; initReplay resets those.
        /// </summary>
        void initObjects()
        {

            for (int loop = 0; loop < objects.Length; loop++)
            {
                objects[loop]=new sprite();
            }
            imagePlayer.dy = 0;
            imagePlayer.dx = 0;
            imagePlayer.hit = false;
            imagePlayer.standingOnPlatform = -1;
            imagePlayer.lockJump = false;
            imagePlayer.invincibleTimer = 0;
            imagePlayer.hasInvincibleShield = false;
            player_acc = -9 * 4;
            offsetY = 0;
            offsetXOrig = 0;
            endbossActive = false;
            imagePlayer.mode= 0;
            bonus = 0;
            imagePlayer.flipX = false;
            jewelsCollected = 0;
        }
        /// <summary>
        /// Clears what the player has collected or equipped: stones, helmet, special shot, fire
        /// helmet, invincibility, bonus and jewel count. It also returns the player to normal mode
        /// facing right. Objects, motion and gravity are left to initObjects.
        /// </summary>
        void initReplay()
        {
            numberStones = 0;
            imagePlayer.mode = 0;
            imagePlayer.hasHelmet = false;
            imagePlayer.hasSpecialShot = false;
            imagePlayer.hasFireHelmet = false;
            imagePlayer.invincibleTimer = 0;
            imagePlayer.hasInvincibleShield = false;
            bonus = 0;
            imagePlayer.flipX = false;
            jewelsCollected = 0;
        }

    }
}
