/*
 * Resolves contact between the player, the objects array and the shot slots for one time step,
 * then applies the results to score, lives, inventory, tiles and game state. collisionDetection
 * walks every object slot once. For each live object it first tests shots against the object, then
 * tests the player against the object and branches on the object's typ code. A stomp only raises a
 * flag during the loop, so bumpOffEnemy runs at most once, after the loop. playerDieAnimation only
 * marks the player as hit, while loseLife resets power-ups and either rebuilds the editor level or
 * spends a life and picks the next gamestate. Cubic easing helpers and a point-to-point angle
 * helper follow.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using PCLCrypto;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using PCLStorage;
using Android.Gms.Ads;
using Android.Util;
using Android.Content;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void collisionDetection(float delta) {
            Rectangle playerRect = getPlayerRect();
            // Several stomps in one pass still trigger a single bumpOffEnemy call at the end, not
            // one per enemy.
            bool enemyBumpedOff = false;
            
            for (int i = 0; i < this.objects.Length; i++) {
				// Objects already marked hit are skipped, so an enemy cannot be scored twice and a
				// collected item cannot be picked up twice.
				if (this.objects[i] != null && this.objects[i].visible && !this.objects[i].hit) {
                    bool collisionDetected = false;
                    // A typ 40 object is tested as a chain of length square boxes. Each box is 0.6
                    // tile wide, the first is inset 0.2 tile, and each next box is 0.65 tile
                    // further along degrees. With tileWidthNew 32 and degrees 0, sin gives 0 and
                    // cos gives 1, so the boxes are 19x19 pixels and stack 20.8 pixels apart along
                    // y.
                    if (this.objects[i].typ == 40) {
						double positionx = this.objects[i].positionx * (float)this.tileWidthNew + (float)this.tileWidthNew * 0.2f;
						double positiony = this.objects[i].positiony * (float)this.tileWidthNew + (float)this.tileWidthNew * 0.2f;
                        for (int j = 0; j < this.objects[i].length; j++) {
                            Rectangle maceRect = new Rectangle((int)positionx, (int)positiony, (int)((float)this.tileWidthNew * 0.6f), (int)((float)this.tileWidthNew * 0.6f));
                            if (playerRect.Intersects(maceRect)) {
                                collisionDetected = true;
                                // Forcing j to length ends the chain scan at the first hit;
                                // collisionDetected then makes the player test below fire even
                                // when the object's own rect does not touch.
                                j = (int)this.objects[i].length;
                            }
                            positionx += Math.Sin(DegreesToRadians(this.objects[i].degrees)) * this.tileWidthNew * 0.65f;
                            positiony += Math.Cos(DegreesToRadians(this.objects[i].degrees)) * this.tileWidthNew * 0.65f;
                        }
                    }
					// Collision detection enemy/shot
					Rectangle enemyRect = getObjectRect(i);
                    // Shot positions and sizes are in tile units and are scaled to pixels here
                    // before the overlap test. An end boss consumes the shot without taking
                    // damage, so bosses can only be hurt by stomping.
                    for (int k = 0; k < 10; k++) {
                        if (this.shot[k].visible && !this.shot[k].hit && this.objects[i].canBeShot && enemyRect.Intersects(new Rectangle((int)(this.shot[k].positionx * (float)this.tileWidthNew), (int)(this.shot[k].positiony * (float)this.tileWidthNew), (int)(this.shot[k].width * (float)this.tileWidthNew), (int)(this.shot[k].height * (float)this.tileWidthNew)))) {
                            if (!this.objects[i].isEndBoss) {
								playSound(2);
                                this.objects[i].hit = true;
                                // animTimer is set to 3 only for objects that define a non-zero
                                // killFrame.
                                if (this.objects[i].killFrame != 0) {
                                    this.objects[i].animTimer = 3f;
                                }
                                this.shot[k].hit = true;
                                this.shot[k].dy = 0f;
                                this.score += 30L;
                                this.enemiesKilled++;
                            }
							else{
								this.shot[k].hit = true;
								this.shot[k].dy = 0f;
							}
						}
					}
					// Rectangular objects in status 10 are ignored here. Circular objects use the
					// centre offset by deltaCenterPosition and a radius of half their width. A typ
					// 40 chain hit counts as contact regardless of shape.
					if (((!this.objects[i].isCircle && enemyRect.Intersects(playerRect) && objects[i].status!=10) || (this.objects[i].isCircle && this.CircleIntersectsRect(this.objects[i].positionx + this.objects[i].deltaCenterPositionx, this.objects[i].positiony + this.objects[i].deltaCenterPositiony, this.objects[i].width * 0.5f, playerRect))) || collisionDetected) {
						// typ 1 adds 10 to score, counts as a jewel and raises bonus; the 100th
						// bonus point grants a life and resets bonus to 0.
						if (this.objects[i].typ == 1) {
                            playSound(3);
                            this.objects[i].hit = true;
                            this.objects[i].visible = false;
                            this.score += 10L;
                            // The object's world position is turned into screen coordinates by
                            // subtracting the scroll offsets and flipping y against mCanvasHeight,
                            // then centred using the sprite size.
                            newAnimatedItem(this.objects[i].positionx * tileWidthNew - offsetX - (float)mSpriteObjects[0,0].Width * scaleFactor * 0.5f, (mCanvasHeight-(this.objects[i].positiony * tileWidthNew) + offsetY - (float)mSpriteObjects[0,0].Height * scaleFactor * 0.5f), (int)((float)mCanvasWidth - (float)mSpriteGUILives.Width * scaleFactor * 2.1f), (float)mSpriteGUILives.Width * scaleFactor * 0.05f);
							this.jewelsCollected++;
                            bonus++;
                            if (bonus > 99) {
                                playSound(11);
								this.lives++;
                                bonus = 0;
							}
						}
						else if (this.objects[i].typ == 37) {
                            playSound(3);
                            this.objects[i].hit = true;
                            this.objects[i].visible = false;
                            // typ 37 is consumed on touch and adds 99 to leveltime.
                            leveltime  +=  99f;
						}
						else if (this.objects[i].typ == 13 || this.objects[i].typ == 14) {
                            // A checkpoint is never marked hit, so it stays active and rewrites
                            // checkpointHit on every overlap.
                            this.objects[i].typ = 14;
                            this.objects[i].numberFrames = 4;
							checkpointHit = objects[i].checkpointID;
						} else if (this.objects[i].typ == 19) {
							// disappearTimer grows only while the player touches the tile. After
							// 0.15, 0.3 and 0.45 seconds, layer 1 at that cell is swapped through
							// the three disappearing-tile IDs. After 0.6 seconds the cell is
							// cleared to 0, jumping is locked and the object is hidden. The row is
							// converted with mapHeight minus positiony.
							this.objects[i].disappearTimer += delta;
							if (this.objects[i].disappearTimer > 0.6f) {
								this.setTileGID(objects[i].positionx, this.mapHeight-objects[i].positiony, 1, 0);
								imagePlayer.lockJump = true;
								this.objects[i].visible = false;
							} else if (this.objects[i].disappearTimer > 0.45f) {
								this.setTileGID(objects[i].positionx, this.mapHeight-objects[i].positiony, 1, const_IDDisappearingTile4);
							} else if (this.objects[i].disappearTimer > 0.3f) {
								this.setTileGID(objects[i].positionx, this.mapHeight-objects[i].positiony, 1, const_IDDisappearingTile3);
							} else if (this.objects[i].disappearTimer > 0.15f) {
								this.setTileGID(objects[i].positionx, this.mapHeight-objects[i].positiony, 1, const_IDDisappearingTile2);
							}
							float disappearTimer = this.objects[i].disappearTimer;
							// A particle spawns whenever the timer crosses a tenth of a second.
							// For example, going from 0.28 to 0.33 compares int 2 with int 3, so
							// one spawns.
							if ((int)(disappearTimer * 10f) != (int)((disappearTimer - delta) * 10f)) {
								this.newParticle(objects[i].positionx + (float)generator.NextDouble(), objects[i].positiony + (float)generator.NextDouble(), 0f, 0f, 7, generator.Next(3) + 1);
							}
						} else {
							// A stomp needs canBeJumpedOn and a falling player (dy < 0), but any
							// dy counts for a boss. The player's previous y must also be above the
							// object's previous y plus half its rect height. Using the old
							// positions judges where the player came from, not where this step
							// moved them.
							if (this.objects[i].canBeJumpedOn && ((!this.objects[i].isEndBoss && imagePlayer.dy < 0f) || this.objects[i].isEndBoss) && this.oldPlayerY * (float)this.tileWidthNew > this.objects[i].oldPosY * (float)this.tileWidthNew + (float)enemyRect.Height * 0.5f) {
								if (this.objects[i].typ == 9 || this.objects[i].typ == 19) {
									// Platforms are not damaged; the player records the object
									// index as the platform they stand on and may jump again.
									imagePlayer.standingOnPlatform = i;
									imagePlayer.lockJump = false;
								} else if (this.objects[i].isEndBoss) {
									// Status 10 locks the boss for 2 to 4 seconds (stored in
									// disappearTimer) after losing one energy. Repeated stomps
									// during the lock deal no damage, yet the player still
									// bounces. When energy reaches 0, the boss gives 500 points
									// and destroyDoors is called.
									if(objects[i].status != 10){
										this.objects[i].energy--;
										this.objects[i].status = 10;
										this.objects[i].disappearTimer = 2f + (float)(generator.NextDouble() * 2.0);
										this.objects[i].dy = 0f;
										if (this.objects[i].energy == 0f) {
											playSound(2);
											this.score += 500L;
											this.enemiesKilled++;
											this.objects[i].hit = true;
											destroyDoors();		
										}
									}
									enemyBumpedOff = true;
								} else {
                                    playSound(2);
                                    this.objects[i].hit = true;
                                    this.score += 30L;
                                    this.enemiesKilled++;
                                    if (this.objects[i].killFrame != 0) {
                                        this.objects[i].animTimer = 3f;
                                    }
                                    enemyBumpedOff = true;
								}
							} else if (!(this.gamestate != 1 || this.objects[i].status==10)) {
								if (this.objects[i].isCollectableItem) {
									// Pickups only respond in status 1. typ 5 gives a helmet, typ
									// 6 gives 20 stones, and typ 20 gives 20 stones plus a special
									// shot.
									if ((this.objects[i].typ == 5 || this.objects[i].typ == 6 || this.objects[i].typ == 20) && this.objects[i].status == 1) {
                                        playSound(7);
										this.objects[i].hit = true;
                                        this.objects[i].visible = false;
                                        if (this.objects[i].typ == 5) {
											imagePlayer.hasHelmet = true;
                                        } else if (this.objects[i].typ == 6) {
                                            numberStones += 20;
                                        } else if (this.objects[i].typ == 20) {
                                            numberStones += 20;
                                            imagePlayer.hasSpecialShot = true;
                                        }
									} else if (this.objects[i].status == 1 && this.objects[i].typ == 21) {
										this.objects[i].hit = true;
                                        this.objects[i].visible = false;
										// The shield lasts 10 seconds through invincibleTimer.
										imagePlayer.invincibleTimer = 10f;
                                        imagePlayer.hasInvincibleShield = true;
                                    } else if (this.objects[i].status == 1 && this.objects[i].typ == 22) {
										this.objects[i].hit = true;
                                        this.objects[i].visible = false;
										imagePlayer.hasFireHelmet = true;
									}
								} else if (this.objects[i].killsPlayer || collisionDetected) {
									// While invincibleTimer runs, contact never hurts the player;
									// with the shield, shootable enemies are killed and knocked
									// with dy 5 instead.
									if (imagePlayer.invincibleTimer > 0f) {
                                        if (imagePlayer.hasInvincibleShield && this.objects[i].canBeShot) {
											this.objects[i].hit = true;
                                            this.objects[i].dy = 5f;
                                            this.score += 30L;
                                            this.enemiesKilled++;
                                            playSound(2);
                                        }
                                    } else if (!imagePlayer.hasFireHelmet || objects[i].typ != 18) {
                                        if (imagePlayer.hasSpecialShot) {
                                            playSound(5);
                                            imagePlayer.hasSpecialShot = false;
                                            imagePlayer.hasFireHelmet = false;
                                            imagePlayer.invincibleTimer = 2f;
                                            newParticle(imagePlayer.positionx + imagePlayer.width * 0.5f, imagePlayer.positiony + imagePlayer.height * 0.8f, -1f + (float)generator.NextDouble(), 5f + (float)generator.NextDouble(), 20, 1);
                                        } else if (numberStones > 0) {
                                            playSound(5);
                                            this.numberStones = 0;
                                            imagePlayer.hasFireHelmet = false;
                                            imagePlayer.invincibleTimer = 2f;
                                            this.newParticle(imagePlayer.positionx + imagePlayer.width * 0.5f, imagePlayer.positiony + imagePlayer.height * 0.8f, -1f + (float)generator.NextDouble(), 5f + (float)generator.NextDouble(), 6, 1);
                                        } else if (imagePlayer.hasHelmet) {
                                            playSound(5);
                                            imagePlayer.hasHelmet = false;
                                            imagePlayer.hasFireHelmet = false;
                                            imagePlayer.invincibleTimer = 2f;
                                            newParticle(imagePlayer.positionx + imagePlayer.width * 0.5f, imagePlayer.positiony + imagePlayer.height * 0.8f, -1f + (float)generator.NextDouble(), 5f + (float)generator.NextDouble(), 5, 1);
                                        } else {
                                            playerDieAnimation();
                                        }
                                    }
								}
							}
						}
					}
				}
			}
			// Applied once after all objects are processed.
			if (enemyBumpedOff) {
				bumpOffEnemy();
			}
		}
        
        /// <summary>
        /// The hit guard keeps repeated contacts from replaying the sound or the bump. Lives are
        /// not changed here; that happens in loseLife.
        /// </summary>
        private void playerDieAnimation() {
        	if (!imagePlayer.hit) {
                playSound(5);
                bumpOffEnemy();
                imagePlayer.hit = true;
                imagePlayer.lockJump = true;
			}
		}
        
        /// <summary>
        /// Power-ups, stones and bonus are cleared in both modes, so a respawn always starts
        /// unarmed.
        /// </summary>
        private void loseLife() {
            imagePlayer.mode = 0;
            imagePlayer.hasHelmet = false;
            imagePlayer.hasSpecialShot = false;
            imagePlayer.hasFireHelmet = false;
            imagePlayer.flipX = false;
            numberStones = 0;
            bonus = 0;
			// Respawn level in editor mode
			if (this.editorMode) {
				imagePlayer.mode = 0;
				imagePlayer.dx = 0f;
				imagePlayer.dy = 0f;
				imagePlayer.hit = false;
				this.editorComeFromMenu = true;
	            this.gamestate = 50;
	            // In editor mode no life is spent; the objects are rebuilt and the field is
	            // reprocessed under gamestate 50.
	            this.editorCreateObjects();
	            this.processGamefield();
			} else {
	            playSound(1);
	            this.lives--;
	            showAds();
	            // Lives may go negative: with 0 lives one loss gives -1, which selects gamestate
	            // 2, while any value of 0 or more selects gamestate 3.
	            if (this.lives < 0) {
	                this.gamestate = 2;
	                this.checkAdTimer();
	            } else {
	                this.gamestate = 3;
	            }
	            imagePlayer.dx = 0f;
	            imagePlayer.dy = 0f;
			}
		}

		/// <summary>
		/// Calculates the ease-in get value based on the percentage elapsed 
		/// </summary>
		/// <param name="pSecondsElapsed">The time elapsed</param>
		/// <param name="pDuration">The full duration</param>
		/// <returns>The eased in value based on the time and duration</returns>
		private float EaseCubicInGetPercentage(float pSecondsElapsed, float pDuration) {
            // The elapsed time is divided by the duration without clamping, so elapsed time past
            // the duration yields values above 1, and a zero duration yields infinity or NaN.
            return EaseCubicInGetValue(pSecondsElapsed / pDuration);
        }

        /// <summary>
        /// Calculates the ease-in value using the cubic ease function
        /// </summary>
        /// <param name="pPercentage">The percentage computed so far</param>
        /// <returns>Calculates the ease-in value based on the percentage given</returns>
        private float EaseCubicInGetValue(float pPercentage) {
            // Cubing makes the start slow, for example 0.5 gives 0.125.
            return pPercentage * pPercentage * pPercentage;
        }

        /// <summary>
        /// Calculates the ease-out get value based on the percentage elapsed 
        /// </summary>
        /// <param name="pSecondsElapsed">The time elapsed</param>
        /// <param name="pDuration">The full duration</param>
        /// <returns>The eased out value based on the time and duration</returns>
        private float EaseCubicOutGetPercentage(float pSecondsElapsed, float pDuration) {
            return EaseCubicOutGetValue(pSecondsElapsed / pDuration);
        }

        /// <summary>
        /// Calculates the ease-out value using the cubic ease function
        /// </summary>
        /// <param name="pPercentage">The percentage computed so far</param>
        /// <returns>Calculates the ease-out value based on the percentage given</returns>
        private float EaseCubicOutGetValue(float pPercentage) {
            float theMinusOne = (pPercentage - 1);
            // Mirrors the ease-in curve: 0.5 gives 1 + (-0.5)^3 = 0.875.
            return 1f + theMinusOne * theMinusOne * theMinusOne;
        }

        /// <summary>
        /// Calculates the ease-in-out get value based on the percentage elapsed 
        /// </summary>
        /// <param name="pSecondsElapsed">The time elapsed</param>
        /// <param name="pDuration">The full duration</param>
        /// <returns>The eased in and out value based on the time and duration</returns>
        private float EaseCubicInOutGetPercentage(float pSecondsElapsed, float pDuration) {
            // The first half runs ease-in on doubled progress and the second half runs ease-out,
            // each scaled by 0.5, so both halves meet at 0.5. For example, 0.25 gives 0.0625 and
            // 0.75 gives 0.9375.
            float percentage = pSecondsElapsed / pDuration;
            if (percentage < 0.5f)
                return 0.5f * EaseCubicInGetValue(2 * percentage);

            return 0.5f + 0.5f * EaseCubicOutGetValue(percentage * 2 - 1);
        }
        
        /// <summary>
        /// Returns degrees in the range -180 to 180, measured from +x toward +y, so (0,0) to (0,1)
        /// gives 90. This differs from the sin-for-x, cos-for-y convention used for typ 40 chains
        /// above.
        /// </summary>
        private double angleBetweenPoints(float x1, float y1, float x2, float y2)
		{
			float deltaX = x2 - x1;
			return (Math.Atan2(y2 - y1, deltaX) * 180.0 / Math.PI);
		}
    }
}
