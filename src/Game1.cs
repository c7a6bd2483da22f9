using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

using System.Xml; // for loading highscore
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

// Monogame's Android implementation
using Android.Content.PM;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Runtime;

// GoogleAdMobAds
using Android.Gms.Ads;
using Android.Gms.Ads.Rewardedvideo;

// AWS S3
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;

using PCLCrypto;
using System.Net.Http;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Texture2D[] mSpriteTiles;

        Texture2D[] mSpritePlayerIdle;
        Texture2D[] mSpritePlayerWalk;
        Texture2D[] mSpritePlayerJump;
        Texture2D[] mSpritePlayerSwim;

        Texture2D[] mSpriteMenuButtons;
        Texture2D[] mSpriteClouds;
        Texture2D[] mSpriteMenuIcons;

        Texture2D mSpriteBackground1;
        Texture2D mSpriteBackground2;
        
        Texture2D[,] mSpriteObjects;
        Texture2D[,] mSpriteParticles;

        Texture2D mSpritePlayerDead;

        Texture2D mSpriteGUILives;
        Texture2D mSpriteGUITime;
        Texture2D mSpriteGUIStone;
        Texture2D mSpriteGUIDiamond;

        Texture2D mSpriteGUIButtonMenu;
        Texture2D mSpriteGUIDisplayboard;
        Texture2D mSpriteGUIButtonReplay;
        Texture2D mSpriteGUIButtonPlay;
        Texture2D mSpriteGUIButtonLevellist;
        Texture2D mSpriteGUIButtonOn;
        Texture2D mSpriteGUIButtonOff;
        Texture2D mSpriteBackground;
        Texture2D mSpriteTitle;
        Texture2D mSpriteGUIButtonCredits;
        Texture2D mSpriteGUIButtonSettings;

        Texture2D mSpriteGUIButtonFacebook;
        Texture2D mSpriteGUIButtonTwitter;

        Texture2D mSpriteGUIButtonBack;

        Texture2D mSpriteGUIButtonLevel1;
        Texture2D mSpriteGUIButtonLevel2;
        Texture2D mSpriteGUIButtonLevelLocked;

        Texture2D mSpriteGUIButtonLevel0Stars;
        Texture2D mSpriteGUIButtonLevel1Stars;
        Texture2D mSpriteGUIButtonLevel2Stars;
        Texture2D mSpriteGUIButtonLevel3Stars;

        Texture2D mSpriteGUIButtonNextLevel;
        Texture2D mSpriteGUIButtonForward;
        Texture2D mSpriteGUIButtonBackward;

        Texture2D mSpriteGUIStar;
        Texture2D mSpriteGUIStarBlank;

        Texture2D mSpriteStone;
        Texture2D mSpriteStone2;

        Texture2D mSpriteButtonL;
        Texture2D mSpriteButtonR;
        Texture2D mSpriteButtonO;
        Texture2D mSpriteButtonS;

        Texture2D mSpriteGUIDisplayboard2;
        Texture2D mSpriteGUIShield;
        Texture2D mSpriteGUIFirehelmet;
        Texture2D mSpriteGUIFastShoe;
        Texture2D mSpriteGUICollectableBox;
        Texture2D mSpriteGUIStone2;

        Texture2D mSpriteEnergybar1;
        Texture2D mSpriteEnergybar2;

        Texture2D mSpriteCharacterSelectCroc;
        Texture2D mSpriteCharacterSelectRoo;

        Texture2D mSpriteGUIWhiteCircle;
        Texture2D mSpriteGUIBlackCircle;

        Texture2D mSpriteAndroid;
        Texture2D mSpriteiOS;
        Texture2D mSpriteLikeButton;

        Texture2D mSpriteWorldSelect1;
        Texture2D mSpriteWorldSelect2;
        Rectangle rectButtonAndroid, rectButtoniOS;

        Texture2D mSpriteSplashscreen;

        Texture2D pixel;
        Texture2D mSpritePromoCWR;
        Texture2D mSpritePromoCW1;
        Texture2D mSpritePromoCW2;
        Texture2D mSpritePromoCW3;
        /// <summary>
        /// logoTimer is a long so that a millisecond count can run well past the range of an int.
        /// </summary>
        long logoTimer;
        int promoMode;
        
        public AndroidGameActivity mainActivity;

        // Keeping track of the game state

        int[,,] gameField;      //The int-field where the actualy map data from the level files are. 
        int[,,] editorGameField;
        int[,, /*three dimensions x y and z */] gameFieldType; // see TileScreen for more : is jewel,coins, brick tile,ice-tile, etc

        int menustate;      //We have menudata inside our app - so we need to know diplay wich menu. menustate here is the key
        int oldMenustate;
        int mCanvasHeight;
        int mCanvasWidth;
        int tileWidthNew;
        float offsetX;  //our map scrolls around - we need to check how much the map is shifted on the x-axes and y axes.
        float offsetY;
        float offsetXShift; // For mechanic "swinging scoll" :)
        float offsetXOrig;
        float offsetXParalax1;
        float offsetXParalax2;
        float player_acc;   //If our player is on a beach - we will drift by ageing him a small acc value.


        int mLevel;
        /// <summary>
        /// scaleFactor converts device-independent values into pixels. With a factor of 2, for
        /// example, a 48-unit button is drawn 96 pixels wide.
        /// </summary>
        float scaleFactor; // Needed linear scaling factor to scale the pre-defined android device independend value - into the device resoultion (pixels)

        float adTimer;

        // Data on fonts and text

        SpriteFont Font1; 
        SpriteFont Font2; 
        SpriteFont Font3; 
        Boolean bitmapFont;
        Color textColor1;
        Color textColor2;
        Color textColor3;    // For the credits screen
        Color textColorBG1;
        Color textColorBG2;
        Color textColorBG3;

        // These are the screen sprites that come and go throughout the game.
        sprite[] shot;
        sprite[] objects;
        sprite[] particles;
        sprite[] debugObjects;

        // These are the data on the different objects
        ObjectData[] objectData;
        ObjectData[,] layerObjectData;
        
        sprite imagePlayer; // The player object

        Boolean mSound, mMusic; //Flags for enabeling or disabeling sounds

        SoundEffect[] soundEffect;
        public Song music1, music2;
        /// <summary>
        /// musicIsPlaying records which song is playing, so the same track is not restarted and a
        /// switch between tracks can be detected.
        /// </summary>
        int musicIsPlaying; // 0... no music , 1 ... music 1, 2 ... music 2

        /// <summary>
        /// Width and height count tiles, not pixels. To get a pixel extent, multiply by the tile
        /// width. With a tile width of 32, for example, a 100-tile-wide map spans 3200 pixels.
        /// </summary>
        int mapWidth; // in tiles not pixel
        int mapHeight;

        float mapWidthMapScreen; //Usend in map screen
        float mapHeightMapScreen;

        
        double now;     //A helper vars
        double mLastTime;

        float scaleFactorBackground2;

        // Adjusting parameters

        long score;
        int enemiesKilled;
        int jewelsCollected;
        int bonus;
        int lives;
        int numberOfEnemies;
        int numberOfJewels;
        int numberStones;
        float leveltime;

        int gamestate;          //integer storing the game state
        /// <summary>
        /// One shared Random instance is used. Creating new ones in quick succession can give
        /// repeated sequences, because they are seeded from the clock.
        /// </summary>
        System.Random generator;    //Our random number generator

        float oldPlayerX, oldPlayerY;   // player data for calculations
        float playerWidth;

        int hashButton1, hashButton2, hashButton3, hashButton4;

        float tileDiffX, tileDiffY;

        float cloudPosX;

        // Define constants for various elements that are needed in the game, mainly as
        // we have no subclasses.
        int const_firstStarBlock;
        int const_lastStarBlock;
        int const_firstWater;
        int const_lastWater;
        int const_IDJewel;
        int const_IDBee;
        int const_IDFish;
        int const_IDCroc;
        int const_IDSnail;
        int const_IDCrab;
        int const_IDHedgehog;
        int const_IDStoneblock;
        int const_IDPlatform;
        int const_IDPlatformVert;
        int const_IDPlatformHoriz;
        int const_IDSpikeball;
        int const_IDHinge;
        int const_IDSpikeBoard;
        int const_IDCheckpoint;
        int const_IDFastEnemy;
        int const_IDJumper;
        int const_IDPoisonBug;
        int const_IDSlope1;
        int const_IDSlope2;
        int const_IDSlope2Edge;
        int const_IDSlope2LevelTile;
        int const_IDFire;
        int const_IDStoneFireHelmet;
        int const_IDStoneFastShoes;
        int const_IDStoneShield;
        int const_IDEndBoss1;
        int const_IDEndBoss2;
        int const_IDEndBoss3;
        int const_IDEndBoss4;
        int const_IDDoor1;
        int const_IDDoor2;
        int const_IDWater;
        int const_IDJellyFish;
        int const_IDBlueFish;
        int const_IDArmadillo;
        int const_IDStatue;
        int const_IDDisappearingTile1;
        int const_IDDisappearingTile2;
        int const_IDDisappearingTile3;
        int const_IDDisappearingTile4;
        int const_IDBridge;
        int const_IDLeftWall;
        int const_IDRightWall;
        int const_IDBeeVert;
        int const_IDTimeBonus;
        int const_IDSingleStone;
        int const_IDMole;
        int const_IDFireball;
        int const_IDFirebowl;

        int worldType;

        Boolean endbossActive;

        float nextRubyUpdate;
        int starBlockGID, starBlockDX;
        int waterGID, waterDX;

        /// <summary>
        /// oldKeyboardState plays the same role for keys, turning a held key into a single event.
        /// </summary>
        KeyboardState oldKeyboardState;

        // For the start menu
        Rectangle rectButtonSettings;
        /// <summary>
        /// These rectangle arrays are declared here but allocated elsewhere. Until then they are
        /// null, and hit tests against them would throw.
        /// </summary>
        Rectangle[] rectButton,rectIcon,rectOnscreenButton;
        int mouseButtonPressed;
        int numberOfMenuItems;
        int buttonPressed;
        int[] levelStars;
        int[] levelStars2;
        int page;
        Boolean onScreenButtons;
        int decorationWidth;
        int counterCheckpoint;

        int checkpointHit;
        int worldSelected;
        int characterSelected;
        int characterLoaded;
        Boolean roodieAvailable;

        int showHighscoreDialog;
        HighScoreData hiscore_world1;
        HighScoreData hiscore_world2;

        string fileOpen;    // for the the INI file

        sprite[] animatedItems;

        /// <summary>
        /// MAXWIDTH and MAXHEIGHT are compile-time constants of 250 each. Any map size derived from
        /// them is capped at 250 by 250 tiles, or 62500 cells per layer.
        /// </summary>
        const int MAXWIDTH = 250;
        const int MAXHEIGHT = 250;

        // For level editor

        Texture2D mSpriteEditorButtonPlay;
        Texture2D mSpriteEditorButtonBlank, mSpriteEditorButtonSelected, mSpriteEditorButtonEraser;
        Texture2D mSpriteEditorButtonSave;
        Texture2D mSpriteEditorButtonMainmenu;
        Texture2D mSpriteEditorButtonMap;
        Texture2D mSpriteEditorDirectionalArrow;

        Texture2D mSpriteEditorAdjustArrowUp;
        Texture2D mSpriteEditorAdjustArrowRight;
        Texture2D mSpriteEditorAdjustArrowDown;
        Texture2D mSpriteEditorAdjustArrowLeft;
        Texture2D mSpriteEditorAdjustArrowRotate;

        Texture2D mSpriteEditorButtonLeft;
        Texture2D mSpriteEditorButtonRight;
        Texture2D mSpriteEditorButtonUp;
        Texture2D mSpriteEditorButtonDown;

        Texture2D mSpriteEditorButtonPlatformHoriz, mSpriteEditorButtonPlatformVert, mSpriteEditorButtonPlatformMinus, mSpriteEditorButtonPlatformPlus;

        Texture2D mSpriteEditorMapButtonHorizPlus;
        Texture2D mSpriteEditorMapButtonHorizMinus;
        Texture2D mSpriteEditorMapButtonVertPlus;
        Texture2D mSpriteEditorMapButtonVertMinus;
        Texture2D mSpriteMap;
        Texture2D mSpriteEditorButtonX;

        Texture2D mSpriteLevelSelectBackground;
        Texture2D mSpriteLevelSelectButton;
        Texture2D mSpriteLevelSelectButtonBig;
        Texture2D mSpriteLevelButtonTextfieldEdit;
      
        Texture2D mSpriteEditorWheel;
        Texture2D mSpriteGUIButtonSmall;

        Texture2D mSpriteLevelButtonTextfieldCopy;
        Texture2D mSpriteLevelTextbox;

        Texture2D mSpriteIconDelete;
        Texture2D mSpriteIconEdit;
        Texture2D mSpriteIconPlay;
        Texture2D mSpriteIconPublish;
        Texture2D mSpriteIconPlus;

        Texture2D mSpriteStarContainer;
        Texture2D mSpriteStarActive, mSpriteStarInactive, mSpriteStarHalf;

        Texture2D[] mSpriteEditorWorldItems;

        Texture2D mSpriteButtonMakeNewLevel, mSpriteButtonPlayLevels; 
        Texture2D mSpriteBoxU, mSpriteBoxLU, mSpriteBoxL, mSpriteBoxLO, mSpriteBoxO, mSpriteBoxRO, mSpriteBoxR, mSpriteBoxRU, mSpriteCompleted, mSpriteNotCompleted;

        Texture2D mSpriteEditorBeeArrowHoriz,mSpriteEditorBeeArrowVert;

        Texture2D mSpriteOnlineModeButton, mSpriteOnlineModeButtonPlay, mSpriteOnlineModeButtonRandom, mSpriteOnlineModeContainer;
        Texture2D mSpriteOnlineModeIconEditor, mSpriteOnlineModeIconLatest, mSpriteOnlineModeIconPopular, mSpriteOnlineModeIconRandom, mSpriteOnlineModeIconRated, mSpriteOnlineModeIconSearch;

        Boolean editorMode, editorShowGrid, editorTileSelectScreen, editorComeFromMenu, editorWorldSelectScreen;
        int editorEraseMode;
        int editorSelectedTileIndex;
        int editorObjectSelected;
        int editorButtonSelected;

        Rectangle rectEditorButtonPlay,rectEditorButtonTile,rectEditorButtonEraser;
        Rectangle rectEditorArrowRight, rectEditorArrowLeft, rectEditorArrowUp, rectEditorArrowDown;
        Rectangle rectEditorButtonWorldSelect;
        Rectangle rectEditorButtonMainmenu, rectEditorButtonMap, rectEditorButtonClose;
        Rectangle rectMap;
        Rectangle rectEditorButtonLeft, rectEditorButtonRight, rectEditorButtonUp, rectEditorButtonDown;
        Rectangle rectButtonWidthMinus, rectButtonWidthPlus, rectButtonHeightMinus, rectButtonHeightPlus;

        Boolean editorPlayerSelected;

        // Array for our editor drawing items

        EditorObject[] editorObject;
        EditorObject[] editorObjectWorld;
        EditorObject[] editorDragObjects;
        int editorSelectedTile;

        sprite editorImagePlayer;

        LevelSelectClass[] levelSelect;
        LevelSelectClass[] levelSelectOnline;

        /// <summary>
        /// The drag values describe a scroll gesture: where it started, the last position seen, the
        /// speed, the current offset and the elapsed time. Together they drive the inertial
        /// scrolling of level lists.
        /// </summary>
        float dragStartY, dragLastY, dragSpeedY, dragOffsetY,dragTime;
        float publishPercentage;

        string userID;

        // Textbox vars

        int textBoxSelectedLevel;
        string levelObjID;

        Boolean showLoadingScreen;
        string textLoadingScreen;

        string searchStringMapID;
        string searchStringLevelname;

        Boolean searchBoxNameInputOpen;
        Boolean searchBoxMapIDOpen;

        int showMessageBox;
        string messageBoxButton1Text;
        string messageBoxButton2Text;
        string messageBoxText;
        int messageBoxNumberButtons;
        int messageBoxSelectedItem;
        int numberLevels;

        /// <summary>
        /// A touch can last several frames. This flag lets the press act only once instead of on
        /// every frame it is held.
        /// </summary>
        Boolean buttonAction;    // need this to distinguish between a click and a touch event

        Boolean unlockLevel;

        int ratingValue;

        Rectangle rectStarContainer;
        datatupel[] ratingsTupel;
        string currentGUID;

        /// <summary>
        /// numberLayers is a compile-time constant of 4. Changing it changes the size of every
        /// array whose depth is built from it.
        /// </summary>
        const int numberLayers = 4;

        Boolean buttonResizeMapClicked;

        int mapPanningStartX, mapPanningStartY;

        /// <summary>
        /// The previous frame's mouse state is kept so that a press is detected only on the change
        /// from released to pressed.
        /// </summary>
        MouseState oldMouseState;

        int timesRun;

        Boolean alreadyRated;

        Android.Content.Res.Resources loader;

        int onlineLevelMode;
        int onlineLevelIndex;

        /// <summary>
        /// urlAWS is an ordinary field, not a constant, so it can be replaced at runtime before any
        /// download or upload uses it.
        /// </summary>
        string urlAWS = Environment.GetEnvironmentVariable("CWCK_SERVER_URL") ?? "http://levels.example";

        public Game1()
        {
            // The GraphicsDeviceManager must be created in the constructor, before the game loop
            // starts. Creating it later leaves the game without a graphics device.
            graphics = new GraphicsDeviceManager(this);
            // Content.Load paths are resolved relative to this folder, so asset names elsewhere
            // must not repeat the "Content" prefix.
            Content.RootDirectory = "Content";

            // Full-screen and orientation settings are only requests to the device manager. They
            // take effect when the device is created, which is why they are set here and not in
            // Initialize.
            graphics.IsFullScreen = true;

            // Both landscape directions are allowed so the screen can flip when the phone is
            // turned over. Portrait is never offered, so layout code only has to handle width
            // greater than height.
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;

        }



        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // mainActivity is a public field that nothing in this class assigns. It has to be set
            // by whoever creates Game1 before Initialize runs, or this line throws. The Resources
            // object is built from the activity's asset manager, with null display metrics and
            // configuration, so it is meant for asset access rather than for anything that depends
            // on screen density or locale.
            loader = new Android.Content.Res.Resources(mainActivity.Assets, null, null);

            // initializeVars runs before base.Initialize on purpose. In MonoGame, base.Initialize
            // is what triggers LoadContent, so every field that content loading relies on must
            // already hold its starting value here. Swapping these two calls would let loading
            // code read default zeros and nulls.
            initializeVars();

            // Keep this call last so that device setup and content loading see a fully prepared
            // state.
            base.Initialize();
        }
    }
}
