#pragma warning disable 1591

namespace Crocs_World_Construction_Kit {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::PCLCrypto.Resource.String.ApplicationName = global::Crocs_World_Construction_Kit.Resource.String.ApplicationName;
			global::PCLCrypto.Resource.String.Hello = global::Crocs_World_Construction_Kit.Resource.String.Hello;
			global::PCLStorage.Resource.String.ApplicationName = global::Crocs_World_Construction_Kit.Resource.String.ApplicationName;
			global::PCLStorage.Resource.String.Hello = global::Crocs_World_Construction_Kit.Resource.String.Hello;
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
			
			// aapt resource value: 0x7f010003
			public const int adSize = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int adSizes = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int adUnitId = 2130771973;
			
			// aapt resource value: 0x7f010002
			public const int circleCrop = 2130771970;
			
			// aapt resource value: 0x7f010001
			public const int imageAspectRatio = 2130771969;
			
			// aapt resource value: 0x7f010000
			public const int imageAspectRatioAdjust = 2130771968;
		}
		
		public class Drawable {
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
			
			// aapt resource value: 0x7f020000
			public const int Icon = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int Splash = 2130837505;
		}
		
		public class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
			
			// aapt resource value: 0x7f060000
			public const int adjust_height = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int adjust_width = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int none = 2131099650;
		}
		
		public class Integer {
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
			
			// aapt resource value: 0x7f040000
			public const int google_play_services_version = 2130968576;
		}
		
		public class String {
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
			
			// aapt resource value: 0x7f03000b
			public const int ADDLEVEL = 2130903051;
			
			// aapt resource value: 0x7f03000a
			public const int ApplicationName = 2130903050;
			
			// aapt resource value: 0x7f03000c
			public const int Bestrated = 2130903052;
			
			// aapt resource value: 0x7f03000e
			public const int Continue = 2130903054;
			
			// aapt resource value: 0x7f030053
			public const int Credits_Text_0 = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int Credits_Text_1 = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int Credits_Text_2 = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int Credits_Text_3 = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int Credits_Text_4 = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int Credits_Text_5 = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int Credits_Text_6 = 2130903129;
			
			// aapt resource value: 0x7f030016
			public const int DELETE = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int EDIT = 2130903063;
			
			// aapt resource value: 0x7f03004f
			public const int EditorsPick = 2130903119;
			
			// aapt resource value: 0x7f03001a
			public const int ErroroccuredError = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int Exitwithoutsaving = 2130903067;
			
			// aapt resource value: 0x7f030009
			public const int Hello = 2130903049;
			
			// aapt resource value: 0x7f03001e
			public const int Highscore = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int IDNotpublishedyet = 2130903071;
			
			// aapt resource value: 0x7f030050
			public const int Latest = 2130903120;
			
			// aapt resource value: 0x7f03005a
			public const int LevelSelect_Create_New_Level = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int LevelSelect_Delete = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int LevelSelect_Demo_Mode = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int LevelSelect_Downloading = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int LevelSelect_Edit = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int LevelSelect_Map_ID_Then = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int LevelSelect_Play = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int LevelSelect_Upload_Map = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int LevelSelect_Uploading = 2130903138;
			
			// aapt resource value: 0x7f030022
			public const int Levelpublished = 2130903074;
			
			// aapt resource value: 0x7f030026
			public const int Loadinglevellist = 2130903078;
			
			// aapt resource value: 0x7f030063
			public const int Main_Create_Level = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int Main_Online_Maps = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int Main_Play_Levels = 2130903141;
			
			// aapt resource value: 0x7f030028
			public const int Makenewlevel = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int MapID = 2130903081;
			
			// aapt resource value: 0x7f030066
			public const int Message_Enemies = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int Message_Find_Map_ID = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int Message_Game_Over = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int Message_Jewels = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int Message_Level = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int Message_Level_Published = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int Message_Level_Unlocked = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int Message_Level_Unlocked_2 = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int Message_Map_ID = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int Message_Map_Name = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int Message_Most_Recent = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int Message_Play_Map = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int Message_Popular = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int Message_Random_Map = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int Message_Rate_Map = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int Message_Rated = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int Message_Search = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int Message_Try_Again = 2130903159;
			
			// aapt resource value: 0x7f03002b
			public const int Mostpopular = 2130903083;
			
			// aapt resource value: 0x7f030031
			public const int NO = 2130903089;
			
			// aapt resource value: 0x7f03002e
			public const int Name = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int NameofLevel = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Newlevel = 2130903088;
			
			// aapt resource value: 0x7f030033
			public const int Onlinelevels = 2130903091;
			
			// aapt resource value: 0x7f030038
			public const int PLAYCAPS = 2130903096;
			
			// aapt resource value: 0x7f03003c
			public const int PUBLISH = 2130903100;
			
			// aapt resource value: 0x7f030035
			public const int Percentagecompleted = 2130903093;
			
			// aapt resource value: 0x7f030037
			public const int Playlevels = 2130903095;
			
			// aapt resource value: 0x7f030051
			public const int Pleaserenamelevel = 2130903121;
			
			// aapt resource value: 0x7f03003d
			public const int Random = 2130903101;
			
			// aapt resource value: 0x7f030041
			public const int Reallydeletethislevel = 2130903105;
			
			// aapt resource value: 0x7f030047
			public const int SHOWMORE = 2130903111;
			
			// aapt resource value: 0x7f030042
			public const int Save = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int SaveandExit = 2130903107;
			
			// aapt resource value: 0x7f030045
			public const int Search = 2130903109;
			
			// aapt resource value: 0x7f030078
			public const int Settings_Audio = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int Settings_Music_Off = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int Settings_Music_On = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int Settings_Off = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int Settings_On = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int Share_Level_MB_Error = 2130903165;
			
			// aapt resource value: 0x7f03004c
			public const int YES = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int YouhavetofinishthelevelfirstbeforepublishingPlaynow = 2130903117;
			
			// aapt resource value: 0x7f030005
			public const int accept = 2130903045;
			
			// aapt resource value: 0x7f030001
			public const int auth_google_play_services_client_facebook_display_name = 2130903041;
			
			// aapt resource value: 0x7f030000
			public const int auth_google_play_services_client_google_display_name = 2130903040;
			
			// aapt resource value: 0x7f03007e
			public const int buttonOK = 2130903166;
			
			// aapt resource value: 0x7f03000d
			public const int checkingfacebook = 2130903053;
			
			// aapt resource value: 0x7f030002
			public const int common_google_play_services_unknown_issue = 2130903042;
			
			// aapt resource value: 0x7f03007f
			public const int complete_level_cancel = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int complete_level_ok = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int complete_level_text = 2130903169;
			
			// aapt resource value: 0x7f030008
			public const int create_calendar_message = 2130903048;
			
			// aapt resource value: 0x7f030007
			public const int create_calendar_title = 2130903047;
			
			// aapt resource value: 0x7f03000f
			public const int credits1 = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int credits2 = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int credits3 = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int credits4 = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int credits5 = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int credits6 = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int credits7 = 2130903061;
			
			// aapt resource value: 0x7f030006
			public const int decline = 2130903046;
			
			// aapt resource value: 0x7f030082
			public const int default_levelname = 2130903170;
			
			// aapt resource value: 0x7f030018
			public const int enemieskilled = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int error = 2130903065;
			
			// aapt resource value: 0x7f03001c
			public const int gamefinished = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int gameover = 2130903069;
			
			// aapt resource value: 0x7f030083
			public const int instTitle1 = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int instTitle2 = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int instTitle3 = 2130903173;
			
			// aapt resource value: 0x7f030020
			public const int jewelscollected = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int level = 2130903073;
			
			// aapt resource value: 0x7f030086
			public const int level_name_publish_dialog_title = 2130903174;
			
			// aapt resource value: 0x7f030023
			public const int levelcleared = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int levelcleared2 = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int levelname = 2130903077;
			
			// aapt resource value: 0x7f030027
			public const int lost1life = 2130903079;
			
			// aapt resource value: 0x7f03002a
			public const int maybelater = 2130903082;
			
			// aapt resource value: 0x7f030087
			public const int mbButtonNo = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int mbDeleteConfirm = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int mbDeleteLevel = 2130903177;
			
			// aapt resource value: 0x7f03002c
			public const int musicoff = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int musicon = 2130903085;
			
			// aapt resource value: 0x7f03008a
			public const int newlevelname = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int nointernet = 2130903179;
			
			// aapt resource value: 0x7f030032
			public const int nointernetconnection = 2130903090;
			
			// aapt resource value: 0x7f030034
			public const int othergames = 2130903092;
			
			// aapt resource value: 0x7f030036
			public const int play = 2130903094;
			
			// aapt resource value: 0x7f030039
			public const int pleaserate = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int pleasetryagainlater = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int pleasewait = 2130903099;
			
			// aapt resource value: 0x7f03003e
			public const int rateit = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int rateno = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int ratingdialog = 2130903104;
			
			// aapt resource value: 0x7f030044
			public const int score = 2130903108;
			
			// aapt resource value: 0x7f030046
			public const int settings = 2130903110;
			
			// aapt resource value: 0x7f030048
			public const int soundoff = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int soundon = 2130903113;
			
			// aapt resource value: 0x7f030052
			public const int spotlightlevel = 2130903122;
			
			// aapt resource value: 0x7f030004
			public const int store_picture_message = 2130903044;
			
			// aapt resource value: 0x7f030003
			public const int store_picture_title = 2130903043;
			
			// aapt resource value: 0x7f03008c
			public const int textInputLevelName = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int textInputMapID = 2130903181;
			
			// aapt resource value: 0x7f03004a
			public const int wantroodie = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int world = 2130903115;
			
			// aapt resource value: 0x7f03004e
			public const int youenteredthehighscore = 2130903118;
		}
		
		public class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
			
			// aapt resource value: 0x7f050000
			public const int Theme_IAPTheme = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int Theme_Splash = 2131034113;
		}
		
		public class Styleable {
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
			
			public static int[] AdsAttrs = new int[] {
					2130771971,
					2130771972,
					2130771973};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] LoadingImageView = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
		}
	}
}

#pragma warning restore 1591
