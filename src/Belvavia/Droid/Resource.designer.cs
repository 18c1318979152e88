#pragma warning disable 1591

#region Designer generated code

using System;
using Android.Runtime;

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Belvavia.Droid.Resource", IsApplication=false)]

namespace Belvavia.Droid
{
	
	
	/// <summary>Helper type for containing nested helper types.</summary>
	/// <remarks>Xamarin.Android will replace these with references to types in referenced libraries</remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int action_menu = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int alert = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int AllCorner = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int Antenna0 = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int Antenna1 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int Antenna2 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int Antenna3 = 2130837510;
			
			// aapt resource value: 0x7f020020
			public const int booth_st = 2130837536;
			
			// aapt resource value: 0x7f020007
			public const int CheckIcon = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int CircleMarker = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int CodeBackground = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int CornerCenter = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int CornerLeft = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int CornerRight = 2130837516;
			
			// aapt resource value: 0x7f020021
			public const int direction = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int direction2 = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int direction3 = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int direction4 = 2130837540;
			
			// aapt resource value: 0x7f02000d
			public const int e = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int Ellipse = 2130837518;
			
			// aapt resource value: 0x7f020025
			public const int guide_1 = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int guide_2 = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int guide_3 = 2130837543;
			
			// aapt resource value: 0x7f02000f
			public const int ic_splash_logo = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int icon = 2130837520;
			
			// aapt resource value: 0x7f020028
			public const int iconNotify = 2130837544;
			
			// aapt resource value: 0x7f020011
			public const int image1 = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int image2 = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int image3 = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int LeftPurple = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int LogoLorvivel = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int map = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int mapbutton = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int noimage = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int NowIcon = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int Purple = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int Radar = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int TestDraw = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int BelvaviaAboutPicture = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int belvaviaLogo = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int ToastCorner = 2130837535;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f06002f
			public const int About = 2131099695;
			
			// aapt resource value: 0x7f060009
			public const int AboutText = 2131099657;
			
			// aapt resource value: 0x7f06001b
			public const int Accept = 2131099675;
			
			// aapt resource value: 0x7f06000e
			public const int ActionsContainer = 2131099662;
			
			// aapt resource value: 0x7f060046
			public const int Booth_Title = 2131099718;
			
			// aapt resource value: 0x7f060047
			public const int Booth_distance = 2131099719;
			
			// aapt resource value: 0x7f060048
			public const int Booth_location = 2131099720;
			
			// aapt resource value: 0x7f060049
			public const int ButtonGotIt = 2131099721;
			
			// aapt resource value: 0x7f060045
			public const int Code = 2131099717;
			
			// aapt resource value: 0x7f06001c
			public const int Decline = 2131099676;
			
			// aapt resource value: 0x7f060001
			public const int Description = 2131099649;
			
			// aapt resource value: 0x7f06002a
			public const int DistanceLayout = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int DistanceView = 2131099691;
			
			// aapt resource value: 0x7f060004
			public const int Email = 2131099652;
			
			// aapt resource value: 0x7f060021
			public const int First = 2131099681;
			
			// aapt resource value: 0x7f06004a
			public const int FlayOutContainer = 2131099722;
			
			// aapt resource value: 0x7f060024
			public const int FlyOutContainer = 2131099684;
			
			// aapt resource value: 0x7f06000f
			public const int FlyOutContent = 2131099663;
			
			// aapt resource value: 0x7f06002c
			public const int FlyOutMenu = 2131099692;
			
			// aapt resource value: 0x7f060016
			public const int Frame = 2131099670;
			
			// aapt resource value: 0x7f06004b
			public const int FrameContainer = 2131099723;
			
			// aapt resource value: 0x7f06001f
			public const int GO = 2131099679;
			
			// aapt resource value: 0x7f06004c
			public const int Guide_Close = 2131099724;
			
			// aapt resource value: 0x7f060014
			public const int Header = 2131099668;
			
			// aapt resource value: 0x7f060018
			public const int IconNow = 2131099672;
			
			// aapt resource value: 0x7f060039
			public const int InfoList = 2131099705;
			
			// aapt resource value: 0x7f06004d
			public const int InfoListItem_Key = 2131099725;
			
			// aapt resource value: 0x7f06004e
			public const int InfoListItem_Value = 2131099726;
			
			// aapt resource value: 0x7f060036
			public const int KeyHead = 2131099702;
			
			// aapt resource value: 0x7f060029
			public const int Location = 2131099689;
			
			// aapt resource value: 0x7f06002d
			public const int Logo = 2131099693;
			
			// aapt resource value: 0x7f060000
			public const int LogoLorvivel = 2131099648;
			
			// aapt resource value: 0x7f06001d
			public const int Members = 2131099677;
			
			// aapt resource value: 0x7f06004f
			public const int MenuAdapter_Content = 2131099727;
			
			// aapt resource value: 0x7f060050
			public const int MenuAdapter_Path = 2131099728;
			
			// aapt resource value: 0x7f060013
			public const int MenuButton = 2131099667;
			
			// aapt resource value: 0x7f060019
			public const int Name = 2131099673;
			
			// aapt resource value: 0x7f060003
			public const int Phone = 2131099651;
			
			// aapt resource value: 0x7f060051
			public const int QuestComponent = 2131099729;
			
			// aapt resource value: 0x7f060052
			public const int QuestList = 2131099730;
			
			// aapt resource value: 0x7f060006
			public const int Scroll = 2131099654;
			
			// aapt resource value: 0x7f060022
			public const int Second = 2131099682;
			
			// aapt resource value: 0x7f060005
			public const int Site = 2131099653;
			
			// aapt resource value: 0x7f06003a
			public const int Stands = 2131099706;
			
			// aapt resource value: 0x7f060053
			public const int TBoothText = 2131099731;
			
			// aapt resource value: 0x7f060054
			public const int TBoothTextForQuest = 2131099732;
			
			// aapt resource value: 0x7f060002
			public const int Tel = 2131099650;
			
			// aapt resource value: 0x7f060007
			public const int BelvaviaPicture = 2131099655;
			
			// aapt resource value: 0x7f060055
			public const int TextForQuestTitle = 2131099733;
			
			// aapt resource value: 0x7f060056
			public const int TextToast = 2131099734;
			
			// aapt resource value: 0x7f060017
			public const int Time = 2131099671;
			
			// aapt resource value: 0x7f06003f
			public const int TimerLabel = 2131099711;
			
			// aapt resource value: 0x7f06003d
			public const int Tip = 2131099709;
			
			// aapt resource value: 0x7f060057
			public const int TipQuest = 2131099735;
			
			// aapt resource value: 0x7f060032
			public const int TitleLayout = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int TitleP = 2131099699;
			
			// aapt resource value: 0x7f06003c
			public const int TitleQuest = 2131099708;
			
			// aapt resource value: 0x7f060037
			public const int ValueHead = 2131099703;
			
			// aapt resource value: 0x7f060058
			public const int aboutDevelopers = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int booth_location = 2131099737;
			
			// aapt resource value: 0x7f060040
			public const int check = 2131099712;
			
			// aapt resource value: 0x7f06005a
			public const int codeForItemAllCompleted = 2131099738;
			
			// aapt resource value: 0x7f060043
			public const int container = 2131099715;
			
			// aapt resource value: 0x7f06003e
			public const int containerTimer = 2131099710;
			
			// aapt resource value: 0x7f06005b
			public const int desc = 2131099739;
			
			// aapt resource value: 0x7f060008
			public const int dictionarylayout = 2131099656;
			
			// aapt resource value: 0x7f060011
			public const int frameLayout1 = 2131099665;
			
			// aapt resource value: 0x7f06001e
			public const int gallery = 2131099678;
			
			// aapt resource value: 0x7f06005c
			public const int gallery_booth_images = 2131099740;
			
			// aapt resource value: 0x7f060034
			public const int header = 2131099700;
			
			// aapt resource value: 0x7f060031
			public const int icon = 2131099697;
			
			// aapt resource value: 0x7f060027
			public const int image = 2131099687;
			
			// aapt resource value: 0x7f060020
			public const int imageView1 = 2131099680;
			
			// aapt resource value: 0x7f06005d
			public const int imageViewShowMenu = 2131099741;
			
			// aapt resource value: 0x7f060041
			public const int imagecheck = 2131099713;
			
			// aapt resource value: 0x7f06005e
			public const int left_drawer = 2131099742;
			
			// aapt resource value: 0x7f060012
			public const int linearLayout1 = 2131099666;
			
			// aapt resource value: 0x7f06005f
			public const int linearQuestGuide = 2131099743;
			
			// aapt resource value: 0x7f06002e
			public const int listView1 = 2131099694;
			
			// aapt resource value: 0x7f06000a
			public const int listlayout = 2131099658;
			
			// aapt resource value: 0x7f060025
			public const int map = 2131099685;
			
			// aapt resource value: 0x7f060038
			public const int mapbutton = 2131099704;
			
			// aapt resource value: 0x7f060023
			public const int marker = 2131099683;
			
			// aapt resource value: 0x7f060060
			public const int member_list_item = 2131099744;
			
			// aapt resource value: 0x7f06000c
			public const int pagerTabStrip = 2131099660;
			
			// aapt resource value: 0x7f060061
			public const int participant_header = 2131099745;
			
			// aapt resource value: 0x7f060062
			public const int participant_header_color = 2131099746;
			
			// aapt resource value: 0x7f060063
			public const int quest_code = 2131099747;
			
			// aapt resource value: 0x7f06003b
			public const int quests = 2131099707;
			
			// aapt resource value: 0x7f060026
			public const int rightpartimage = 2131099686;
			
			// aapt resource value: 0x7f060028
			public const int rightpartlocation = 2131099688;
			
			// aapt resource value: 0x7f06000d
			public const int scroll = 2131099661;
			
			// aapt resource value: 0x7f060064
			public const int speaker_name = 2131099748;
			
			// aapt resource value: 0x7f060030
			public const int text = 2131099696;
			
			// aapt resource value: 0x7f060042
			public const int textLayout = 2131099714;
			
			// aapt resource value: 0x7f06001a
			public const int textView1 = 2131099674;
			
			// aapt resource value: 0x7f060044
			public const int textView2 = 2131099716;
			
			// aapt resource value: 0x7f060065
			public const int textViewCountReference = 2131099749;
			
			// aapt resource value: 0x7f060035
			public const int textcontainer = 2131099701;
			
			// aapt resource value: 0x7f060010
			public const int view1 = 2131099664;
			
			// aapt resource value: 0x7f060015
			public const int view2 = 2131099669;
			
			// aapt resource value: 0x7f06000b
			public const int viewPager = 2131099659;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int About = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AboutBelvavia = 2130903041;
			
			// aapt resource value: 0x7f03001d
			public const int AboutBelvavia_Item_Subjects = 2130903069;
			
			// aapt resource value: 0x7f030002
			public const int Actions = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ActionsList = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ContentLayout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int EventRowView = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ExitDialog = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int Fragment1 = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Fragment2 = 2130903048;
			
			// aapt resource value: 0x7f03001e
			public const int Guide = 2130903070;
			
			// aapt resource value: 0x7f030009
			public const int GuideForQuest = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int ImageFragment = 2130903050;
			
			// aapt resource value: 0x7f03001f
			public const int info_list_item = 2130903071;
			
			// aapt resource value: 0x7f03000b
			public const int InfoDictionaryDataListRow = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int InfoRow = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int InfoSubjectsDataListRow = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int Main = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int MapView = 2130903055;
			
			// aapt resource value: 0x7f030020
			public const int MemberList_Item = 2130903072;
			
			// aapt resource value: 0x7f030010
			public const int MemberListRow = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int MenuLayout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int MenuListRow = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int Notification = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int Participant = 2130903060;
			
			// aapt resource value: 0x7f030021
			public const int participant = 2130903073;
			
			// aapt resource value: 0x7f030015
			public const int Quest = 2130903061;
			
			// aapt resource value: 0x7f030022
			public const int quest_fragment_guide_end = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int quest_fragment_list = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int quest_list_item = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int quest_list_item_check = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int QuestCompleted = 2130903078;
			
			// aapt resource value: 0x7f030016
			public const int QuestPerform = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int QuestRow = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int QuestRowDisabled = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int RoomRowView = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int ScrollMap = 2130903066;
			
			// aapt resource value: 0x7f030027
			public const int sliding_menu_item = 2130903079;
			
			// aapt resource value: 0x7f03001b
			public const int Timer = 2130903067;
			
			// aapt resource value: 0x7f030028
			public const int Toast = 2130903080;
			
			// aapt resource value: 0x7f03001c
			public const int Winner = 2130903068;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			// aapt resource value: 0x7f040004
			public const int Telephone = 2130968580;
			
			// aapt resource value: 0x7f040003
			public const int app_name = 2130968579;
			
			// aapt resource value: 0x7f040002
			public const int hello = 2130968578;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f050000
			public const int Theme_SplashActivity = 2131034112;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591

#endregion
