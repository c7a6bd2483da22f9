/*
 * Loads the game's textures, sound effects and songs into fields of the partial Game1 class
 * through the framework's ContentManager, then runs the remaining startup steps. MonoGame calls
 * LoadContent from the base Initialize, after the graphics device exists and before the first
 * Update or Draw, so every field assigned here is in place once the game loop starts. Most assets
 * go into single named fields. Numbered families go into arrays whose indices map to asset names
 * by a fixed offset of one. After the assets, the method initialises the language list, sets the
 * font, loads the player sprites, sets level parameters and starts music, in that order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Net.Http;
using PCLCrypto;
using Android.Media;
using Android.Content;
using Color = Microsoft.Xna.Framework.Color;
using PCLStorage;
using Android.Content.Res;
using Xamarin.Android.Net;
using Android.Gms.Ads;
using Android.Runtime;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once at startup. Each Content.Load call either returns the asset or throws
        /// ContentLoadException when the name does not resolve. Because nothing here catches that
        /// exception, one missing or misspelled asset ends the method at that line and leaves every
        /// later field null, including the sound, music and setup calls at the end.
        /// </summary>
        protected override void LoadContent()
        {       
            // The GraphicsDevice has been created by the time LoadContent runs, which is why the
            // batch can be built here. Draw code elsewhere in the class depends on this field
            // being set before the first frame.
            spriteBatch = new SpriteBatch(GraphicsDevice);

       
			// A 1x1 texture built in code rather than loaded from the content pipeline, with
			// mipmaps off and the plain Color surface format. SpriteBatch multiplies each texel by
			// the tint colour, so this single texel can be stretched over any rectangle and tinted
			// to draw a solid block of that colour.
			pixel = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
			// The array holds exactly one element, matching the 1x1 size, so the single texel
			// becomes opaque white. Any tint passed at draw time therefore comes out unchanged.
			pixel.SetData<Microsoft.Xna.Framework.Color>(new Microsoft.Xna.Framework.Color[] { Microsoft.Xna.Framework.Color.White });
			
            // Each name is an asset path without extension, resolved against
            // Content.RootDirectory. The ContentManager caches loaded assets by name, so loading
            // the same name twice returns the same instance, and calling Unload on the manager
            // disposes all of them together.
            mSpriteSplashscreen = Content.Load<Texture2D>("miradex");
			mSpriteAndroid = Content.Load<Texture2D>("appstoreandroid");
			mSpriteiOS = Content.Load<Texture2D>("appstoreios");

            // From here on, each field receives one texture. The field name and the asset string
            // are independent: renaming a field never changes which file loads, and renaming an
            // asset file requires editing the string here.
            mSpriteGUILives = Content.Load<Texture2D>("gui_lives");
            mSpriteGUITime = Content.Load<Texture2D>("gui_time");
            mSpriteGUIStone = Content.Load<Texture2D>("gui_stones");
			mSpriteGUIStone2 = Content.Load<Texture2D>("gui_stones2");
            mSpriteGUIDiamond = Content.Load<Texture2D>("gui_diamond");
            mSpriteGUIButtonMenu  = Content.Load<Texture2D>("settings");
            mSpriteGUIShield = Content.Load<Texture2D>("gui_shield");
            mSpriteGUIFirehelmet = Content.Load<Texture2D>("gui_firehelmet");
            mSpriteGUIFastShoe = Content.Load<Texture2D>("gui_fastshoe");
            mSpriteGUICollectableBox = Content.Load<Texture2D>("gui_collectablebox");
            mSpriteGUIWhiteCircle = Content.Load<Texture2D>("circlewhite");
            mSpriteGUIBlackCircle = Content.Load<Texture2D>("circleblack");
			mSpriteGUIDisplayboard = Content.Load<Texture2D>("gui_displayboard");
            mSpriteGUIDisplayboard2 = Content.Load<Texture2D>("gui_displayboard_high");
            mSpriteGUIButtonReplay = Content.Load<Texture2D>("gui_button_replay");
            mSpriteGUIButtonPlay = Content.Load<Texture2D>("gui_button_play");
            mSpriteGUIButtonLevellist = Content.Load<Texture2D>("gui_button_levellist");
            // The on and off states come from two separate assets, "Button_Backing" and
            // "Button_BackingOff". Toggling a button's look means choosing between these two
            // fields.
            mSpriteGUIButtonOn = Content.Load<Texture2D>("Button_Backing");
            mSpriteGUIButtonOff = Content.Load<Texture2D>("Button_BackingOff");
            mSpriteGUIButtonCredits = Content.Load<Texture2D>("button_credits");
            mSpriteGUIButtonSettings = Content.Load<Texture2D>("button_settings");
            mSpriteGUIButtonFacebook = Content.Load<Texture2D>("button_facebook");
            mSpriteGUIButtonTwitter = Content.Load<Texture2D>("button_twitter");
            mSpriteGUIButtonBack = Content.Load<Texture2D>("button_back");
            // Two level-select button looks plus a locked look are kept as separate fields. Code
            // choosing among them has to pick a field, not an index.
            mSpriteGUIButtonLevel1 = Content.Load<Texture2D>("button_levelselect1");
            mSpriteGUIButtonLevel2 = Content.Load<Texture2D>("button_levelselect2");
            mSpriteGUIButtonLevelLocked = Content.Load<Texture2D>("button_levelselect_locked");
            // These are four separate fields for zero to three stars, not an array. Code that
            // picks one by a star count must branch on the count instead of indexing.
            mSpriteGUIButtonLevel0Stars = Content.Load<Texture2D>("levelselect-0stars");
            mSpriteGUIButtonLevel1Stars = Content.Load<Texture2D>("levelselect-1stars");
            mSpriteGUIButtonLevel2Stars = Content.Load<Texture2D>("levelselect-2stars");
            mSpriteGUIButtonLevel3Stars = Content.Load<Texture2D>("levelselect-3stars");
            mSpriteGUIButtonNextLevel = Content.Load<Texture2D>("gui_button_nextlevel");
            mSpriteGUIButtonForward = Content.Load<Texture2D>("gui_button_forward");
            mSpriteGUIButtonBackward = Content.Load<Texture2D>("gui_button_backward");
            mSpriteCharacterSelectCroc = Content.Load<Texture2D>("crocselect");
            mSpriteCharacterSelectRoo = Content.Load<Texture2D>("rooselect");
            // The energy bar uses two textures kept in separate fields.
            mSpriteEnergybar1 = Content.Load<Texture2D>("energybar1");
            mSpriteEnergybar2 = Content.Load<Texture2D>("energybar2");
            // Four on-screen button textures are loaded from lowercase asset names "buttonl",
            // "buttonr", "buttono" and "buttons".
            mSpriteButtonL = Content.Load<Texture2D>("buttonl");
            mSpriteButtonR = Content.Load<Texture2D>("buttonr");
            mSpriteButtonO = Content.Load<Texture2D>("buttono");
            mSpriteButtonS = Content.Load<Texture2D>("buttons");
            mSpriteLikeButton = Content.Load<Texture2D>("likebutton");
            // Two stone textures, "Stone" and "Stone2". The GUI stone icons above are separate
            // assets.
            mSpriteStone = Content.Load<Texture2D>("Stone");
            mSpriteStone2 = Content.Load<Texture2D>("Stone2");

            // The world-select screen uses two textures, one per field.
            mSpriteWorldSelect1 = Content.Load<Texture2D>("worldselect1");
            mSpriteWorldSelect2 = Content.Load<Texture2D>("worldselect2");

            // The filled and blank star used by the GUI. The Star_* textures further down are
            // different assets.
            mSpriteGUIStar = Content.Load<Texture2D>("gui_star");
            mSpriteGUIStarBlank = Content.Load<Texture2D>("gui_starblank");
            mSpriteBackground = Content.Load<Texture2D>("background");
            mSpriteTitle  = Content.Load<Texture2D>("title");
            // Editor toolbar textures. Each button state, including blank and selected, is its own
            // texture rather than a tint of a shared one.
            mSpriteEditorButtonPlay = Content.Load<Texture2D>("editorbuttonplay");
            mSpriteEditorButtonBlank = Content.Load<Texture2D>("editorbuttonblank");
            mSpriteEditorButtonSelected = Content.Load<Texture2D>("editorbuttonselected");
            mSpriteEditorButtonEraser = Content.Load<Texture2D>("editorbuttoneraser");
            mSpriteEditorButtonSave = Content.Load<Texture2D>("editorbuttonsave");
            mSpriteEditorDirectionalArrow = Content.Load<Texture2D>("editordirectionalarrows");
            // Five adjust arrows: up, right, down, left and rotate. The rotate arrow loads from
            // "editoradjustarrowround".
            mSpriteEditorAdjustArrowUp = Content.Load<Texture2D>("editoradjustarrowup");
            mSpriteEditorAdjustArrowRight = Content.Load<Texture2D>("editoradjustarrowright");
            mSpriteEditorAdjustArrowDown = Content.Load<Texture2D>("editoradjustarrowdown");
            mSpriteEditorAdjustArrowLeft = Content.Load<Texture2D>("editoradjustarrowleft");
            mSpriteEditorAdjustArrowRotate = Content.Load<Texture2D>("editoradjustarrowround");
            // Platform controls for horizontal, vertical, minus and plus each get a separate
            // button texture.
            mSpriteEditorButtonPlatformHoriz = Content.Load<Texture2D>("editorbuttonplatformhoriz");
            mSpriteEditorButtonPlatformVert = Content.Load<Texture2D>("editorbuttonplatformvert");
            mSpriteEditorButtonPlatformMinus = Content.Load<Texture2D>("editorbuttonplatformminus");
            mSpriteEditorButtonPlatformPlus = Content.Load<Texture2D>("editorbuttonplatformplus");
            mSpriteEditorButtonMainmenu = Content.Load<Texture2D>("editorbuttonmainmenu");
            // The map, exit and four directional editor buttons load one asset each. The field
            // suffix matches the asset suffix.
            mSpriteEditorButtonMap = Content.Load<Texture2D>("editorbuttonmap");
            mSpriteEditorButtonX = Content.Load<Texture2D>("editorbuttonx");
            mSpriteEditorButtonLeft = Content.Load<Texture2D>("editorbuttonleft");
            mSpriteEditorButtonRight = Content.Load<Texture2D>("editorbuttonright");
            mSpriteEditorButtonUp = Content.Load<Texture2D>("editorbuttonup");
            mSpriteEditorButtonDown = Content.Load<Texture2D>("editorbuttondown");
            // Level-select screen textures. The asset "levelSelectButton" keeps mixed case in its
            // name, unlike the neighbouring lowercase names.
            mSpriteLevelSelectBackground = Content.Load<Texture2D>("levelselectbackground");
            mSpriteLevelSelectButton = Content.Load<Texture2D>("levelSelectButton");
            mSpriteLevelButtonTextfieldEdit = Content.Load<Texture2D>("levelselectbuttontextedit");
            mSpriteLevelButtonTextfieldCopy = Content.Load<Texture2D>("levelselectbuttontextcopy");
            mSpriteLevelTextbox = Content.Load<Texture2D>("Textbox");
            // Icon textures for delete, edit, play, publish and plus load from "Icon_*" assets.
            mSpriteIconDelete = Content.Load<Texture2D>("Icon_Delete");
            mSpriteIconEdit = Content.Load<Texture2D>("Icon_Edit");
            mSpriteIconPlay = Content.Load<Texture2D>("Icon_Play");
            mSpriteIconPublish = Content.Load<Texture2D>("Icon_Publish");
            mSpriteIconPlus = Content.Load<Texture2D>("Icon_Plus");
            mSpriteEditorWheel = Content.Load<Texture2D>("wheel");
            mSpriteGUIButtonSmall = Content.Load<Texture2D>("Button_Small");
            // Map-size buttons pair a horizontal and a vertical direction with plus and minus,
            // four textures in all.
            mSpriteEditorMapButtonHorizPlus = Content.Load<Texture2D>("editorbuttonmaphorizplus");
            mSpriteEditorMapButtonHorizMinus = Content.Load<Texture2D>("editorbuttonmaphorizminus");
            mSpriteEditorMapButtonVertPlus = Content.Load<Texture2D>("editorbuttonmapvertplus");
            mSpriteEditorMapButtonVertMinus = Content.Load<Texture2D>("editorbuttonmapvertminus");
            mSpriteLevelSelectButtonBig = Content.Load<Texture2D>("Button_Green_Big");
            // A star container plus three fill states (active, half, inactive). Half-star display
            // therefore has its own texture, not a clipped full star.
            mSpriteStarContainer = Content.Load<Texture2D>("Star_Container");
            mSpriteStarActive = Content.Load<Texture2D>("Star_Active");
            mSpriteStarHalf = Content.Load<Texture2D>("Star_Half");
            mSpriteStarInactive = Content.Load<Texture2D>("Star_InActive");
            // Eight border pieces of a box. Field suffixes and asset suffixes use the same letters
            // but not always the same order: mSpriteBoxLU loads "MapBoxUL", mSpriteBoxLO loads
            // "MapBoxOL", mSpriteBoxRO loads "MapBoxOR" and mSpriteBoxRU loads "MapBoxUR". When
            // tracing a piece back to its file, go by the string, not the field name.
            mSpriteBoxU = Content.Load<Texture2D>("MapBoxU");
            mSpriteBoxLU = Content.Load<Texture2D>("MapBoxUL");
            mSpriteBoxL = Content.Load<Texture2D>("MapBoxL");
            mSpriteBoxLO = Content.Load<Texture2D>("MapBoxOL");
            mSpriteBoxO = Content.Load<Texture2D>("MapBoxO");
            mSpriteBoxRO = Content.Load<Texture2D>("MapBoxOR");
            mSpriteBoxR= Content.Load<Texture2D>("MapBoxR");
            mSpriteBoxRU = Content.Load<Texture2D>("MapBoxUR");
            // The completed and not-completed markers load from "checkmark" and "notcompleted".
            mSpriteCompleted = Content.Load<Texture2D>("checkmark");
            mSpriteNotCompleted = Content.Load<Texture2D>("notcompleted");
            // Horizontal and vertical arrow textures for the editor, kept as two fields.
            mSpriteEditorBeeArrowHoriz = Content.Load<Texture2D>("beearrowhoriz");
            mSpriteEditorBeeArrowVert = Content.Load<Texture2D>("beearrowvert");
            mSpriteButtonMakeNewLevel = Content.Load<Texture2D>("buttonmakenewlevel");
            mSpriteButtonPlayLevels = Content.Load<Texture2D>("buttonplaylevels");
            // Online-mode menu textures: three button variants, a container and six icons, each
            // loaded from an asset prefixed "MapMenu_".
            mSpriteOnlineModeButton = Content.Load<Texture2D>("MapMenu_button");
            mSpriteOnlineModeButtonPlay = Content.Load<Texture2D>("MapMenu_button_play_map");
            mSpriteOnlineModeButtonRandom = Content.Load<Texture2D>("MapMenu_button_random");
            mSpriteOnlineModeContainer = Content.Load<Texture2D>("MapMenu_Container");
            mSpriteOnlineModeIconEditor = Content.Load<Texture2D>("MapMenu_icon_editor");
            mSpriteOnlineModeIconLatest = Content.Load<Texture2D>("MapMenu_icon_latest");
            mSpriteOnlineModeIconPopular = Content.Load<Texture2D>("MapMenu_icon_popular");
            mSpriteOnlineModeIconRandom = Content.Load<Texture2D>("MapMenu_icon_random");
            mSpriteOnlineModeIconRated = Content.Load<Texture2D>("MapMenu_icon_rated");
            mSpriteOnlineModeIconSearch = Content.Load<Texture2D>("MapMenu_icon_search");

            // Six slots, all filled, so valid indices are 0 to 5. Index i loads
            // "editorworld{i+1}"; for example, index 3 loads "editorworld4". Adding a seventh
            // world image needs a larger array, or the assignment throws IndexOutOfRangeException.
            mSpriteEditorWorldItems = new Texture2D[6];
            mSpriteEditorWorldItems[0] = Content.Load<Texture2D>("editorworld1");
            mSpriteEditorWorldItems[1] = Content.Load<Texture2D>("editorworld2");
            mSpriteEditorWorldItems[2] = Content.Load<Texture2D>("editorworld3");
            mSpriteEditorWorldItems[3] = Content.Load<Texture2D>("editorworld4");
            mSpriteEditorWorldItems[4] = Content.Load<Texture2D>("editorworld5");
            mSpriteEditorWorldItems[5] = Content.Load<Texture2D>("editorworld6");

            // Four promotional textures, each in its own field.
            mSpritePromoCWR = Content.Load<Texture2D>("promocwr");
            mSpritePromoCW1 = Content.Load<Texture2D>("cw1");
            mSpritePromoCW2 = Content.Load<Texture2D>("cw2");
            mSpritePromoCW3 = Content.Load<Texture2D>("cw3");

            // This is set before the first Update, so any code that scales by it starts from an
            // unscaled value of 1.0.
            scaleFactorBackground2 = 1.0f;

            // mSpriteClouds (5 slots) and mSpriteTiles (2 slots) are allocated, but this method
            // loads none of their elements. Each element stays null until something assigns it.
            mSpriteClouds = new Texture2D[5];
            mSpriteTiles = new Texture2D[2];
            // The array has 40 rows and 24 columns. For most cells, [r, c] loads
            // "object{r+1}-{c+1}"; for example, [24, 15] gives r+1 = 25 and c+1 = 16, so it loads
            // "object25-16". The number of filled columns differs per row: row 0 fills 11, rows 4
            // and 5 fill only column 0, and row 26 fills all 24. Cells not assigned below stay
            // null, so code reading a cell must use only those loaded here.
            mSpriteObjects = new Texture2D[40, 24];
            
			mSpriteObjects[0, 0] = Content.Load<Texture2D>("object1-1");
            mSpriteObjects[0, 1] = Content.Load<Texture2D>("object1-2");
            mSpriteObjects[0, 2] = Content.Load<Texture2D>("object1-3");
            mSpriteObjects[0, 3] = Content.Load<Texture2D>("object1-4");
            mSpriteObjects[0, 4] = Content.Load<Texture2D>("object1-5");
            mSpriteObjects[0, 5] = Content.Load<Texture2D>("object1-6");
            mSpriteObjects[0, 6] = Content.Load<Texture2D>("object1-7");
            mSpriteObjects[0, 7] = Content.Load<Texture2D>("object1-8");
            
			// Row 0 continues to column 10, so its last cell is [0, 10], loaded from "object1-11".
			mSpriteObjects[0, 8] = Content.Load<Texture2D>("object1-9");
            mSpriteObjects[0, 9] = Content.Load<Texture2D>("object1-10");
            mSpriteObjects[0, 10] = Content.Load<Texture2D>("object1-11");
            mSpriteObjects[1, 0] = Content.Load<Texture2D>("object2-1");
            mSpriteObjects[1, 1] = Content.Load<Texture2D>("object2-2");
            mSpriteObjects[1, 2] = Content.Load<Texture2D>("object2-3");
            mSpriteObjects[1, 3] = Content.Load<Texture2D>("object2-4");
            mSpriteObjects[2, 0] = Content.Load<Texture2D>("object3-1");
            mSpriteObjects[2, 1] = Content.Load<Texture2D>("object3-2");
            mSpriteObjects[2, 2] = Content.Load<Texture2D>("object3-3");
            mSpriteObjects[2, 3] = Content.Load<Texture2D>("object3-4");
            mSpriteObjects[2, 4] = Content.Load<Texture2D>("object3-5");
            mSpriteObjects[2, 5] = Content.Load<Texture2D>("object3-6");
            mSpriteObjects[2, 6] = Content.Load<Texture2D>("object3-7");
            mSpriteObjects[2, 7] = Content.Load<Texture2D>("object3-8");
            mSpriteObjects[3, 0] = Content.Load<Texture2D>("object4-1");
            mSpriteObjects[3, 1] = Content.Load<Texture2D>("object4-2");
            mSpriteObjects[3, 2] = Content.Load<Texture2D>("object4-3");
            mSpriteObjects[3, 3] = Content.Load<Texture2D>("object4-4");
            mSpriteObjects[3, 4] = Content.Load<Texture2D>("object4-5");
            mSpriteObjects[3, 5] = Content.Load<Texture2D>("object4-6");
            mSpriteObjects[3, 6] = Content.Load<Texture2D>("object4-7");
            // The last cell of row 3 breaks the naming pattern and loads "snaildead" into [3, 7],
            // where the pattern would give "object4-8".
            mSpriteObjects[3, 7] = Content.Load<Texture2D>("snaildead");
            mSpriteObjects[4, 0] = Content.Load<Texture2D>("object5-1");
            mSpriteObjects[5, 0] = Content.Load<Texture2D>("object6-1");
            mSpriteObjects[6, 0] = Content.Load<Texture2D>("object7-1");
            mSpriteObjects[6, 1] = Content.Load<Texture2D>("object7-2");
            mSpriteObjects[6, 2] = Content.Load<Texture2D>("object7-3");
            mSpriteObjects[6, 3] = Content.Load<Texture2D>("object7-4");
            mSpriteObjects[6, 4] = Content.Load<Texture2D>("object7-5");
            mSpriteObjects[6, 5] = Content.Load<Texture2D>("object7-6");
            mSpriteObjects[6, 6] = Content.Load<Texture2D>("object7-7");
            mSpriteObjects[6, 7] = Content.Load<Texture2D>("object7-8");
            mSpriteObjects[7, 0] = Content.Load<Texture2D>("object8-1");
            mSpriteObjects[7, 1] = Content.Load<Texture2D>("object8-2");
            mSpriteObjects[7, 2] = Content.Load<Texture2D>("object8-3");
            mSpriteObjects[7, 3] = Content.Load<Texture2D>("object8-4");
            mSpriteObjects[7, 4] = Content.Load<Texture2D>("object8-5");
            mSpriteObjects[7, 5] = Content.Load<Texture2D>("object8-6");
            mSpriteObjects[7, 6] = Content.Load<Texture2D>("object8-7");
            mSpriteObjects[7, 7] = Content.Load<Texture2D>("object8-8");
            mSpriteObjects[7, 8] = Content.Load<Texture2D>("object8-9");
            // Row 7 runs through column 8 by the pattern, then [7, 9] loads "crabdead".
            mSpriteObjects[7, 9] = Content.Load<Texture2D>("crabdead");
            // Row index 8 receives no texture in this method. The next filled row is 9, loaded
            // from "object10-1" following the offset-by-one pattern.
            mSpriteObjects[9, 0] = Content.Load<Texture2D>("object10-1");
            mSpriteObjects[10, 0] = Content.Load<Texture2D>("object11-1");
            mSpriteObjects[11, 0] = Content.Load<Texture2D>("object12-1");
            mSpriteObjects[12, 0] = Content.Load<Texture2D>("object13-1");
            mSpriteObjects[13, 0] = Content.Load<Texture2D>("object14-1");
            mSpriteObjects[13, 1] = Content.Load<Texture2D>("object14-2");
            mSpriteObjects[13, 2] = Content.Load<Texture2D>("object14-3");
            mSpriteObjects[13, 3] = Content.Load<Texture2D>("object14-4");
            mSpriteObjects[14, 0] = Content.Load<Texture2D>("object15-1");
            mSpriteObjects[14, 1] = Content.Load<Texture2D>("object15-2");
            mSpriteObjects[14, 2] = Content.Load<Texture2D>("object15-3");
            mSpriteObjects[14, 3] = Content.Load<Texture2D>("object15-4");
            mSpriteObjects[15, 0] = Content.Load<Texture2D>("object16-1");
            mSpriteObjects[15, 1] = Content.Load<Texture2D>("object16-2");
            mSpriteObjects[15, 2] = Content.Load<Texture2D>("object16-3");
            mSpriteObjects[15, 3] = Content.Load<Texture2D>("object16-4");
            mSpriteObjects[15, 4] = Content.Load<Texture2D>("object16-5");
            mSpriteObjects[15, 5] = Content.Load<Texture2D>("object16-6");
            mSpriteObjects[16, 0] = Content.Load<Texture2D>("object17-1");
            mSpriteObjects[16, 1] = Content.Load<Texture2D>("object17-2");
            mSpriteObjects[16, 2] = Content.Load<Texture2D>("object17-3");
            mSpriteObjects[16, 3] = Content.Load<Texture2D>("object17-4");
            mSpriteObjects[16, 4] = Content.Load<Texture2D>("object17-5");
            mSpriteObjects[16, 5] = Content.Load<Texture2D>("object17-6");
            mSpriteObjects[16, 6] = Content.Load<Texture2D>("object17-7");
            mSpriteObjects[16, 7] = Content.Load<Texture2D>("object17-8");
            mSpriteObjects[16, 8] = Content.Load<Texture2D>("object17-9");
            mSpriteObjects[16, 9] = Content.Load<Texture2D>("object17-10");
            // Row index 17 also receives nothing here. [18, 0] loads "object35-1", the same asset
            // name as [34, 0], so both cells hold the one instance the ContentManager caches for
            // that name.
            mSpriteObjects[18, 0] = Content.Load<Texture2D>("object35-1");
            // From row 19 the pattern resumes: [19, 0] loads "object20-1".
            mSpriteObjects[19, 0] = Content.Load<Texture2D>("object20-1");
            mSpriteObjects[20, 0] = Content.Load<Texture2D>("object21-1");
            mSpriteObjects[21, 0] = Content.Load<Texture2D>("object22-1");
            mSpriteObjects[22, 0] = Content.Load<Texture2D>("object23-1");
            mSpriteObjects[23, 0] = Content.Load<Texture2D>("object24-1");
            mSpriteObjects[23, 1] = Content.Load<Texture2D>("object24-2");
            mSpriteObjects[23, 2] = Content.Load<Texture2D>("object24-3");
            mSpriteObjects[23, 3] = Content.Load<Texture2D>("object24-4");
            mSpriteObjects[23, 4] = Content.Load<Texture2D>("object24-5");
            mSpriteObjects[23, 5] = Content.Load<Texture2D>("object24-6");
            mSpriteObjects[23, 6] = Content.Load<Texture2D>("object24-7");
            mSpriteObjects[23, 7] = Content.Load<Texture2D>("object24-8");
            mSpriteObjects[23, 8] = Content.Load<Texture2D>("object24-9");
            mSpriteObjects[24, 0] = Content.Load<Texture2D>("object25-1");
            mSpriteObjects[24, 1] = Content.Load<Texture2D>("object25-2");
            mSpriteObjects[24, 2] = Content.Load<Texture2D>("object25-3");
            mSpriteObjects[24, 3] = Content.Load<Texture2D>("object25-4");
            mSpriteObjects[24, 4] = Content.Load<Texture2D>("object25-5");
            mSpriteObjects[24, 5] = Content.Load<Texture2D>("object25-6");
            mSpriteObjects[24, 6] = Content.Load<Texture2D>("object25-7");
            mSpriteObjects[24, 7] = Content.Load<Texture2D>("object25-8");
            mSpriteObjects[24, 8] = Content.Load<Texture2D>("object25-9");
            mSpriteObjects[24, 9] = Content.Load<Texture2D>("object25-10");
            mSpriteObjects[24, 10] = Content.Load<Texture2D>("object25-11");
            mSpriteObjects[24, 11] = Content.Load<Texture2D>("object25-12");
            mSpriteObjects[24, 12] = Content.Load<Texture2D>("object25-13");
            mSpriteObjects[24, 13] = Content.Load<Texture2D>("object25-14");
            mSpriteObjects[24, 14] = Content.Load<Texture2D>("object25-15");
            mSpriteObjects[24, 15] = Content.Load<Texture2D>("object25-16");
            mSpriteObjects[25, 0] = Content.Load<Texture2D>("object26-1");
            mSpriteObjects[25, 1] = Content.Load<Texture2D>("object26-2");
            mSpriteObjects[25, 2] = Content.Load<Texture2D>("object26-3");
            mSpriteObjects[25, 3] = Content.Load<Texture2D>("object26-4");
            mSpriteObjects[25, 4] = Content.Load<Texture2D>("object26-5");
            mSpriteObjects[25, 5] = Content.Load<Texture2D>("object26-6");
            mSpriteObjects[25, 6] = Content.Load<Texture2D>("object26-7");
            mSpriteObjects[25, 7] = Content.Load<Texture2D>("object26-8");
            mSpriteObjects[25, 8] = Content.Load<Texture2D>("object26-9");
            mSpriteObjects[25, 9] = Content.Load<Texture2D>("object26-10");
            mSpriteObjects[25, 10] = Content.Load<Texture2D>("object26-11");
            mSpriteObjects[25, 11] = Content.Load<Texture2D>("object26-12");
            mSpriteObjects[25, 12] = Content.Load<Texture2D>("object26-13");
            mSpriteObjects[25, 13] = Content.Load<Texture2D>("object26-14");
            mSpriteObjects[25, 14] = Content.Load<Texture2D>("object26-15");
            mSpriteObjects[25, 15] = Content.Load<Texture2D>("object26-16");
            mSpriteObjects[25, 16] = Content.Load<Texture2D>("object26-17");
            mSpriteObjects[25, 17] = Content.Load<Texture2D>("object26-18");
            // Row 26 is the only row that fills every column, 0 through 23, loading "object27-1"
            // to "object27-24". More frames for this row would exceed the second dimension of 24
            // and throw IndexOutOfRangeException.
            mSpriteObjects[26, 0] = Content.Load<Texture2D>("object27-1");
            mSpriteObjects[26, 1] = Content.Load<Texture2D>("object27-2");
            mSpriteObjects[26, 2] = Content.Load<Texture2D>("object27-3");
            mSpriteObjects[26, 3] = Content.Load<Texture2D>("object27-4");
            mSpriteObjects[26, 4] = Content.Load<Texture2D>("object27-5");
            mSpriteObjects[26, 5] = Content.Load<Texture2D>("object27-6");
            mSpriteObjects[26, 6] = Content.Load<Texture2D>("object27-7");
            mSpriteObjects[26, 7] = Content.Load<Texture2D>("object27-8");
            mSpriteObjects[26, 8] = Content.Load<Texture2D>("object27-9");
            mSpriteObjects[26, 9] = Content.Load<Texture2D>("object27-10");
            mSpriteObjects[26, 10] = Content.Load<Texture2D>("object27-11");
            mSpriteObjects[26, 11] = Content.Load<Texture2D>("object27-12");
            mSpriteObjects[26, 12] = Content.Load<Texture2D>("object27-13");
            mSpriteObjects[26, 13] = Content.Load<Texture2D>("object27-14");
            mSpriteObjects[26, 14] = Content.Load<Texture2D>("object27-15");
            mSpriteObjects[26, 15] = Content.Load<Texture2D>("object27-16");
            mSpriteObjects[26, 16] = Content.Load<Texture2D>("object27-17");
            mSpriteObjects[26, 17] = Content.Load<Texture2D>("object27-18");
            mSpriteObjects[26, 18] = Content.Load<Texture2D>("object27-19");
            mSpriteObjects[26, 19] = Content.Load<Texture2D>("object27-20");
            mSpriteObjects[26, 20] = Content.Load<Texture2D>("object27-21");
            mSpriteObjects[26, 21] = Content.Load<Texture2D>("object27-22");
            mSpriteObjects[26, 22] = Content.Load<Texture2D>("object27-23");
            mSpriteObjects[26, 23] = Content.Load<Texture2D>("object27-24");
            mSpriteObjects[27, 0] = Content.Load<Texture2D>("object28-1");
            mSpriteObjects[28, 0] = Content.Load<Texture2D>("object29-1");
            mSpriteObjects[29, 0] = Content.Load<Texture2D>("object30-1");
            mSpriteObjects[30, 0] = Content.Load<Texture2D>("object31-1");
            mSpriteObjects[30, 1] = Content.Load<Texture2D>("object31-2");
            mSpriteObjects[30, 2] = Content.Load<Texture2D>("object31-3");
            mSpriteObjects[30, 3] = Content.Load<Texture2D>("object31-4");
            mSpriteObjects[30, 4] = Content.Load<Texture2D>("object31-5");
            mSpriteObjects[30, 5] = Content.Load<Texture2D>("object31-6");
            mSpriteObjects[30, 6] = Content.Load<Texture2D>("object31-7");
            mSpriteObjects[30, 7] = Content.Load<Texture2D>("object31-8");
            mSpriteObjects[31, 0] = Content.Load<Texture2D>("object32-1");
            mSpriteObjects[31, 1] = Content.Load<Texture2D>("object32-2");
            mSpriteObjects[31, 2] = Content.Load<Texture2D>("object32-3");
            mSpriteObjects[31, 3] = Content.Load<Texture2D>("object32-4");
            mSpriteObjects[31, 4] = Content.Load<Texture2D>("object32-5");
            mSpriteObjects[32, 0] = Content.Load<Texture2D>("object33-1");
            mSpriteObjects[32, 1] = Content.Load<Texture2D>("object33-2");
            mSpriteObjects[32, 2] = Content.Load<Texture2D>("object33-3");
            mSpriteObjects[32, 3] = Content.Load<Texture2D>("object33-4");
            mSpriteObjects[32, 4] = Content.Load<Texture2D>("object33-5");
            mSpriteObjects[32, 5] = Content.Load<Texture2D>("object33-6");
            mSpriteObjects[32, 6] = Content.Load<Texture2D>("object33-7");
            mSpriteObjects[32, 7] = Content.Load<Texture2D>("object33-8");
            mSpriteObjects[32, 8] = Content.Load<Texture2D>("object33-9");
            mSpriteObjects[32, 9] = Content.Load<Texture2D>("object33-10");
            mSpriteObjects[32, 10] = Content.Load<Texture2D>("object33-11");
            // Row 33 and row 34 hold one texture each, loaded from "object34-1" and "object35-1".
            mSpriteObjects[33, 0] = Content.Load<Texture2D>("object34-1");
            mSpriteObjects[34, 0] = Content.Load<Texture2D>("object35-1");
            mSpriteObjects[35, 0] = Content.Load<Texture2D>("object36-1");
            mSpriteObjects[35, 1] = Content.Load<Texture2D>("object36-2");
            mSpriteObjects[35, 2] = Content.Load<Texture2D>("object36-3");
            mSpriteObjects[35, 3] = Content.Load<Texture2D>("object36-4");
            mSpriteObjects[36, 0] = Content.Load<Texture2D>("object37-1");
            mSpriteObjects[36, 1] = Content.Load<Texture2D>("object37-2");
            mSpriteObjects[36, 2] = Content.Load<Texture2D>("object37-3");
            mSpriteObjects[37, 0] = Content.Load<Texture2D>("object38-1");
            mSpriteObjects[37, 1] = Content.Load<Texture2D>("object38-2");
            mSpriteObjects[37, 2] = Content.Load<Texture2D>("object38-3");
            mSpriteObjects[37, 3] = Content.Load<Texture2D>("object38-4");
            mSpriteObjects[37, 4] = Content.Load<Texture2D>("object38-5");
            mSpriteObjects[37, 5] = Content.Load<Texture2D>("object38-6");
            mSpriteObjects[37, 6] = Content.Load<Texture2D>("object38-7");
            mSpriteObjects[37, 7] = Content.Load<Texture2D>("object38-8");
            mSpriteObjects[37, 8] = Content.Load<Texture2D>("object38-9");
            mSpriteObjects[38, 0] = Content.Load<Texture2D>("object39-1");
            // Row 39 is the last index the 40-row array allows. Adding "object41-1" requires
            // enlarging the first dimension.
            mSpriteObjects[39, 0] = Content.Load<Texture2D>("object40-1");
           

            // The array has 8 rows and 4 columns, but only row 5 and cell [6, 0] are loaded. Row 5
            // follows the same offset of one: [5, c] loads "piece6-{c+1}", so [5, 3] loads
            // "piece6-4". Every other cell remains null.
            mSpriteParticles = new Texture2D[8, 4];
            mSpriteParticles[5, 0] = Content.Load<Texture2D>("piece6-1");
            mSpriteParticles[5, 1] = Content.Load<Texture2D>("piece6-2");
            mSpriteParticles[5, 2] = Content.Load<Texture2D>("piece6-3");
            mSpriteParticles[5, 3] = Content.Load<Texture2D>("piece6-4");
            // The single cell loaded in row 6 comes from "bubble1". Its other three columns stay
            // null.
            mSpriteParticles[6, 0] = Content.Load<Texture2D>("bubble1");

			// The language list is initialised after all textures and before setFont, keeping that
			// order ahead of the sound and music loads.
			LanguageList.Init();
    
            // setFont runs once here, after LanguageList.Init.
            setFont();

            // Eleven slots, indices 0 to 10, each assigned exactly once. Code elsewhere plays
            // effects by index, so the position is the contract: index 5 is "jump" and index 10 is
            // "extralife". Inserting a new sound in the middle shifts every later index and
            // changes which sound those callers play.
            soundEffect = new SoundEffect[11];
            soundEffect[0] = Content.Load<SoundEffect>("gameover");
            soundEffect[1] = Content.Load<SoundEffect>("hit");
            soundEffect[2] = Content.Load<SoundEffect>("ruby");
            soundEffect[3] = Content.Load<SoundEffect>("select");
            soundEffect[4] = Content.Load<SoundEffect>("die");
            soundEffect[5] = Content.Load<SoundEffect>("jump");
            soundEffect[6] = Content.Load<SoundEffect>("objective");
            soundEffect[7] = Content.Load<SoundEffect>("completed");
            soundEffect[8] = Content.Load<SoundEffect>("block");
            soundEffect[9] = Content.Load<SoundEffect>("throw");
            soundEffect[10] = Content.Load<SoundEffect>("extralife");

            // The two songs load as Song assets into separate fields rather than an array.
            music1 = Content.Load<Song>("music1");
            music2 = Content.Load<Song>("music2");
            
            // This runs only after every texture above has loaded. It passes the literal 1.
            loadPlayerSprite(1);

            // Level parameters are set after all assets and the player sprites are in place.
            setLevelParameters();

            // Music starts last, after both music1 and music2 have been assigned, so whichever
            // song playMusic selects is already loaded.
            playMusic(1);
           
        }
    
    }
}
