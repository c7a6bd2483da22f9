/*
 * Renders every frame of the game from one Draw override, inside one SpriteBatch pass. When
 * gamestate is 0 or 100 it draws the title-screen background and whichever menu screen menustate
 * selects. Every other gamestate draws the playing field in back-to-front layers, then the editor
 * GUI or the HUD, plus a result, pause or game-over board for some states. Along the way it
 * rewrites the shared rectButton and mSpriteMenuButtons slots (and, on one screen, rectIcon and
 * mSpriteMenuIcons) before calling drawMenu with the count of slots filled, so those arrays hold
 * what this frame showed. It also writes showLoadingScreen and textLoadingScreen, which a later
 * block in the same frame reads to draw a spinner. A message box, when showMessageBox is positive,
 * is drawn last over everything, and during gamestate 100 a second batch clears the screen and
 * shows the splash logo, fading it and switching to gamestate 0 after three seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using PCLStorage;
using PCLCrypto;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame. Everything except the splash logo goes through one SpriteBatch
        /// pass, so anything drawn later in this method lands on top of what was drawn earlier.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // A default Begin uses deferred sorting: sprites are sent to the GPU in call order
            // when End runs. Every overlay, label and dialog below depends on being drawn after
            // what it covers.
            spriteBatch.Begin();

            // gamestate 0 is the menu and 100 the splash period; both lay out the menu screen
            // here, and in state 100 the logo is drawn after the first batch ends, replacing the
            // whole frame.
            if (gamestate == 0 || gamestate == 100)
            {
                // Clearing after Begin still happens before any sprite appears, because the
                // deferred batch submits nothing until End. The game branch below does not clear;
                // it calls drawBackground instead.
                GraphicsDevice.Clear(new Color(0.486f, 0.78f, 1f));

                // splashscreen background
                if (mSpriteBackground.Width / mSpriteBackground.Height < mCanvasWidth / mCanvasHeight)
                {
                    // The test above compares two integer quotients. A 512 by 1024 background
                    // gives 0 and a 1280 by 720 canvas gives 1, so this branch runs. The image is
                    // scaled to the canvas height (720 / 1024 = 0.703125) and copies are tiled
                    // left to right.
                    float scaleX = (float)mCanvasHeight / (float)mSpriteBackground.Height;
                    // The step is one pixel less than the scaled tile width, so neighbouring
                    // copies overlap slightly and truncation leaves no seam. For the 512-wide
                    // image above each copy is 360 wide and x advances by 359.
                    for (int x = 0; x < mCanvasWidth; x += (int)(mSpriteBackground.Width * scaleX - 1))
                        spriteBatch.Draw(mSpriteBackground, new Rectangle(x, 0, (int)(mSpriteBackground.Width * scaleX), (int)(mSpriteBackground.Height * scaleX)), Color.White);
                }
                else
                {
                    // Otherwise the image is scaled to the canvas width and tiled top to bottom,
                    // using the same one-pixel overlap in the step.
                    float scaleY = (float)mCanvasWidth / (float)mSpriteBackground.Width;
                    // A 1024 by 512 image on a 1280 by 720 canvas gives scaleY 1.25, so each copy
                    // is 640 tall. y advances by 639, and two copies, at 0 and 639, cover the 720
                    // rows.
                    for (int y = 0; y < mCanvasHeight; y += (int)(mSpriteBackground.Height * scaleY - 1))
                        spriteBatch.Draw(mSpriteBackground, new Rectangle(0, y, (int)(mSpriteBackground.Width * scaleY), (int)(mSpriteBackground.Height * scaleY)), Color.White);
                }
                // draw splashscreen gui
                spriteBatch.Draw(mSpriteTitle, new Rectangle((int)(mCanvasWidth * 0.5), (int)(mSpriteObjects[10, 0].Height * scaleFactor * 0.5), (int)(mSpriteTitle.Width * scaleFactor), (int)(mSpriteTitle.Height * scaleFactor)), null, Color.White, (float)DegreesToRadians(Math.Sin(cloudPosX / 40f) * 5), new Vector2(mSpriteTitle.Width * 0.5f, 0), SpriteEffects.None, 0);
                // The title drawn just before this swings by an angle of sin(cloudPosX / 40) * 5
                // degrees, so it rocks within five degrees either way around its top-centre
                // origin; that origin is why its rectangle X is the canvas centre. This sprite is
                // centred horizontally at the top and drawn after the title, and half its scaled
                // height set the title's Y.
                spriteBatch.Draw(mSpriteObjects[10, 0], new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteObjects[10, 0].Width * scaleFactor * 0.5), 0, (int)(mSpriteObjects[10, 0].Width * scaleFactor), (int)(mSpriteObjects[10, 0].Height * scaleFactor)), Color.White);
                // Baseline for every bottom-row button in the menus: 80 pixels above the canvas
                // bottom, with each button's top one scaled button height above it.
                int mHeight = mCanvasHeight - 80;
                // menustate picks the screen laid out over the shared background. Each branch
                // refills rectButton and mSpriteMenuButtons from slot 0, so the current screen's
                // rectangles replace the previous screen's in the same slots.
                if (menustate == 0)
                {
                    // main menu
                    showLoadingScreen = false;
                    // define rects for main menu buttons
                    rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteButtonMakeNewLevel.Width * 1.25 * scaleFactor), (int)(mSpriteTitle.Height * scaleFactor * 1.0), (int)(mSpriteButtonMakeNewLevel.Width * scaleFactor), (int)(mSpriteButtonMakeNewLevel.Height * scaleFactor));
                    // rectButton and mSpriteMenuButtons are parallel: slot i pairs a rectangle
                    // with the sprite drawn in it. The two large buttons sit at the scaled title
                    // height. Slot 0 ends a quarter of its width left of the centre line and slot
                    // 1 starts a quarter width right of it.
                    mSpriteMenuButtons[0] = mSpriteButtonMakeNewLevel;
                    rectButton[1] = new Rectangle((int)(mCanvasWidth * 0.5 + mSpriteButtonPlayLevels.Width * 0.25 * scaleFactor), rectButton[0].Y, (int)(mSpriteButtonPlayLevels.Width * scaleFactor), (int)(mSpriteButtonPlayLevels.Height * scaleFactor));
                    mSpriteMenuButtons[1] = mSpriteButtonPlayLevels;
                    // Bottom-left pair: slot 2 starts 0.3 credit-button widths from the left edge
                    // and slot 3 at 1.6 widths, leaving 0.3 widths between them. The settings
                    // button is given the credits sprite's size.
                    rectButton[2] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[2] = mSpriteGUIButtonCredits;
                    rectButton[3] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 1.6), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[3] = mSpriteGUIButtonSettings;
                    // The bottom-right pair mirrors it: slot 4 begins 2.6 widths and slot 5 1.3
                    // widths from the right edge, so slot 5 ends 0.3 widths short of it. Both also
                    // use the credits sprite's size.
                    rectButton[4] = new Rectangle((int)(mCanvasWidth - mSpriteGUIButtonCredits.Width * scaleFactor * 2.6), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[4] = mSpriteGUIButtonFacebook;
                    rectButton[5] = new Rectangle((int)(mCanvasWidth - mSpriteGUIButtonCredits.Width * scaleFactor * 1.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[5] = mSpriteGUIButtonTwitter;
                    // Slot 6 is centred horizontally below the large buttons, one fifth of its own
                    // height under rectButton[0].Bottom. Its label is drawn at its vertical centre
                    // further down.
                    rectButton[6] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width * 0.5 * scaleFactor), (int)(rectButton[0].Bottom + mSpriteGUIButtonOn.Height * scaleFactor * 0.2), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                    mSpriteMenuButtons[6] = mSpriteGUIButtonOn;
                    // promo area
                    rectButton[7] = new Rectangle((int)(20*scaleFactor), (int)(20*scaleFactor), (int)(mSpritePromoCW1.Width*scaleFactor*0.5), (int)(mSpritePromoCW1.Height * scaleFactor*0.5));
					// Promo slot 7 sits 20 scaled pixels from the top-left corner at half the
					// promo sprite's scaled size.
					mSpriteMenuButtons[7] = mSpritePromoCW1;
					// promoMode % 4 swaps the promo sprite. For example, promoMode 6 gives 2 and
					// selects mSpritePromoCW3. A remainder of 0 or a negative one keeps
					// mSpritePromoCW1.
					if (promoMode % 4 == 1) mSpriteMenuButtons[7] = mSpritePromoCW2;
					else if (promoMode % 4 == 2) mSpriteMenuButtons[7] = mSpritePromoCW3;
					else if (promoMode % 4 == 3) mSpriteMenuButtons[7] = mSpritePromoCWR;
					// The count 8 matches slots 0 through 7 filled above. The labels follow so
					// they are drawn over the button sprites.
					drawMenu(8);
                    // render string on the buttons
                    drawText(loader.GetText(Resource.String.Main_Create_Level), (int)(rectButton[0].X + rectButton[0].Width * 0.5), (int)(rectButton[0].Y + rectButton[0].Height * 0.9), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteButtonMakeNewLevel.Width * scaleFactor * 1.5));
                    // Placed like the create label, centred horizontally at 90 percent of the
                    // button's height, but at 0.8 times scaleFactor instead of 1.
                    drawText(loader.GetText(Resource.String.Main_Play_Levels), (int)(rectButton[1].X + rectButton[1].Width * 0.5), (int)(rectButton[1].Y + rectButton[1].Height * 0.9), textColor2, Font2, 0.8f * scaleFactor, (int)(mSpriteButtonPlayLevels.Width * scaleFactor * 1.5));
                    // Centred on slot 6's Center.Y, which itself was derived from
                    // rectButton[0].Bottom, so moving the large buttons moves this label too.
                    drawText(loader.GetText(Resource.String.Main_Online_Maps), (int)(mCanvasWidth * 0.5), rectButton[6].Center.Y, textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9));

                    // ios and android buttons
                    rectButtoniOS = new Rectangle((int)(-1 * graphics.GraphicsDevice.Viewport.Width * 0.5 - mSpriteiOS.Width * scaleFactor * 1.6), (int)(mHeight - mSpriteiOS.Height * scaleFactor * 1.5), (int)(mSpriteiOS.Width * scaleFactor * 1.5), (int)(mSpriteiOS.Height * scaleFactor * 1.5));
                    // rectButtoniOS and rectButtonAndroid are fields rather than rectButton slots
                    // and are drawn directly, without drawMenu. Their X is computed from the
                    // viewport width instead of mCanvasWidth. Both are 1.5 times the scaled sprite
                    // size, with their tops 1.5 sprite heights above mHeight.
                    rectButtonAndroid = new Rectangle((int)(-1 * graphics.GraphicsDevice.Viewport.Width * 0.5 + mSpriteAndroid.Width * scaleFactor * 0.1), (int)(mHeight - mSpriteAndroid.Height * scaleFactor * 1.5), (int)(mSpriteAndroid.Width * scaleFactor * 1.5), (int)(mSpriteAndroid.Height * scaleFactor * 1.5));
                    spriteBatch.Draw(mSpriteAndroid, rectButtonAndroid, Color.White);
                    spriteBatch.Draw(mSpriteiOS, rectButtoniOS, Color.White);
                }
                else if (menustate == 1)
                {
                    // credits dialogue
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // Credits start two credit-button heights above the canvas middle, and each of
                    // the seven lines is 0.7 heights below the last. A 100-pixel button at
                    // scaleFactor 1 on a 720-high canvas puts the lines at 160, 230, 300 and so on
                    // down to 580.
                    int cposy = (int)(mCanvasHeight * 0.5 - mSpriteGUIButtonCredits.Height * scaleFactor * 2);
                    drawText(loader.GetText(Resource.String.Credits_Text_0), (int)(mCanvasWidth * 0.5), cposy, textColor1, Font1, 1f * scaleFactor);
                    drawText(loader.GetText(Resource.String.Credits_Text_1), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 0.7), textColor1, Font1, 1f * scaleFactor);
                    drawText(loader.GetText(Resource.String.Credits_Text_2), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 1.4), textColor1, Font1, 1f * scaleFactor);
                    drawText(loader.GetText(Resource.String.Credits_Text_3), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 2.1), textColor1, Font1, 1f * scaleFactor);
                    drawText(loader.GetText(Resource.String.Credits_Text_4), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 2.8), textColor1, Font1, 1f * scaleFactor);
                    // This line has the literal Version label and the value of
                    // GetApplicationVersion appended, so the text depends on the running build.
                    drawText(loader.GetText(Resource.String.Credits_Text_5) + "Version: " + GetApplicationVersion(), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 3.5), textColor1, Font1, 1f * scaleFactor);
                    drawText(loader.GetText(Resource.String.Credits_Text_6), (int)(mCanvasWidth * 0.5), (int)(cposy + mSpriteGUIButtonCredits.Height * scaleFactor * 4.2), textColor1, Font1, 1f * scaleFactor);
                    // render button for back
                    rectButton[0] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    // This screen needs only slot 0, for the back button at the usual bottom-left
                    // position; the count 1 passed to drawMenu covers just that slot.
                    mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                    drawMenu(1);
                }
                else if (menustate == 2)
                {
                    // settings dialogue
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // Settings are laid out around 40 percent of the canvas height. The heading
                    // sits 1.6 toggle heights above that line and the sound toggle's top one
                    // height above it. The music toggle's top is 0.2 heights below it, leaving a
                    // fifth of a height between the toggles.
                    int sposy = (int)(mCanvasHeight * 0.4f);
                    drawText(loader.GetText(Resource.String.Settings_Audio), (int)(mCanvasWidth * 0.5), (int)(sposy - mSpriteGUIButtonOn.Height * 1.6 * scaleFactor), textColor2, Font2, 1f * scaleFactor);
                    rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width * 0.5 * scaleFactor), (int)(sposy - mSpriteGUIButtonOn.Height * 1.0f * scaleFactor), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonOn;
                    rectButton[1] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width * 0.5 * scaleFactor), (int)(sposy + mSpriteGUIButtonOn.Height * 0.2 * scaleFactor), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                    mSpriteMenuButtons[1] = mSpriteGUIButtonOn;
                    // Each toggle starts with the On sprite and label. The pair is swapped to Off
                    // when mSound or mMusic is false, so the sprite and the text always agree.
                    string bSound = loader.GetText(Resource.String.Settings_On);
                    if (mSound == false) { mSpriteMenuButtons[0] = mSpriteGUIButtonOff; bSound = loader.GetText(Resource.String.Settings_Off); }
                    string bMusic = loader.GetText(Resource.String.Settings_Music_On);
                    if (mMusic == false) { mSpriteMenuButtons[1] = mSpriteGUIButtonOff; bMusic = loader.GetText(Resource.String.Settings_Music_Off); }
                    // render back button
                    rectButton[2] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[2] = mSpriteGUIButtonBack;
                    // The count 3 covers both toggles and the back button. The toggle labels are
                    // drawn afterwards so they appear on top, centred on each toggle's Center.Y.
                    drawMenu(3);
                    drawText(bSound, (int)(mCanvasWidth * 0.5), rectButton[0].Center.Y, textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor*0.9));
                    drawText(bMusic, (int)(mCanvasWidth * 0.5), rectButton[1].Center.Y, textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor*0.9));
                }
                else if (menustate == 3)
                {
                    // level selection
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // render back button
                    rectButton[0] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                    // Only slot 0 is used here. The level rows below are not rectButton slots;
                    // each levelSelect entry returns its own rectangles for the current
                    // dragOffsetY, so scrolling moves the rows without touching rectButton.
                    drawMenu(1);
                    // render level list
                    for (int i = 0; i < numberLevels; i++)
                    {
                        // background
                        spriteBatch.Draw(mSpriteLevelSelectBackground, levelSelect[i].getRect(dragOffsetY), Color.White);
                        // render buttons
                        spriteBatch.Draw(mSpriteLevelSelectButton, levelSelect[i].getRectEdit(dragOffsetY), Color.White);
                        // Within a row the background is drawn first, then the four action
                        // buttons, then the text fields, so later sprites cover earlier ones.
                        // Every rectangle is fetched again with dragOffsetY rather than stored.
                        spriteBatch.Draw(mSpriteLevelSelectButton, levelSelect[i].getRectPlay(dragOffsetY), Color.White);
                        spriteBatch.Draw(mSpriteLevelSelectButton, levelSelect[i].getRectPublish(dragOffsetY), Color.White);
                        spriteBatch.Draw(mSpriteLevelSelectButton, levelSelect[i].getRectDelete(dragOffsetY), Color.White);
                        // render textfields
                        spriteBatch.Draw(mSpriteLevelButtonTextfieldEdit, levelSelect[i].getRectTextEdit(dragOffsetY), Color.White);
                        spriteBatch.Draw(mSpriteLevelButtonTextfieldCopy, levelSelect[i].getRectButtonCopy(dragOffsetY), Color.White);
                        spriteBatch.Draw(mSpriteLevelTextbox, levelSelect[i].getRectTextfield(dragOffsetY), Color.White);
                        spriteBatch.Draw(mSpriteLevelTextbox, levelSelect[i].getRectIDField(dragOffsetY), Color.White);
                        // render level name in the textfield
                        drawTextLeftAligned(levelSelect[i].name, (int)(levelSelect[i].getRectTextfield(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelect[i].getRectTextfield(dragOffsetY).Y + levelSelect[i].getRectTextfield(dragOffsetY).Height * 0.5f), Color.White, Font3, 1.5f * scaleFactor, (int)(levelSelect[i].getRectTextfield(dragOffsetY).Width * 0.95f));
                        // A level whose guid is null shows the LevelSelect_Map_ID_Then text in the
                        // ID field instead. Both variants start 10 scaled pixels inside the field,
                        // are centred vertically, and pass 95 percent of the field width as the
                        // last argument.
                        if (levelSelect[i].guid != null) drawTextLeftAligned(levelSelect[i].guid, (int)(levelSelect[i].getRectIDField(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelect[i].getRectIDField(dragOffsetY).Y + levelSelect[i].getRectIDField(dragOffsetY).Height * 0.5f), Color.White, Font3, 1.5f * scaleFactor, (int)(levelSelect[i].getRectIDField(dragOffsetY).Width * 0.95f));
                        else drawTextLeftAligned(loader.GetText(Resource.String.LevelSelect_Map_ID_Then), (int)(levelSelect[i].getRectIDField(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelect[i].getRectIDField(dragOffsetY).Y + levelSelect[i].getRectIDField(dragOffsetY).Height * 0.5f), Color.White,Font3,1.5f*scaleFactor, (int)(levelSelect[i].getRectIDField(dragOffsetY).Width*0.95f));
                        // render button labels
                        int tempx = 0;
                        // drawText returns an x that the icon is placed against. The icon's right
                        // edge stops a tenth of an icon width before that x, and the icon is
                        // centred vertically on the button. The label itself is centred at 60
                        // percent of the button width, which leaves room on the left for the icon.
                        tempx = drawText(loader.GetText(Resource.String.LevelSelect_Edit), (int)(levelSelect[i].getRectEdit(dragOffsetY).X + levelSelect[i].getRectEdit(dragOffsetY).Width * 0.6), (int)(levelSelect[i].getRectEdit(dragOffsetY).Y + levelSelect[i].getRectEdit(dragOffsetY).Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButton.Width * scaleFactor * 0.75));
                        spriteBatch.Draw(mSpriteIconEdit, new Rectangle((int)(tempx - mSpriteIconEdit.Width * scaleFactor*1.1), (int)(levelSelect[i].getRectEdit(dragOffsetY).Y + levelSelect[i].getRectEdit(dragOffsetY).Height * 0.5 - mSpriteIconEdit.Height * scaleFactor * 0.5), (int)(mSpriteIconEdit.Width*scaleFactor), (int)(mSpriteIconEdit.Height * scaleFactor)), Color.White);
                        tempx = drawText(loader.GetText(Resource.String.LevelSelect_Play), (int)(levelSelect[i].getRectPlay(dragOffsetY).X + levelSelect[i].getRectPlay(dragOffsetY).Width * 0.6), (int)(levelSelect[i].getRectPlay(dragOffsetY).Y + levelSelect[i].getRectPlay(dragOffsetY).Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButton.Width * scaleFactor * 0.75));
                        spriteBatch.Draw(mSpriteIconPlay, new Rectangle((int)(tempx - mSpriteIconPlay.Width * scaleFactor * 1.1), (int)(levelSelect[i].getRectPlay(dragOffsetY).Y + levelSelect[i].getRectPlay(dragOffsetY).Height * 0.5 - mSpriteIconPlay.Height * scaleFactor * 0.5), (int)(mSpriteIconPlay.Width * scaleFactor), (int)(mSpriteIconPlay.Height * scaleFactor)), Color.White);
                        // This label goes through Regex.Unescape, so escape sequences stored in
                        // the resource text, such as \n, become real characters before drawing.
                        tempx = drawText(System.Text.RegularExpressions.Regex.Unescape(loader.GetText(Resource.String.LevelSelect_Upload_Map)), (int)(levelSelect[i].getRectPublish(dragOffsetY).X + levelSelect[i].getRectPublish(dragOffsetY).Width * 0.6), (int)(levelSelect[i].getRectPublish(dragOffsetY).Y + levelSelect[i].getRectPublish(dragOffsetY).Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButton.Width * scaleFactor * 0.75));
                        spriteBatch.Draw(mSpriteIconPublish, new Rectangle((int)(tempx - mSpriteIconPublish.Width * scaleFactor * 1.1), (int)(levelSelect[i].getRectPublish(dragOffsetY).Y + levelSelect[i].getRectPublish(dragOffsetY).Height * 0.5 - mSpriteIconPublish.Height * scaleFactor * 0.5), (int)(mSpriteIconPublish.Width * scaleFactor), (int)(mSpriteIconPublish.Height * scaleFactor)), Color.White);
                        tempx = drawText(loader.GetText(Resource.String.LevelSelect_Delete), (int)(levelSelect[i].getRectDelete(dragOffsetY).X + levelSelect[i].getRectDelete(dragOffsetY).Width * 0.6), (int)(levelSelect[i].getRectDelete(dragOffsetY).Y + levelSelect[i].getRectDelete(dragOffsetY).Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButton.Width * scaleFactor * 0.75));
                        spriteBatch.Draw(mSpriteIconDelete, new Rectangle((int)(tempx - mSpriteIconDelete.Width * scaleFactor * 1.1), (int)(levelSelect[i].getRectDelete(dragOffsetY).Y + levelSelect[i].getRectDelete(dragOffsetY).Height * 0.5 - mSpriteIconDelete.Height * scaleFactor * 0.5), (int)(mSpriteIconDelete.Width * scaleFactor), (int)(mSpriteIconDelete.Height * scaleFactor)), Color.White);
                        // render map picture
                        if (levelSelect[i].mapTexture != null)
                        {
                            float mapWidth = (float)levelSelect[i].mapTexture.Width;
                            float mapHeight = (float)levelSelect[i].mapTexture.Height;
                            // The thumbnail scale is the smaller of two fits: half the row width
                            // over the texture width, and 45 percent of the row height over its
                            // height. For an 800 by 200 row and a 400 by 300 map, scalex is 1 and
                            // scaley 0.3, so the map is drawn 120 by 90.
                            float scalex = (float)(levelSelect[i].getRect(dragOffsetY).Width * 0.5 / mapWidth);
                            float scaley = (float)(levelSelect[i].getRect(dragOffsetY).Height * 0.45 / mapHeight);
                            float scale = scalex;
                            if (scale > scaley) scale = scaley;
                            // The thumbnail's left edge lines up with the name textfield, and the
                            // thumbnail is centred vertically on the row's middle.
                            Rectangle mapRect = new Rectangle(levelSelect[i].getRectTextfield(dragOffsetY).X, (int)(levelSelect[i].getRect(dragOffsetY).Y + levelSelect[i].getRect(dragOffsetY).Height * 0.5 - levelSelect[i].mapTexture.Height * scale * 0.5), (int)(levelSelect[i].mapTexture.Width * scale), (int)(levelSelect[i].mapTexture.Height * scale));
                            spriteBatch.Draw(levelSelect[i].mapTexture, mapRect, Color.White);
                            // The frame starts 2 scaled pixels above and left of the thumbnail and
                            // is 5 scaled pixels larger in each dimension, so it reaches 3 pixels
                            // past the right and bottom edges.
                            drawBox(new Rectangle((int)(levelSelect[i].getRectTextfield(dragOffsetY).X - 2 * scaleFactor), (int)(levelSelect[i].getRect(dragOffsetY).Y + levelSelect[i].getRect(dragOffsetY).Height * 0.5 - levelSelect[i].mapTexture.Height * scale * 0.5 - 2 * scaleFactor), (int)(levelSelect[i].mapTexture.Width * scale + 5 * scaleFactor), (int)(levelSelect[i].mapTexture.Height * scale + 5 * scaleFactor)));
                            // did the player complete this level?
                            Texture2D tex = mSpriteNotCompleted;
                            // levelUnlocked selects mSpriteCompleted over mSpriteNotCompleted. The
                            // badge is drawn only for rows with a texture. It sits inside the
                            // thumbnail's top-right corner, 1.3 badge widths from its right edge
                            // and 5 percent of its height down.
                            if (levelSelect[i].levelUnlocked) tex = mSpriteCompleted;
                            spriteBatch.Draw(tex, new Rectangle((int)(mapRect.X + mapRect.Width - tex.Width * scaleFactor * 1.3), (int)(mapRect.Y + mapRect.Height * 0.05), (int)(tex.Width * scaleFactor), (int)(tex.Height * scaleFactor)), Color.White);
                        }

                    }// end of for (int i=0; i<numberLevels, i++)

                    // additiona button for creating new level
                    Rectangle levelrect = levelSelect[numberLevels].getRect(dragOffsetY);
                    // levelSelect holds one more entry than numberLevels. The entry at index
                    // numberLevels only supplies the rectangle of the create-new-level button
                    // after the last real row, so that button scrolls with the list.
                    spriteBatch.Draw(mSpriteLevelSelectButtonBig, levelrect, Color.White);
                    // The label is centred at 55 percent of the big button's width, and as in the
                    // rows the returned x places the plus icon just to its left.
                    int tempx2 = drawText(loader.GetText(Resource.String.LevelSelect_Create_New_Level), (int)(levelrect.X + levelrect.Width * 0.55), (int)(levelrect.Y + levelrect.Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor * 0.8));
                    spriteBatch.Draw(mSpriteIconPlus, new Rectangle((int)(tempx2 - mSpriteIconPlus.Width * scaleFactor * 1.1), (int)(levelrect.Y + levelrect.Height * 0.5 - mSpriteIconPlus.Height * scaleFactor * 0.5), (int)(mSpriteIconPlus.Width * scaleFactor), (int)(mSpriteIconPlus.Height * scaleFactor)), Color.White);
                }// end of menustates (no additional buttons this time)
                else if (menustate == 4)
                {
                    // share map
                    // background
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // render back button
                    rectButton[0] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    // Slot 0 is set to the back button here. If publishing has finished it is
                    // replaced by the OK button below; otherwise drawMenu(1) in the loading branch
                    // uses it as is.
                    mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                    // menu background
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // The popup board is centred on the canvas at its scaled sprite size; it is
                    // drawn only once publishing has reached 100 or more.
                    Rectangle rectSharePopup = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard.Width * 0.5 * scaleFactor), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * 0.5 * scaleFactor), (int)(mSpriteGUIDisplayboard.Width * scaleFactor), (int)(mSpriteGUIDisplayboard.Height * scaleFactor));
                    // publishPercentage also carries the result. Below 100 means progress, exactly
                    // 100 means success, and above 100 means an error whose number is the excess,
                    // so 103 shows the error text followed by 3.
                    if (publishPercentage >= 100)
                    {
                        spriteBatch.Draw(mSpriteGUIDisplayboard, rectSharePopup, Color.White);
                        // Clearing the flag here stops the shared loading block at the end of the
                        // menu branch from drawing its spinner over the result in this same frame.
                        showLoadingScreen = false;
                        string str = loader.GetText(Resource.String.Message_Level_Published);
                        // Regex.Unescape turns escape sequences in the error text into real
                        // characters before the excess number is appended.
                        if (publishPercentage > 100) str = Regex.Unescape(loader.GetText(Resource.String.Share_Level_MB_Error))+ (publishPercentage - 100);
                        drawText(str, (int)(mCanvasWidth * 0.5), (int)(mCanvasHeight*0.5), Color.White, Font2, 1.0f*scaleFactor, (int)(rectSharePopup.Width*0.9));
                        // Slot 0 becomes the OK button at 70 percent of the popup height,
                        // replacing the back button. The literal OK label is drawn after drawMenu
                        // so it sits on the button.
                        rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width *0.5* scaleFactor), (int)(rectSharePopup.Y + rectSharePopup.Height*0.7), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                        mSpriteMenuButtons[0] = mSpriteGUIButtonOn;
                        drawMenu(1);
                        drawText("OK", (int)(mCanvasWidth * 0.5), rectButton[0].Center.Y, textColor2, Font2, 1.0f*scaleFactor, (int)(mSpriteGUIButtonOn.Width*scaleFactor*0.9));
                    }
                    else
                    {
                        // loading screen
                        showLoadingScreen = true;
                        // The progress value is truncated before it is appended, so 42.9 shows as
                        // 42. The spinner and this text are drawn by the showLoadingScreen block
                        // later in this frame.
                        textLoadingScreen = loader.GetText(Resource.String.LevelSelect_Uploading) + (int)publishPercentage;
                        // With the upload unfinished, slot 0 still holds the back button from
                        // above when this count of 1 is passed.
                        drawMenu(1);
                    }
				}
                else if (menustate == 5)
                {
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // render back button
                    rectButton[0] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                    drawMenu(1);
                    // Downloading has no progress figure. The screen shows only the back button
                    // and sets the flag and fixed text that the shared loading block reads later
                    // in this frame.
                    showLoadingScreen = true;
                    textLoadingScreen = loader.GetText(Resource.String.LevelSelect_Downloading);
                }
                // This starts a fresh if chain that the screens for 7 and 8 continue. Because
                // menustate holds a single value, only one of the screens above or below matches
                // in a frame.
                if (menustate == 6)
                {
                    // render textbox
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // When showLoadingScreen is already set, the list is replaced by a full-size
                    // spinner and textLoadingScreen; otherwise the online rows are laid out much
                    // like the local list.
                    if (!showLoadingScreen)
                    {
                        // render back button
                        rectButton[0] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                        mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                        drawMenu(1);
                        // render level list
                        for (int i = 0; i < levelSelectOnline.Length - 1; i++)
                        {
                            // background
                            spriteBatch.Draw(mSpriteLevelSelectBackground, levelSelectOnline[i].getRect(dragOffsetY), Color.White);
                            // render buttons
                            spriteBatch.Draw(mSpriteLevelSelectButtonBig, levelSelectOnline[i].getRectPlay(dragOffsetY), Color.White);
                            // star display background
                            spriteBatch.Draw(mSpriteStarContainer, levelSelectOnline[i].getRectStarContainer(dragOffsetY), Color.White);
                            // rating is truncated to an int and compared against thresholds that
                            // fall by 100 per star. The first star drawn is the rightmost, at 80
                            // percent of the container width, and each later star moves left by
                            // 18.2 percent of that width.
                            int starsCounter = (int)levelSelectOnline[i].rating;
                            Texture2D tex = mSpriteStarActive;
                            Rectangle starRect = new Rectangle((int)(levelSelectOnline[i].getRectStarContainer(dragOffsetY).X + levelSelectOnline[i].getRectStarContainer(dragOffsetY).Width * 0.8), (int)(levelSelectOnline[i].getRectStarContainer(dragOffsetY).Y + levelSelectOnline[i].getRectStarContainer(dragOffsetY).Height * 0.5 - tex.Height * 0.5 * scaleFactor), (int)(tex.Width * scaleFactor), (int)(tex.Height * scaleFactor));
                            int starThreshhold = 400;
                            for (int j = 0; j < 5; j++)
                            {
                                // A star is full above its threshold plus 75 and half full above
                                // its threshold plus 25. For rating 350, thresholds 400 and 300
                                // give an empty star and a half star on the right, and 200, 100
                                // and 0 give full stars: three and a half stars, filled from the
                                // left.
                                if (starsCounter > starThreshhold + 75) tex = mSpriteStarActive;
                                else if (starsCounter > starThreshhold + 25) tex = mSpriteStarHalf;
                                else tex = mSpriteStarInactive;
                                spriteBatch.Draw(tex, starRect, Color.White);
                                starThreshhold -= 100;
                                starRect = new Rectangle((int)(starRect.X - levelSelectOnline[i].getRectStarContainer(dragOffsetY).Width * 0.182), starRect.Y, starRect.Width, starRect.Height);
                            }
                            // Online rows have a copy button and the two text boxes but no edit,
                            // publish or delete buttons; their only action is the big play button
                            // drawn above.
                            spriteBatch.Draw(mSpriteLevelButtonTextfieldCopy, levelSelectOnline[i].getRectButtonCopy(dragOffsetY), Color.White);
                            spriteBatch.Draw(mSpriteLevelTextbox, levelSelectOnline[i].getRectTextfield(dragOffsetY), Color.White);
                            spriteBatch.Draw(mSpriteLevelTextbox, levelSelectOnline[i].getRectIDField(dragOffsetY), Color.White);
                            // render level name in the textfield
                            drawTextLeftAligned(levelSelectOnline[i].name, (int)(levelSelectOnline[i].getRectTextfield(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelectOnline[i].getRectTextfield(dragOffsetY).Y + levelSelectOnline[i].getRectTextfield(dragOffsetY).Height * 0.5f), Color.White, Font3, 1.5f * scaleFactor, (int)(levelSelectOnline[i].getRectTextfield(dragOffsetY).Width * 0.95f));
                            // The same null-guid fallback and text placement as in the local list.
                            if (levelSelectOnline[i].guid != null) drawTextLeftAligned(levelSelectOnline[i].guid, (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).Y + levelSelectOnline[i].getRectIDField(dragOffsetY).Height * 0.5f), Color.White, Font3, 1.5f * scaleFactor, (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).Width * 0.95f));
                            else drawTextLeftAligned(loader.GetText(Resource.String.LevelSelect_Map_ID_Then), (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).X + 10 * scaleFactor), (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).Y + levelSelectOnline[i].getRectIDField(dragOffsetY).Height * 0.5f), Color.White, Font3, 1.5f * scaleFactor, (int)(levelSelectOnline[i].getRectIDField(dragOffsetY).Width * 0.95f));
                            // render button labels
                            int tempx = 0;
                            // The play label is centred at 55 percent of the big button's width,
                            // the same proportion as the big create button, and the icon is placed
                            // against the returned x.
                            tempx = drawText(loader.GetText(Resource.String.LevelSelect_Play), (int)(levelSelectOnline[i].getRectPlay(dragOffsetY).X + levelSelectOnline[i].getRectPlay(dragOffsetY).Width * 0.55), (int)(levelSelectOnline[i].getRectPlay(dragOffsetY).Y + levelSelectOnline[i].getRectPlay(dragOffsetY).Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor * 0.75));
                            spriteBatch.Draw(mSpriteIconPlay, new Rectangle((int)(tempx - mSpriteIconPlay.Width * scaleFactor * 1.1), (int)(levelSelectOnline[i].getRectPlay(dragOffsetY).Y + levelSelectOnline[i].getRectPlay(dragOffsetY).Height * 0.5 - mSpriteIconPlay.Height * scaleFactor * 0.5), (int)(mSpriteIconPlay.Width * scaleFactor), (int)(mSpriteIconPlay.Height * scaleFactor)), Color.White);
                            // render map picture
                            if (levelSelectOnline[i].mapTexture != null)
                            {
                                float mapWidth = (float)levelSelectOnline[i].mapTexture.Width;
                                float mapHeight = (float)levelSelectOnline[i].mapTexture.Height;
                                float scalex = (float)(levelSelectOnline[i].getRect(dragOffsetY).Width * 0.5 / mapWidth);
                                float scaley = (float)(levelSelectOnline[i].getRect(dragOffsetY).Height * 0.45 / mapHeight);
                                float scale = scalex;
                                // This uses the same smaller-of-two-fits scale as the local list.
                                // The result goes into the field rectMap rather than a local, so
                                // after the loop rectMap holds the thumbnail of the last row that
                                // had a texture.
                                if (scale > scaley) scale = scaley;
                                rectMap = new Rectangle(levelSelectOnline[i].getRectTextfield(dragOffsetY).X, (int)(levelSelectOnline[i].getRect(dragOffsetY).Y + levelSelectOnline[i].getRect(dragOffsetY).Height * 0.5 - levelSelectOnline[i].mapTexture.Height * scale * 0.5), (int)(levelSelectOnline[i].mapTexture.Width * scale), (int)(levelSelectOnline[i].mapTexture.Height * scale));
                                spriteBatch.Draw(levelSelectOnline[i].mapTexture, rectMap, Color.White);
                                // This frame is even on every side, 3 scaled pixels beyond the
                                // thumbnail, unlike the local list's offset box.
                                drawBox(new Rectangle((int)(rectMap.X - 3 * scaleFactor), (int)(rectMap.Y - 3 * scaleFactor), (int)(rectMap.Width + 6 * scaleFactor), (int)(rectMap.Height + 6 * scaleFactor)));
                            }
                            else
                            {
                                // render loading wheel
                                Rectangle loadRect = new Rectangle(levelSelectOnline[i].getRectTextfield(dragOffsetY).Center.X, levelSelectOnline[i].getRect(dragOffsetY).Center.Y, (int)(mSpriteEditorWheel.Width * scaleFactor * 0.25), (int)(mSpriteEditorWheel.Height * scaleFactor * 0.25));
                                // Rows whose texture has not arrived show a quarter-size walking
                                // player and wheel, at the name field's centre X and the row's
                                // centre Y. The frame index is whole tenths of a second modulo 7,
                                // so 1250 ms of game time selects frame 5 of mSpritePlayerWalk.
                                int walking = (int)(gameTime.TotalGameTime.TotalMilliseconds / 100) % 7;
                                spriteBatch.Draw(mSpritePlayerWalk[walking], new Rectangle((int)(loadRect.X - mSpritePlayerWalk[0].Width * scaleFactor * 0.125), (int)(loadRect.Y + loadRect.Height * 0.1 - mSpritePlayerWalk[0].Height * 0.125 * scaleFactor), (int)(mSpritePlayerWalk[0].Width * 0.25 * scaleFactor), (int)(mSpritePlayerWalk[0].Height * 0.25 * scaleFactor)), Color.White);
                                // The wheel turns about its own centre at TotalMilliseconds / 300
                                // radians, one full turn about every 1.9 seconds. Because the
                                // origin is the centre, loadRect's X and Y mark where the wheel's
                                // centre goes, not its corner.
                                spriteBatch.Draw(mSpriteEditorWheel, loadRect, null, Color.White, (float)gameTime.TotalGameTime.TotalMilliseconds / 300, new Vector2(mSpriteEditorWheel.Width * 0.5f, mSpriteEditorWheel.Height * 0.5f), SpriteEffects.None, 0);
                            }
                        }// end of online level list
                        // additional button for demo mode
                        Rectangle levelrect = levelSelectOnline[levelSelectOnline.Length - 1].getRect(dragOffsetY);
                        // The last entry of levelSelectOnline is not a map row. The loop stops one
                        // short of it, and only its rectangle is used here, for the demo mode
                        // button.
                        spriteBatch.Draw(mSpriteLevelSelectButtonBig, levelrect, Color.White);
                        int tempx2 = drawText(loader.GetText(Resource.String.LevelSelect_Demo_Mode), (int)(levelrect.X + levelrect.Width * 0.55), (int)(levelrect.Y + levelrect.Height * 0.5), Color.White, Font3, 1.5f * scaleFactor, (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor * 0.8));
                        spriteBatch.Draw(mSpriteIconPlus, new Rectangle((int)(tempx2 - mSpriteIconPlus.Width * scaleFactor * 1.1), (int)(levelrect.Y + levelrect.Height * 0.5 - mSpriteIconPlus.Height * scaleFactor * 0.5), (int)(mSpriteIconPlus.Width * scaleFactor), (int)(mSpriteIconPlus.Height * scaleFactor)), Color.White);
                    }
                    else
                    {
                        // loading screen
                        Rectangle loadRect = new Rectangle((int)(mCanvasWidth * 0.5), (int)(mCanvasHeight * 0.5), (int)(mSpriteEditorWheel.Width * scaleFactor * 1.0), (int)(mSpriteEditorWheel.Height * scaleFactor * 1.0));
                        // Full-size version of the loading animation, centred on the canvas, with
                        // textLoadingScreen drawn 0.6 wheel heights above the wheel's centre.
                        int walking = (int)(gameTime.TotalGameTime.TotalMilliseconds / 100) % 7;
                        spriteBatch.Draw(mSpritePlayerWalk[walking], new Rectangle((int)(loadRect.X - mSpritePlayerWalk[0].Width * scaleFactor * 0.5), (int)(loadRect.Y + loadRect.Height * 0.1 - mSpritePlayerWalk[0].Height * 0.5 * scaleFactor), (int)(mSpritePlayerWalk[0].Width * scaleFactor), (int)(mSpritePlayerWalk[0].Height * scaleFactor)), Color.White);
                        spriteBatch.Draw(mSpriteEditorWheel, loadRect, null, Color.White, (float)gameTime.TotalGameTime.TotalMilliseconds / 300, new Vector2(mSpriteEditorWheel.Width * 0.5f, mSpriteEditorWheel.Height * 0.5f), SpriteEffects.None, 0);
                        // This text uses a fixed scale of 1.0 rather than scaleFactor and passes
                        // 1.2 wheel widths as its last argument.
                        drawText(textLoadingScreen, loadRect.X, (int)(loadRect.Y - loadRect.Height * 0.6), Color.White, Font2, 1.0f, (int)(loadRect.Width * 1.2));
                    }
                }// end of menustate 6
                else if (menustate == 7)
                {
                    // online mode
                    if (!showLoadingScreen)
                    {
                        // render textbox
                        spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                        // create online mode popup background
                        Rectangle popupRect = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteOnlineModeContainer.Width * 0.5 * scaleFactor), (int)(mHeight * 0.5 - mSpriteOnlineModeContainer.Height * scaleFactor * 0.55), (int)(mSpriteOnlineModeContainer.Width * scaleFactor), (int)(mSpriteOnlineModeContainer.Height * scaleFactor));
                        // The popup is centred horizontally. Its top is 0.55 of its height above
                        // half of mHeight, so it sits slightly above the middle of the area over
                        // the bottom button row.
                        spriteBatch.Draw(mSpriteOnlineModeContainer, popupRect, Color.White);
                        // create buttons to choose lists
                        rectButton[0] = new Rectangle((int)(popupRect.X + 30 * scaleFactor), (int)(popupRect.Y + popupRect.Height * 0.45), (int)(mSpriteOnlineModeButton.Width * scaleFactor), (int)(mSpriteOnlineModeButton.Height * scaleFactor));
                        // Each mode button also gets an icon in the parallel mSpriteMenuIcons and
                        // rectIcon slot. The icon is centred 15 percent across the button and
                        // halfway down, leaving the rest of the button for the label drawn at 65
                        // percent.
                        mSpriteMenuButtons[0] = mSpriteOnlineModeButton;
                        mSpriteMenuIcons[0] = mSpriteOnlineModeIconEditor;
                        rectIcon[0] = new Rectangle((int)(rectButton[0].X + rectButton[0].Width * 0.15f - mSpriteMenuIcons[0].Width * 0.5f * scaleFactor), (int)(rectButton[0].Y + rectButton[0].Height * 0.5f - mSpriteMenuIcons[0].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[0].Width * scaleFactor), (int)(mSpriteMenuIcons[0].Height * scaleFactor));
                        // Slot 1's top is chosen so its bottom lines up with the bottom of the
                        // tall random button: rectButton[0].Y, plus the random button's height,
                        // minus one mode-button height.
                        rectButton[1] = new Rectangle(rectButton[0].X, (int)(rectButton[0].Y + mSpriteOnlineModeButtonRandom.Height * scaleFactor * 1.0f - mSpriteOnlineModeButton.Height * scaleFactor), (int)(mSpriteOnlineModeButton.Width * scaleFactor), (int)(mSpriteOnlineModeButton.Height * scaleFactor));
                        mSpriteMenuButtons[1] = mSpriteOnlineModeButton;
                        mSpriteMenuIcons[1] = mSpriteOnlineModeIconRated;
                        rectIcon[1] = new Rectangle((int)(rectButton[1].X + rectButton[1].Width * 0.15f - mSpriteMenuIcons[1].Width * 0.5f * scaleFactor), (int)(rectButton[1].Y + rectButton[1].Height * 0.5f - mSpriteMenuIcons[1].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[1].Width * scaleFactor), (int)(mSpriteMenuIcons[1].Height * scaleFactor));
                        // Slots 3 and 4 form a second column, 1.05 button widths to the right and
                        // sharing the rows of slots 0 and 1. Slot 5, the tall random button, forms
                        // a third column at the same spacing.
                        rectButton[3] = new Rectangle((int)(rectButton[0].X + mSpriteOnlineModeButton.Width * scaleFactor * 1.05), rectButton[0].Y, (int)(mSpriteOnlineModeButton.Width * scaleFactor), (int)(mSpriteOnlineModeButton.Height * scaleFactor));
                        mSpriteMenuButtons[3] = mSpriteOnlineModeButton;
                        mSpriteMenuIcons[3] = mSpriteOnlineModeIconPopular;
                        rectIcon[3] = new Rectangle((int)(rectButton[3].X + rectButton[3].Width * 0.15f - mSpriteMenuIcons[3].Width * 0.5f * scaleFactor), (int)(rectButton[3].Y + rectButton[3].Height * 0.5f - mSpriteMenuIcons[3].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[3].Width * scaleFactor), (int)(mSpriteMenuIcons[3].Height * scaleFactor));
                        rectButton[4] = new Rectangle(rectButton[3].X, rectButton[1].Y, (int)(mSpriteOnlineModeButton.Width * scaleFactor), (int)(mSpriteOnlineModeButton.Height * scaleFactor));
                        mSpriteMenuButtons[4] = mSpriteOnlineModeButton;
                        mSpriteMenuIcons[4] = mSpriteOnlineModeIconLatest;
                        rectIcon[4] = new Rectangle((int)(rectButton[4].X + rectButton[4].Width * 0.15f - mSpriteMenuIcons[4].Width * 0.5f * scaleFactor), (int)(rectButton[4].Y + rectButton[4].Height * 0.5f - mSpriteMenuIcons[4].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[4].Width * scaleFactor), (int)(mSpriteMenuIcons[4].Height * scaleFactor));
                        rectButton[5] = new Rectangle((int)(rectButton[3].X + mSpriteOnlineModeButton.Width * scaleFactor * 1.05), rectButton[0].Y, (int)(mSpriteOnlineModeButtonRandom.Width * scaleFactor), (int)(mSpriteOnlineModeButtonRandom.Height * scaleFactor));
                        mSpriteMenuButtons[5] = mSpriteOnlineModeButtonRandom;
                        mSpriteMenuIcons[5] = mSpriteOnlineModeIconRandom;
                        // The random button's icon is centred horizontally at 30 percent of the
                        // button's height, and its label is drawn lower, at 75 percent.
                        rectIcon[5] = new Rectangle((int)(rectButton[5].X + rectButton[5].Width * 0.5f - mSpriteMenuIcons[5].Width * 0.5f * scaleFactor), (int)(rectButton[5].Y + rectButton[5].Height * 0.3f - mSpriteMenuIcons[5].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[5].Width * scaleFactor), (int)(mSpriteMenuIcons[5].Height * scaleFactor));
                        // The search button sits under the popup's right edge, 20 scaled pixels
                        // below it and outside the container sprite.
                        rectButton[6] = new Rectangle((int)(popupRect.X + popupRect.Width - mSpriteOnlineModeButton.Width * scaleFactor), (int)(popupRect.Y + popupRect.Height + 20 * scaleFactor), (int)(mSpriteOnlineModeButton.Width * scaleFactor), (int)(mSpriteOnlineModeButton.Height * scaleFactor));
                        mSpriteMenuButtons[6] = mSpriteOnlineModeButton;
                        mSpriteMenuIcons[6] = mSpriteOnlineModeIconSearch;
                        rectIcon[6] = new Rectangle((int)(rectButton[6].X + rectButton[6].Width * 0.15f - mSpriteMenuIcons[6].Width * 0.5f * scaleFactor), (int)(rectButton[6].Y + rectButton[6].Height * 0.5f - mSpriteMenuIcons[6].Height * 0.5f * scaleFactor), (int)(mSpriteMenuIcons[6].Width * scaleFactor), (int)(mSpriteMenuIcons[6].Height * scaleFactor));
                        // The back button here starts one credit-button width from the left edge
                        // instead of 0.3 widths. It uses slot 2 because slots 0 and 1 hold mode
                        // buttons.
                        rectButton[2] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 1.0), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                        mSpriteMenuButtons[2] = mSpriteGUIButtonBack;

                        // render itemlist data
                        if (levelSelectOnline[0].mapTexture != null)
                        {
                            // This screen reuses entry 0 of levelSelectOnline as its preview. Its
                            // rect field is overwritten with an area inside the popup, 79 percent
                            // of the popup's width and 32 percent of its height.
                            levelSelectOnline[0].rect = new Rectangle((int)(popupRect.X + popupRect.Width * 0.03), (int)(popupRect.Y + popupRect.Height * 0.06), (int)(popupRect.Width * 0.79), (int)(popupRect.Height * 0.32));
                            float mapWidth = (float)levelSelectOnline[0].mapTexture.Width;
                            float mapHeight = (float)levelSelectOnline[0].mapTexture.Height;
                            float scalex = (float)levelSelectOnline[0].rect.Width * 1.0f / mapWidth;
                            float scaley = (float)levelSelectOnline[0].rect.Height * 1.0f / mapHeight;
                            float scale = scalex;
                            // Here the map fits the whole preview area and is centred in it. For a
                            // 600 by 240 area and a 400 by 300 map, scalex is 1.5 and scaley 0.8,
                            // so the map is drawn 320 by 240.
                            if (scale > scaley) scale = scaley;
                            Rectangle tempRect = new Rectangle((int)(levelSelectOnline[0].rect.Center.X - levelSelectOnline[0].mapTexture.Width * scale * 0.5), (int)(levelSelectOnline[0].rect.Center.Y - levelSelectOnline[0].mapTexture.Height * scale * 0.5), (int)(levelSelectOnline[0].mapTexture.Width * scale), (int)(levelSelectOnline[0].mapTexture.Height * scale));
                            spriteBatch.Draw(levelSelectOnline[0].mapTexture, tempRect, Color.White);
                            // render box around screenshot
                            drawBox(new Rectangle((int)(tempRect.X - (2f * scaleFactor)), (int)(tempRect.Y - (2f * scaleFactor)), (int)(tempRect.Width + 3 * scaleFactor), (int)(tempRect.Height + 3 * scaleFactor)));
                            // create play button
                            rectButton[7] = new Rectangle((int)(tempRect.Right + mSpriteOnlineModeButtonPlay.Width * scaleFactor * 0.1), (int)(tempRect.Center.Y - mSpriteOnlineModeButtonPlay.Height * scaleFactor * 0.5), (int)(mSpriteOnlineModeButtonPlay.Width * scaleFactor), (int)(mSpriteOnlineModeButtonPlay.Height * scaleFactor));
                            // The play button is slot 7, to the right of the preview and centred
                            // vertically on it; it is set up only while a preview texture exists.
                            mSpriteMenuButtons[7] = mSpriteOnlineModeButtonPlay;
                            // render level name
                            drawTextLeftAligned(loader.GetText(Resource.String.Message_Play_Map) + ": " + levelSelectOnline[0].name, (int)(tempRect.X + 5 * scaleFactor), (int)(levelSelectOnline[0].rect.Y + 15 * scaleFactor), Color.White, Font3, 1.5f * scaleFactor, (int)(tempRect.Width * 0.9));
                            // With the preview present, the count 8 includes the play button; the
                            // loading branch passes 7, which leaves slot 7 out. The second
                            // argument true appears only on this screen, where the icon slots were
                            // filled.
                            drawMenu(8, true);
                        }
                        else
                        {
                            // Until the preview texture arrives, a quarter-size walking player and
                            // wheel are drawn at the popup's centre X, a quarter of the way down
                            // the popup.
                            Rectangle loadRect = new Rectangle(popupRect.Center.X, (int)(popupRect.Y + popupRect.Height * 0.25), (int)(mSpriteEditorWheel.Width * scaleFactor * 0.25), (int)(mSpriteEditorWheel.Height * scaleFactor * 0.25));
                            int walking = (int)(gameTime.TotalGameTime.TotalMilliseconds / 100) % 7;
                            spriteBatch.Draw(mSpritePlayerWalk[walking], new Rectangle((int)(loadRect.X - mSpritePlayerWalk[0].Width * scaleFactor * 0.125), (int)(loadRect.Y + loadRect.Height * 0.1 - mSpritePlayerWalk[0].Height * 0.125 * scaleFactor), (int)(mSpritePlayerWalk[0].Width * 0.25 * scaleFactor), (int)(mSpritePlayerWalk[0].Height * 0.25 * scaleFactor)), Color.White);
                            spriteBatch.Draw(mSpriteEditorWheel, loadRect, null, Color.White, (float)gameTime.TotalGameTime.TotalMilliseconds / 300, new Vector2(mSpriteEditorWheel.Width * 0.5f, mSpriteEditorWheel.Height * 0.5f), SpriteEffects.None, 0);
                            drawMenu(7, true);
                        }
                        // render text for mode buttons
                        drawText(Regex.Unescape(loader.GetText(Resource.String.Message_Find_Map_ID)), (int)(rectButton[0].X + rectButton[0].Width * 0.65), (int)(rectButton[0].Y + rectButton[0].Height * 0.5), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButton.Width * scaleFactor * 0.7));
                        drawText(Regex.Unescape(loader.GetText(Resource.String.Message_Rated)), (int)(rectButton[1].X + rectButton[1].Width * 0.65), (int)(rectButton[1].Y + rectButton[1].Height * 0.5), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButton.Width * scaleFactor * 0.7));
                        drawText(Regex.Unescape(loader.GetText(Resource.String.Message_Popular)), (int)(rectButton[3].X + rectButton[3].Width * 0.65), (int)(rectButton[3].Y + rectButton[3].Height * 0.5), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButton.Width * scaleFactor * 0.7));
                        drawText(Regex.Unescape(loader.GetText(Resource.String.Message_Most_Recent)), (int)(rectButton[4].X + rectButton[4].Width * 0.65), (int)(rectButton[4].Y + rectButton[4].Height * 0.5), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButton.Width * scaleFactor * 0.7));
                        drawText(Regex.Unescape(loader.GetText(Resource.String.Message_Random_Map)), (int)(rectButton[5].X + rectButton[5].Width * 0.5), (int)(rectButton[5].Y + rectButton[5].Height * 0.75), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButtonRandom.Width * scaleFactor * 0.9));
                        // The search label is looked up with loaderGetString and a key, not with
                        // loader.GetText and a resource id.
                        drawText(Regex.Unescape(loaderGetString("Search")), (int)(rectButton[6].X + rectButton[6].Width * 0.65), (int)(rectButton[6].Y + rectButton[6].Height * 0.5), textColor2, Font2, 0.75f * scaleFactor, (int)(mSpriteOnlineModeButton.Width * scaleFactor * 0.7));

                    }// end of if (!showLoadingScreen)
                    else
                    {
                        // render loading screen
                        // render back button
                        rectButton[0] = new Rectangle((int)(-1 * mSpriteGUIButtonCredits.Width * scaleFactor * 1.0), (int)(-1 * mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                        // While loading, slots 0 and 1 get back-button rectangles with negative
                        // coordinates derived from mHeight, and slot 2 holds the back button at
                        // its usual position; drawMenu(3) is given all three.
                        mSpriteMenuButtons[0] = mSpriteGUIButtonBack;
                        rectButton[1] = new Rectangle((int)(-1 * mSpriteGUIButtonCredits.Width * scaleFactor * 1.0), (int)(-1 * mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                        mSpriteMenuButtons[1] = mSpriteGUIButtonBack;
                        rectButton[2] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 1.0), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                        mSpriteMenuButtons[2] = mSpriteGUIButtonBack;
                        drawMenu(3);
                    }
                }// end of menustate 7

                else if (menustate == 8)
                {
                    // search maps
                    // background
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    // The search panel reuses the level row background sprite, centred on the
                    // canvas. The two input boxes start at 25 percent of its width, at 10 and 35
                    // percent of its height, and are each 1.3 textbox widths wide.
                    Rectangle rectSearchmenu = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteLevelSelectBackground.Width * 0.5 * scaleFactor), (int)(mCanvasHeight * 0.5 - mSpriteLevelSelectBackground.Height * 0.5 * scaleFactor), (int)(mSpriteLevelSelectBackground.Width * scaleFactor), (int)(mSpriteLevelSelectBackground.Height * scaleFactor));
                    spriteBatch.Draw(mSpriteLevelSelectBackground, rectSearchmenu, Color.White);
                    Rectangle rectLevelInput = new Rectangle((int)(rectSearchmenu.X + rectSearchmenu.Width * 0.25), (int)(rectSearchmenu.Y + rectSearchmenu.Height * 0.1), (int)(mSpriteLevelTextbox.Width * 1.3 * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
                    // headline 1
                    drawTextRightAligned(loader.GetText(Resource.String.Message_Map_Name), rectLevelInput.X, (int)(rectLevelInput.Y + rectLevelInput.Height * 0.5), textColor2, Font1, 1.0f * scaleFactor, (int)(rectSearchmenu.Width * 0.2));
                    // create a button to confirm selection
                    rectButton[0] = new Rectangle((int)(rectLevelInput.X + rectLevelInput.Width + mSpriteLevelButtonTextfieldEdit.Width * scaleFactor * 0.25), rectLevelInput.Y, (int)(mSpriteLevelButtonTextfieldEdit.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                    // Each input box has a confirm button to its right, a quarter of that sprite's
                    // width past the box's right edge and aligned with the box's top. Each heading
                    // is right-aligned to end at its box's left edge.
                    mSpriteMenuButtons[0] = mSpriteLevelButtonTextfieldEdit;
                    Rectangle rectLevelInput2 = new Rectangle((int)(rectSearchmenu.X + rectSearchmenu.Width * 0.25), (int)(rectSearchmenu.Y + rectSearchmenu.Height * 0.35), (int)(mSpriteLevelTextbox.Width * 1.3 * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
                    // headline 2
                    drawTextRightAligned(loader.GetText(Resource.String.Message_Map_ID), rectLevelInput2.X, (int)(rectLevelInput2.Y + rectLevelInput2.Height * 0.5), textColor2, Font1, 1.0f * scaleFactor, (int)(rectSearchmenu.Width * 0.2));
                    // create a button to confirm selection
                    rectButton[1] = new Rectangle((int)(rectLevelInput2.X + rectLevelInput2.Width + mSpriteLevelButtonTextfieldEdit.Width * scaleFactor * 0.25), rectLevelInput2.Y, (int)(mSpriteLevelButtonTextfieldEdit.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                    mSpriteMenuButtons[1] = mSpriteLevelButtonTextfieldEdit;
                    // render back button
                    rectButton[2] = new Rectangle((int)(mSpriteGUIButtonCredits.Width * scaleFactor * 0.3), (int)(mHeight - mSpriteGUIButtonCredits.Height * scaleFactor), (int)(mSpriteGUIButtonCredits.Width * scaleFactor), (int)(mSpriteGUIButtonCredits.Height * scaleFactor));
                    mSpriteMenuButtons[2] = mSpriteGUIButtonBack;
                    // The search button is centred horizontally on the canvas and centred
                    // vertically at 75 percent of the panel height.
                    rectButton[3] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteLevelSelectButton.Width * scaleFactor * 0.5), (int)(rectSearchmenu.Y + rectSearchmenu.Height * 0.75 - mSpriteLevelSelectButton.Height * scaleFactor * 0.5), (int)(mSpriteLevelSelectButton.Width * scaleFactor * 1.0), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                    mSpriteMenuButtons[3] = mSpriteLevelSelectButton;
                    // The input boxes become slots 4 and 5, with the textbox sprite, so their
                    // rectangles are kept in rectButton like the others and they are among the six
                    // slots passed to drawMenu.
                    rectButton[4] = rectLevelInput;
                    mSpriteMenuButtons[4] = mSpriteLevelTextbox;
                    rectButton[5] = rectLevelInput2;
                    mSpriteMenuButtons[5] = mSpriteLevelTextbox;
                    drawMenu(6);
                    // fill in the search strings
                    drawTextLeftAligned(searchStringLevelname, (int)(rectButton[4].X + rectButton[4].Width * 0.05), (int)(rectButton[4].Y + rectButton[4].Height * 0.5), textColor1, Font1, 1f * scaleFactor, rectButton[4].Width);
                    // Both search strings are drawn after drawMenu, starting 5 percent into their
                    // boxes, so they appear over the textbox sprites.
                    drawTextLeftAligned(searchStringMapID, (int)(rectButton[5].X + rectButton[5].Width * 0.05), (int)(rectButton[5].Y + rectButton[5].Height * 0.5), textColor1, Font1, 1f * scaleFactor, rectButton[5].Width);
                    // render string on the buttons
                    drawText(loader.GetText(Resource.String.Message_Search), (int)(rectButton[3].X + rectButton[3].Width * 0.5), (int)(rectButton[3].Y + rectButton[3].Height * 0.5), textColor1, Font1, 1f * scaleFactor, rectButton[3].Width);

                }// end of menustate 8


                // render loading screen
                if (showLoadingScreen)
                {
                    // Shared loading overlay for every menu screen. It reads showLoadingScreen and
                    // textLoadingScreen as the menustate branch above left them, so a screen that
                    // sets the flag this frame gets the spinner in the same frame.
                    Rectangle loadRect = new Rectangle((int)(mCanvasWidth * 0.5), (int)(mCanvasHeight * 0.5), (int)(mSpriteEditorWheel.Width * scaleFactor * 1.0), (int)(mSpriteEditorWheel.Height * scaleFactor * 1.0));
                    int walking = (int)(gameTime.TotalGameTime.TotalMilliseconds / 100) % 7;
                    spriteBatch.Draw(mSpritePlayerWalk[walking], new Rectangle((int)(loadRect.X - mSpritePlayerWalk[0].Width * scaleFactor * 0.5), (int)(loadRect.Y + loadRect.Height * 0.1 - mSpritePlayerWalk[0].Height * 0.5 * scaleFactor), (int)(mSpritePlayerWalk[0].Width * scaleFactor), (int)(mSpritePlayerWalk[0].Height * scaleFactor)), Color.White);
                    spriteBatch.Draw(mSpriteEditorWheel, loadRect, null, Color.White, (float)gameTime.TotalGameTime.TotalMilliseconds / 300, new Vector2(mSpriteEditorWheel.Width * 0.5f, mSpriteEditorWheel.Height * 0.5f), SpriteEffects.None, 0);
                    drawText(textLoadingScreen, loadRect.X, (int)(loadRect.Y - loadRect.Height * 0.6), Color.White, Font2, 1.0f, (int)(loadRect.Width * 1.2));
                }
            }
            else
            {
                // game field
                drawBackground();
                // The game field is drawn back to front in two depth layers. gamestate 50 and
                // above counts as the editor, which adds the grid here and draws the editor GUI at
                // the end instead of the HUD.
                if (gamestate >= 50) drawEditorGrid();
                // Layer 1 of the field, its objects and its shots come first. When
                // imagePlayer.mode is 1 the player is drawn next, so the layer-2 field drawn after
                // covers the player.
                drawGameField(1);
                drawObjects(1);
                drawShots(1);
                if (imagePlayer.mode == 1) drawPlayer(gameTime);
                // Particles go between the two layers, so layer-2 tiles and objects can hide them.
                drawParticles();
                drawGameField(2);
                drawObjects(2);
                // Objects for layers 2 and 3 are drawn in that order, both above the layer-2
                // field.
                drawObjects(3);
                drawShots(2);
                // With imagePlayer.mode 0 the player is drawn after both layers, under only the
                // animated items and the GUI; any mode other than 0 or 1 skips drawing the player.
                if (imagePlayer.mode == 0) drawPlayer(gameTime);
                drawAnimatedItems();
                // The GUI comes after all game content so nothing in the level covers it. The
                // boards that follow for gamestates 2 to 5 are then drawn over the GUI.
                if (gamestate >= 50) drawEditorGUI();
                else drawHUD();

                // Game over board: centred on the canvas, with its message 0.18 board heights
                // above the middle and a single level-list button whose bottom is 0.4 board
                // heights below the middle.
                if (gamestate == 2)
                {
                    // single button dialogue
                    spriteBatch.Draw(mSpriteGUIDisplayboard, new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * scaleFactor * 0.5), (int)(mSpriteGUIDisplayboard.Width * scaleFactor), (int)(mSpriteGUIDisplayboard.Height * scaleFactor)), Color.White);
                    drawText(loader.GetText(Resource.String.Message_Game_Over), (int)(mCanvasWidth * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * scaleFactor * 0.18), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIDisplayboard.Width * scaleFactor * 0.9));
                    rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonLevellist.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonLevellist;
                    drawMenu(1);
                }
                else if (gamestate == 3)
                {
                    // level list or replay
                    spriteBatch.Draw(mSpriteGUIDisplayboard, new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * scaleFactor * 0.5), (int)(mSpriteGUIDisplayboard.Width * scaleFactor), (int)(mSpriteGUIDisplayboard.Height * scaleFactor)), Color.White);
                    drawText(loader.GetText(Resource.String.Message_Try_Again), (int)(mCanvasWidth * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * scaleFactor * 0.18), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIDisplayboard.Width * scaleFactor * 0.9));
                    // Try-again board: the same layout with two buttons. The level-list button
                    // ends, and the replay button starts, a tenth of the board width either side
                    // of the centre line.
                    rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard.Width * scaleFactor * 0.1 - mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonLevellist;
                    rectButton[1] = new Rectangle((int)(mCanvasWidth * 0.5 + mSpriteGUIDisplayboard.Width * scaleFactor * 0.1), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[1] = mSpriteGUIButtonReplay;
                    drawMenu(2);
                }
                else if (gamestate == 4)
                {
                    // level result
                    Rectangle rectBoard = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard2.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard2.Height * scaleFactor * 0.5), (int)(mSpriteGUIDisplayboard2.Width * scaleFactor), (int)(mSpriteGUIDisplayboard2.Height * scaleFactor));
                    spriteBatch.Draw(mSpriteGUIDisplayboard2, rectBoard, Color.White);
                    // The result board uses mSpriteGUIDisplayboard2. The star container is centred
                    // horizontally at 10 percent of the board height and stored in the field
                    // rectStarContainer, so it outlives this frame.
                    rectStarContainer = new Rectangle((int)(rectBoard.X + rectBoard.Width * 0.5 - mSpriteStarContainer.Width * 0.5 * scaleFactor), (int)(rectBoard.Y + rectBoard.Height * 0.1), (int)(mSpriteStarContainer.Width * scaleFactor), (int)(mSpriteStarContainer.Height * scaleFactor));
                    // If the level was just unlocked, the unlocked message replaces the rating row
                    // and no star container is drawn.
                    if (!unlockLevel)
                    {
                        // rating of the map
                        drawText(loader.GetText(Resource.String.Message_Rate_Map), rectBoard.Center.X, (int)(rectStarContainer.Y - rectStarContainer.Height * 0.25), Color.White, Font2, 0.5f * scaleFactor, (int)(rectBoard.Width * 0.9));
                        spriteBatch.Draw(mSpriteStarContainer, rectStarContainer, Color.White);
                        Texture2D tex = mSpriteStarActive;
                        Rectangle starRect = new Rectangle((int)(rectStarContainer.X + rectStarContainer.Width * 0.8), (int)(rectStarContainer.Y + rectStarContainer.Height * 0.5 - tex.Height * 0.5 * scaleFactor), (int)(tex.Width * scaleFactor), (int)(tex.Height * scaleFactor));
                        int starThreshhold = 4;
                        for (int j = 0; j < 5; j++)
                        {
                            // Rating stars work like the online list's but on a 0 to 5 scale, with
                            // thresholds 4 down to 0: full above the threshold plus 0.75, half
                            // above it plus 0.25. ratingValue 2.3 gives two empty stars on the
                            // right, then a half star, then two full stars.
                            if (ratingValue > starThreshhold + 0.75f) tex = mSpriteStarActive;
                            else if (ratingValue > starThreshhold + 0.25f) tex = mSpriteStarHalf;
                            else tex = mSpriteStarInactive;
                            spriteBatch.Draw(tex, starRect, Color.White);
                            starThreshhold--;
                            starRect = new Rectangle((int)(starRect.X - rectStarContainer.Width * 0.182), starRect.Y, starRect.Width, starRect.Height);
                        }
                    }
                    else
                    {
                        drawText(loader.GetText(Resource.String.Message_Level_Unlocked) + " " + loader.GetText(Resource.String.Message_Level_Unlocked_2), rectBoard.Center.X, (int)(rectBoard.Y + rectBoard.Height * 0.15), Color.White, Font2, 1f * scaleFactor, (int)(rectBoard.Width * 0.9));
                    }
                    // Both badge rectangles are square, using the blank star's width for both
                    // sides, at 70 percent of the board width and at 30 and 50 percent of its
                    // height. A filled star is drawn over the blank one when earned.
                    Rectangle rectJewels = new Rectangle((int)(rectBoard.X + rectBoard.Width * 0.7), (int)(rectBoard.Y + rectBoard.Height * 0.3), (int)(mSpriteGUIStarBlank.Width * scaleFactor), (int)(mSpriteGUIStarBlank.Width * scaleFactor));
                    Rectangle rectEnemies = new Rectangle((int)(rectBoard.X + rectBoard.Width * 0.7), (int)(rectBoard.Y + rectBoard.Height * 0.5), (int)(mSpriteGUIStarBlank.Width * scaleFactor), (int)(mSpriteGUIStarBlank.Width * scaleFactor));
                    spriteBatch.Draw(mSpriteGUIStarBlank, rectJewels, Color.White);
                    spriteBatch.Draw(mSpriteGUIStarBlank, rectEnemies, Color.White);
                    // collected jewels
                    int jewelPercent = 100;
                    // A level with no jewels counts as 100 percent. Otherwise the float ratio is
                    // truncated, so 7 of 9 shows 77 percent.
                    if (numberOfJewels > 0) jewelPercent = (int)((float)jewelsCollected / (float)numberOfJewels * 100f);
                    // The text is built as the label, then collected over total, then the
                    // truncated percentage in brackets.
                    string jewelText = loader.GetText(Resource.String.Message_Jewels) + ": " + jewelsCollected + "/" + numberOfJewels + " (" + jewelPercent + "%)";
                    drawTextLeftAligned(jewelText, (int)(rectBoard.X + rectBoard.Width * 0.05), (int)(rectJewels.Y + rectJewels.Height * 0.5), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIDisplayboard.Width * scaleFactor * 0.64));
                    // killed enemies
                    int enemyPercent = 100;
                    // Enemies follow the same rule: a level with no enemies shows 100 percent.
                    if (numberOfEnemies > 0) enemyPercent = (int)((float)enemiesKilled / (float)numberOfEnemies * 100f);
                    string enemyText = loader.GetText(Resource.String.Message_Enemies) + ": " + enemiesKilled + "/" + numberOfEnemies + " (" + enemyPercent + "%)";
                    drawTextLeftAligned(enemyText, (int)(rectBoard.X + rectBoard.Width * 0.05), (int)(rectEnemies.Y + rectEnemies.Height * 0.5), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIDisplayboard.Width * scaleFactor * 0.64));
                    // a star for at least 90 percent
                    if (numberOfJewels - jewelsCollected <= numberOfJewels * 0.1f) spriteBatch.Draw(mSpriteGUIStar, rectJewels, Color.White);
                    // A star is earned when the number missed is at most a tenth of the total.
                    // With 9 jewels, collecting 8 leaves 1, which is above 0.9, so all 9 are
                    // needed; with 20 jewels, 18 are enough. A total of zero with none collected
                    // earns the star because 0 <= 0.
                    if (numberOfEnemies - enemiesKilled <= numberOfEnemies * 0.1f) spriteBatch.Draw(mSpriteGUIStar, rectEnemies, Color.White);
                    rectButton[0] = new Rectangle((int)(rectBoard.X + rectBoard.Width * 0.5 - mSpriteGUIButtonLevellist.Width * scaleFactor * 0.5), (int)(rectBoard.Y + rectBoard.Height * 0.73), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonLevellist;
                    // The result board offers only slot 0, the level-list button at 73 percent of
                    // the board height.
                    drawMenu(1);
                }
                else if (gamestate == 5)
                {
                    // pause menu
                    spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                    spriteBatch.Draw(mSpriteGUIDisplayboard2, new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard2.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard2.Height * scaleFactor * 0.5), (int)(mSpriteGUIDisplayboard2.Width * scaleFactor), (int)(mSpriteGUIDisplayboard2.Height * scaleFactor)), Color.White);
                    // Pause board: the value of mLevel is appended to the Message_Level text near
                    // the top. The two toggles are stacked above the middle, their tops 2.3 and
                    // 1.1 button heights up.
                    drawText(loader.GetText(Resource.String.Message_Level) + mLevel, (int)(mCanvasWidth * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard2.Height * scaleFactor * 0.38), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIDisplayboard.Width * scaleFactor * 0.9));
                    rectButton[0] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIButtonOn.Height * scaleFactor * 2.3), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                    mSpriteMenuButtons[0] = mSpriteGUIButtonOn;
                    // The toggles mirror the settings screen: On sprite and label by default,
                    // swapped to the Off pair when mSound or mMusic is false.
                    string bSound = loader.GetText(Resource.String.Settings_On);
                    if (mSound == false) { mSpriteMenuButtons[0] = mSpriteGUIButtonOff; bSound = loader.GetText(Resource.String.Settings_Off); }
                    rectButton[1] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonOn.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 - mSpriteGUIButtonOn.Height * scaleFactor * 1.1), (int)(mSpriteGUIButtonOn.Width * scaleFactor), (int)(mSpriteGUIButtonOn.Height * scaleFactor));
                    mSpriteMenuButtons[1] = mSpriteGUIButtonOn;
                    string bMusic = loader.GetText(Resource.String.Settings_Music_On);
                    if (mMusic == false) { mSpriteMenuButtons[1] = mSpriteGUIButtonOff; bMusic = loader.GetText(Resource.String.Settings_Music_Off); }
                    // The bottom row holds level-list, replay and play buttons. The left button
                    // starts, and the right button ends, 0.4 board widths from the centre, the
                    // middle one is centred, and all three bottoms sit 0.4 board heights below the
                    // middle.
                    rectButton[2] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard2.Width * scaleFactor * 0.4), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard2.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[2] = mSpriteGUIButtonLevellist;
                    rectButton[3] = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIButtonLevellist.Width * scaleFactor * 0.5), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard2.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[3] = mSpriteGUIButtonReplay;
                    rectButton[4] = new Rectangle((int)(mCanvasWidth * 0.5 + mSpriteGUIDisplayboard2.Width * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mCanvasHeight * 0.5 + mSpriteGUIDisplayboard2.Height * scaleFactor * 0.4 - mSpriteGUIButtonLevellist.Height * scaleFactor), (int)(mSpriteGUIButtonLevellist.Width * scaleFactor), (int)(mSpriteGUIButtonLevellist.Height * scaleFactor));
                    mSpriteMenuButtons[4] = mSpriteGUIButtonPlay;
                    // The count 5 covers both toggles and the three bottom buttons; the toggle
                    // labels are drawn afterwards, on top.
                    drawMenu(5);
                    drawText(bSound, (int)(mCanvasWidth * 0.5), rectButton[0].Center.Y, textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9));
                    drawText(bMusic, (int)(mCanvasWidth * 0.5), rectButton[1].Center.Y, textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonOn.Width * scaleFactor * 0.9));
                }
            }

            // The message box is drawn after both branches, so it overlays any menu or game
            // screen. Its buttons go into slots 0 and 1, overwriting whatever the screen above
            // stored there this frame.
            if (showMessageBox > 0)
            {
                // render message box
                spriteBatch.Draw(pixel, new Rectangle(0, 0, mCanvasWidth, mCanvasHeight), new Color(0, 0, 0, 120));
                // The box reuses the single-button board sprite, centred on the canvas. Its text
                // sits at 30 percent of its height, and the button tops are 1.5 button heights
                // above its bottom.
                Rectangle rectMessageBox = new Rectangle((int)(mCanvasWidth * 0.5 - mSpriteGUIDisplayboard.Width * 0.5 * scaleFactor), (int)(mCanvasHeight * 0.5 - mSpriteGUIDisplayboard.Height * 0.5 * scaleFactor), (int)(mSpriteGUIDisplayboard.Width * scaleFactor), (int)(mSpriteGUIDisplayboard.Height * scaleFactor));
                spriteBatch.Draw(mSpriteGUIDisplayboard, rectMessageBox, Color.White);
                // With two buttons, slot 0 ends 0.1 button widths left of the centre line and slot
                // 1 starts 0.1 widths right of it; with any other count, slot 0 is centred.
                if (messageBoxNumberButtons == 2)
                {
                    // yes-no dialogue
                    rectButton[0] = new Rectangle((int)(rectMessageBox.X + rectMessageBox.Width * 0.5 - mSpriteGUIButtonSmall.Width * scaleFactor * 1.1), (int)(rectMessageBox.Y + rectMessageBox.Height - mSpriteGUIButtonSmall.Height * 1.5 * scaleFactor), (int)(mSpriteGUIButtonSmall.Width * scaleFactor), (int)(mSpriteGUIButtonSmall.Height * scaleFactor));
                }
                else
                {
                    // OK dialogue, render ok button in the center
                    rectButton[0] = new Rectangle((int)(rectMessageBox.X + rectMessageBox.Width * 0.5 - mSpriteGUIButtonSmall.Width * scaleFactor * 0.5), (int)(rectMessageBox.Y + rectMessageBox.Height - mSpriteGUIButtonSmall.Height * 1.5 * scaleFactor), (int)(mSpriteGUIButtonSmall.Width * scaleFactor), (int)(mSpriteGUIButtonSmall.Height * scaleFactor));
                }
                // Both message box buttons use the small button sprite.
                mSpriteMenuButtons[0] = mSpriteGUIButtonSmall;
                // Slot 1 is computed whatever the count is; its label is drawn only when more than
                // one button is requested.
                rectButton[1] = new Rectangle((int)(rectMessageBox.X + rectMessageBox.Width * 0.5 + mSpriteGUIButtonSmall.Width * scaleFactor * 0.1), (int)(rectMessageBox.Y + rectMessageBox.Height - mSpriteGUIButtonSmall.Height * 1.5 * scaleFactor), (int)(mSpriteGUIButtonSmall.Width * scaleFactor), (int)(mSpriteGUIButtonSmall.Height * scaleFactor));
                mSpriteMenuButtons[1] = mSpriteGUIButtonSmall;
                // The labels are drawn after drawMenu so they sit on top of the small button
                // sprites.
                drawMenu(messageBoxNumberButtons);
                drawText(messageBoxText, (int)(rectMessageBox.X + rectMessageBox.Width * 0.5), (int)(rectMessageBox.Y + rectMessageBox.Height * 0.3), textColor2, Font2, 1f * scaleFactor, (int)(rectMessageBox.Width * 0.9));
                drawText(messageBoxButton1Text, (int)(rectButton[0].X + rectButton[0].Width * 0.5), (int)(rectButton[0].Y + rectButton[0].Height * 0.5), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonSmall.Width * scaleFactor * 0.9));
                if (messageBoxNumberButtons > 1)
                {
                    drawText(messageBoxButton2Text, (int)(rectButton[1].X + rectButton[1].Width * 0.5), (int)(rectButton[1].Y + rectButton[1].Height * 0.5), textColor2, Font2, 1f * scaleFactor, (int)(mSpriteGUIButtonSmall.Width * scaleFactor * 0.9));
                }
            }

            // The first batch ends and is flushed here. The splash logo gets its own batch because
            // it clears the screen first.
            spriteBatch.End();
			// During gamestate 100 the logo replaces the whole frame: the white clear below wipes
			// everything the first batch has already drawn, including the menu.
			if (gamestate == 100)
			{
				// splashscreen logo
				logoTimer += gameTime.ElapsedGameTime.Milliseconds;
				// Once more than 3000 ms of frame time has built up, gamestate switches to the
				// menu, showAds and playMusic(1) are called, and the logo is still drawn in this
				// last frame.
				if (logoTimer > 3000)
				{
					gamestate = 0;
					showAds();
					playMusic(1);
				}
				spriteBatch.Begin();
				float alpha = 255;
				// The logo is fully opaque for 2000 ms and then fades over the next second. At
				// 2500 ms alpha is 255 * 0.5 = 127.5, truncated to 127. All four colour components
				// get the same value, which is the premultiplied form of white at that opacity.
				if (logoTimer > 2000) alpha = 255 * (1 - (logoTimer - 2000) / 1000f);
				Color drawColor = new Color((int)alpha,(int)alpha,(int)alpha,(int)alpha);
				// The logo is scaled to the viewport height and centred horizontally by its scaled
				// width. A 1000 by 500 logo on a 1280 by 720 viewport scales by 1.44 to 1440 wide
				// and starts at x = 640 - 720 = -80.
				float scaleLogo = (float)graphics.GraphicsDevice.Viewport.Height / (float)mSpriteSplashscreen.Bounds.Height;
				// The clear runs inside the batch, but since nothing is flushed before End, the
				// white clear still happens before the logo is drawn.
				GraphicsDevice.Clear(Color.White);
				// The rectangle's height is the viewport height itself, so the logo always spans
				// the viewport from top to bottom.
				spriteBatch.Draw(mSpriteSplashscreen, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - (int)(mSpriteSplashscreen.Bounds.Width / 2 * scaleLogo), 0, (int)(mSpriteSplashscreen.Bounds.Width * scaleLogo), graphics.GraphicsDevice.Viewport.Height), drawColor);
				spriteBatch.End();
			}
			// The base Game.Draw runs after all of this frame's batches have ended, drawing any
			// registered drawable components.
			base.Draw(gameTime);
        }

    }
}
