/*
 * Holds the mutable state of one on-screen game object as public fields with no behaviour of its
 * own, so other code reads and writes them directly: position and velocity, animation, power-ups,
 * collision bounds, energy and grid placement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Crocs_World_Construction_Kit
{
    class sprite
    {
        /// <summary>
        /// Sets position and velocity to zero explicitly, while every other field keeps its C#
        /// default of 0, false or an all-zero struct.
        /// </summary>
        public sprite()
        {
            positionx = 0;
            positiony = 0;
            dx = 0;
            dy = 0;
        }

        public float positionx, positiony, dx, dy;
        public int typ, typ2, mode, status;
        public bool lockJump;
        public float limitX1, limitX2, limitY1, limitY2;
        public float velX;
        public bool hit;
        public float animTimer,animFrame;
        public bool animMirror;
        public int animDelta;
        public float height, width;
        public int numberFrames;
        /// <summary>
        /// All four ability flags start false, since the constructor leaves them at their default.
        /// </summary>
        public bool hasHelmet, hasFireHelmet, hasSpecialShot, hasInvincibleShield;
        public float degrees;
        public int degreesStart;
        public float startPosX, startPosY;
        public float length;
		public bool killsPlayer, isCircle, canBeShot;
        public int standingOnPlatform;
        public float invincibleTimer;
        public float deltaCenterPositionx, deltaCenterPositiony;
        public bool isCollectableItem;
        public float oldPosY;
        public int dataIndex;
        public bool visible;
        public bool flipX, flipY;
        public float opacity;
		public float anchorPointx, anchorPointy;
        public float frameRate;
		public int killFrame;
        public int layer;
        public bool canBeJumpedOn;
        public float disappearTimer;
        public int checkpointID;
        public bool isOnSlope;
        public float energy, maxEnergy;
        public bool isEndBoss;
        public int numberFramesWalk, numberFramesIdle, numberFramesJump, numberFramesSwim;
        public float bubbleTimer;
        public int gridX, gridY, tileID;
        public int saveX, saveY;
        /// <summary>
        /// Rectangle is a struct, so these start as empty rectangles rather than null and need no
        /// allocation before use.
        /// </summary>
        public Rectangle rectAdjustLeft, rectAdjustRight, rectAdjustUp, rectAdjustDown, rectAdjustOption;
    }
}
