#pragma warning disable 1591

namespace VeldaRia {
	
	
	/// <summary>
	///  Fake resource class for easy referencing of xml resources
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {

		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::ZXing.Mobile.Resource.Id.contentFrame = global::VeldaRia.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::VeldaRia.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::VeldaRia.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public partial class Attribute {
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
			
			public const int customFont = 2130771968;
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int action_menu = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int action_menu_Arrow = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int action_menu_logo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int btngradient = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int btngradient2 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int btngradientblue = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int btngradientgreen = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int custom_progress_bar_horizontal = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int FiledCustom = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int FiledCustom2 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int Icon = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int logo = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int splash = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int h = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int ic_drawer = 2130837518;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f070049
			public const int Image = 2131165257;
			
			// aapt resource value: 0x7f07003e
			public const int InfoDetail = 2131165246;
			
			// aapt resource value: 0x7f07004c
			public const int LocalWebView = 2131165260;
			
			// aapt resource value: 0x7f07004a
			public const int ProgressBar = 2131165258;
			
			// aapt resource value: 0x7f07003f
			public const int Text = 2131165247;
			
			// aapt resource value: 0x7f070012
			public const int btnActive = 2131165202;
			
			// aapt resource value: 0x7f070030
			public const int btnBuy = 2131165232;
			
			// aapt resource value: 0x7f07002f
			public const int btnBuyFromCredit = 2131165231;
			
			// aapt resource value: 0x7f07002c
			public const int btnRead = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int btnReadBarcode = 2131165229;
			
			// aapt resource value: 0x7f070011
			public const int btnReadBarcodeac = 2131165201;
			
			// aapt resource value: 0x7f070026
			public const int btnSave = 2131165222;
			
			// aapt resource value: 0x7f070048
			public const int btnlogin = 2131165256;
			
			// aapt resource value: 0x7f07001d
			public const int chbfill = 2131165213;
			
			// aapt resource value: 0x7f070047
			public const int chbremember = 2131165255;
			
			// aapt resource value: 0x7f070031
			public const int chkasr = 2131165233;
			
			// aapt resource value: 0x7f07004d
			public const int contentFrame = 2131165261;
			
			// aapt resource value: 0x7f070001
			public const int content_frame = 2131165185;
			
			// aapt resource value: 0x7f07004e
			public const int downloads = 2131165262;
			
			// aapt resource value: 0x7f070002
			public const int lbl = 2131165186;
			
			// aapt resource value: 0x7f070036
			public const int lblCardactived = 2131165238;
			
			// aapt resource value: 0x7f07003b
			public const int lblCount = 2131165243;
			
			// aapt resource value: 0x7f070035
			public const int lblCustomerid = 2131165237;
			
			// aapt resource value: 0x7f070027
			public const int lblMerchantName = 2131165223;
			
			// aapt resource value: 0x7f070010
			public const int lblMerchantNameTv = 2131165200;
			
			// aapt resource value: 0x7f070028
			public const int lblMerchantid = 2131165224;
			
			// aapt resource value: 0x7f070032
			public const int lblName = 2131165234;
			
			// aapt resource value: 0x7f070029
			public const int lblPoint = 2131165225;
			
			// aapt resource value: 0x7f07003d
			public const int lblRemainedCredit = 2131165245;
			
			// aapt resource value: 0x7f07002a
			public const int lblRial = 2131165226;
			
			// aapt resource value: 0x7f07003a
			public const int lblTotalcreditfromus = 2131165242;
			
			// aapt resource value: 0x7f070039
			public const int lblTotalpaidtous = 2131165241;
			
			// aapt resource value: 0x7f070038
			public const int lblTotalpointfromus = 2131165240;
			
			// aapt resource value: 0x7f07003c
			public const int lblUsedCredit = 2131165244;
			
			// aapt resource value: 0x7f070037
			public const int lblmob = 2131165239;
			
			// aapt resource value: 0x7f070033
			public const int lblsecpass = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int lblsecpassTv = 2131165236;
			
			// aapt resource value: 0x7f070000
			public const int myDrawer = 2131165184;
			
			// aapt resource value: 0x7f070040
			public const int mymenu = 2131165248;
			
			// aapt resource value: 0x7f070042
			public const int pleasewait = 2131165250;
			
			// aapt resource value: 0x7f070041
			public const int progressBar1 = 2131165249;
			
			// aapt resource value: 0x7f070013
			public const int rightListView = 2131165203;
			
			// aapt resource value: 0x7f070025
			public const int secpassTv = 2131165221;
			
			// aapt resource value: 0x7f07004b
			public const int sp = 2131165259;
			
			// aapt resource value: 0x7f07002e
			public const int txtAmount = 2131165230;
			
			// aapt resource value: 0x7f07002b
			public const int txtCardNum = 2131165227;
			
			// aapt resource value: 0x7f07000f
			public const int txtCardNumac = 2131165199;
			
			// aapt resource value: 0x7f07000e
			public const int txtFarsiDateEnteredTv = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int txtFarsiDateEnteredac = 2131165197;
			
			// aapt resource value: 0x7f070014
			public const int txtFirstName = 2131165204;
			
			// aapt resource value: 0x7f070004
			public const int txtFirstNameTv = 2131165188;
			
			// aapt resource value: 0x7f070003
			public const int txtFirstNameac = 2131165187;
			
			// aapt resource value: 0x7f07000a
			public const int txtIdTv = 2131165194;
			
			// aapt resource value: 0x7f070009
			public const int txtIdac = 2131165193;
			
			// aapt resource value: 0x7f070015
			public const int txtLastname = 2131165205;
			
			// aapt resource value: 0x7f070006
			public const int txtLastnameTv = 2131165190;
			
			// aapt resource value: 0x7f070005
			public const int txtLastnameac = 2131165189;
			
			// aapt resource value: 0x7f07001a
			public const int txtMobile = 2131165210;
			
			// aapt resource value: 0x7f07000c
			public const int txtMobileTv = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int txtMobileac = 2131165195;
			
			// aapt resource value: 0x7f070016
			public const int txtNationalcode = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int txtNationalcodeTv = 2131165207;
			
			// aapt resource value: 0x7f07001f
			public const int txtPassword = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int txtPasswordTv = 2131165216;
			
			// aapt resource value: 0x7f07001b
			public const int txtPostaladdress = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int txtPostaladdressTv = 2131165212;
			
			// aapt resource value: 0x7f070021
			public const int txtRetypepassword = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int txtRetypepasswordTv = 2131165218;
			
			// aapt resource value: 0x7f070018
			public const int txtTel = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int txtTelTv = 2131165209;
			
			// aapt resource value: 0x7f07001e
			public const int txtUsername = 2131165214;
			
			// aapt resource value: 0x7f070008
			public const int txtUsernameTv = 2131165192;
			
			// aapt resource value: 0x7f070007
			public const int txtUsernameac = 2131165191;
			
			// aapt resource value: 0x7f070045
			public const int txtpass = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int txtpassTv = 2131165254;
			
			// aapt resource value: 0x7f070023
			public const int txtrepresenter = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int txtrepresenterTv = 2131165220;
			
			// aapt resource value: 0x7f070043
			public const int txtuser = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int txtuserTv = 2131165252;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout {
			
			/// <summary>Layout VeldaRia.Resources.layout.activecard</summary>
			// aapt resource value: 0x7f030000
			public const int activecard = 2130903040;
			
			/// <summary>Layout VeldaRia.Resources.layout.addcustomer</summary>
			// aapt resource value: 0x7f030001
			public const int addcustomer = 2130903041;
			
			/// <summary>Layout VeldaRia.Resources.layout.dashboard</summary>
			// aapt resource value: 0x7f030002
			public const int dashboard = 2130903042;
			
			/// <summary>Layout VeldaRia.Resources.layout.InfoDetailDialog</summary>
			// aapt resource value: 0x7f030003
			public const int InfoDetailDialog = 2130903043;
			
			/// <summary>Layout VeldaRia.Resources.layout.LeftListTemplate</summary>
			// aapt resource value: 0x7f030004
			public const int LeftListTemplate = 2130903044;
			
			/// <summary>Layout VeldaRia.Resources.layout.LoadingDialog</summary>
			// aapt resource value: 0x7f030005
			public const int LoadingDialog = 2130903045;
			
			/// <summary>Layout VeldaRia.Resources.layout.login</summary>
			// aapt resource value: 0x7f030006
			public const int login = 2130903046;
			
			/// <summary>Layout VeldaRia.Resources.layout.RightListTemplate</summary>
			// aapt resource value: 0x7f030007
			public const int RightListTemplate = 2130903047;
			
			/// <summary>Layout VeldaRia.Resources.layout.SplashScreen</summary>
			// aapt resource value: 0x7f030008
			public const int SplashScreen = 2130903048;
			
			/// <summary>Layout VeldaRia.Resources.layout.UpdateDetailDialog</summary>
			// aapt resource value: 0x7f030009
			public const int UpdateDetailDialog = 2130903049;
			
			/// <summary>Layout VeldaRia.Resources.layout.wview</summary>
			// aapt resource value: 0x7f03000a
			public const int wview = 2130903050;
			
			/// <summary>Layout VeldaRia.Resources.layout.zxingscanneractivitylayout</summary>
			// aapt resource value: 0x7f03000b
			public const int zxingscanneractivitylayout = 2130903051;

            /// <summary>Layout VeldaRia.Resources.layout.zxingscannerfragmentlayout</summary>
            // aapt resource value: 0x7f03000c
            public const int zxingscannerfragmentlayout = 2130903052;
            

            static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu {
			
			/// <summary>Menu VeldaRia.Resources.menu.action_bar</summary>
			// aapt resource value: 0x7f060000
			public const int action_bar = 2131099648;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f040000
			public const int ApplicationName = 2130968576;
			
			// aapt resource value: 0x7f040014
			public const int aboutapp = 2130968596;
			
			// aapt resource value: 0x7f040013
			public const int active = 2130968595;
			
			// aapt resource value: 0x7f040001
			public const int barcode = 2130968577;
			
			// aapt resource value: 0x7f040003
			public const int buy = 2130968579;
			
			// aapt resource value: 0x7f04000f
			public const int buyask = 2130968591;
			
			// aapt resource value: 0x7f040004
			public const int buyfromcredit = 2130968580;
			
			// aapt resource value: 0x7f040010
			public const int buyfromcreditask = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int chkasr = 2130968593;
			
			// aapt resource value: 0x7f040017
			public const int close = 2130968599;
			
			// aapt resource value: 0x7f04001b
			public const int exit = 2130968603;
			
			// aapt resource value: 0x7f04001a
			public const int faalkardankart = 2130968602;
			
			// aapt resource value: 0x7f04000b
			public const int fill = 2130968587;
			
			// aapt resource value: 0x7f040018
			public const int kharidmoshtari = 2130968600;
			
			// aapt resource value: 0x7f04000c
			public const int kheir = 2130968588;
			
			// aapt resource value: 0x7f040009
			public const int login = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int logout = 2130968586;
			
			// aapt resource value: 0x7f040005
			public const int pleasewait = 2130968581;
			
			// aapt resource value: 0x7f040002
			public const int read = 2130968578;
			
			// aapt resource value: 0x7f040008
			public const int remember = 2130968584;
			
			// aapt resource value: 0x7f040019
			public const int sabtenammoshtari = 2130968601;
			
			// aapt resource value: 0x7f040012
			public const int save = 2130968594;
			
			// aapt resource value: 0x7f040007
			public const int txtpassTv = 2130968583;
			
			// aapt resource value: 0x7f040006
			public const int txtuserTv = 2130968582;
			
			// aapt resource value: 0x7f040016
			public const int unknown = 2130968598;
			
			// aapt resource value: 0x7f04000d
			public const int update = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int updateq = 2130968590;
			
			// aapt resource value: 0x7f040015
			public const int zero = 2130968597;
			
			// aapt resource value: 0x7f04001c
			public const int drawer_open = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int mnuDashboard = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int txtYes = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int txtok = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int btnNotok = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int problem = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int txtnewversion = 2130968610;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f050002
			public const int CustomActionBarTheme = 2131034114;
			
			// aapt resource value: 0x7f050001
			public const int CustomProgressBar = 2131034113;
			
			// aapt resource value: 0x7f050003
			public const int MyActionBar = 2131034115;
			
			// aapt resource value: 0x7f050000
			public const int Theme_Splash = 2131034112;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable {
			
			public static int[] CustomFonts = new int[] {
					2130771968};
			// aapt resource value: 0
			public const int CustomFonts_customFont = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
