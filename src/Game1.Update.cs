/*
 * Sets up the game's shared state and runs its per-frame update for an MonoGame/XNA game on
 * Android. setFont picks sprite fonts and text colours from the device's language.
 * loadPlayerSprite fills the player's animation arrays for one character. initializeVars sizes the
 * canvas-dependent values, allocates every sprite pool and tile-data grid, then loads saved data.
 * Update runs once per frame on the same fields. It caps the frame delta, reads input, scrolls the
 * level menus, steers and times the player, cycles animated tiles, runs the game systems, checks
 * for the level end, and advances player and object animation frames before storing the frame
 * time.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Com.Google.Android.Gms.Ads;
using Android.Content;
using PCLCrypto;
using PCLStorage;
using Amazon;
using Android.Hardware;
using Android.Views;
using Android.App;


namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        void setFont()
        {

            // Japanese, Chinese, Greek and Russian get the "tt" font assets with coloured text
            // backgrounds, and bitmapFont is set to true. Every other language gets font1 to font3
            // in plain white.
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ||
                System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ||
                System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "el" ||
                System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru")
            {
                Font1 = Content.Load<SpriteFont>("ttfont1");
                textColor1 = Color.White;
                textColorBG1 = new Color(3, 82, 132); // blue
                bitmapFont = true;
                if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh")
                {
                    Font2 = Content.Load<SpriteFont>("ttfont2zh");
                }
                else
                {
                    Font2 = Content.Load<SpriteFont>("ttfont2");
                }
                textColor2 = new Color(205, 250, 127); // green
                textColorBG2 = new Color(20, 93, 2);
                Font3 = Content.Load<SpriteFont>("ttfont3");
                textColor3 = Color.White;
                textColorBG3 = new Color(3, 82, 132); // blue
            }
            else
            {
                textColor1 = Color.White;
                Font1 = Content.Load<SpriteFont>("font1");
                bitmapFont = false;

                textColor2 = Color.White;
                Font2 = Content.Load<SpriteFont>("font2");

                textColor3 = Color.White;
                Font3 = Content.Load<SpriteFont>("font3");

            }

            // A character missing from a SpriteFont throws when text is measured or drawn unless
            // DefaultCharacter is set. Setting it to a space on all three fonts makes unknown
            // characters render as blanks instead.
            Font1.DefaultCharacter = ' ';

            Font2.DefaultCharacter = ' ';
            // Spacing is added between characters, so -16 pulls every glyph of Font2 16 pixels
            // closer to the previous one, for whichever Font2 asset was loaded.
            Font2.Spacing = -16f;

            Font3.DefaultCharacter = ' ';
        }

        /// <summary>
        /// Loads the frame textures for character type 0, 1 or 2 and records the frame counts the
        /// animation code in Update wraps against. Type 0 only replaces the walk frames, so its
        /// idle, jump, swim and dead textures are whatever an earlier call left. Any other type
        /// loads nothing but still sets characterLoaded.
        /// </summary>
        void loadPlayerSprite(int type)
        {
            
            // Frame counts differ between characters (walk is 8 for types 0 and 1 but 13 for type
            // 2), so the animation restarts at frame 0 for the new set.
            imagePlayer.animFrame = 0;

            characterLoaded = type;
            if (type == 0)
            {
                mSpritePlayerWalk = new Texture2D[8];
                imagePlayer.numberFramesWalk = 8;
                mSpritePlayerWalk[0] = Content.Load<Texture2D>("Croc_Character_Run_0001");
                mSpritePlayerWalk[1] = Content.Load<Texture2D>("Croc_Character_Run_0002");
                mSpritePlayerWalk[2] = Content.Load<Texture2D>("Croc_Character_Run_0003");
                mSpritePlayerWalk[3] = Content.Load<Texture2D>("Croc_Character_Run_0004");
                mSpritePlayerWalk[4] = Content.Load<Texture2D>("Croc_Character_Run_0005");
                mSpritePlayerWalk[5] = Content.Load<Texture2D>("Croc_Character_Run_0006");
                mSpritePlayerWalk[6] = Content.Load<Texture2D>("Croc_Character_Run_0007");
                mSpritePlayerWalk[7] = Content.Load<Texture2D>("Croc_Character_Run_0008");
            }
            if (type == 1)
            {
                imagePlayer.numberFramesIdle = 5;
                // For types 1 and 2 each array holds twice the frame count: the first half comes
                // from the "1-" assets and the second half from the "2-" assets.
                mSpritePlayerIdle = new Texture2D[10];
                mSpritePlayerIdle[0] = Content.Load<Texture2D>("playeridle1-1");
                mSpritePlayerIdle[1] = Content.Load<Texture2D>("playeridle1-2");
                mSpritePlayerIdle[2] = Content.Load<Texture2D>("playeridle1-3");
                mSpritePlayerIdle[3] = Content.Load<Texture2D>("playeridle1-4");
                mSpritePlayerIdle[4] = Content.Load<Texture2D>("playeridle1-5");
                mSpritePlayerIdle[5] = Content.Load<Texture2D>("playeridle2-1");
                mSpritePlayerIdle[6] = Content.Load<Texture2D>("playeridle2-2");
                mSpritePlayerIdle[7] = Content.Load<Texture2D>("playeridle2-3");
                mSpritePlayerIdle[8] = Content.Load<Texture2D>("playeridle2-4");
                mSpritePlayerIdle[9] = Content.Load<Texture2D>("playeridle2-5");
                imagePlayer.numberFramesJump = 2;
                mSpritePlayerJump = new Texture2D[4];
                mSpritePlayerJump[0] = Content.Load<Texture2D>("playerjump1-1");
                mSpritePlayerJump[1] = Content.Load<Texture2D>("playerjump1-2");
                mSpritePlayerJump[2] = Content.Load<Texture2D>("playerjump2-1");
                mSpritePlayerJump[3] = Content.Load<Texture2D>("playerjump2-2");
                imagePlayer.numberFramesWalk = 8;
                mSpritePlayerWalk = new Texture2D[16];
                mSpritePlayerWalk[0] = Content.Load<Texture2D>("playerwalk1-1");
                mSpritePlayerWalk[1] = Content.Load<Texture2D>("playerwalk1-2");
                mSpritePlayerWalk[2] = Content.Load<Texture2D>("playerwalk1-3");
                mSpritePlayerWalk[3] = Content.Load<Texture2D>("playerwalk1-4");
                mSpritePlayerWalk[4] = Content.Load<Texture2D>("playerwalk1-5");
                mSpritePlayerWalk[5] = Content.Load<Texture2D>("playerwalk1-6");
                mSpritePlayerWalk[6] = Content.Load<Texture2D>("playerwalk1-7");
                mSpritePlayerWalk[7] = Content.Load<Texture2D>("playerwalk1-8");
                mSpritePlayerWalk[8] = Content.Load<Texture2D>("playerwalk2-1");
                mSpritePlayerWalk[9] = Content.Load<Texture2D>("playerwalk2-2");
                mSpritePlayerWalk[10] = Content.Load<Texture2D>("playerwalk2-3");
                mSpritePlayerWalk[11] = Content.Load<Texture2D>("playerwalk2-4");
                mSpritePlayerWalk[12] = Content.Load<Texture2D>("playerwalk2-5");
                mSpritePlayerWalk[13] = Content.Load<Texture2D>("playerwalk2-6");
                mSpritePlayerWalk[14] = Content.Load<Texture2D>("playerwalk2-7");
                mSpritePlayerWalk[15] = Content.Load<Texture2D>("playerwalk2-8");
                mSpritePlayerDead = Content.Load<Texture2D>("crocdead");
                imagePlayer.numberFramesSwim = 6;
                mSpritePlayerSwim = new Texture2D[imagePlayer.numberFramesSwim * 2];

                // Loop index i runs from 1 to numberFramesSwim to match the 1-based asset names.
                // With 6 swim frames and i = 3, slot 2 gets player1swim1-3 and slot 8 gets
                // player1swim2-3.
                for (int i = 1; i < imagePlayer.numberFramesSwim + 1; i++)
                {
                    mSpritePlayerSwim[i - 1] = Content.Load<Texture2D>("player1swim1-" + i);
                    mSpritePlayerSwim[(i - 1) + imagePlayer.numberFramesSwim] = Content.Load<Texture2D>("player1swim2-" + i);
                }
            }
            
            if (type == 2)
            {
                imagePlayer.numberFramesIdle = 8;
                mSpritePlayerIdle = new Texture2D[imagePlayer.numberFramesIdle * 2];
                // Same split layout as the swim frames: with 8 idle frames, player2idle1-1..8 fill
                // slots 0..7 and player2idle2-1..8 fill slots 8..15.
                for (int i = 1; i < imagePlayer.numberFramesIdle + 1; i++)
                {
                    mSpritePlayerIdle[i - 1] = Content.Load<Texture2D>("player2idle1-" + i);
                    mSpritePlayerIdle[(i - 1) + imagePlayer.numberFramesIdle] = Content.Load<Texture2D>("player2idle2-" + i);
                }
                imagePlayer.numberFramesJump = 2;
                mSpritePlayerJump = new Texture2D[imagePlayer.numberFramesJump * 2];
                mSpritePlayerJump[0] = Content.Load<Texture2D>("player2jump1-1");
                mSpritePlayerJump[1] = Content.Load<Texture2D>("player2jump1-2");
                mSpritePlayerJump[2] = Content.Load<Texture2D>("player2jump2-1");
                mSpritePlayerJump[3] = Content.Load<Texture2D>("player2jump2-2");
                imagePlayer.numberFramesWalk = 13;
                mSpritePlayerWalk = new Texture2D[imagePlayer.numberFramesWalk * 2];
                for (int i = 1; i < imagePlayer.numberFramesWalk + 1; i++)
                {
                    mSpritePlayerWalk[i - 1] = Content.Load<Texture2D>("player2walk1-" + i);
                    mSpritePlayerWalk[(i - 1) + imagePlayer.numberFramesWalk] = Content.Load<Texture2D>("player2walk2-" + i);
                }
                mSpritePlayerDead = Content.Load<Texture2D>("roodead");
                imagePlayer.numberFramesSwim = 6;
                mSpritePlayerSwim = new Texture2D[imagePlayer.numberFramesSwim * 2];
                for (int i = 1; i < imagePlayer.numberFramesSwim + 1; i++)
                {
                    mSpritePlayerSwim[i - 1] = Content.Load<Texture2D>("player2swim1-" + i);
                    mSpritePlayerSwim[(i - 1) + imagePlayer.numberFramesSwim] = Content.Load<Texture2D>("player2swim2-" + i);
                }


            }        
        }

        /// <summary>
        /// Builds all per-session state and must run before Update, because Update indexes objects,
        /// imagePlayer and the tile data without null checks.
        /// </summary>
        void initializeVars()
        {
            generator = new Random();


            onScreenButtons = true;

            // Canvas size is read from the current viewport, so tile size and scale below follow
            // the device's screen.
            mCanvasWidth = this.graphics.GraphicsDevice.Viewport.Width;
            mCanvasHeight = this.graphics.GraphicsDevice.Viewport.Height;

            // 13 tile rows fit the screen height. A 768-pixel-high canvas gives 768/13 = 59.07,
            // truncated to 59 pixels per tile.
            tileWidthNew = (int)(mCanvasHeight / 13f);

            // The sprite pools are fixed-size and every slot is filled with an object up front.
            // The loops in Update, such as the one over objects, read slot fields without checking
            // for null.
            shot = new sprite[10];
            for (int i = 0; i < 10; i++)
            {
                shot[i] = new sprite();
            }
            objects = new sprite[1024];
            for (int i = 0; i < objects.Length; i++)
            {
                objects[i] = new sprite();
            }

            debugObjects = new sprite[1024];
            for (int i = 0; i < debugObjects.Length; i++)
            {
                debugObjects[i] = new sprite();
            }

            // The particles array is allocated here but only filled by the loop after
            // animatedItems.
            particles = new sprite[255];
            animatedItems = new sprite[20];
            for (int i = 0; i < 20; i++)
            {
                animatedItems[i] = new sprite();
            }
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new sprite();
            }
            imagePlayer = new sprite();

            mSpriteMenuButtons = new Texture2D[50];
            mSpriteMenuIcons = new Texture2D[50];
            

            // Scale is relative to a 786-pixel-high layout: 786 gives 1.0 and 1572 gives 2.0.
            scaleFactor = (float)mCanvasHeight / 786f;

            


            rectButton = new Rectangle[100];
            rectIcon = new Rectangle[100];
            rectOnscreenButton = new Rectangle[4];
     
            // Update skips scrolling, collision and object AI whenever gamestate is 50 or more, so
            // those stay off in this starting state.
            gamestate = 100;

            waterDX = 1;

            starBlockDX = 1;

            imagePlayer.animDelta = 1;

            levelStars = new int[40];
            hiscore_world1 = new HighScoreData();
            hiscore_world2 = new HighScoreData();

            // Update subtracts elapsed seconds from adTimer each frame, so 300 here counts down
            // over five minutes of game time.
            adTimer = 300;

            // One ObjectData per map cell, MAXWIDTH by MAXHEIGHT, each created so later code can
            // read any cell directly.
            layerObjectData = new ObjectData[MAXWIDTH, MAXHEIGHT];
            for (int i = 0; i < MAXWIDTH; i++)
            {
                for (int j = 0; j < MAXHEIGHT; j++)
                {
                    layerObjectData[i, j] = new ObjectData();
                }
            }
            // Loading runs last, once the arrays and high-score holders above exist.
            loadData();
        }

        /// <summary>
        /// Per-frame update. The order matters: input is read before movement, tiles animate before
        /// collision and AI use them, and mLastTime is stored last so the next delta is measured
        /// from this frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            now = gameTime.TotalGameTime.TotalMilliseconds;
            // Caps the frame step at 50 ms. If 120 ms have passed, mLastTime becomes now - 50 and
            // mDelta is 0.05 s, so a stall cannot make objects jump far in one step.
            if ((now - mLastTime) > 50)
            {
                mLastTime = now - 50;
            }

            float mDelta = (float)((now - mLastTime) / 1000);
            adTimer = adTimer - mDelta;
            dragTime = dragTime + mDelta;

            checkInput(mDelta);

            // Menu states 3 and 6 scroll a list by dragging, but only while no message box or
            // loading screen is up.
            if ( menustate == 3 || menustate == 6 ) {
                if ( showMessageBox == 0 && !showLoadingScreen) {
                    // Clamps the offset to at least -30% of the canvas height.
                    if ( dragOffsetY < ( mCanvasHeight * -0.3f) ) {
                        dragOffsetY = mCanvasHeight * -0.3f;
                    }

                    if ( menustate == 3 ) {
                        // Stops scrolling once the last entry, levelSelect[numberLevels], is 70%
                        // of the way down the screen; the online list does the same with its last
                        // entry, the next-page button.
                        if ( dragOffsetY >  (levelSelect[numberLevels].rect.Y - mCanvasHeight * 0.7f) ) {
                            dragOffsetY = levelSelect[numberLevels].rect.Y - mCanvasHeight * 0.7f;
                        }
                    } else if ( menustate == 6 ) {
                        if ( dragOffsetY >  (levelSelectOnline[levelSelectOnline.Length-1].rect.Y - mCanvasHeight * 0.7f) ) {
                            dragOffsetY = levelSelectOnline[levelSelectOnline.Length-1].rect.Y - mCanvasHeight * 0.7f;
                        }
                    }
                    // Fling inertia: the offset moves by speed x delta x 20, and the speed decays
                    // toward zero by 2.5% of canvas height per second. On an 800-pixel canvas a
                    // speed of 40 loses 20 per second, so it stops after 2 s. Because the clamps
                    // above run first, this frame's move is only bounded on the next Update.
                    if ( dragSpeedY != 0 ) {
                        dragOffsetY = dragOffsetY + dragSpeedY * mDelta * 20f;
                        if ( dragSpeedY > 0 ) {
                            dragSpeedY = dragSpeedY - mCanvasHeight * 0.025f * mDelta;
                            if ( dragSpeedY < 0 ) {
                                dragSpeedY = 0;
                            }
                        } else {
                            dragSpeedY = dragSpeedY + mCanvasHeight * 0.025f * mDelta;
                            if ( dragSpeedY > 0 ) {
                                dragSpeedY = 0;
                            }
                        }
                    }
                }
            }

            cloudPosX = cloudPosX + mDelta * 50;

            // Horizontal acceleration only grows a speed that is already non-zero in the held
            // direction. hashButton2 goes with positive dx and hashButton1 with negative dx. Speed
            // rises at 1.5 per second up to a limit of 1.
            if (gamestate != 0)
            {
                float maxSpeed = 1;
                if (imagePlayer.dx > 0 && imagePlayer.dx < maxSpeed && hashButton2 != 0)
                {
                    imagePlayer.dx = imagePlayer.dx + mDelta * 1.5f;

                    if (imagePlayer.dx > maxSpeed)
                    {
                        imagePlayer.dx = maxSpeed;
                    }
                }
                else if (imagePlayer.dx < 0 && imagePlayer.dx > -maxSpeed && hashButton1 != 0)
                {
                    imagePlayer.dx = imagePlayer.dx - mDelta * 1.5f;

                    if (imagePlayer.dx < -maxSpeed)
                    {
                        imagePlayer.dx = -maxSpeed;
                    }
                }
                // Once the button for the current direction is released, speed falls at 4 per
                // second and is clamped at zero, so a speed of 1 stops in 0.25 s.
                if (imagePlayer.dx > 0 && hashButton2 == 0)
                {
                    imagePlayer.dx = imagePlayer.dx - mDelta * 4;

                    if (imagePlayer.dx < 0)
                    {
                        imagePlayer.dx = 0;
                    }
                }
                else if (imagePlayer.dx < 0 && hashButton1 == 0)
                {
                    imagePlayer.dx = imagePlayer.dx + mDelta * 4f;

                    if (imagePlayer.dx > 0)
                    {
                        imagePlayer.dx = 0;
                    }

                }
            }

            // The level clock only runs in gamestate 1 and stops during an end boss. At zero or
            // below, playerDieAnimation is called.
            if (gamestate == 1 && endbossActive == false)
            {
                leveltime = leveltime - mDelta;

                if (leveltime <= 0)
                {
                    playerDieAnimation();
                }
            }


            // Tile animation steps every 0.05 s, not every frame. Only the columns in view are
            // scanned: from offsetX/tileWidthNew, for one screen's width in tiles plus one extra
            // column.
            nextRubyUpdate -= mDelta;

            if (nextRubyUpdate < 0)
            {
                for (int i = (int)(offsetX / tileWidthNew); i < (offsetX / tileWidthNew) + (mCanvasWidth / tileWidthNew) + 1; i++)
                {
                    if (i < mapWidth)
                    {
                        for (int j = 0; j < mapHeight; j++)
                        {

                            // Every water tile in view on layer 2 is set to the same waterGID, so
                            // all visible water shows the same frame. waterGID is pulled back into
                            // range, with its direction flipped, only when it has overshot and a
                            // water tile is found.
                            if (getTileGID2(i, j, 2) >= const_firstWater && getTileGID2(i, j, 2) <= const_lastWater)
                            {
                                if (waterGID > const_lastWater)
                                {
                                    waterGID = const_lastWater;
                                    waterDX = waterDX * -1;
                                }
                                else if (waterGID < const_firstWater)
                                {
                                    waterGID = const_firstWater;
                                    waterDX = waterDX * -1;
                                }
                                setTileGID(i, j, 2, waterGID);
                            }
                        }
                    }
                }

                // waterGID advances after the scan, so it can briefly sit one step outside the
                // range until the next tick clamps it. For example, at const_lastWater with
                // waterDX = 1 it becomes last+1, and the next scan resets it to last and reverses.
                waterGID = waterGID + waterDX;


                for (int i = (int)(offsetX / tileWidthNew); i < (offsetX / tileWidthNew) + (mCanvasWidth / tileWidthNew) + 1; i++)
                {
                    if (i < mapWidth)
                    {
                        // Row indices are flipped against mapHeight: the visible rows run from
                        // mapHeight minus (offsetY plus screen height, both in tiles) up to
                        // mapHeight minus offsetY in tiles.
                        for (int j = (int)((mapHeight) -(offsetY/ tileWidthNew + (mCanvasHeight / tileWidthNew))); j < (mapHeight) - (offsetY / tileWidthNew); j++)
                        {

                            if (getTileGID2(i, j, 1) >= const_firstStarBlock && getTileGID2(i, j, 1) <= const_lastStarBlock)
                            {
                                setTileGID(i, j, 1, starBlockGID);
                            }
                            // Each stone type spans 10 IDs and shows the same phase as the star
                            // blocks. With starBlockGID = const_firstStarBlock + 3, a fast-shoes
                            // stone becomes const_IDStoneFastShoes + 3.
                            if (getTileGID2(i, j, 1) >= const_IDStoneFastShoes && getTileGID2(i, j, 1) <= const_IDStoneFastShoes + 9)
                            {
                                setTileGID(i, j, 1, (starBlockGID - const_firstStarBlock) + const_IDStoneFastShoes);
                            }
                            if (getTileGID2(i, j, 1) >= const_IDStoneFireHelmet && getTileGID2(i, j, 1) <= const_IDStoneFireHelmet + 9)
                            {
                                setTileGID(i, j, 1, (starBlockGID - const_firstStarBlock) + const_IDStoneFireHelmet);
                            }
                            if (getTileGID2(i, j, 1) >= const_IDStoneShield && getTileGID2(i, j, 1) <= const_IDStoneShield + 9)
                            {
                                setTileGID(i, j, 1, (starBlockGID - const_firstStarBlock) + const_IDStoneShield);
                            }
                        }
                    }
                }

                // starBlockGID bounces between the first and last star-block IDs, reversing at
                // each end, unlike waterGID, which is clamped during the scan.
                starBlockGID = starBlockGID + starBlockDX;
                if (starBlockGID > const_lastStarBlock)
                {
                    starBlockGID = const_lastStarBlock;
                    starBlockDX = starBlockDX * -1;
                }
                else if (starBlockGID < const_firstStarBlock)
                {
                    starBlockGID = const_firstStarBlock;
                    starBlockDX = starBlockDX * -1;
                }
                nextRubyUpdate = 0.05f;
            }

            // Scrolling, collision and object AI run only for gamestate values below 50. Movement,
            // shots, animated items and particles run in every state.
            if (gamestate < 50)
            {
                scrollScreen(mDelta);
            }

            if (gamestate == 1)
            {
                // Once positiony drops below the negative of the player's height, a life is lost.
                if (imagePlayer.positiony < -imagePlayer.height)
                {
                    loseLife();
                }
            }
            if (imagePlayer.hit == false && gamestate < 50)
            {
                collisionDetection(mDelta);
            }
            if (gamestate < 50)
            {
                objectAI(mDelta);
            }
            movePlayer(mDelta);
            moveShots(mDelta);
            moveAnimatedItems(mDelta);
            moveParticles(mDelta);
            // Player x is in tiles, as it is compared with mapWidth. Passing mapWidth - 2.3 during
            // play ends the level.
            if (imagePlayer.positionx > mapWidth - 2.3f && gamestate == 1)
            {
                playSound(8);
                // In editor mode a test play returns to the editor (gamestate 50) with the player
                // stopped and un-hit, and the editor objects are rebuilt. Otherwise the level is
                // finished (gamestate 4), saved only if unlockLevel is set, and rated.
                if (editorMode == true)
                {
                    imagePlayer.mode = 0;
                    imagePlayer.dx = 0f;
                    imagePlayer.dy = 0f;
                    imagePlayer.hit = false;
                    editorComeFromMenu = true;
                    hideAds();
                    gamestate = 50;
                    editorCreateObjects();
                    processGamefield();
                }
                else
                {
                    gamestate = 4;
                    if (unlockLevel)
                    {
                        setLevelFinished(mLevel);
                        saveData();
                    }
                    ratingValue = getRating(currentGUID);
                    showAds();
                    imagePlayer.dx = 0;
                    imagePlayer.dy = 0;
                }
            }



            // Player animation advances only while the player is not hit, or in gamestate 0.
            if (imagePlayer.hit == false || gamestate == 0)
            {
                // Mode 1 uses the swim frames at 10 per second, advancing only while moving
                // horizontally and wrapping at numberFramesSwim.
                if (imagePlayer.mode == 1)
                {
                    if (imagePlayer.dx != 0)
                    {
                        imagePlayer.animFrame = imagePlayer.animFrame + mDelta * 10;
                    }
                    if (imagePlayer.animFrame >= imagePlayer.numberFramesSwim)
                    {
                        imagePlayer.animFrame = 0;
                    }
                    if (imagePlayer.animFrame < 0)
                    {
                        imagePlayer.animFrame = 0;
                    }
                }
                else
                {
                    // Idle frames ping-pong at 10 per second between 0.5 and numberFramesIdle -
                    // 0.5. With 5 idle frames the value climbs to 4.5, reverses, falls below 0,
                    // and restarts at 0.5 going up.
                    if (imagePlayer.dx == 0 && imagePlayer.dy == 0)
                    {
                        imagePlayer.animFrame = imagePlayer.animFrame + mDelta * imagePlayer.animDelta * 10;
                        if (imagePlayer.animFrame > imagePlayer.numberFramesIdle - 0.5f)
                        {
                            imagePlayer.animDelta = -1;
                            imagePlayer.animFrame = imagePlayer.numberFramesIdle - 0.5f;
                        }
                        if (imagePlayer.animFrame < 0)
                        {
                            imagePlayer.animFrame = 0.5f;
                            imagePlayer.animDelta = 1;
                        }

                    }
                    else if (imagePlayer.dx != 0)
                    {
                        // Types 0 and 1 walk at 10 frames per second; any other character steps 40
                        // per second through its walk frames.
                        if (characterLoaded == 1 || characterLoaded == 0)
                        {
                            imagePlayer.animFrame = imagePlayer.animFrame + mDelta * 10f;
                        }
                        else
                        {
                            imagePlayer.animFrame = imagePlayer.animFrame + mDelta * 40f;
                        }
                        if (imagePlayer.animFrame >= imagePlayer.numberFramesWalk)
                        {
                            imagePlayer.animFrame = 0;
                        }
                        if (imagePlayer.animFrame < 0)
                        {
                            imagePlayer.animFrame = 0;
                        }
                    }
                }
            }

            // Object animation runs only for visible, un-hit objects with at least one frame.
            // frameRate is seconds per frame, since the step is mDelta / frameRate: a frameRate of
            // 0.1 gives 10 frames per second.
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].visible == true && objects[i].numberFrames > 0 && objects[i].hit == false)
                {
                    // Type 17 in status 1 shows a fixed frame chosen by vertical direction: 9
                    // while dy is negative, otherwise 8.
                    if (objects[i].typ == 17 && objects[i].status == 1)
                    {
                        if (objects[i].dy < 0)
                        {
                            objects[i].animFrame = 9;
                        }
                        else
                        {
                            objects[i].animFrame = 8;
                        }
                    }
                    else if (objects[i].typ == 24 && objects[i].status == 10)
                    {
                        // Type 24 in status 10 runs up to frame 7, then loops back to 4, so after
                        // the first pass it cycles through frames 4 to 6.
                        objects[i].animFrame = objects[i].animFrame + mDelta * (1f / objects[i].frameRate);
                        if (objects[i].animFrame >= 7)
                        {
                            objects[i].animFrame = 4;
                        }
                    }
                    else if (objects[i].typ == 24 && objects[i].status == 1)
                    {
                        if (objects[i].dy > 0)
                        {
                            objects[i].animFrame = 8;
                        }
                        else if (objects[i].dy < 0)
                        {
                            objects[i].animFrame = 8;
                        }
                    }
                    else if (objects[i].typ == 26 && objects[i].status == 10)
                    {
                        // Type 26 in status 10 loops frames 11 to 17. A frame below 11 is also
                        // raised to 11, so entering this status from a lower frame jumps straight
                        // into the loop.
                        objects[i].animFrame = objects[i].animFrame + mDelta * (1f / objects[i].frameRate);
                        if (objects[i].animFrame >= 18)
                        {
                            objects[i].animFrame = 11;
                        }
                        if (objects[i].animFrame < 11)
                        {
                            objects[i].animFrame = 11;
                        }
                    }
                    else
                    {

                        // Default animation: when animMirror is set it runs back and forth between
                        // 0 and numberFrames - 1, otherwise it wraps to 0.
                        objects[i].animFrame = objects[i].animFrame + mDelta * objects[i].animDelta * (1f / objects[i].frameRate);
                        // With 4 frames and animMirror set, reaching 4.0 sets frame 3 and counts
                        // down, and dropping below 0 sets frame 0 and counts up again.
                        if (objects[i].animFrame >= objects[i].numberFrames)
                        {
                            if (objects[i].animMirror == true)
                            {
                                objects[i].animFrame = objects[i].numberFrames - 1;
                                objects[i].animDelta = -1;
                            }
                            else
                            {
                                objects[i].animFrame = 0;
                            }
                        }
                        else if (objects[i].animFrame < 0 && objects[i].animMirror == true)
                        {
                            objects[i].animFrame = 0;
                            objects[i].animDelta = 1;
                        }
                    }
                }
            }
            // Stores this frame's time as the base for the next delta, then lets the framework
            // update its registered components.
            mLastTime = now;
            base.Update(gameTime);
        }

    }
}
