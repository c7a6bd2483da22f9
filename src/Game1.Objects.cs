/*
 * Creates level objects in a fixed pool and supplies the game's shared helpers: aligned and
 * shadowed text, framed boxes, music control, settings persistence, sprite-sheet lookup and the
 * editor grid. newObject reuses the first invisible slot of the objects array. It fills that slot
 * with defaults and then with per-type values, sizing each object from its texture in
 * mSpriteObjects in tile units via scaleFactor and tileWidthNew. saveData and loadData mirror each
 * other through settings.xml in PCLStorage local storage; saveData reads levelSelect and
 * ratingsTupel, so loadData or other setup must have filled them first. The drawing helpers call
 * spriteBatch.Draw or DrawString, which XNA accepts only between Begin and End.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using PCLStorage;
#endregion

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Spawns one object of the given type at a tile position and returns its slot index in
        /// objects. type must be at least 1, because its texture is read from mSpriteObjects[type -
        /// 1, 0] before the switch. An object given no explicit size by its case takes its size
        /// from that texture.
        /// </summary>
        int newObject(int type, float posX, float posY)
        {
            int arrayPosition = 0;
            // Linear search for the first slot whose visible flag is false, so invisible objects
            // count as free and are overwritten.
            while (objects[arrayPosition].visible == true)
            {
                arrayPosition++;
                // When every slot is visible, the index is clamped to the last slot and that slot
                // is overwritten instead of the search running past the array.
                if (arrayPosition >= objects.Length)
                {
                    arrayPosition = objects.Length - 1;
                    break;
                }
            }

            // A fresh sprite replaces whatever was in the slot, so no state from an earlier object
            // survives except what the fields below set.
            objects[arrayPosition] = new sprite();
            objects[arrayPosition].typ = type;
            objects[arrayPosition].anchorPointx = 0.0f;
            objects[arrayPosition].anchorPointy = 0.0f;
            objects[arrayPosition].killsPlayer = true;
            objects[arrayPosition].killFrame = 0;
            // Texture size converted to tile units, e.g. a 256-pixel-wide texture with scaleFactor
            // 1 and tileWidthNew 128 gives width 2.0; integer Width times float scaleFactor keeps
            // the division in floating point.
            objects[arrayPosition].width = mSpriteObjects[type - 1, 0].Width * scaleFactor / tileWidthNew;
            objects[arrayPosition].height = mSpriteObjects[type - 1, 0].Height * scaleFactor / tileWidthNew;
            objects[arrayPosition].isCircle = false;
            objects[arrayPosition].canBeShot = true;
            objects[arrayPosition].canBeJumpedOn = true;
            objects[arrayPosition].isCollectableItem = false;
            objects[arrayPosition].visible = true;
            objects[arrayPosition].animDelta = 1;
            objects[arrayPosition].animMirror = false;
            objects[arrayPosition].hit = false;
            // This second assignment overrides the 0.0 set a few lines above, so the default
            // vertical anchor is 1.0.
            objects[arrayPosition].anchorPointy = 1.0f;
            objects[arrayPosition].layer = 2;
            objects[arrayPosition].energy = 1;
            objects[arrayPosition].maxEnergy = 1;
            objects[arrayPosition].isEndBoss = false;
            // Defaults shared by every type; each case below overrides only what differs. Types 14
            // and 39, and any number above 40, have no case and keep exactly these defaults.
            objects[arrayPosition].frameRate = 0.2f;

            switch(type)
            {
                // Crocodile: harmless and not shootable, on layer 1 with circle collision. The
                // collision centre is the middle of its box, half the width and half the height.
                case 1: // krokodil
                    objects[arrayPosition].numberFrames = 11;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].frameRate = 0.08f;
                    
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].layer = 1;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f;
                    break;
                case 2: // birdie
                    objects[arrayPosition].numberFrames = 4;
                    objects[arrayPosition].dx = 3.5f;
                    objects[arrayPosition].frameRate = 0.02f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 3: // fish
                    objects[arrayPosition].numberFrames = 8;
                    objects[arrayPosition].layer = 1;
                    
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    // The fish moves only vertically. startPosY records where it spawned, so
                    // motion code elsewhere has a base height to return to.
                    objects[arrayPosition].dy = 12.5f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    // Raised by its own height, so the object sits above the given row instead of
                    // hanging from it.
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    break;
                case 4: // angry tomato
                    objects[arrayPosition].numberFrames = 7;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].frameRate = 0.1f;
                    // killFrame is set to the frame count here and for the snail; most other types
                    // keep the default 0.
                    objects[arrayPosition].killFrame = 7;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].animMirror = true;
                    break;
                // Score pickup; types 5, 6, 20, 21, 22 and 23 share this same setup. Each is a
                // harmless, unshootable collectable raised by its height, with startPosY kept and
                // status reset to 0.
                case 5: // score
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 6: // coin
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 7: // angry cloud
                    objects[arrayPosition].numberFrames = 8;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 8: // snail
                    objects[arrayPosition].numberFrames = 9;
                    // Snail speed is twice the common 0.89, i.e. 1.78.
                    objects[arrayPosition].dx = 0.89f*2.0f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].killFrame = 9;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 9: // gold coin
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].killsPlayer = false;
                    break;
                case 10: // star
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].layer = 3;
                    // The star is anchored at its centre and drawn on layer 3. Its collision
                    // circle centre sits a tenth of its height above the anchor.
                    objects[arrayPosition].anchorPointx = 0.5f;
                    objects[arrayPosition].anchorPointy = 0.5f;
                    objects[arrayPosition].dx = 1.0f;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].deltaCenterPositionx = 0.0f;
                    objects[arrayPosition].deltaCenterPositiony = -objects[arrayPosition].height * 0.1f;
                    break;
                case 11: // explode
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].layer = 3;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].canBeShot = false;
                    break;
                case 12: // needle
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].anchorPointx = 0.5f;
                    objects[arrayPosition].anchorPointy = 0.0f;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    break;
                case 13: // checkpoint
                    objects[arrayPosition].numberFrames = 1;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].frameRate = 0.3f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    // The checkpoint takes the current counterCheckpoint value as its ID. The
                    // counter is only read here, so the caller must advance it between
                    // checkpoints.
                    objects[arrayPosition].checkpointID = counterCheckpoint;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    break;
                case 15: // bat
                    objects[arrayPosition].numberFrames = 4;
                    objects[arrayPosition].dx = 3.57f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    break;
                case 16: // angry walrus
                    objects[arrayPosition].numberFrames = 6;
                    objects[arrayPosition].dx = -3.57f;
                    // limitX1 stores the walrus's initial speed, -3.57, alongside dx.
                    objects[arrayPosition].limitX1 = objects[arrayPosition].dx;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 17: // big fish
                    objects[arrayPosition].numberFrames = 8;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].animMirror = true;
                    break;
                case 18: // sparkle
                    objects[arrayPosition].numberFrames = 5;
                    // Random starting frame in [0, 5), so a group of sparkles spawned together
                    // does not animate in lockstep.
                    objects[arrayPosition].animFrame = (float)(generator.NextDouble() * 5.0);
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f;
                    break;
                case 19: // blocker for sliding
                    objects[arrayPosition].numberFrames = 0;
                    // Fixed 1.0 by 1.2 size replaces the texture-derived width and height set
                    // above.
                    objects[arrayPosition].width = 1.0f;
                    objects[arrayPosition].height = 1.2f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].killsPlayer = false;
                    break;
                case 20: // red 100 points
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 21: // blue 1500
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 22: // green 2500
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 23: // gold 10000
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY - objects[arrayPosition].height;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isCollectableItem = true;
                    break;
                case 24: // shark boss
                    objects[arrayPosition].numberFrames = 4;
                    objects[arrayPosition].animMirror = true;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    // End boss with 7 hit points. maxEnergy copies energy so a later ratio of
                    // energy to maxEnergy starts at 1.
                    objects[arrayPosition].isEndBoss = true;
                    objects[arrayPosition].energy = 7.0f;
                    objects[arrayPosition].maxEnergy = objects[arrayPosition].energy;
                    break;
                case 25: // pirate boss
                    objects[arrayPosition].numberFrames = 4;
                    objects[arrayPosition].dx = 2.68f;
                    objects[arrayPosition].dy = 1.79f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    // Unlike the shark, this boss also records startPosX, giving horizontal
                    // movement code an origin as well as a vertical one.
                    objects[arrayPosition].startPosX = objects[arrayPosition].positionx;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isEndBoss = true;
                    objects[arrayPosition].energy = 5.0f;
                    objects[arrayPosition].maxEnergy = objects[arrayPosition].energy;
                    break;
                case 26: // angry sun boss
                    objects[arrayPosition].numberFrames = 10;
                    objects[arrayPosition].animMirror = true;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isEndBoss = true;
                    objects[arrayPosition].energy = 7;
                    objects[arrayPosition].maxEnergy = objects[arrayPosition].energy;
                    break;
                case 27: // octopus boss
                    objects[arrayPosition].numberFrames = 8;
                    objects[arrayPosition].dx = 2.68f;
                    objects[arrayPosition].dy = 3.57f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].status = 0;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].startPosX = objects[arrayPosition].positionx;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].isEndBoss = true;
                    objects[arrayPosition].energy = 5;
                    objects[arrayPosition].maxEnergy = objects[arrayPosition].energy;
                    break;
                case 28: // star of protection
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].dy = 0.0f;
                    objects[arrayPosition].frameRate = 0.05f;
                    objects[arrayPosition].killsPlayer = true;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f;
                    break;
                case 29: // multiply diving
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].dy = 0.0f;
                    objects[arrayPosition].frameRate = 0.05f;
                    objects[arrayPosition].killsPlayer = true;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f;                    
                    break;
                case 30: // jump pad
                    objects[arrayPosition].numberFrames = 0;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].dy = 3.57f;
                    objects[arrayPosition].layer = 1;
                    objects[arrayPosition].positionx = posX;
                    // The jump pad sits one whole tile above posY rather than being raised by its
                    // texture height. It also takes counterCheckpoint as its checkpointID.
                    objects[arrayPosition].positiony = posY - 1;
                    objects[arrayPosition].startPosY = objects[arrayPosition].positiony;
                    objects[arrayPosition].checkpointID = counterCheckpoint;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].canBeJumpedOn = false;
                    break;
                case 31: // boss urchin:
                    objects[arrayPosition].numberFrames = 8;
                    objects[arrayPosition].dx = 2.89f;
                    objects[arrayPosition].frameRate = 0.05f;
                    objects[arrayPosition].canBeJumpedOn = true;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 32: // boss queen swan:
                    objects[arrayPosition].numberFrames = 5;
                    objects[arrayPosition].animMirror = true;
                    objects[arrayPosition].dx = 1.5f;
                    objects[arrayPosition].layer = 1;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                // Type 33 has a circle collision centred in its box, vertical speed 0.89 and layer
                // 1, and it cannot be jumped on.
                case 33:
                    objects[arrayPosition].numberFrames = 11;
                    objects[arrayPosition].animMirror = true;
                    objects[arrayPosition].dy = 0.89f;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f;
                    objects[arrayPosition].layer = 1;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 34: // message bubble
                    objects[arrayPosition].numberFrames = 1;
                    objects[arrayPosition].dx = 10.0f;
                    objects[arrayPosition].canBeJumpedOn = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 35: // tree
                    objects[arrayPosition].dx = 2;
                    // This tree is shifted half a tile right instead of left. Without a
                    // numberFrames assignment it keeps whatever a new sprite holds.
                    objects[arrayPosition].positionx = posX + 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    break;
                case 36: // malc
                    objects[arrayPosition].numberFrames = 4;
                    objects[arrayPosition].dy = 2.5f;
                    objects[arrayPosition].frameRate = 0.02f;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    // startPosY is set from posY directly, which equals positiony here because no
                    // height offset is applied.
                    objects[arrayPosition].startPosY = posY;
                    break;
                case 37: // tree
                    objects[arrayPosition].numberFrames = 3;
                    objects[arrayPosition].dx = 0.0f;
                    objects[arrayPosition].animMirror = true;
                    objects[arrayPosition].frameRate = 0.2f;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].layer = 1;
                    objects[arrayPosition].isCircle = true;
                    objects[arrayPosition].canBeShot = false;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].deltaCenterPositionx = objects[arrayPosition].width * 0.5f;
                    objects[arrayPosition].deltaCenterPositiony = objects[arrayPosition].height * 0.5f; 
                    break;
                case 38: // angry cloud
                    objects[arrayPosition].numberFrames = 7;
                    objects[arrayPosition].dx = 0.89f;
                    objects[arrayPosition].frameRate = 0.1f;
                    // Energy is raised to 2 while maxEnergy keeps the default 1. killFrame is 8
                    // with 7 frames.
                    objects[arrayPosition].energy = 2;
                    objects[arrayPosition].killFrame = 8;
                    objects[arrayPosition].positionx = posX - 0.5f;
                    objects[arrayPosition].positiony = posY;
                    break;
                case 40: // bubble
                    objects[arrayPosition].numberFrames = 1;
                    objects[arrayPosition].dx = 1.0f;
                    // The bubble is the only type here that sets length.
                    objects[arrayPosition].length = 4.0f;
                    objects[arrayPosition].frameRate = 0.1f;
                    objects[arrayPosition].positionx = posX;
                    objects[arrayPosition].positiony = posY;
                    objects[arrayPosition].canBeJumpedOn = false;
                    objects[arrayPosition].killsPlayer = false;
                    objects[arrayPosition].canBeShot = false;
                    break;
            }

            // Any type except the fish whose top lies more than one object height above row 0 is
            // spawned invisible. Such a slot counts as free for the next newObject call.
            if(objects[arrayPosition].typ != 3)
                if (objects[arrayPosition].positiony < -objects[arrayPosition].height)
                    objects[arrayPosition].visible = false;

            // Grid cell from truncating casts, e.g. posX 3.7 and posY 5.2 give gridX 3 and gridY
            // 6; gridY is one row below the given position.
            objects[arrayPosition].gridX = (int)posX;
            objects[arrayPosition].gridY = (int)posY + 1;

            // Returns the slot used, which is the last slot when the pool was full.
            return arrayPosition;
        }

        #region functions
        //drawing things for window
        public int drawText(string output, int x, int y, Color c, SpriteFont font, float scale, int maxWidth = 0)
        {
            // Callers pass a doubled scale; halving it here is common to all three text helpers.
            scale *= 0.5f;
            if (maxWidth > 0)
            {
                // Shrinks in steps of 0.05 until the text fits. For example, text 400 wide at
                // scale 1.0 becomes 0.5, giving 200 against maxWidth 150. The loop then tries 0.45
                // (180), 0.40 (160) and stops at 0.35 (140).
                while (font.MeasureString(output).X * scale > maxWidth)
                {
                    scale -= 0.05f;
                }
            }
            Vector2 textSize = font.MeasureString(output);
            // The cast binds before the multiply, so half the unscaled width is truncated and then
            // scaled. For example, width 300 at scale 0.5 puts the left edge at x - 75, centring
            // the text on x.
            int correctedPositionX = (int)(x - (int)((textSize.X) / 2) * scale);
            // With a bitmap font, a background-coloured copy is drawn first so the foreground text
            // drawn afterwards lies on top of it.
            if (bitmapFont == true)
            {
                // Background colour follows the foreground: textColor2 maps to textColorBG2,
                // textColor3 to textColorBG3, and any other colour to textColorBG1.
                Color bgColor = textColorBG1;
                if (c == textColor2)
                    bgColor = textColorBG2;
                if (c == textColor3)
                    bgColor = textColorBG3;
                correctedPositionX = (int)(x - (int)((textSize.X) / 2 - 4*scaleFactor) * scale);
                // Subtracting 4 * scaleFactor inside the half-size terms moves the copy right and
                // down by 4 * scaleFactor * scale. That shift is what makes it read as a drop
                // shadow.
                spriteBatch.DrawString(font, output, new Vector2((int)(x - (int)((textSize.X) / 2 - 4 * scaleFactor) * scale), y - (int)((textSize.Y) / 2 - 4 * scaleFactor) * scale), bgColor, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
            }
            // Foreground text centred on (x, y) using the same truncated half-size arithmetic as
            // above.
            spriteBatch.DrawString(font, output, new Vector2((int)(x - (int)((textSize.X) / 2) * scale), y - (int)((textSize.Y) / 2) * scale), c, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
                
            // Returns the left edge of the drawn text. With a bitmap font this is the shadow's
            // left edge, 4 * scaleFactor * scale to the right of the foreground.
            return correctedPositionX;
        }

        /// <summary>
        /// Draws only a frame around rect: four stretched edge textures, then four corner textures
        /// drawn last so they cover the edge ends. The interior is not filled.
        /// </summary>
        public void drawBox(Rectangle rect)
        {
            // The top edge is inset by a tenth of the top texture's scaled width on each side. For
            // example, with a 400-pixel rect, a 50-pixel texture and scaleFactor 1, it starts at X
            // + 5 and is 390 wide.
            spriteBatch.Draw(mSpriteBoxO, new Rectangle((int)(rect.X + 0.1f * mSpriteBoxO.Width * scaleFactor),
            rect.Y,
            (int)(rect.Width - 0.2f * mSpriteBoxO.Width * scaleFactor),
                            (int)(mSpriteBoxO.Height * scaleFactor)),
                            Color.White);
            // The bottom edge is placed using the lower-left corner's height, but its thickness
            // uses the top texture's height.
            spriteBatch.Draw(mSpriteBoxU, new Rectangle((int)(rect.X + 0.1f * mSpriteBoxO.Width * scaleFactor),
            (int)(rect.Y + rect.Height - mSpriteBoxLU.Height * scaleFactor),
            (int)(rect.Width - 0.2f * mSpriteBoxO.Width * scaleFactor),
            (int)(mSpriteBoxO.Height * scaleFactor)),
            Color.White);
            // The side edges are inset vertically by a tenth of the top texture's scaled height at
            // each end. Their thickness is the top texture's scaled width.
            spriteBatch.Draw(mSpriteBoxL, new Rectangle(rect.X,
            (int)(rect.Y + 0.1f * mSpriteBoxO.Height * scaleFactor),
                            (int)(mSpriteBoxO.Width * scaleFactor),
                            (int)(rect.Height - 0.2f * mSpriteBoxO.Height * scaleFactor)),
                            Color.White); 
            spriteBatch.Draw(mSpriteBoxR, new Rectangle((int)(rect.X + rect.Width - mSpriteBoxRO.Width * scaleFactor),
            (int)(rect.Y + 0.1f * mSpriteBoxO.Height * scaleFactor),
            (int)(mSpriteBoxO.Width * scaleFactor),
            (int)(rect.Height - 0.2f * mSpriteBoxO.Height * scaleFactor)),
            Color.White);

            // The corners keep their own scaled texture size and are pinned to the four corners of
            // rect.
            spriteBatch.Draw(mSpriteBoxLO, new Rectangle(rect.X,
                rect.Y,
                (int)(mSpriteBoxLO.Width * scaleFactor),
                (int)(mSpriteBoxLO.Height * scaleFactor)),
                Color.White);
            spriteBatch.Draw(mSpriteBoxRO, new Rectangle((int)(rect.X + rect.Width - mSpriteBoxRO.Width * scaleFactor),
                rect.Y,
                (int)(mSpriteBoxRO.Width * scaleFactor),
                (int)(mSpriteBoxRO.Height * scaleFactor)),
                Color.White);
            spriteBatch.Draw(mSpriteBoxLU, new Rectangle(rect.X,
                (int)(rect.Y + rect.Height - mSpriteBoxLU.Height * scaleFactor),
                (int)(mSpriteBoxLU.Width * scaleFactor),
                (int)(mSpriteBoxLU.Height * scaleFactor)),
                Color.White);
            spriteBatch.Draw(mSpriteBoxRU, new Rectangle((int)(rect.X + rect.Width - mSpriteBoxRU.Width * scaleFactor),
                (int)(rect.Y + rect.Height - mSpriteBoxRU.Height * scaleFactor),
                (int)(mSpriteBoxRU.Width * scaleFactor),
                (int)(mSpriteBoxRU.Height * scaleFactor)),
                Color.White);

        }

        /// <summary>
        /// Draws text with its left edge at x, vertically centred on y, shrinking it to fit
        /// maxWidth when that is positive.
        /// </summary>
        public void drawTextLeftAligned(string output, int x, int y, Color c, SpriteFont font, float scale, int maxWidth)
        {
            scale *= 0.5f;
            if (maxWidth > 0)
            {
                if (font.MeasureString(output).X * scale > maxWidth)
                {
                    // Rescales in one step so the width lands on maxWidth exactly. For example,
                    // text 400 wide at scale 0.5 measures 200; against maxWidth 150, scale becomes
                    // 0.5 * 150 / 200 = 0.375, and 400 * 0.375 = 150.
                    scale = scale * maxWidth / (font.MeasureString(output).X * scale);
                }
            }
            Vector2 textSize = font.MeasureString(output);

            if (bitmapFont == true)
            {
                // Only textColor2 gets its own background here; every other colour, textColor3
                // included, uses textColorBG1.
                Color bgColor = textColorBG1;
                if (c == textColor2)
                    bgColor = textColorBG2;
                // The shadow copy is shifted right and down by 4 * scaleFactor * scale.
                spriteBatch.DrawString(font, output, new Vector2((int)(x + 4 * scaleFactor * scale), y - (int)((textSize.Y) / 2 - 4 * scaleFactor) * scale), bgColor, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
            }
            // Foreground left edge sits exactly at x.
            spriteBatch.DrawString(font, output, new Vector2(x, y - (int)((textSize.Y) / 2) * scale), c, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Draws text with its right edge at x, vertically centred on y, with the same one-step
        /// shrink as the left-aligned version.
        /// </summary>
        public void drawTextRightAligned(string output, int x, int y, Color c, SpriteFont font, float scale, int maxWidth)
        {
            scale *= 0.5f;
            if (maxWidth > 0)
            {
                if (font.MeasureString(output).X * scale > maxWidth)
                {
                    // Same proportional rescale as drawTextLeftAligned: the scaled width becomes
                    // maxWidth.
                    scale = scale * maxWidth / (font.MeasureString(output).X * scale);
                }
            }
            Vector2 textSize = font.MeasureString(output);

            if (bitmapFont == true)
            {
                Color bgColor = textColorBG1;
                if (c == textColor2)
                    bgColor = textColorBG2;
                // Here the shadow offset of 4 * scaleFactor is added outside the scale multiply,
                // so it does not shrink with the text.
                spriteBatch.DrawString(font, output, new Vector2((int)(x - (int)textSize.X * scale + 4 * scaleFactor), y - (int)((textSize.Y) / 2) * scale + 4 * scaleFactor), bgColor, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
            }
            // The scaled width is subtracted from x so the text ends at x.
            spriteBatch.DrawString(font, output, new Vector2((int)(x - (int)textSize.X * scale), y - (int)((textSize.Y) / 2) * scale), c, 0.0f, new Vector2(0, 0), scale, SpriteEffects.None, 0.0f);
        }

        //sound
        void playMusic(int number)
        {
            // Every exception from the media player is swallowed, so music failing never stops the
            // game.
            try
            {
                // Plays only when the game has control of the media player and the music setting
                // mMusic is on.
                if (MediaPlayer.GameHasControl == true && mMusic == true)
                {
                    // Repeat mode is set before playback starts so the track loops.
                    MediaPlayer.IsRepeating = true;
                    // Only 1 and 2 choose a track. Any other number leaves playback as it was,
                    // with repeat mode still switched on.
                    switch (number)
                    {
                        case 1:
                            MediaPlayer.Play(music1);
                            break;
                        case 2:
                            MediaPlayer.Play(music2);
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        void stopMusic()
        {
            try
            {
                // Stops playback whenever the game has control, whatever the mMusic setting.
                // Exceptions are swallowed as in playMusic.
                if (MediaPlayer.GameHasControl == true)
                {
                    MediaPlayer.Stop();
                }
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// Returns its argument unchanged, so callers receive the same string they passed in.
        /// </summary>
        string loaderGetString(string str)
        {
            return str;
        }

        //save levelselect

        async void saveData()
        {
            // Builds a complete snapshot in settingsData, so each call rewrites the whole file.
            // The method is async void, so a caller cannot await it finishing.
            settingsData save = new settingsData();
            save.numberLevels = numberLevels;
            save.mMusic = mMusic;
            save.mSound = mSound;
            save.userID = userID;
            // Level data is flattened into parallel arrays sized levelSelect.Length, where index i
            // of each array describes the same level.
            save.levelName = new string[levelSelect.Length];
            save.levelGUID = new string[levelSelect.Length];
            save.levelUnlockedString = new string[levelSelect.Length];
            save.version = new int[levelSelect.Length];
            for (int i = 0; i < levelSelect.Length; i++)
            {
                save.levelGUID[i] = levelSelect[i].guid;
                save.levelName[i] = levelSelect[i].name;
                save.levelUnlockedString[i] = levelSelect[i].levelUnlockedString;
                save.version[i] = levelSelect[i].version;
            }
            // Each rating is copied field by field into a serializableDatatupel, the form the
            // serializer writes.
            save.ratingsTupel = new serializableDatatupel[ratingsTupel.Length];
            for (int i = 0; i < ratingsTupel.Length; i++)
            {
                save.ratingsTupel[i] = new serializableDatatupel();
                save.ratingsTupel[i].dataString = ratingsTupel[i].dataString;
                save.ratingsTupel[i].valueFloat = ratingsTupel[i].valueFloat;
                save.ratingsTupel[i].valueInt = ratingsTupel[i].valueInt;
            }
            // The file is created, or emptied if it exists, through PCLStorage before it is
            // reopened as a plain FileStream at the same path.
            IFolder rootFolder = FileSystem.Current.LocalStorage;
            await rootFolder.CreateFileAsync("settings.xml", CreationCollisionOption.ReplaceExisting);
            XmlSerializer serializer = new XmlSerializer(typeof(settingsData));
            // FileMode.Create truncates any existing content, so a shorter snapshot leaves no
            // trailing bytes from an older one.
            using (var stream = new FileStream(rootFolder.Path + "/" + "settings.xml", FileMode.Create))
            {
                        serializer.Serialize(stream, save);
                        stream.Dispose();
            }
        }

        async void loadData()
        {
            // Fixed sizes of 100 levels and 1000 ratings are allocated first. Both the copy loops
            // below and the defaults depend on these lengths.
            levelSelect = new LevelSelectClass[100];
            ratingsTupel = new datatupel[1000];
            settingsData save = new settingsData();
            
            try
            {
                    // A missing or unreadable settings.xml throws here, which sends control to the
                    // catch block and its defaults. With no await in it, the method runs to
                    // completion before returning.
                    using (FileStream filestream = new FileStream(FileSystem.Current.LocalStorage.Path + "/" + "settings.xml", FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(settingsData));
                        // DtdProcessing.Prohibit makes the reader throw on any document containing
                        // a DTD, which also leads to the defaults.
                        using (XmlReader reader = XmlReader.Create(filestream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                        {
                            save = (settingsData)serializer.Deserialize(reader);
                        }
                    }

                // Simple settings are applied before the array copies, so a later failure in the
                // loops leaves them set until the catch block overwrites them.
                mMusic = save.mMusic;
                mSound = save.mSound;
                userID = save.userID;
                numberLevels = save.numberLevels;
                // The loops read indexes 0 to 99 and 0 to 999 from the saved arrays. A file
                // holding fewer entries throws partway through, and the catch block then replaces
                // everything with defaults.
                for (int i = 0; i < levelSelect.Length; i++)
                {
                    levelSelect[i] = new LevelSelectClass();
                    levelSelect[i].name = save.levelName[i];
                    levelSelect[i].guid = save.levelGUID[i];
                    levelSelect[i].version = save.version[i];
                    levelSelect[i].levelUnlockedString = save.levelUnlockedString[i];
                }
                for (int i = 0; i < ratingsTupel.Length; i++)
                {
                    ratingsTupel[i] = new datatupel();
                    ratingsTupel[i].dataString = save.ratingsTupel[i].dataString;
                    ratingsTupel[i].valueFloat = save.ratingsTupel[i].valueFloat;
                    ratingsTupel[i].valueInt = save.ratingsTupel[i].valueInt;
                }
            }
            catch (Exception)
            {
                // Fallback for a missing or broken file: music and sound on, fresh arrays and
                // default level names. numberLevels is not touched here, so it keeps its earlier
                // value or one already read from the file.
                mMusic = true;
                mSound = true;
                // A new random identifier is generated, so each fallback run gets a different
                // userID.
                userID = Guid.NewGuid().ToString();
                ratingsTupel = new datatupel[1000];
                levelSelect = new LevelSelectClass[100];
                for (int i = 0; i < levelSelect.Length; i++)
                {
                    levelSelect[i] = new LevelSelectClass();
                    // Default names run from "Level 1" to "Level 100". Other level fields keep the
                    // values a new LevelSelectClass holds.
                    levelSelect[i].name = "Level " + (i + 1);
                }
                for (int i = 0; i < ratingsTupel.Length; i++)
                {
                    ratingsTupel[i] = new datatupel();
                    ratingsTupel[i].dataString = "";
                    ratingsTupel[i].valueFloat = 0;
                    ratingsTupel[i].valueInt = 0;
                }
            }
        }

        Rectangle getRectFromID(int id)
        {
            
            // A 128 by 128 cell in a sheet 11 cells wide. A negative id returns the cell at the
            // origin.
            Rectangle rect = new Rectangle(0, 0, 128, 128);
            if (id < 0)
                return rect;
            // IDs are 1-based and row-major. For example, id 13 gives (12 % 11) * 128 = 128 for x
            // and (12 / 11) * 128 = 128 for y, i.e. column 1, row 1.
            int x = ((id - 1) % 11) * 128;
            int y = ((id - 1) / 11) * 128;
            rect.X = x;
            rect.Y = y;
            return rect;
        }

        void drawEditorGrid()
        {
            // The flag is forced on each call, so the grid is always drawn when this method runs.
            editorShowGrid = true;
            if (editorShowGrid == true)
            {
                // Mid grey at half alpha, so the level stays visible through the lines.
                Color gridColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                int i = 0;
                while (i < mCanvasWidth) // draw vertical lines
                {
                    // Vertical lines every tileWidthNew pixels, shifted left by the scroll
                    // remainder offsetX % tileWidthNew so the grid moves with the view.
                    DrawLine(spriteBatch, new Vector2(i - (offsetX % tileWidthNew), 0), new Vector2(i - (offsetX % tileWidthNew), mCanvasHeight), 1, gridColor);
                    i += tileWidthNew;
                }
                i = 0;
                // Aligns the horizontal lines to the bottom of the canvas. For example, height 600
                // and tileWidthNew 128 give 600 % 128 = 88, so alignY is 86.
                int alignY = (mCanvasHeight % tileWidthNew) - 2;
                while (i < mCanvasHeight) // draw horizontal lines
                {
                    // Horizontal lines follow the vertical scroll remainder plus alignY, spanning
                    // the full canvas width one pixel thick.
                    DrawLine(spriteBatch, new Vector2(0, i + (offsetY % tileWidthNew) + alignY), new Vector2(mCanvasWidth, i + (offsetY % tileWidthNew) + alignY), 1, gridColor);
                    i += tileWidthNew;
                }
            }
        }
    }
}
