/*
 * Picks the texture set for the current world and stores it in the shared sprite fields that the
 * rest of the game draws from. It also sets the numeric IDs that the other partial parts of Game1
 * compare against. The work runs as one method: clamp worldType, load the world's backgrounds,
 * tiles, particles and objects, load its clouds, read the decoration width, then assign the ID
 * constants. It has to run after Content and mCanvasHeight are ready, and after mSpriteTiles,
 * mSpriteParticles, mSpriteObjects and mSpriteClouds are allocated, because it only fills slots in
 * those arrays and never creates them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// Each world branch is a separate if rather than an else-if chain. Because the branches
        /// test distinct values, at most one of them runs. Values above 6 match no branch, so every
        /// texture slot keeps whatever it held before, yet the cloud loop and the decoration width
        /// still run. Only a few slots are written: particle rows 0, 1 and 4, plus row 7 for worlds
        /// 4 to 6, and object slot [8,0] and row 17.
        /// </summary>
        void setLevelParameters()
        {
            // Zero or any negative value is forced to world 1, so an unset worldType still loads a
            // full texture set. For example, worldType -3 becomes 1 and loads the World01 assets.
            if(worldType <= 0 ) { worldType = 1; } //for cheking if the world is preset

		    // The factor is reset on every call before any branch runs. Without the reset, a 2.0
		    // left over from an earlier small-canvas load would carry into a world that loads the
		    // full-size second background.
		    scaleFactorBackground2 = 1.0f;
		    if(worldType == 1)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World01_BG_01");
                // Canvases 1024 or taller get the full-size second background. Shorter ones, such
                // as 768, take the "small" texture and set the factor to 2.0 instead. The same
                // test and pairing repeat in every world branch.
                if (mCanvasHeight >= 1024 )
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World01_BG_02");
                } else
                {
                    // The factor is set only in this small-texture path, so it stays 1.0 whenever
                    // the full-size texture is loaded.
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World01_BG_02small");
                }

			    // Slot 0 holds the world's tileset and slot 1 its decoration sheet. Only world 2
			    // has its own decoration sheet; every other world loads World_01_Decor into slot
			    // 1.
			    mSpriteTiles[0] = Content.Load<Texture2D>("tileset1");
                mSpriteTiles[1] = Content.Load<Texture2D>("World_01_Decor");

			    // Worlds 1 to 3 load the same unsuffixed pieces into particle rows 0, 1 and 4.
			    // Rows 0 and 1 get four frames each and row 4 gets three, so code that reads row 4
			    // must not expect a fourth frame here.
			    mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1");
			    mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2");
			    mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3");
			    mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4");
			    mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1");
			    mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2");
			    mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3");
			    mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4");
                mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1");
			    mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2");
			    mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3");

			    // Object slot [8,0] takes a single texture. From world 3 onward it uses a
			    // world-specific variant, and world 5 reuses the world-4 one.
			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1");

			    // Object row 17 is filled with five frames, indexes 0 to 4. World 3 alone swaps
			    // these for the "-world1" variants.
			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5");
		    }
		    // Apart from its own background, tileset and decoration sheet, world 2 loads exactly
		    // the same particle and object textures as world 1.
		    if(worldType == 2)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World02_BG_01");
                if (mCanvasHeight >= 1024)
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World02_BG_02");
                }
                else
                {
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World02_BG_02small");
                }

                mSpriteTiles[0] = Content.Load<Texture2D>("tileset2");
                mSpriteTiles[1] = Content.Load<Texture2D>("World_02_Decor");

			    mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1");
			    mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2");
			    mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3");
			    mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4");
			    mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1");
			    mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2");
			    mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3");
			    mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4");
			    mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1");
			    mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2");
			    mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3");

			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1");

			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5");
		    }

		    if(worldType == 3)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World03_BG_01");
                if (mCanvasHeight >= 1024)
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World03_BG_02");
                }
                else
                {
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World03_BG_02small");
                }
                mSpriteTiles[0] = Content.Load<Texture2D>("tileset3");
                // World 3 reuses the world-1 decoration sheet, so decorationWidth comes out the
                // same as for world 1.
                mSpriteTiles[1] = Content.Load<Texture2D>("World_01_Decor");

			    mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1");
			    mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2");
			    mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3");
			    mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4");
			    mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1");
			    mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2");
			    mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3");
			    mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4");
			    mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1");
			    mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2");
			    mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3");

			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1-world3");

			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1-world1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2-world1");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3-world1");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4-world1");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5-world1");

		    }
		    if(worldType == 4)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World04_BG_01");
                if (mCanvasHeight >= 1024)
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World04_BG_02");
                }
                else
                {
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World04_BG_02small");
                }
			    mSpriteTiles[0] = Content.Load<Texture2D>("tileset4");
			    mSpriteTiles[1] = Content.Load<Texture2D>("World_01_Decor");

                // Worlds 4 to 6 are the only ones that fill particle row 7, with three frames. In
                // worlds 1 to 3 that row is not touched by this method.
                mSpriteParticles[7, 0] = Content.Load<Texture2D>("World02_Particle_01");
                mSpriteParticles[7, 1] = Content.Load<Texture2D>("World02_Particle_02");
                mSpriteParticles[7, 2] = Content.Load<Texture2D>("World02_Particle_03");

                // World 4 swaps rows 0 and 4 for "-world2" variants but keeps the shared row-1
                // pieces.
                mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1-world2");
                mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2-world2");
                mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3-world2");
                mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4-world2");

                mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1");
                mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2");
                mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3");
                mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4");

                mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1-world2");
                mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2-world2");
                mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3-world2");

			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1-world4");

			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5");
		    }
		    if(worldType == 5)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World05_BG_01");
                if (mCanvasHeight >= 1024)
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World05_BG_02");
                }
                else
                {
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World05_BG_02small");
                }
                mSpriteTiles[0] = Content.Load<Texture2D>("tileset5");
                mSpriteTiles[1] = Content.Load<Texture2D>("World_01_Decor");

                mSpriteParticles[7, 0] = Content.Load<Texture2D>("World02_Particle_01");
                mSpriteParticles[7, 1] = Content.Load<Texture2D>("World02_Particle_02");
                mSpriteParticles[7, 2] = Content.Load<Texture2D>("World02_Particle_03");

                // World 5 uses its own "-world5" variants for all three particle rows, 0, 1 and 4.
                mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1-world5");
                mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2-world5");
                mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3-world5");
                mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4-world5");

                mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1-world5");
                mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2-world5");
                mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3-world5");
                mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4-world5");

                mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1-world5");
                mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2-world5");
                mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3-world5");

			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1-world4");

			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5");
		    }
		    if(worldType == 6)
		    {
			    mSpriteBackground1 = Content.Load<Texture2D>("World06_BG_01");
                if (mCanvasHeight >= 1024)
                {
                    mSpriteBackground2 = Content.Load<Texture2D>("World06_BG_02");
                }
                else
                {
                    scaleFactorBackground2 = 2.0f;
                    mSpriteBackground2 = Content.Load<Texture2D>("World06_BG_02small");
                }

                mSpriteTiles[0] = Content.Load<Texture2D>("tileset6");
                mSpriteTiles[1] = Content.Load<Texture2D>("World_01_Decor");

                mSpriteParticles[7, 0] = Content.Load<Texture2D>("World02_Particle_01");
                mSpriteParticles[7, 1] = Content.Load<Texture2D>("World02_Particle_02");
                mSpriteParticles[7, 2] = Content.Load<Texture2D>("World02_Particle_03");

                // World 6 follows the world-5 layout with "-world6" variants, and it has its own
                // texture for object slot [8,0].
                mSpriteParticles[0, 0] = Content.Load<Texture2D>("piece1-1-world6");
                mSpriteParticles[0, 1] = Content.Load<Texture2D>("piece1-2-world6");
                mSpriteParticles[0, 2] = Content.Load<Texture2D>("piece1-3-world6");
                mSpriteParticles[0, 3] = Content.Load<Texture2D>("piece1-4-world6");

                mSpriteParticles[1, 0] = Content.Load<Texture2D>("piece2-1-world6");
                mSpriteParticles[1, 1] = Content.Load<Texture2D>("piece2-2-world6");
                mSpriteParticles[1, 2] = Content.Load<Texture2D>("piece2-3-world6");
                mSpriteParticles[1, 3] = Content.Load<Texture2D>("piece2-4-world6");

                mSpriteParticles[4, 0] = Content.Load<Texture2D>("piece5-1-world6");
                mSpriteParticles[4, 1] = Content.Load<Texture2D>("piece5-2-world6");
                mSpriteParticles[4, 2] = Content.Load<Texture2D>("piece5-3-world6");

			    mSpriteObjects[8, 0] = Content.Load<Texture2D>("object9-1-world6");

			    mSpriteObjects[17, 0] = Content.Load<Texture2D>("object18-1");
			    mSpriteObjects[17, 1] = Content.Load<Texture2D>("object18-2");
			    mSpriteObjects[17, 2] = Content.Load<Texture2D>("object18-3");
			    mSpriteObjects[17, 3] = Content.Load<Texture2D>("object18-4");
			    mSpriteObjects[17, 4] = Content.Load<Texture2D>("object18-5");
		    }

            //Load the clouds
		    for(int i=0; i<5; i++)
		    {
			    // The asset name is built by string concatenation with a fixed "0" before both
			    // numbers. For worldType 3 and i = 0 this gives "World03_Cloud_01", and i runs up
			    // to 4 for "_Cloud_05". The loop runs for any worldType, including values that
			    // matched no branch above.
			    mSpriteClouds[i] = Content.Load<Texture2D>("World0" + worldType + "_Cloud_0" + (i+1));
		    }

            // Get decoration width
            decorationWidth = mSpriteTiles[1].Width;


	    // These IDs are assigned on every call and after all the texture work, and none of them
	    // depends on worldType, so every world gets the same numbers. Code that tests tile or
	    // object IDs should read these fields, not literal values.
	    const_IDPlatform      = 5;
        const_IDPlatformVert  = 16;
        const_IDPlatformHoriz = 17;
        const_IDJewel      = 45;
        const_IDSnail      = 58;
        const_IDCroc       = 46;
        const_IDBee        = 57;
        const_IDFish       = 56;
        const_IDCrab       = 48;
        const_IDFastEnemy  = 49;
        const_IDJumper     = 50;
        const_IDPoisonBug  = 51;
        const_IDHedgehog   = 47;
        const_IDSpikeBoard = 27;
        const_IDSingleStone = 40;
        const_IDSpikeball  = 28;
        const_IDHinge      = 29;
        const_IDCheckpoint = 30;
        // The first/last pairs bound inclusive-looking spans: 89 to 98 here and 59 to 63 for
        // water. Changing one end of a pair without the other changes which IDs fall inside the
        // span.
        const_firstStarBlock = 89;
        const_lastStarBlock = 98; 
        const_firstWater   = 59;
        const_lastWater    = 63;
        const_IDWater      = 38;
        const_IDBridge     = 39;
        const_IDLeftWall   = 13;
        const_IDRightWall  = 12;
        const_IDStoneblock = 67;
        const_IDFire       = 31;
        const_IDDisappearingTile1 = 68;
        const_IDDisappearingTile2 = 33;
        const_IDDisappearingTile3 = 44;
        const_IDDisappearingTile4 = 55;
        const_IDSlope1     = 69;
        const_IDSlope2     = 53;
        const_IDSlope2Edge = 64;
        const_IDSlope2LevelTile = 2;
        //Power ups
        const_IDStoneShield    = 122;
        // The three power-up IDs, 100, 111 and 122, are spaced eleven apart.
        const_IDStoneFireHelmet = 111;
        const_IDStoneFastShoes = 100;
        //End bosses
        const_IDEndBoss1       = 18;
        // Four end-boss IDs are set: 18, 19 and 20 in sequence, and 9 for the fourth.
        const_IDEndBoss2       = 19;
        const_IDEndBoss3       = 20;
        const_IDEndBoss4       = 9;
        //Goal
        const_IDDoor1          = 32;
        // The two door IDs, 32 and 43, are separate values. Any check for reaching the goal has to
        // test both fields.
        const_IDDoor2          = 43;
        const_IDJellyFish      = 78;
        const_IDBlueFish       = 52;
        const_IDArmadillo      = 41;
        const_IDStatue         = 10;
        const_IDBeeVert     = 66;
        const_IDTimeBonus     = 77;
        const_IDMole = 79;
        const_IDFireball = 88;
        const_IDFirebowl = 42;

        }
    }
}
