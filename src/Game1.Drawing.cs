/*
 * Connects the game to the Android host activity for ads and a text-entry dialog, and draws the
 * world, the HUD and the menus through the shared spriteBatch. World positions are in tiles with y
 * growing upward. Each world draw converts a tile position to screen pixels by multiplying by
 * tileWidthNew, subtracting offsetX, and mirroring y against mCanvasHeight with offsetY added.
 * Several draw methods also write back sizes and touch rectangles (player, objects, shots,
 * particles, rectButtonSettings, rectOnscreenButton, the line-adjust rectangles), so those fields
 * hold values from the last frame drawn. All Draw calls must run between the caller's
 * spriteBatch.Begin and End.
 */
using System;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Android.Views;
using Android.Widget;

using Android.Content;
using PCLStorage;
using PCLCrypto;



using Android.Runtime;
using System.Xml.Serialization;
using Android.App;
using Android.Graphics.Drawables;
using Microsoft.Xna.Framework.Media;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;
using Amazon.S3.Util;


namespace Crocs_World_Construction_Kit
{
 public partial class Game1 : Microsoft.Xna.Framework.Game
 {
  /// <summary>
  /// Hides the banner on every call. Once adTimer has dropped below zero and the activity reports
  /// an interstitial ready, it resets the timer to 600 and shows the ad. If no ad is ready, the
  /// timer stays negative, so the next call tries again.
  /// </summary>
  void checkAdTimer()
  {
   // The mainActivity field is cast to Activity1 to reach its ad members; the cast throws
   // InvalidCastException if the host activity is another type.
   var mainActivity = (Activity1)this.mainActivity;

   mainActivity.HideBannerAd();

   // check ad timer and show intersitial ad
   if (adTimer < 0)
   {
    if (mainActivity.isInterstitialAvailable())
    {
     adTimer = 600;
     showInterstitialAd();
    }
   }
  }

  /// <summary>
  /// Opens an Android alert dialog holding one EditText prefilled with text, with caption as its
  /// title. Show returns at once, so the edited text is only used later by the OK handler, which
  /// picks its target from menustate and the open-box flags.
  /// </summary>
  public void ShowTextbox(string caption, string text)
  {
   Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(mainActivity);
   builder.SetTitle(caption);
   EditText txtUrl = new EditText(mainActivity);
   txtUrl.Text = text;
   builder.SetView(txtUrl);

   // Runs when OK is tapped, so it reads menustate and the box flags as they are at that moment,
   // not as they were when the dialog opened; if no branch matches, the text is dropped.
   builder.SetPositiveButton("OK", (senderAlert, args) =>
   {
    // textBoxSelectedLevel is 1-based with 0 meaning none, so a value of 3 renames levelSelect[2].
    // Resetting it to 0 stops a later OK from renaming the same level again, and the new name is
    // saved at once.
    if (menustate == 3 && textBoxSelectedLevel > 0)
    {
     levelSelect[textBoxSelectedLevel - 1].name = txtUrl.Text;
     textBoxSelectedLevel = 0;
     saveData();
    }
    else if (menustate == 8 && searchBoxMapIDOpen == true)
    {
     // The map-ID box is checked first: if both search flags were set, only this branch runs and
     // the name-box flag stays true.
     searchBoxMapIDOpen = false;
     searchStringMapID = txtUrl.Text;
    }
    else if (menustate == 8 && searchBoxNameInputOpen == true)
    {
     searchBoxNameInputOpen = false;
     searchStringLevelname = txtUrl.Text;
    }

   });
   // Cancel changes no text; it closes whichever search box was open.
   builder.SetNegativeButton("Cancel", (senderAlert, args) =>
   {
    searchBoxMapIDOpen = false;
    searchBoxNameInputOpen = false;
   });


   // Show does not block; this method returns before the user answers.
   builder.Show();

  }


  /// <summary>
  /// Returns the version string stored on the host activity.
  /// </summary>
  public string GetApplicationVersion()
  {
   var mainActivity = (Activity1)this.mainActivity;
   return mainActivity.version;
  }


  void hideAds()
  {
   var mainActivity = (Activity1)this.mainActivity;
   mainActivity.HideBannerAd();
  }

  /// <summary>
  /// Asks the activity to create the banner, whereas hideAds only hides it.
  /// </summary>
  void showAds()
  {
   var mainActivity = (Activity1)this.mainActivity;
   mainActivity.CreateBannerAd();
  }

  void showInterstitialAd()
  {
   var mainActivity = (Activity1)this.mainActivity;
   mainActivity.ShowInterstitialAd();
  }

  void showRewardedAd()
  {
   
  }
  #region DrawingStuff
  /// <summary>
  /// Outlines the player's rectangle and each visible object's rectangle in white, then marks each
  /// visible debug object with a white circle at its tile position.
  /// </summary>
  void drawDebugStuff()
  {
   // Only the camera offsets are subtracted here; y is still counted upward, and DrawRectangle
   // does the flip against mCanvasHeight.
   this.DrawRectangle(new Rectangle((int)((getPlayerRect().X) - offsetX), (int)((getPlayerRect().Y) - offsetY), getPlayerRect().Width, getPlayerRect().Height), 2, Color.White);
   for (int i = 0; i < objects.Length; i++)
   {
    if (objects[i].visible == true)
    {
     this.DrawRectangle(new Rectangle((int)((getObjectRect(i).X) - offsetX), (int)((getObjectRect(i).Y) - offsetY), getObjectRect(i).Width, getObjectRect(i).Height), 2, Color.White);
    }
   }
   for (int i = 0; i < objects.Length; i++)
   {
    if (debugObjects[i].visible == true)
    {
     // The circle bypasses DrawRectangle, so the tile-to-screen conversion and the y flip are
     // written out inline.
     spriteBatch.Draw(mSpriteGUIWhiteCircle, new Rectangle((int)((debugObjects[i].positionx * tileWidthNew) - offsetX), (int)(mCanvasHeight - (debugObjects[i].positiony * tileWidthNew) + offsetY), (int)(mSpriteGUIWhiteCircle.Width * scaleFactor), (int)(mSpriteGUIWhiteCircle.Height * scaleFactor)), Color.White);
    }
   }
  }

  /// <summary>
  /// Takes a rectangle whose Y counts up from the canvas bottom and converts it to top-down screen
  /// space with Y' = mCanvasHeight - Y - Height; for example, canvas 800, Y 100, height 50 puts the
  /// top at 650. It then stretches the pixel texture into the top, left, right and bottom strips.
  /// The right and bottom strips are moved in by the thickness, so the border lies inside the
  /// bounds.
  /// </summary>
  void DrawRectangle(Rectangle rectangleToDraw, int thicknessOfBorder, Color borderColor)
  {
   rectangleToDraw = new Rectangle(rectangleToDraw.X, mCanvasHeight - rectangleToDraw.Y - rectangleToDraw.Height, rectangleToDraw.Width, rectangleToDraw.Height);
   spriteBatch.Draw(pixel, new Rectangle(rectangleToDraw.X, rectangleToDraw.Y, rectangleToDraw.Width, thicknessOfBorder), borderColor);
   spriteBatch.Draw(pixel, new Rectangle(rectangleToDraw.X, rectangleToDraw.Y, thicknessOfBorder, rectangleToDraw.Height), borderColor);
   spriteBatch.Draw(pixel, new Rectangle(rectangleToDraw.X + rectangleToDraw.Width - thicknessOfBorder, rectangleToDraw.Y, thicknessOfBorder, rectangleToDraw.Height), borderColor);
   spriteBatch.Draw(pixel, new Rectangle(rectangleToDraw.X, rectangleToDraw.Y + rectangleToDraw.Height - thicknessOfBorder, rectangleToDraw.Width, thicknessOfBorder), borderColor);
  }

  /// <summary>
  /// Records the item count in numberOfMenuItems, then draws button i from mSpriteMenuButtons[i] at
  /// rectButton[i]. buttonPressed is 1-based with 0 meaning none. The pressed button is grown 10%
  /// around its centre: a 200x80 button at (100,50) becomes 220x88 at (90,46).
  /// </summary>
  void drawMenu(int numberItems, bool withObjects = false)
  {
   numberOfMenuItems = numberItems;
   for (int i = 0; i < numberItems; i++)
   {
    if ((buttonPressed != 0) && (i == buttonPressed - 1))
    {
     Rectangle button = new Rectangle((int)(rectButton[i].X - rectButton[i].Width * 0.05f),(int)(rectButton[i].Y - rectButton[i].Height * 0.05f),(int)(rectButton[i].Width*1.10f) ,(int)(rectButton[i].Height*1.10f) );
     spriteBatch.Draw(mSpriteMenuButtons[i], button, Color.White);
     if (withObjects == true)
     {
      // An icon X of 0 marks "no icon", so an icon placed exactly at x 0 is never drawn; this rule
      // holds in both branches.
      if (rectIcon[i].X != 0)
      {
       Rectangle buttonIcon = new Rectangle((int)(rectIcon[i].X - rectIcon[i].Width * 0.05f), (int)(rectIcon[i].Y - rectIcon[i].Height * 0.05f), (int)(rectIcon[i].Width * 1.10f), (int)(rectIcon[i].Height * 1.10f));
       spriteBatch.Draw(mSpriteMenuIcons[i], buttonIcon, Color.White);
      }
     }
    }
    else
    {
     spriteBatch.Draw(mSpriteMenuButtons[i], rectButton[i], Color.White);
     if (withObjects == true)
     {
      if (rectIcon[i].X != 0)
       spriteBatch.Draw(mSpriteMenuIcons[i], rectIcon[i], Color.White);
     }
    }
   }
  }

  /// <summary>
  /// Lays out the HUD in plain screen pixels (y downward, no camera offset). Sizes scale with
  /// scaleFactor, and most positions are multiples of mSpriteGUILives.Width, so the whole layout
  /// follows that sprite's width. The shield is the exception: it is placed from the player's world
  /// position.
  /// </summary>
  void drawHUD()
  {
   //draw slots for special items
   spriteBatch.Draw(mSpriteGUILives, new Rectangle((int)(mSpriteGUILives.Width * scaleFactor * 0.1f), (int)(mSpriteGUILives.Width * scaleFactor * 0.05f), (int)(mSpriteGUILives.Width * scaleFactor), (int)(mSpriteGUILives.Height * scaleFactor)), Color.White);
   spriteBatch.Draw(mSpriteGUITime, new Rectangle((int)(mSpriteGUILives.Width * scaleFactor * 1.3f), (int)(mSpriteGUILives.Width * scaleFactor * 0.05f), (int)(mSpriteGUITime.Width * scaleFactor), (int)(mSpriteGUITime.Height * scaleFactor)), Color.White);
   if (imagePlayer.hasSpecialShot == true)
   {
    // The special-stone icon is centred vertically on 0.55 of the lives width, while the normal
    // stone is top-aligned at 0.05.
    spriteBatch.Draw(mSpriteGUIStone2, new Rectangle((int)(mCanvasWidth - mSpriteGUILives.Width * scaleFactor * 3.3f), (int)(mSpriteGUILives.Width * scaleFactor * 0.55f - mSpriteGUIStone2.Height * 0.5f * scaleFactor), (int)(mSpriteGUIStone2.Width * scaleFactor), (int)(mSpriteGUIStone2.Height * scaleFactor)), Color.White);
   }
   else
   {
    spriteBatch.Draw(mSpriteGUIStone, new Rectangle((int)(mCanvasWidth - mSpriteGUILives.Width * scaleFactor * 3.3f), (int)(mSpriteGUILives.Width * scaleFactor * 0.05f), (int)(mSpriteGUIStone.Width * scaleFactor), (int)(mSpriteGUIStone.Height * scaleFactor)), Color.White);
   }
   //draw diamond
   spriteBatch.Draw(mSpriteGUIDiamond, new Rectangle((int)(mCanvasWidth - mSpriteGUILives.Width * scaleFactor * 2.1f), (int)(mSpriteGUILives.Width * scaleFactor * 0.05f), (int)(mSpriteGUIDiamond.Width * scaleFactor), (int)(mSpriteGUIDiamond.Height * scaleFactor)), Color.White);
   //draw settings button
   rectButtonSettings = new Rectangle((int)(mCanvasWidth - mSpriteGUIButtonMenu.Width * scaleFactor * 1.2f), (int)(mSpriteGUIButtonMenu.Width * scaleFactor * 0.1f), (int)(mSpriteGUIButtonMenu.Width * scaleFactor), (int)(mSpriteGUIButtonMenu.Height * scaleFactor));
   // rectButtonSettings is a field, not a local, so it keeps the position last drawn after this
   // method returns.
   spriteBatch.Draw(mSpriteGUIButtonMenu, rectButtonSettings, Color.White);
   //draw item box for pause
   Rectangle rect = new Rectangle((int)(mCanvasWidth * 0.50f - mSpriteGUICollectableBox.Width * scaleFactor * 0.70f), (int)(mSpriteGUILives.Width * scaleFactor * 0.05f), (int)(mSpriteGUICollectableBox.Width * scaleFactor), (int)(mSpriteGUICollectableBox.Height * scaleFactor));
   spriteBatch.Draw(mSpriteGUICollectableBox, rect, Color.White);
   if (imagePlayer.hasFireHelmet == true)
   {
    // The fire helmet is drawn into the same rectangle as the collectable box, on top of it.
    spriteBatch.Draw(mSpriteGUIFirehelmet, rect, Color.White);
   }
   if (imagePlayer.hasInvincibleShield == true)
   {
    // Places the shield at the player's screen position, raised by 1.5 idle-frame heights, and
    // writes the remaining invincibleTimer, truncated to an int, at the shield's centre point.
    Rectangle shieldPosition = new Rectangle((int)(imagePlayer.positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - imagePlayer.positiony * tileWidthNew + offsetY - mSpritePlayerIdle[0].Height * 1.5f * scaleFactor), (int)(mSpriteGUIShield.Width * scaleFactor), (int)(mSpriteGUIShield.Height * scaleFactor));
    spriteBatch.Draw(mSpriteGUIShield, shieldPosition, Color.White);
    drawText("" + (int)(imagePlayer.invincibleTimer), (int)(shieldPosition.X + (shieldPosition.Width * 0.5f)), (int)(shieldPosition.Y + (shieldPosition.Height * 0.5f)), textColor1, Font1, 1f * scaleFactor, 0);
   }
   drawTextLeftAligned("" + score, (int)(mSpriteGUILives.Width * scaleFactor * 0.5f), (int)(mSpriteGUILives.Width * scaleFactor * 1.4f), textColor1, Font1, 1.3f * scaleFactor, 0);

   // Clamped to 0 for display only; lives itself is left unchanged even if negative.
   int l = lives;

   if (l < 0) l = 0;
   drawText(""+l, (int)(mSpriteGUILives.Width * scaleFactor * 0.6f), (int)(mSpriteGUILives.Width * scaleFactor * 0.9f), textColor1, Font1, 1 * scaleFactor, 0);
   // The int cast truncates toward zero, so 12.9 is shown as 12.
   drawText(((int)leveltime).ToString(), (int)(mSpriteGUILives.Width * scaleFactor * 1.8f), (int)(mSpriteGUILives.Width * scaleFactor * 0.9f), textColor1, Font1, 1 * scaleFactor, 0);
   drawText(numberStones.ToString(), (int)(mCanvasWidth - mSpriteGUILives.Width * scaleFactor * 2.8f), (int)(mSpriteGUILives.Width * scaleFactor * 0.9f), textColor1, Font1, 1 * scaleFactor, 0);
   drawText(bonus.ToString(), (int)(mCanvasWidth - mSpriteGUILives.Width * scaleFactor * 1.6f), (int)(mSpriteGUILives.Width * scaleFactor * 0.9f), textColor1, Font1, 1 * scaleFactor, 0);

   // Buttons 0 and 1 sit side by side at the bottom left. Button 2 sits at the bottom right, 1.5
   // button widths in from the edge, and button 3 sits one button height above, flush with the
   // right edge. All four use mSpriteButtonL's size. The rectangles are set even when no stones
   // remain; only button 3's sprite is skipped.
   if (onScreenButtons == true)
   {
    rectOnscreenButton[0] = new Rectangle((int)(mSpriteButtonL.Width * scaleFactor * 0f), (int)(mCanvasHeight - mSpriteButtonL.Height * scaleFactor * 1f), (int)(mSpriteButtonL.Width * scaleFactor), (int)(mSpriteButtonL.Height * scaleFactor));
    rectOnscreenButton[1] = new Rectangle((int)(mSpriteButtonL.Width * scaleFactor * 1f), (int)(mCanvasHeight - mSpriteButtonL.Height * scaleFactor * 1f), (int)(mSpriteButtonL.Width * scaleFactor), (int)(mSpriteButtonL.Height * scaleFactor));
    rectOnscreenButton[2] = new Rectangle((int)(mCanvasWidth - mSpriteButtonL.Width * scaleFactor * 1.5), (int)(mCanvasHeight - mSpriteButtonL.Height * scaleFactor * 1f), (int)(mSpriteButtonL.Width * scaleFactor), (int)(mSpriteButtonL.Height * scaleFactor));
    rectOnscreenButton[3] = new Rectangle((int)(mCanvasWidth - mSpriteButtonL.Width * scaleFactor * 1f), (int)(mCanvasHeight - mSpriteButtonL.Height * scaleFactor * 2f), (int)(mSpriteButtonL.Width * scaleFactor), (int)(mSpriteButtonL.Height * scaleFactor));
    spriteBatch.Draw(mSpriteButtonL, rectOnscreenButton[0], Color.White);
    spriteBatch.Draw(mSpriteButtonR, rectOnscreenButton[1], Color.White);
    spriteBatch.Draw(mSpriteButtonO, rectOnscreenButton[2], Color.White);
    if (numberStones > 0)
    {
     spriteBatch.Draw(mSpriteButtonS, rectOnscreenButton[3], Color.White);
    }

   }
  }

  /// <summary>
  /// Draws only the first 20 slots, all with mSpriteObjects[0,0]. Positions are used directly as
  /// screen pixels, with no tile scaling and no camera offset.
  /// </summary>
  void drawAnimatedItems()
  {
   for (int i = 0; i < 20; i++)
   {
    if (animatedItems[i].visible == true)
    {
     spriteBatch.Draw(mSpriteObjects[0, 0], new Rectangle((int)(animatedItems[i].positionx), (int)(animatedItems[i].positiony), (int)(mSpriteObjects[0, 0].Width * scaleFactor), (int)(mSpriteObjects[0, 0].Height * scaleFactor)), Color.White);
    }
   }
  }

  /// <summary>
  /// Chooses the player frame in priority order: hit uses the dead sprite; mode 1 uses swim;
  /// vertical motion while not on a platform (-1) and not on a slope uses jump frame 1 when
  /// dy&lt;0, else frame 0; standing still uses idle; horizontal motion uses walk. Any remaining
  /// case keeps idle frame 0. A helmet shifts the index by one whole animation set, so animFrame 2
  /// with 6 walk frames gives index 8.
  /// </summary>
  void drawPlayer(GameTime gameTime)
  {
   Texture2D textureToDraw;
   textureToDraw = mSpritePlayerIdle[0];
   int addCharacterFrame = 0;

   Color newColor = Color.White;
   if (imagePlayer.hasHelmet == true)
   {
    addCharacterFrame = 1;
   }

   if (imagePlayer.hit == true)
   {
    textureToDraw = mSpritePlayerDead;
   }
   else
   {
    if (imagePlayer.mode == 1)
    {
     textureToDraw = mSpritePlayerSwim[(int)imagePlayer.animFrame + addCharacterFrame * imagePlayer.numberFramesSwim];
    }
    else
    if ((imagePlayer.dy != 0) && (imagePlayer.standingOnPlatform == -1) && (imagePlayer.isOnSlope == false))
    {
     if (imagePlayer.dy < 0)
     {
      textureToDraw = mSpritePlayerJump[1 + addCharacterFrame * imagePlayer.numberFramesJump];
     }
     else
     {
      textureToDraw = mSpritePlayerJump[addCharacterFrame * imagePlayer.numberFramesJump];
     }
    }
    else
    if ((imagePlayer.dx == 0) && (imagePlayer.dy == 0))
    {
     textureToDraw = mSpritePlayerIdle[(int)imagePlayer.animFrame + addCharacterFrame * imagePlayer.numberFramesIdle];
    }
    else if (imagePlayer.dx != 0)
    {
     textureToDraw = mSpritePlayerWalk[(int)imagePlayer.animFrame + addCharacterFrame * imagePlayer.numberFramesWalk];
    }
   }
   // The size in tiles is rewritten every frame from the current frame's texture, with height
   // taken at 90% and capped at 2.2. For example, a 128 px frame at scale 1 with 48 px tiles gives
   // 2.4, which is capped to 2.2.
   imagePlayer.width = (textureToDraw.Width * scaleFactor) / tileWidthNew;
   imagePlayer.height = (textureToDraw.Height * scaleFactor*0.9f) / tileWidthNew;
   if (imagePlayer.height > 2.2f) imagePlayer.height = 2.2f;

   playerWidth = imagePlayer.width * 0.82f;


   SpriteEffects effect = SpriteEffects.None;
   if (imagePlayer.flipX == true)
   {
    effect = SpriteEffects.FlipHorizontally;
   }
   // While invincible, a new random grey from 0 to 254 is picked each frame for all four channels,
   // which makes the sprite flicker and fade.
   if (imagePlayer.invincibleTimer > 0)
   {
    int newG = generator.Next(255);
    newColor = new Color(newG, newG, newG, newG);
   }
   float yOffset=0;
   if (imagePlayer.isOnSlope == true)
   {
    yOffset = 0.15f;
   }
   // The offsets are in tiles. A slope lowers the sprite 0.15 tile, and character 2 uses its own
   // horizontal shift, mirrored when flipped.
   float xOffset = 0.1f;
   if (characterLoaded == 2)
   {
    yOffset = yOffset + 0.05f;
    xOffset = -0.1f;
    if (imagePlayer.flipX == true) xOffset = 0.3f;
   }
   // Subtracting the texture height puts the sprite's bottom edge at positiony, so the player's
   // position marks the feet.
   spriteBatch.Draw(textureToDraw, new Rectangle((int)((imagePlayer.positionx - xOffset) * tileWidthNew - offsetX), (int)(mCanvasHeight - (imagePlayer.positiony- yOffset) * tileWidthNew + offsetY - textureToDraw.Height * scaleFactor), (int)(textureToDraw.Width * scaleFactor), (int)(textureToDraw.Height * scaleFactor)), null, newColor, 0, new Vector2(0, 0), effect, 0);

   // gamestate 50 and above is the same editor test used in drawObjects. The arrow is drawn one
   // tile right of the player and one tile lower.
   if (gamestate >= 50)
   {
    // draw an indicator where player is looking at
    spriteBatch.Draw(mSpriteEditorDirectionalArrow, new Rectangle((int)(((imagePlayer.positionx +1f- xOffset) * tileWidthNew - offsetX)), (int)(mCanvasHeight - ((imagePlayer.positiony - 1f- yOffset) * tileWidthNew) + offsetY - textureToDraw.Height * scaleFactor), (int)(mSpriteEditorDirectionalArrow.Width * scaleFactor), (int)(mSpriteEditorDirectionalArrow.Height * scaleFactor)), Color.White);
   }
  }

  /// <summary>
  /// Draws visible objects on the given layer; type 40 objects pass on every layer because their
  /// parts are split across layers 2 and 3. The frame comes from mSpriteObjects[typ-1, animFrame +
  /// offset], where end bosses of type 25 and 27 jump to later frame blocks (8 or 16) by status.
  /// The size in tiles and flipX are written back to each object.
  /// </summary>
  void drawObjects(int layer)
  {
   Texture2D textureToDraw = mSpriteObjects[0, 0];

   for (int i = 0; i < objects.Length; i++)
   {
    if (objects[i].visible == true)
    {
     if ((objects[i].layer == layer) || (objects[i].typ == 40))
     {
      int addCharacterFrame = 0;

      if ((objects[i].isEndBoss == true) && (objects[i].typ == 24))
      {

      }
      else if ((objects[i].isEndBoss == true) && (objects[i].typ == 25))
      {
       if (objects[i].status == 10) addCharacterFrame = 8;
      }
      else if ((objects[i].isEndBoss == true) && (objects[i].typ == 27))
      {
       if (objects[i].status == 1) addCharacterFrame = 8;
       if (objects[i].status == 10) addCharacterFrame = 16;
      }
      textureToDraw = mSpriteObjects[objects[i].typ - 1, (int)objects[i].animFrame + addCharacterFrame];
      

      if (objects[i].hit == true)
      {
       if (objects[i].killFrame != 0)
       {
        // A hit object shows its killFrame instead of its animation; a killFrame of 0 means there
        // is none, and the animation frame is kept.
        textureToDraw = mSpriteObjects[objects[i].typ - 1, objects[i].killFrame];
       }
      }

      objects[i].width = textureToDraw.Width * scaleFactor / tileWidthNew;
      objects[i].height = textureToDraw.Height * scaleFactor / tileWidthNew;

      SpriteEffects effect = SpriteEffects.None;
      if (objects[i].typ == 10 || objects[i].typ == 9)
      {
       // blades and fire are special and should not be switched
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
       effect = SpriteEffects.FlipHorizontally;
      }
      // If both flags are set, only the vertical flip applies, because this assignment replaces
      // the horizontal one.
      if (objects[i].flipY == true)
      {
       effect = SpriteEffects.FlipVertically;
      }

      Color newColor = Color.White;
      // An opacity of 0 means unset and draws fully white. Otherwise the value scales all four
      // channels alike; for example, 128 gives about 0.5 for each.
      if (objects[i].opacity != 0)
      {
       newColor = new Color(objects[i].opacity / 255f, objects[i].opacity / 255f, objects[i].opacity / 255f, objects[i].opacity / 255f);
      }

      // For text objects, the destination height comes from length in tiles, and the source is
      // cropped to length/scaleFactor pixel rows of the texture.
      if (objects[i].typ == 12)
      {
       // text
       spriteBatch.Draw(textureToDraw, new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY), (int)(objects[i].width * tileWidthNew), (int)(objects[i].length * tileWidthNew)), new Rectangle(0,0,textureToDraw.Width, (int)(objects[i].length/scaleFactor)), newColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(objects[i].anchorPointx * textureToDraw.Width, objects[i].anchorPointy * textureToDraw.Height), effect, 0);
      }
      else if (objects[i].typ == 40)
      {
       // line
       if (layer == 2)
       {
        spriteBatch.Draw(textureToDraw, new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY), (int)(objects[i].width * tileWidthNew), (int)(objects[i].height * tileWidthNew)), null, newColor, 0, new Vector2(objects[i].anchorPointx * textureToDraw.Width, objects[i].anchorPointy * textureToDraw.Height), effect, 0);
       }

       // posx and posy are the screen centre of the line's starting tile. Segments step 0.65 tile
       // along the angle: sin goes to x and -cos to y, so 0 degrees points straight up on screen.
       double posx = objects[i].positionx * tileWidthNew + tileWidthNew*0.5f- offsetX;
       double posy = mCanvasHeight - objects[i].positiony * tileWidthNew- tileWidthNew * 0.5f + offsetY;

       // Puts the rotate handle at the line's midpoint, (length-1)/2 steps out; length 5 at 0
       // degrees gives 1.3 tiles up.
       objects[i].rectAdjustOption = new Rectangle((int)(posx + Math.Sin(DegreesToRadians(objects[i].degrees)) * tileWidthNew * 0.65 * (objects[i].length-1) * 0.5), (int)(posy - Math.Cos(DegreesToRadians(objects[i].degrees)) * tileWidthNew * 0.65 * (objects[i].length - 1) * 0.5), (int)(mSpriteEditorAdjustArrowUp.Width * scaleFactor), (int)(mSpriteEditorAdjustArrowUp.Height * scaleFactor));


       if (layer == 3)
       {
        // Each segment is drawn with type 39's sprite, rotated about its centre. rectAdjustUp is
        // overwritten on each pass, so it ends at the last segment drawn.
        for (int ii = 0; ii < objects[i].length; ii++)
        {
         objects[i].rectAdjustUp = new Rectangle((int)(posx ), (int)(posy ), (int)(mSpriteEditorAdjustArrowUp.Width * scaleFactor), (int)(mSpriteEditorAdjustArrowUp.Height * scaleFactor));
         spriteBatch.Draw(mSpriteObjects[38, 0], new Rectangle((int)(posx), (int)(posy), (int)(mSpriteObjects[38, 0].Width * scaleFactor), (int)(mSpriteObjects[38, 0].Height * scaleFactor)), null, newColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(mSpriteObjects[38, 0].Width * 0.5f, mSpriteObjects[38, 0].Height * 0.5f), effect, 0);
         posx = posx + Math.Sin(DegreesToRadians(objects[i].degrees)) * tileWidthNew * 0.65;
         posy = posy - Math.Cos(DegreesToRadians(objects[i].degrees)) * tileWidthNew * 0.65;
        }
        if (gamestate >= 50)
        {
         // only draw if in editor
         spriteBatch.Draw(mSpriteEditorAdjustArrowUp, objects[i].rectAdjustUp, null, newColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(mSpriteEditorAdjustArrowUp.Width * 0.5f, mSpriteEditorAdjustArrowUp.Height * 0.5f), effect, 0);
         // Each handle is drawn centred on its rectangle's corner. The stored rectangle is then
         // shifted half a tile up and left from that point, but only in the editor; outside it,
         // both rectangles keep their unshifted positions.
         objects[i].rectAdjustUp = new Rectangle((int)(objects[i].rectAdjustUp.X - tileWidthNew * 0.5f), (int)(objects[i].rectAdjustUp.Y - tileWidthNew * 0.5f), objects[i].rectAdjustUp.Width, objects[i].rectAdjustUp.Height);
         spriteBatch.Draw(mSpriteEditorAdjustArrowRotate, objects[i].rectAdjustOption, null, newColor, 0, new Vector2(mSpriteEditorAdjustArrowUp.Width * 0.5f, mSpriteEditorAdjustArrowUp.Height * 0.5f), effect, 0);
         objects[i].rectAdjustOption = new Rectangle((int)(objects[i].rectAdjustOption.X- tileWidthNew*0.5f), (int)(objects[i].rectAdjustOption.Y- tileWidthNew*0.5f), objects[i].rectAdjustOption.Width, objects[i].rectAdjustOption.Height);
        }
       }
      }
      else
      {
       spriteBatch.Draw(textureToDraw, new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY), (int)(objects[i].width * tileWidthNew), (int)(objects[i].height * tileWidthNew)), null, newColor, (float)DegreesToRadians(objects[i].degrees), new Vector2(objects[i].anchorPointx * textureToDraw.Width, objects[i].anchorPointy * textureToDraw.Height), effect, 0);
      }

      if ((objects[i].isEndBoss == true) && (objects[i].energy > 0))
      {
       // The fraction of maxEnergy left scales both the fill's destination width and its source
       // crop, so 30 of 60 draws half the fill. The full frame (mSpriteEnergybar1) is drawn after
       // it, on top, and both sit centred above the object at 1.2 object heights.
       float energyfactor = objects[i].energy / objects[i].maxEnergy;
       spriteBatch.Draw(mSpriteEnergybar2, new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX + (objects[i].width * tileWidthNew)*0.5f), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - (objects[i].height * tileWidthNew)*1.2f), (int)(mSpriteEnergybar2.Width * scaleFactor * energyfactor), (int)(mSpriteEnergybar2.Height * scaleFactor)), new Rectangle(0,0,(int)(mSpriteEnergybar2.Width * energyfactor), mSpriteEnergybar2.Height), Color.White, 0, new Vector2(mSpriteEnergybar2.Width*0.5f, mSpriteEnergybar2.Height * 0.5f), SpriteEffects.None, 1);
       spriteBatch.Draw(mSpriteEnergybar1, new Rectangle((int)(objects[i].positionx * tileWidthNew - offsetX + (objects[i].width * tileWidthNew) * 0.5f), (int)(mCanvasHeight - objects[i].positiony * tileWidthNew + offsetY - (objects[i].height * tileWidthNew)*1.2f), (int)(mSpriteEnergybar2.Width * scaleFactor), (int)(mSpriteEnergybar2.Height * scaleFactor)), null, Color.White, 0, new Vector2(mSpriteEnergybar2.Width * 0.5f, mSpriteEnergybar2.Height * 0.5f), SpriteEffects.None, 1);
      }
     }
    }
   }
  }

  /// <summary>
  /// Picks a texture by type. Types 5, 6 and 20 borrow the object sprites for those types. Types 7,
  /// 8 and 10 use particle rows 4, 5 and 7 with typ2 as a 1-based frame, and type 9 uses row 6. Any
  /// other type uses row typ-1 and column typ2-1. Unlike other sprites, width and height are stored
  /// in pixels, not tiles.
  /// </summary>
  void drawParticles()
  {
   Texture2D textureToDraw = mSpriteParticles[0, 0];

   for (int i = 0; i < particles.Length; i++)
   {
    if (particles[i].visible == true)
    {

     if (particles[i].typ == 5)
     {
      textureToDraw = mSpriteObjects[4, 0];
     }
     else if (particles[i].typ == 6)
     {
      textureToDraw = mSpriteObjects[5, 0];
     }
     else if (particles[i].typ == 20)
     {
      textureToDraw = mSpriteObjects[19, 0];
     }
     else if (particles[i].typ == 7)
     {
      textureToDraw = mSpriteParticles[4, particles[i].typ2 - 1];
     }
     else if (particles[i].typ == 8)
     {
      textureToDraw = mSpriteParticles[5, particles[i].typ2 - 1];
     }
     else if (particles[i].typ == 9)
     {
      textureToDraw = mSpriteParticles[6, 0];
     }
     else if (particles[i].typ == 10)
     {
      textureToDraw = mSpriteParticles[7, particles[i].typ2 - 1];
     }
     else
     {
      textureToDraw = mSpriteParticles[particles[i].typ - 1, particles[i].typ2 - 1];
     }

     particles[i].width = textureToDraw.Width * scaleFactor;
     particles[i].height = textureToDraw.Height * scaleFactor;

     Color newColor = Color.White;

     // The destination is raised by the height and rotated about the texture centre, with no flip
     // and no tint.
     spriteBatch.Draw(textureToDraw, new Rectangle((int)(particles[i].positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - particles[i].positiony * tileWidthNew + offsetY - particles[i].height), (int)particles[i].width, (int)particles[i].height), null, newColor, (float)DegreesToRadians(particles[i].degrees), new Vector2(textureToDraw.Width * 0.5f, textureToDraw.Height * 0.5f), SpriteEffects.None, 0);
    }
   }

  }

  /// <summary>
  /// Draws the first 10 shots on the given layer, using the plain stone for typ 0 and the second
  /// stone for any other typ, and writes each shot's size back in tiles.
  /// </summary>
  void drawShots(int layer)
  {
   for (int i = 0; i < 10; i++)
   {
    if ((shot[i].visible == true) && (shot[i].layer == layer))
    {
     Texture2D textureToDraw = mSpriteStone;
     if (shot[i].typ != 0) textureToDraw = mSpriteStone2;

     shot[i].width = textureToDraw.Width * scaleFactor / tileWidthNew;
     shot[i].height = textureToDraw.Height * scaleFactor / tileWidthNew;
     SpriteEffects effect = SpriteEffects.None;

     Color newColor = Color.White;
     
     // The height is subtracted so positiony is the bottom edge. The rotation origin is taken from
     // mSpriteStone's centre even when the second stone is drawn.
     spriteBatch.Draw(textureToDraw, new Rectangle((int)(shot[i].positionx * tileWidthNew - offsetX), (int)(mCanvasHeight - shot[i].positiony * tileWidthNew - shot[i].height * tileWidthNew + offsetY), (int)(shot[i].width * tileWidthNew), (int)(shot[i].height * tileWidthNew)), null, newColor, (float)DegreesToRadians(shot[i].degrees), new Vector2(mSpriteStone.Width * 0.5f, mSpriteStone.Height * 0.5f), effect, 0);
    }
   }
  }
  #endregion
 }
}
