/*
 * Advances every object in the objects array by one frame of delta seconds, treating one world
 * unit as one map tile with y growing upward while tile rows are counted down from mapHeight. A
 * first pass hides fallen objects, and a second plays out objects flagged as hit: fading, tumbling
 * away, or, for type 38, losing energy and recovering. Only while gamestate is 1 does the per-type
 * behaviour run, for visible objects that are not hit. Each type keeps its own small state machine
 * in the shared fields status, dx, dy, disappearTimer, checkpointID, limitX1 and typ2. Collisions
 * are read through getTileGID and getTileGID2 on layer 1; some types spawn objects with newObject
 * or rewrite tiles with setTileGID.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Android.Media;
using Android.Speech.Tts;
using Android.Speech;
using System.Xml.Serialization;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;
using Android.Util;
using PCLStorage;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Java.Util.Concurrent;
using Android.Gms.Ads;
using Microsoft.Xna.Framework.GamerServices;
using PCLCrypto;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame with the elapsed time in seconds. Every velocity here is scaled by
        /// delta, so dx and dy are tiles per second, and player_acc * delta * 0.3 is the shared
        /// gravity step. The cloud shows that this step lowers dy: launched with dy 12.5, it rises
        /// and then falls back below startPosY.
        /// </summary>
        private void objectAI(float delta)
        {
            //disable all fallen objects
            for (int a = 0; a < objects.Length; a++)
            {
                // positiony is the bottom edge, so the object is hidden once its top has passed
                // below y 0. Type 3 is left out, so a cloud is never hidden by this test.
                if (objects[a].visible && objects[a].typ != 3 && objects[a].positiony < -objects[a].height)
                {
                    objects[a].visible = false;
                }
            }
            //special object behaviors
            for (int a = 0; a < objects.Length; a++)
            {
                // Hit objects get only this animation. The per-type behaviour further down skips
                // anything with hit set.
                if (objects[a].visible && objects[a].hit)
                {
                    // A kill frame with a running animTimer means fade out, except that type 38
                    // takes this path only while it still has energy. Everything else, including a
                    // type 38 at zero energy, goes to the tumbling branch below.
                    if (objects[a].killFrame != 0 && objects[a].animTimer != 0f && (objects[a].typ != 38 || objects[a].energy > 0f))
                    {
                        // animTimer counts down in seconds. Nothing visible changes until it drops
                        // below 1, so the last second is the fade.
                        objects[a].animTimer -= delta;
                        if (objects[a].animTimer < 1f)
                        {
                            // Type 38 does not fade. It waits until the timer goes negative and
                            // then recovers.
                            if (objects[a].typ == 38)
                            {
                                if (objects[a].animTimer < 0f)
                                {
                                    // Clearing hit returns the object to normal AI on the next
                                    // frame. Each recovery costs one energy, so an object with
                                    // energy 3 recovers from three hits and tumbles away on the
                                    // fourth.
                                    objects[a].hit = false;
                                    // Stopping dx makes the object start again from rest, because
                                    // type 38's walking code builds its speed back up toward the
                                    // player.
                                    objects[a].energy -= 1;
                                    objects[a].dx = 0;
                                }
                            }
                            else if (objects[a].animTimer > 0f)
                            {
                                // Opacity follows the remaining time linearly. For example, 0.5 s
                                // left gives 127.5 and 0.1 s gives 25.5.
                                objects[a].opacity = objects[a].animTimer / 1f * 255f;
                            }
                            else
                            {
                                // Reached once the timer is at or below zero, which ends the fade.
                                objects[a].visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Objects without a kill frame are drawn upside down and fall under the
                        // same reduced gravity, with no tile collision, until they leave the
                        // bottom of the map.
                        objects[a].flipY = true;
                        objects[a].dy += player_acc * delta * 0.3f;
                        objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                        if (objects[a].positiony < -objects[a].height)
                        {
                            objects[a].visible = false;
                        }
                    }
                }
            }
            // Per-type behaviour runs only in this game state. The hit animation and the
            // fallen-object check above run in every state.
            if (gamestate == 1)
            {
                for (int a = 0; a < objects.Length; a++)
                {
                    if (objects[a].visible && !objects[a].hit)
                    {
                        // Records the y position before this frame's movement changes it.
                        objects[a].oldPosY = objects[a].positiony;
                        if (objects[a].typ == 2)
                        {
                            //sparky
                            float newX = objects[a].positionx + objects[a].dx * delta;
                            // Side probes sample at 10% and 90% of the height. This keeps the
                            // floor under the feet and a ceiling at head level from counting as a
                            // wall.
                            float lowerY = objects[a].positiony + objects[a].height * 0.1f;
                            float upperY = objects[a].positiony + objects[a].height * 0.9f;
                            int tileX;
                            if (objects[a].dx > 0f)
                            {
                                // Moving right, the leading edge is taken 1.5 tiles past
                                // positionx. For example, newX 10.2 probes column 11, while moving
                                // left the same position probes column 10.
                                tileX = (int)(newX + 1.5f);
                            }
                            else
                            {
                                tileX = (int)newX;
                            }
                            // World y is turned into a tile row counted from the top. With
                            // mapHeight 20 and lowerY 3.1, the row is (int)16.9 = 16.
                            int y = (int)((float)mapHeight - lowerY);
                            int y2 = (int)((float)mapHeight - upperY);
                            // A solid tile at either sample height turns the object round. It does
                            // not move on that frame, so it cannot step into the wall.
                            if (getTileGID(tileX, y, 1) != 0 || getTileGID(tileX, y2, 1) != 0)
                            {
                                // After reversing, flipX is set true when the new direction is
                                // left and false when it is right, so the sprite faces the way it
                                // now travels.
                                objects[a].dx = objects[a].dx * -1f;
                                if (objects[a].dx < 0f)
                                {
                                    objects[a].flipX = true;
                                }
                                else
                                {
                                    objects[a].flipX = false;
                                }
                            }
                            else
                            {
                                // Only horizontal motion is applied. This type ignores gravity and
                                // keeps its height.
                                objects[a].positionx = newX;
                                objects[a].positiony = objects[a].positiony;
                            }
                        }
                        else if (objects[a].typ == 3)
                        {
                            //cloud
                            if (objects[a].status == 0)
                            {
                                // Status 0 is a plain ballistic arc under the reduced gravity. It
                                // continues until the cloud drops below its resting height.
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                if (objects[a].positiony < objects[a].startPosY)
                                {
                                    // Falling past startPosY hands over to the braking phase.
                                    objects[a].status = 1;
                                }
                            }
                            else if (objects[a].status == 1)
                            {
                                // This pushes dy upward at 0.7 times the gravity step. The fall
                                // slows, turns around and carries the cloud back up past
                                // startPosY.
                                objects[a].dy -= player_acc * delta * 0.7f;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                if (objects[a].positiony > objects[a].startPosY)
                                {
                                    // The cloud is snapped back to its resting height and
                                    // relaunched with a fixed upward speed of 12.5, so the two
                                    // phases repeat indefinitely.
                                    objects[a].positiony = objects[a].startPosY;
                                    objects[a].dy = 12.5f;
                                    objects[a].status = 0;
                                }
                            }
                            // The sprite is drawn the right way up while the cloud rises and
                            // flipped while it falls.
                            if (objects[a].dy > 0f)
                            {
                                objects[a].flipY = false;
                            }
                            else
                            {
                                objects[a].flipY = true;
                            }
                        }
                        else if (objects[a].typ == 15)
                        {
                            //cloud2
                            float newX = objects[a].positionx + objects[a].dx * delta;
                            // Height follows a sine of the new x around startPosY, one tile in
                            // amplitude, with a horizontal period of 4π ≈ 12.6 tiles. At newX = π
                            // the cloud sits at startPosY + 1.
                            float newY = objects[a].startPosY + (float)Math.Sin((double)(newX / 2f));
                            float lowerY = newY + objects[a].height * 0.1f;
                            float upperY = newY + objects[a].height * 0.9f;
                            int tileX;
                            if (objects[a].dx > 0f)
                            {
                                tileX = (int)(newX + 1.5f);
                            }
                            else
                            {
                                tileX = (int)newX;
                            }
                            int y = (int)((float)mapHeight - lowerY);
                            int y2 = (int)((float)mapHeight - upperY);
                            // Wall probing uses the wave height rather than the current height,
                            // because that is where the cloud would be after the move.
                            if (getTileGID(tileX, y, 1) != 0 || getTileGID(tileX, y2, 1) != 0)
                            {
                                objects[a].dx = objects[a].dx * -1f;
                                if (objects[a].dx < 0f)
                                {
                                    objects[a].flipX = true;
                                }
                                else
                                {
                                    objects[a].flipX = false;
                                }
                            }
                            else
                            {
                                objects[a].positionx = newX;
                                // Both coordinates are taken from the new point, so y moves only
                                // when x does. A bounce frame leaves the cloud in place.
                                objects[a].positiony = newY;
                            }
                        }
                        else if (objects[a].typ == 24 && endbossActive)
                        {
                            //security robot
                            float distanceX = imagePlayer.positionx - objects[a].positionx;
                            // A jump starts when the player is within 10 tiles horizontally and
                            // the robot is neither already airborne (1) nor disabled (10). The
                            // landed status 2 allows another jump straight away.
                            if ((double)Math.Abs(distanceX) < 10.0 && objects[a].status != 1 && objects[a].status != 10)
                            {
                                objects[a].status = 1;
                                // Launch speed is fixed, but horizontal speed is half the signed
                                // gap. A player 6 tiles to the right gives dx 3, so the robot
                                // lands roughly where the player stood.
                                objects[a].dy = 10.7f;
                                objects[a].dx = distanceX * 0.5f;
                            }
                            // Airborne: gravity applies, then horizontal motion is checked against
                            // a wall at mid-height.
                            if (objects[a].status == 1)
                            {
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                float midY = objects[a].positiony + objects[a].height * 0.5f;
                                float newX = objects[a].positionx + objects[a].dx * delta;
                                int x;
                                if (objects[a].dx > 0f)
                                {
                                    // Moving right, the probe sits 4 tiles ahead of positionx, far
                                    // wider than the 1.5 used for the small walkers.
                                    x = (int)(newX + 4f);
                                }
                                else
                                {
                                    x = (int)newX;
                                }
                                int y = (int)((float)mapHeight - midY);
                                if (getTileGID(x, y, 1) != 0)
                                {
                                    // Hitting a wall only cancels horizontal speed. The robot
                                    // keeps falling straight down.
                                    objects[a].dx = 0f;
                                }
                                else
                                {
                                    objects[a].positionx = newX;
                                }
                            }
                            // Disabled robots drop under gravity with no horizontal movement.
                            if (objects[a].status == 10)
                            {
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            }
                            // startPosY acts as the robot's floor, so no tile check is made when
                            // landing.
                            if (objects[a].positiony < objects[a].startPosY)
                            {
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].startPosY;
                                if (objects[a].status == 1)
                                {
                                    // Landing ends a jump and puts the robot back in the ready
                                    // state.
                                    objects[a].status = 2;
                                }
                                if (objects[a].status == 10)
                                {
                                    // The disabled countdown only runs while the robot is on its
                                    // floor.
                                    objects[a].disappearTimer -= delta;
                                    if (objects[a].disappearTimer < 0f)
                                    {
                                        // Going back to status 1 with no upward speed leaves the
                                        // robot at its floor. On the next frame it lands and
                                        // returns to status 2.
                                        objects[a].status = 1;
                                    }
                                }
                            }
                        }
                        else if (objects[a].typ == 25 && endbossActive)
                        {
                            //security robot cannon
                            if (objects[a].status == 10)
                            {
                                //moving down
                                objects[a].dy += player_acc * delta * 0.3f;
                                // While disabled, the cannon sinks under gravity down to startPosY
                                // and stays there until disappearTimer runs out.
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                objects[a].disappearTimer -= delta;
                                if (objects[a].disappearTimer < 0f)
                                {
                                    // checkpointID 8 is above the 7 threshold below, so the
                                    // recovered cannon first climbs back to startPosY + 5 before
                                    // patrolling again.
                                    objects[a].checkpointID = 8;
                                    objects[a].status = 1;
                                }
                                if (objects[a].positiony < objects[a].startPosY)
                                {
                                    objects[a].positionx = objects[a].positionx;
                                    objects[a].positiony = objects[a].startPosY;
                                }
                            }
                            else
                            {
                                // The patrol runs back and forth within 8 tiles either side of
                                // startPosX. Each turn increments checkpointID, which sequences
                                // the vertical motion.
                                objects[a].positionx = objects[a].positionx + objects[a].dx * delta;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                if ((double)objects[a].dx < 0.0 && objects[a].positionx < objects[a].startPosX - 8f)
                                {
                                    objects[a].checkpointID++;
                                    objects[a].dx = -objects[a].dx;
                                }
                                if ((double)objects[a].dx > 0.0 && objects[a].positionx > objects[a].startPosX + 8f)
                                {
                                    objects[a].checkpointID++;
                                    objects[a].dx = -objects[a].dx;
                                }
                                // After two turns the cannon sinks toward startPosY + 1. From the
                                // eighth turn it rises instead, because the later check overrides
                                // this one.
                                if (objects[a].checkpointID > 1)
                                {
                                    objects[a].dy = -1.79f;
                                }
                                if (objects[a].checkpointID > 7)
                                {
                                    objects[a].dy = 1.79f;
                                }
                                // Sinking stops one tile above startPosY. Since dy is reset here
                                // after the move, the cannon holds that height while further turns
                                // are counted.
                                if ((double)objects[a].dy < 0.0 && objects[a].positiony < objects[a].startPosY + 1f)
                                {
                                    objects[a].dy = 0f;
                                }
                                // Reaching the top clears the turn count, which starts a new
                                // cycle: two turns high, then low until turn 8.
                                if ((double)objects[a].dy > 0.0 && objects[a].positiony > objects[a].startPosY + 5f)
                                {
                                    objects[a].dy = 0f;
                                    objects[a].checkpointID = 0;
                                }
                                // While patrolling, disappearTimer is reused as a fire timer.
                                // Every 0.75 s a type 28 spark is dropped from the cannon's
                                // centre.
                                objects[a].disappearTimer += delta;
                                if (objects[a].disappearTimer > 0.75f)
                                {
                                    newObject(28, objects[a].positionx + objects[a].width * 0.5f, objects[a].positiony + objects[a].height * 0.5f);
                                    objects[a].disappearTimer = 0f;
                                }
                            }
                        }
                        else if (objects[a].typ == 26 && endbossActive && !imagePlayer.hit)
                        {
                            //turret on top of endboss
                            if (objects[a].status == 10)
                            {
                                //disabled
                                objects[a].disappearTimer -= delta;
                                // typ2 set while disabled marks that the next volley after
                                // recovery should include the extra third shot.
                                objects[a].typ2 = 1;
                                if (objects[a].disappearTimer < 0f)
                                {
                                    // Setting the timer to 2 makes it pass the 2 s threshold on
                                    // the next active frame. A recovered turret therefore fires at
                                    // once.
                                    objects[a].status = 0;
                                    objects[a].disappearTimer = 2f;
                                }
                            }
                            else
                            {
                                // The turret slides at constant speed |dx| toward the player's x,
                                // changing direction each frame as needed.
                                objects[a].positionx = objects[a].positionx + objects[a].dx * delta;
                                if (objects[a].positionx < imagePlayer.positionx)
                                {
                                    objects[a].dx = Math.Abs(objects[a].dx);
                                }
                                else
                                {
                                    objects[a].dx = -Math.Abs(objects[a].dx);
                                }
                                objects[a].disappearTimer += delta;
                                // A volley is fired every 2 s, then the timer is reset at the end
                                // of this block.
                                if (objects[a].disappearTimer > 2f)
                                {
                                    float x2 = objects[a].positionx;
                                    if (objects[a].dx > 0f)
                                    {
                                        // The shots leave from whichever side the turret is moving
                                        // toward.
                                        x2 = objects[a].positionx + objects[a].width;
                                    }
                                    int shotIndex = newObject(29, x2, objects[a].positiony + objects[a].height * 0.2f);
                                    // The first shot's horizontal speed equals the gap to the
                                    // player, capped at ±8. A gap of 12 gives 8, and a gap of -3
                                    // gives -3.
                                    objects[shotIndex].dx = (imagePlayer.positionx - objects[a].positionx) * 1f;
                                    if (objects[shotIndex].dx > 8f)
                                    {
                                        objects[shotIndex].dx = 8f;
                                    }
                                    if (objects[shotIndex].dx < -8f)
                                    {
                                        objects[shotIndex].dx = -8f;
                                    }
                                    // The shot is given a small upward speed. As a type 29 it then
                                    // falls under gravity, so it flies in a shallow arc.
                                    objects[shotIndex].dy = 2.7f;
                                    // The second shot starts lower on the turret, uses 0.9 times
                                    // the gap capped at ±6, and gets a steeper lob of 6.
                                    shotIndex = newObject(29, x2, objects[a].positiony + objects[a].height * 0.5f);
                                    objects[shotIndex].dx = (imagePlayer.positionx - objects[a].positionx) * 0.9f;
                                    if (objects[shotIndex].dx > 6f)
                                    {
                                        objects[shotIndex].dx = 6f;
                                    }
                                    if (objects[shotIndex].dx < -6f)
                                    {
                                        objects[shotIndex].dx = -6f;
                                    }
                                    objects[shotIndex].dy = 6f;
                                    // The extra shot fires only once after each recovery, since
                                    // typ2 is cleared here. It goes almost straight up: dx is 0.1
                                    // times the gap capped at ±0.5, and dy is 10.
                                    if (objects[a].typ2 == 1)
                                    {
                                        objects[a].typ2 = 0;
                                        shotIndex = newObject(29, objects[a].positionx + objects[a].width * 0.5f, objects[a].positiony + objects[a].height * 0.5f);
                                        objects[shotIndex].dx = (imagePlayer.positionx - objects[a].positionx) * 0.1f;
                                        if (objects[shotIndex].dx > 0.5f)
                                        {
                                            objects[shotIndex].dx = 0.5f;
                                        }
                                        if (objects[shotIndex].dx < -0.5f)
                                        {
                                            objects[shotIndex].dx = -0.5f;
                                        }
                                        objects[shotIndex].dy = 10f;
                                    }
                                    objects[a].disappearTimer = 0f;
                                }
                            }
                        }
                        else if (objects[a].typ == 27 && endbossActive)
                        {
                            //arrow
                            if (objects[a].status == 10)
                            {
                                // While disabled, the arrow falls. Whenever it is below startPosY,
                                // dy is cleared before the move, so startPosY is its floor.
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].disappearTimer -= delta;
                                if (objects[a].positiony < objects[a].startPosY)
                                {
                                    objects[a].dy = 0f;
                                }
                                if (objects[a].disappearTimer < 0f)
                                {
                                    // When the disabled time ends, the arrow rises at 3.5 and
                                    // returns to tracking in status 0.
                                    objects[a].dy = 3.5f;
                                    objects[a].status = 0;
                                }
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            }
                            else if (objects[a].status == 1)
                            {
                                // Status 1 is the plunge started below. It moves only vertically,
                                // and after 1.5 s it starts climbing back up.
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                objects[a].disappearTimer += delta;
                                if (objects[a].disappearTimer > 1.5f)
                                {
                                    objects[a].dy = 3.5f;
                                    objects[a].status = 0;
                                }
                                // The plunge stops one tile below startPosY, where the arrow hangs
                                // until the 1.5 s are up.
                                if ((double)objects[a].dy < 0.0 && objects[a].positiony < objects[a].startPosY - 1f)
                                {
                                    objects[a].dy = 0f;
                                }
                            }
                            else
                            {
                                // Status 0 tracks the player at constant |dx| while rising at the
                                // speed set on entry.
                                objects[a].positionx = objects[a].positionx + objects[a].dx * delta;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                if (objects[a].positionx < imagePlayer.positionx)
                                {
                                    objects[a].dx = Math.Abs(objects[a].dx);
                                }
                                else
                                {
                                    objects[a].dx = -Math.Abs(objects[a].dx);
                                }
                                // Once the arrow is within one tile of the player's x, it plunges
                                // at 7.15 downward and restarts its timer.
                                if (objects[a].positionx > imagePlayer.positionx - 1f && objects[a].positionx < imagePlayer.positionx + 1f)
                                {
                                    objects[a].dy = -7.15f;
                                    objects[a].disappearTimer = 0f;
                                    objects[a].status = 1;
                                }
                                // The climb stops five tiles above startPosY, where the arrow
                                // keeps hovering and tracking.
                                if ((double)objects[a].dy > 0.0 && objects[a].positiony > objects[a].startPosY + 5f)
                                {
                                    objects[a].dy = 0f;
                                }
                            }
                        }
                        else if (objects[a].typ == 28)
                        {
                            //spark down
                            objects[a].dy += player_acc * delta * 0.3f;
                            objects[a].positionx = objects[a].positionx;
                            // Only vertical motion under gravity; no tile collision is checked.
                            objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            // This is hidden at y below 0, not at -height like the general check,
                            // so sparks disappear as soon as they cross the bottom edge.
                            if (objects[a].positiony < 0f)
                            {
                                objects[a].visible = false;
                            }
                        }
                        else if (objects[a].typ == 29)
                        {
                            //spark normal
                            objects[a].dy += player_acc * delta * 0.3f;
                            // Shots spawned with a dx and an upward dy trace a parabola. They pass
                            // through tiles and vanish below y 0.
                            objects[a].positionx = objects[a].positionx + objects[a].dx * delta;
                            objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            if (objects[a].positiony < 0f)
                            {
                                objects[a].visible = false;
                            }
                        }
                        else if (objects[a].typ == 17)
                        {
                            //fish
                            objects[a].dy += player_acc * delta * 0.3f;
                            // The fish is always under gravity. status is reset to 0 every frame
                            // and set to 1 only while the player is within 4 tiles.
                            objects[a].positionx = objects[a].positionx;
                            objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            objects[a].status = 0;
                            if ((double)Math.Abs(imagePlayer.positionx - objects[a].positionx) < 4.0)
                            {
                                // While the player is near, each landing at startPosY immediately
                                // relaunches the fish at 8.15, so it keeps jumping.
                                objects[a].status = 1;
                                if (objects[a].positiony < objects[a].startPosY)
                                {
                                    objects[a].positionx = objects[a].positionx;
                                    objects[a].positiony = objects[a].startPosY;
                                    objects[a].dy = 8.15f;
                                }
                            }
                            else if (objects[a].positiony < objects[a].startPosY)
                            {
                                // With the player away, the fish falls back and rests at
                                // startPosY.
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].startPosY;
                            }
                            // dx is only set to ±1 toward the player. This branch never adds it to
                            // positionx.
                            if (objects[a].positionx < imagePlayer.positionx)
                            {
                                objects[a].dx = 1f;
                            }
                            else
                            {
                                objects[a].dx = -1f;
                            }
                        }
                        // This starts a second if-chain, so these types are handled here after
                        // passing through the first chain unmatched.
                        if (objects[a].typ == 4 || objects[a].typ == 7 || objects[a].typ == 8 || objects[a].typ == 31)
                        {
                            float newX = objects[a].positionx + objects[a].dx * delta;
                            float midY = objects[a].positiony + objects[a].height * 0.5f;
                            // footY lies 20% of the height below the bottom edge, which puts it
                            // inside the ground tile beneath the object.
                            float footY = objects[a].positiony - objects[a].height * 0.2f;
                            float frontX = (float)(newX + 0.75);
                            // Both probes sit 0.75 tiles past newX in either direction, so the
                            // branches below assign the same values.
                            float checkX = (float)(newX + 0.75);
                            if (objects[a].dx > 0f)
                            {
                                frontX = (float)(newX + 0.75);
                                checkX = (float)(newX + 0.75);
                            }
                            else
                            {
                                frontX = (float)(newX + 0.75);
                                checkX = (float)(newX + 0.75);
                            }
                            float tileY = (float)mapHeight - midY;
                            float footTileY = (float)mapHeight - footY;
                            // When the ground tiles one column to either side of the foot probe
                            // are both empty, the object is over a gap. It stops, keeps its speed
                            // in limitX1, and starts to fall with dy -1.
                            if (objects[a].dx != 0f && getTileGID(checkX - 1f, footTileY, 1) == 0 && getTileGID(checkX + 1f, footTileY, 1) == 0)
                            {
                                objects[a].limitX1 = objects[a].dx;
                                objects[a].dx = 0f;
                                objects[a].dy = -1f;
                            }
                            else if (getTileGID(checkX, footTileY, 1) == 0 || (objects[a].dx > 0f && (getTileGID(frontX + 1f, tileY, 1) != 0 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2Edge && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2LevelTile)) || (objects[a].dx < 0f && (getTileGID(frontX - 0.5f, tileY, 1) != 0 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2 + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2Edge + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2LevelTile + 1)))
                            {
                                objects[a].dx = objects[a].dx * -1f;
                                if (objects[a].dx < 0f)
                                {
                                    objects[a].flipX = true;
                                }
                                else
                                {
                                    objects[a].flipX = false;
                                }
                            }
                            else
                            {
                                // After the move, the object is fitted to the ground surface.
                                // tileY is the row just above the bottom edge, and the 0.01 keeps
                                // a bottom edge lying exactly on a tile line from counting as that
                                // row.
                                objects[a].positionx = newX;
                                tileY = (float)mapHeight - objects[a].positiony - 0.01f;
                                // A non-zero tile at foot level means the object has walked into a
                                // slope, so it is lifted onto it.
                                if (getTileGID2(frontX, tileY, 1) != 0)
                                {
                                    tileY = (float)Math.Ceiling((double)tileY) - 0.01f;
                                    getTileGID(frontX, tileY, 1);
                                    // Example: with mapHeight 20 and positiony 5.3, tileY is
                                    // 14.69, becomes 14.99 after the ceiling, truncates to 14, and
                                    // gives positiony 6 minus tileDiffY.
                                    objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                }
                                else if (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope1 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope1 + 7 || (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope2 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope2 + 1))
                                {
                                    // Continuing the example: 15.69 becomes 15.99 and truncates to
                                    // 15, so positiony becomes 5 minus tileDiffY.
                                    tileY = (float)Math.Ceiling((double)(tileY + 1f)) - 0.01f;
                                    getTileGID(frontX, tileY, 1);
                                    objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                }
                                else if (objects[a].positiony - (int)Math.Floor((double)objects[a].positiony) < 0.02f)
                                {
                                    // On flat ground, a bottom edge that is less than 0.02 above a
                                    // whole number is rounded down to it. For example, 5.015
                                    // becomes 5.
                                    objects[a].positiony = (int)Math.Floor((double)objects[a].positiony);
                                }
                            }
                            // A negative dy means the object is falling from a ledge. Horizontal
                            // motion is zero until it lands.
                            if (objects[a].dy < 0f)
                            {
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                midY = objects[a].positiony;
                                frontX = (int)(objects[a].positionx + 0.5f);
                                // The column under the centre, (int)(x + 0.5), and the row
                                // containing the bottom edge are checked for a landing tile.
                                tileY = (int)((float)mapHeight - midY);
                                if (getTileGID(frontX, tileY, 1) != 0)
                                {
                                    objects[a].positionx = objects[a].positionx;
                                    // The object is placed on top of the tile it reached. With
                                    // mapHeight 20 and positiony 4.8, the row is 15 and positiony
                                    // becomes 5.
                                    objects[a].positiony = (float)mapHeight - tileY;
                                    objects[a].dy = 0f;
                                    // The walking speed saved at the ledge is restored, so the
                                    // object carries on in its old direction.
                                    objects[a].dx = objects[a].limitX1;
                                }
                            }
                        }
                        else if (objects[a].typ == 38)
                        {
                            // This follows the same probe, ledge and slope logic as the walkers
                            // above, but blocked movement stops it instead of turning it round.
                            float newX = objects[a].positionx + objects[a].dx * delta;
                            float midY = objects[a].positiony + objects[a].height * 0.5f;
                            float footY = objects[a].positiony - objects[a].height * 0.2f;
                            float frontX = (float)(newX + 0.75);
                            float checkX = (float)(newX + 0.75);
                            if (objects[a].dx > 0f)
                            {
                                frontX = (float)(newX + 0.75);
                                checkX = (float)(newX + 0.75);
                            }
                            else
                            {
                                frontX = (float)(newX + 0.75);
                                checkX = (float)(newX + 0.75);
                            }
                            float tileY = (float)mapHeight - midY;
                            float footTileY = (float)mapHeight - footY;
                            if (objects[a].dx != 0f && getTileGID(checkX - 1f, footTileY, 1) == 0 && getTileGID(checkX + 1f, footTileY, 1) == 0)
                            {
                                objects[a].limitX1 = objects[a].dx;
                                objects[a].dx = 0f;
                                objects[a].dy = -1f;
                            }
                            else if (getTileGID(checkX, footTileY, 1) == 0 || (objects[a].dx > 0f && (getTileGID(frontX + 1f, tileY, 1) != 0 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2Edge && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2LevelTile)) || (objects[a].dx < 0f && (getTileGID(frontX - 0.5f, tileY, 1) != 0 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2 + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2Edge + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2LevelTile + 1)))
                            {
                                // A wall or a missing floor stops the object, and the steering
                                // below then builds speed toward the player again.
                                objects[a].dx = 0f;
                                if (objects[a].dx < 0f)
                                {
                                    objects[a].flipX = true;
                                }
                                else
                                {
                                    objects[a].flipX = false;
                                }
                            }
                            else
                            {
                                objects[a].positionx = newX;
                                tileY = (float)mapHeight - objects[a].positiony - 0.01f;
                                if (getTileGID2(frontX, tileY, 1) != 0)
                                {
                                    tileY = (float)Math.Ceiling((double)tileY) - 0.01f;
                                    getTileGID(frontX, tileY, 1);
                                    objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                }
                                else if (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope1 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope1 + 7 || (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope2 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope2 + 1))
                                {
                                    tileY = (float)Math.Ceiling((double)(tileY + 1f)) - 0.01f;
                                    getTileGID(frontX, tileY, 1);
                                    objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                }
                                else if (objects[a].positiony - (int)Math.Floor((double)objects[a].positiony) < 0.02f)
                                {
                                    objects[a].positiony = (int)Math.Floor((double)objects[a].positiony);
                                }
                            }
                            // Speed changes by 1.5 tiles/s every second toward the player, capped
                            // at ±5. Starting from rest, it takes 2 s to reach 3 and about 3.3 s
                            // to reach the cap.
                            if (objects[a].positionx < imagePlayer.positionx)
                            {
                                objects[a].dx += delta * 1.5f;
                                if (objects[a].dx > 5f)
                                {
                                    objects[a].dx = 5f;
                                }
                            }
                            else
                            {
                                objects[a].dx -= delta * 1.5f;
                                if (objects[a].dx < -5f)
                                {
                                    objects[a].dx = -5f;
                                }
                            }
                            // The fall from a ledge matches the walkers. Landing restores the
                            // speed kept in limitX1.
                            if (objects[a].dy < 0f)
                            {
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                midY = objects[a].positiony;
                                frontX = (int)(objects[a].positionx + 0.5f);
                                tileY = (int)((float)mapHeight - midY);
                                if (getTileGID(frontX, tileY, 1) != 0)
                                {
                                    objects[a].positionx = objects[a].positionx;
                                    objects[a].positiony = (float)mapHeight - tileY;
                                    objects[a].dy = 0f;
                                    objects[a].dx = objects[a].limitX1;
                                }
                            }
                        }
                        else if (objects[a].typ == 16)
                        {
                            //thwomp //bee
                            if (objects[a].dx != 0f && (double)Math.Abs(imagePlayer.positionx - objects[a].positionx) < 15.0)
                            {
                                float newX = objects[a].positionx + objects[a].dx * delta;
                                float midY = objects[a].positiony + objects[a].height * 0.5f;
                                float frontX;
                                if (objects[a].dx > 0f)
                                {
                                    frontX = (float)(newX + 0.75);
                                }
                                else
                                {
                                    frontX = (float)(newX + 0.75);
                                }
                                float tileY = (float)mapHeight - midY;
                                // Only walls turn it round; there is no foot probe, so gaps are
                                // found by the separate check after the move.
                                if ((objects[a].dx > 0f && (getTileGID(frontX + 1f, tileY, 1) != 0 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2 && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2Edge && getTileGID(frontX + 1f, tileY, 1) != const_IDSlope2LevelTile)) || (objects[a].dx < 0f && (getTileGID(frontX - 0.5f, tileY, 1) != 0 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2 + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2Edge + 1 && getTileGID(frontX - 0.5f, tileY, 1) != const_IDSlope2LevelTile + 1)))
                                {
                                    objects[a].dx = objects[a].dx * -1f;
                                    if (objects[a].dx < 0f)
                                    {
                                        objects[a].flipX = true;
                                    }
                                    else
                                    {
                                        objects[a].flipX = false;
                                    }
                                }
                                else
                                {
                                    objects[a].positionx = newX;
                                    tileY = (float)mapHeight - objects[a].positiony - 0.01f;
                                    if (getTileGID2(frontX, tileY, 1) != 0)
                                    {
                                        tileY = (float)Math.Ceiling((double)tileY) - 0.01f;
                                        getTileGID(frontX, tileY, 1);
                                        objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                    }
                                    else if (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope1 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope1 + 7 || (getTileGID2(frontX, tileY + 1f, 1) >= const_IDSlope2 && getTileGID2(frontX, tileY + 1f, 1) <= const_IDSlope2 + 1))
                                    {
                                        tileY = (float)Math.Ceiling((double)(tileY + 1f)) - 0.01f;
                                        getTileGID(frontX, tileY, 1);
                                        objects[a].positiony = mapHeight - (int)tileY - tileDiffY;
                                    }
                                    else if (objects[a].positiony - (int)Math.Floor((double)objects[a].positiony) < 0.02f)
                                    {
                                        objects[a].positiony = (int)Math.Floor((double)objects[a].positiony);
                                    }
                                }
                                // The gap check looks half a height below the bottom edge, in the
                                // column of newX, moved one tile over when heading left.
                                midY = objects[a].positiony - objects[a].height * 0.5f;
                                frontX = (int)newX;
                                if (objects[a].dx < 0f)
                                {
                                    frontX += 1f;
                                }
                                tileY = (float)((int)((float)mapHeight - midY));
                                // An empty tile there starts a fall, keeping the walking speed in
                                // limitX1 until landing.
                                if (getTileGID2((int)frontX, (int)tileY, 1) == 0)
                                {
                                    objects[a].limitX1 = objects[a].dx;
                                    objects[a].dx = 0f;
                                    objects[a].dy = -1f;
                                }
                            }
                            else if (objects[a].dy < 0f)
                            {
                                objects[a].dy += player_acc * delta * 0.3f;
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                float footY = objects[a].positiony;
                                int x = (int)(objects[a].positionx + 0.5f);
                                int tileY = (int)(mapHeight - footY);
                                if (getTileGID(x, tileY, 1) != 0)
                                {
                                    objects[a].positionx = objects[a].positionx;
                                    // The object lands on top of the row it fell into, and the
                                    // speed kept in limitX1 is restored.
                                    objects[a].positiony = mapHeight - tileY;
                                    objects[a].dy = 0f;
                                    objects[a].dx = objects[a].limitX1;
                                }
                            }
                        }
                        else if (objects[a].isCollectableItem)
                        {
                            // Status 0 rises at 3.57 tiles/s out of its spawn point. With a height
                            // of 1, it climbs one tile in about 0.28 s and then starts moving
                            // right.
                            if (objects[a].status == 0)
                            {
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].positiony + delta * 3.57f;
                                if (objects[a].positiony > objects[a].startPosY + objects[a].height)
                                {
                                    objects[a].positiony = objects[a].startPosY + objects[a].height;
                                    objects[a].dx = 1f;
                                    objects[a].status = 1;
                                }
                            }
                            else if (objects[a].status == 1)
                            {
                                if (objects[a].dx != 0f)
                                {
                                    // The position is moved first, at 1.43 times dx, and the
                                    // probes below look a further dx * delta ahead of that.
                                    objects[a].positionx = objects[a].positionx + objects[a].dx * delta * 1.43f;
                                    objects[a].positiony = objects[a].positiony;
                                    float newX = objects[a].positionx + objects[a].dx * delta;
                                    float checkY = objects[a].positiony + objects[a].height * 0.5f;
                                    int x;
                                    if (objects[a].dx > 0f)
                                    {
                                        x = (int)(newX + 1.5f);
                                    }
                                    else
                                    {
                                        x = (int)newX;
                                    }
                                    int y = (int)((float)mapHeight - checkY);
                                    // A solid tile ahead at mid-height reverses the item. No flipX
                                    // is set here.
                                    if (getTileGID(x, y, 1) != 0)
                                    {
                                        objects[a].dx = -objects[a].dx;
                                    }
                                    // The gap check looks half a height below the bottom edge, one
                                    // column over when moving left. An empty tile there starts a
                                    // fall.
                                    checkY = objects[a].positiony - objects[a].height * 0.5f;
                                    x = (int)newX;
                                    if (objects[a].dx < 0f)
                                    {
                                        x++;
                                    }
                                    y = (int)((float)mapHeight - checkY);
                                    if (getTileGID(x, y, 1) == 0)
                                    {
                                        objects[a].limitX1 = objects[a].dx;
                                        objects[a].dx = 0f;
                                        objects[a].dy = -1f;
                                    }
                                }
                                else if (objects[a].dy < 0f)
                                {
                                    // This is the same ledge fall as the walkers; landing gives
                                    // back the speed kept in limitX1.
                                    objects[a].dy += player_acc * delta * 0.3f;
                                    objects[a].positionx = objects[a].positionx;
                                    objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                                    float footY = objects[a].positiony;
                                    int x = (int)(objects[a].positionx + 0.5f);
                                    int tileY = (int)(mapHeight - footY);
                                    if (getTileGID(x, tileY, 1) != 0)
                                    {
                                        objects[a].positionx = objects[a].positionx;
                                        objects[a].positiony = mapHeight - tileY;
                                        objects[a].dy = 0f;
                                        objects[a].dx = objects[a].limitX1;
                                    }
                                }
                            }
                        }
                        else if (objects[a].typ == 9)
                        {
                            //moving platform
                            if (objects[a].dy != 0f)
                            {
                                objects[a].positionx = objects[a].positionx;
                                objects[a].positiony = objects[a].positiony + delta * 1.8f * objects[a].dy;
                                // The position is not clamped when it passes a limit, so the
                                // platform can overshoot by up to one frame's step before turning.
                                if (objects[a].dy > 0f && objects[a].positiony > objects[a].limitY1)
                                {
                                    objects[a].dy = -objects[a].dy;
                                }
                                else if (objects[a].dy < 0f && objects[a].positiony < objects[a].limitY2)
                                {
                                    objects[a].dy = -objects[a].dy;
                                }
                            }
                            else
                            {
                                objects[a].positionx = objects[a].positionx + delta * 1.8f * objects[a].dx;
                                objects[a].positiony = objects[a].positiony;
                                // The player is carried only when standingOnPlatform holds this
                                // object's index, and only on horizontal platforms.
                                if (imagePlayer.standingOnPlatform == a)
                                {
                                    imagePlayer.positionx = imagePlayer.positionx + delta * 1.8f * objects[a].dx;
                                }
                                if (objects[a].dx > 0f && objects[a].positionx > objects[a].limitX2)
                                {
                                    objects[a].dx = -objects[a].dx;
                                }
                                else if (objects[a].dx < 0f && objects[a].positionx < objects[a].limitX1)
                                {
                                    objects[a].dx = -objects[a].dx;
                                }

                            }
                        }
                        else if (objects[a].typ == 10)
                        {
                            //ball on rope
                            objects[a].animTimer += objects[a].dx * delta;
                            if (objects[a].animTimer > 5f)
                            {
                                objects[a].animTimer = 5f;
                                objects[a].dx = -1f;
                            }
                            else if (objects[a].animTimer < 0f)
                            {
                                objects[a].animTimer = 0f;
                                objects[a].dx = 1f;
                            }

                            // The eased fraction maps the swing onto 225° to 315°, the lower
                            // quarter of a circle around the pivot at startPosX, startPosY. A
                            // fraction of 0.5 gives 270°, directly below the pivot at a depth of
                            // length.
                            float angle = EaseCubicInOutGetPercentage(objects[a].animTimer, 5f) * 90f + 225f;
                            float ropeLength = objects[a].length;
                            float newX = (float)(ropeLength * Math.Cos(DegreesToRadians(angle)) + (double)objects[a].startPosX);
                            float newY = (float)(ropeLength * Math.Sin(DegreesToRadians(angle)) + (double)objects[a].startPosY);
                            // The sprite rotation is set 90° past the rope angle and negated. For
                            // example, 270° gives -360°.
                            objects[a].degrees = -(angle + 90f);
                            // The object two slots later in the array is given the same rotation,
                            // so a ball must not sit in either of the last two slots.
                            objects[a + 2].degrees = objects[a].degrees;
                            objects[a].positionx = newX;
                            objects[a].positiony = newY;
                        }
                        else if (objects[a].typ == 30)
                        {
                            //door brick
                            objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            // After the brick has risen more than three tiles, it disappears and
                            // the doorway is filled in as tiles instead.
                            if (objects[a].startPosY + 3f < objects[a].positiony)
                            {
                                objects[a].visible = false;
                                // maxEnergy and energy give the tile column and the lowest row.
                                // Rows are counted downward, so energy - 1 and energy - 2 are the
                                // two tiles above. Because the brick is hidden, this runs only
                                // once.
                                setTileGID(objects[a].maxEnergy, objects[a].energy, 1, const_IDDoor2);
                                setTileGID(objects[a].maxEnergy, objects[a].energy - 1f, 1, const_IDDoor2);
                                setTileGID(objects[a].maxEnergy, objects[a].energy - 2f, 1, const_IDDoor2);
                            }
                        }
                        else if (objects[a].typ == 32)
                        {
                            //sparky (white) //fireball special
                            float newX = objects[a].positionx + objects[a].dx * delta;
                            float lowerY = objects[a].positiony + objects[a].height * 0.1f;
                            float upperY = objects[a].positiony + objects[a].height * 0.9f;
                            int tileX;
                            if (objects[a].dx > 0f)
                            {
                                tileX = (int)(newX + 1.5f);
                            }
                            else
                            {
                                tileX = (int)newX;
                            }
                            int y = (int)((float)mapHeight - lowerY);
                            int y2 = (int)((float)mapHeight - upperY);
                            if (getTileGID(tileX, y, 1) != 0 || getTileGID(tileX, y2, 1) != 0)
                            {
                                objects[a].dx = objects[a].dx * -1f;
                                if (objects[a].dx < 0f)
                                {
                                    objects[a].flipX = true;
                                }
                                else
                                {
                                    objects[a].flipX = false;
                                }
                            }
                            else
                            {
                                objects[a].positionx = newX;
                                objects[a].positiony = objects[a].positiony;
                            }
                        }
                        else if (objects[a].typ == 33)
                        {
                            //water wave enemy
                            float newY = objects[a].positiony + objects[a].dy * delta;
                            // The probes sit 30% of the width either side of positionx, and the
                            // row tested is the one the object is moving into.
                            float leftX = objects[a].positionx - objects[a].width * 0.3f;
                            float rightX = objects[a].positionx + objects[a].width * 0.3f;
                            int tileY;
                            if (objects[a].dy > 0f)
                            {
                                // Moving up, the row two tiles above the new y is tested; moving
                                // down, one tile above. With mapHeight 20 and newY 3.4 going up,
                                // that is row 20 - 5 = 15.
                                tileY = mapHeight - (int)(newY + 2f);
                            }
                            else
                            {
                                tileY = mapHeight - (int)(newY + 1f);
                            }
                            int x = (int)leftX;
                            int x2 = (int)rightX;
                            // The object turns back on any solid layer-1 tile, or when either
                            // probe's layer-2 tile is not water. This keeps it inside a water
                            // column.
                            if (getTileGID(x, tileY, 1) != 0 || getTileGID(x2, tileY, 1) != 0 || getTileGID(x, tileY, 2) != const_IDWater || getTileGID(x2, tileY, 2) != const_IDWater)
                            {
                                objects[a].dy = objects[a].dy * -1f;
                            }
                            else
                            {
                                objects[a].positiony = newY;
                            }
                        }
                        else if (objects[a].typ == 34)
                        {
                            //plasma shot
                            float newX = objects[a].positionx - objects[a].dx * delta;
                            float lowerY = objects[a].positiony + objects[a].height * 0.1f;
                            float upperY = objects[a].positiony + objects[a].height * 0.9f;
                            int x = (int)newX;
                            int y = (int)((float)mapHeight - lowerY);
                            int y2 = (int)((float)mapHeight - upperY);
                            if (getTileGID(x, y, 1) != 0 || getTileGID(x, y2, 1) != 0)
                            {
                                objects[a].visible = false;
                            }
                            else
                            {
                                objects[a].positionx = newX;
                                objects[a].positiony = objects[a].positiony;
                            }
                        }
                        else if (objects[a].typ == 35)
                        {
                            //sparky plasma carrier
                            objects[a].dx -= delta;
                            // The difference is signed, so the test holds whenever the player is
                            // to the right as well as up to 15 tiles to the left. A shot is then
                            // fired 0.2 below the carrier and the reload is set to 2 s.
                            if (objects[a].positionx - imagePlayer.positionx < 15f && objects[a].dx < 0f)
                            {
                                newObject(34, objects[a].positionx, objects[a].positiony - 0.2f);
                                objects[a].dx = 2f;
                            }
                        }
                        else if (objects[a].typ == 36)
                        {
                            //plasma launcher
                            objects[a].positiony = objects[a].positiony + objects[a].dy * delta;
                            // The launcher bobs around startPosY. Beyond 1.5 tiles either way it
                            // accelerates back at 2 tiles/s², with speed capped at ±2.5, so it
                            // swings up and down past its rest height.
                            if (objects[a].positiony > objects[a].startPosY + 1.5f)
                            {
                                objects[a].dy -= 2f * delta;
                                if (objects[a].dy < -2.5f)
                                {
                                    objects[a].dy = -2.5f;
                                }
                            }
                            else if (objects[a].positiony < objects[a].startPosY - 1.5f)
                            {
                                objects[a].dy += 2f * delta;
                                if (objects[a].dy > 2.5f)
                                {
                                    objects[a].dy = 2.5f;
                                }
                            }
                            // The sprite is mirrored so that it always faces the player.
                            if (objects[a].positionx > imagePlayer.positionx)
                            {
                                objects[a].flipX = true;
                            }
                            else
                            {
                                // The rotation advances by 100° per second for each unit of dx, so
                                // a negative dx spins the other way.
                                objects[a].flipX = false;
                            }
                        }
                        else if (objects[a].typ == 40)
                        {
                            //propeller
                            objects[a].degrees += delta * 100f * objects[a].dx;
                        }
                    }
                }
            }
        }
    }
}
