#pragma warning disable 1591

namespace DravaLio.Droid
{
	public partial class Resource
	{
		/// <summary>
		/// Dimension ids for sizes, paddings and text sizes from the app and its support libraries.
		/// Every value here has 0x7f as its package byte and 0x0c as its type byte, so all
		/// dimensions sit in one block. For example, 0x7f0c00b5 = 2131427509, where entry 0x00b5 =
		/// 181 is the slot within that type.
		/// </summary>
		public class Dimension
		{
			
			// aapt resource value: 0x7f0c00b5
			public const int ButtonCornerRadius = 2131427509;
			
			// aapt resource value: 0x7f0c00b4
			public const int ButtonHeight = 2131427508;
			
			// aapt resource value: 0x7f0c00ae
			public const int DividerHeight = 2131427502;
			
			// aapt resource value: 0x7f0c009c
			public const int FlyoutWidth = 2131427484;
			
			// aapt resource value: 0x7f0c00b0
			public const int IconPadding = 2131427504;
			
			// aapt resource value: 0x7f0c00ad
			public const int ImageLoginHeight = 2131427501;
			
			// aapt resource value: 0x7f0c00ac
			public const int ImageSize = 2131427500;
			
			// aapt resource value: 0x7f0c00b6
			public const int LayoutMinHeight = 2131427510;
			
			// aapt resource value: 0x7f0c00af
			public const int LoadButton = 2131427503;
			
			// aapt resource value: 0x7f0c00b1
			public const int ServiceButton = 2131427505;
			
			// aapt resource value: 0x7f0c00b2
			public const int ServiceButtonHeight = 2131427506;
			
			// aapt resource value: 0x7f0c0012
			public const int abc_action_bar_content_inset_material = 2131427346;
			
			// aapt resource value: 0x7f0c0013
			public const int abc_action_bar_content_inset_with_nav = 2131427347;
			
			// aapt resource value: 0x7f0c0007
			public const int abc_action_bar_default_height_material = 2131427335;
			
			// aapt resource value: 0x7f0c0014
			public const int abc_action_bar_default_padding_end_material = 2131427348;
			
			// aapt resource value: 0x7f0c0015
			public const int abc_action_bar_default_padding_start_material = 2131427349;
			
			// aapt resource value: 0x7f0c001b
			public const int abc_action_bar_elevation_material = 2131427355;
			
			// aapt resource value: 0x7f0c001c
			public const int abc_action_bar_icon_vertical_padding_material = 2131427356;
			
			// aapt resource value: 0x7f0c001d
			public const int abc_action_bar_overflow_padding_end_material = 2131427357;
			
			// aapt resource value: 0x7f0c001e
			public const int abc_action_bar_overflow_padding_start_material = 2131427358;
			
			// aapt resource value: 0x7f0c0008
			public const int abc_action_bar_progress_bar_size = 2131427336;
			
			// aapt resource value: 0x7f0c001f
			public const int abc_action_bar_stacked_max_height = 2131427359;
			
			// aapt resource value: 0x7f0c0020
			public const int abc_action_bar_stacked_tab_max_width = 2131427360;
			
			// aapt resource value: 0x7f0c0021
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131427361;
			
			// aapt resource value: 0x7f0c0022
			public const int abc_action_bar_subtitle_top_margin_material = 2131427362;
			
			// aapt resource value: 0x7f0c0023
			public const int abc_action_button_min_height_material = 2131427363;
			
			// aapt resource value: 0x7f0c0024
			public const int abc_action_button_min_width_material = 2131427364;
			
			// aapt resource value: 0x7f0c0025
			public const int abc_action_button_min_width_overflow_material = 2131427365;
			
			// aapt resource value: 0x7f0c0006
			public const int abc_alert_dialog_button_bar_height = 2131427334;
			
			// aapt resource value: 0x7f0c0026
			public const int abc_button_inset_horizontal_material = 2131427366;
			
			// aapt resource value: 0x7f0c0027
			public const int abc_button_inset_vertical_material = 2131427367;
			
			// aapt resource value: 0x7f0c0028
			public const int abc_button_padding_horizontal_material = 2131427368;
			
			// aapt resource value: 0x7f0c0029
			public const int abc_button_padding_vertical_material = 2131427369;
			
			// aapt resource value: 0x7f0c002a
			public const int abc_cascading_menus_min_smallest_width = 2131427370;
			
			// aapt resource value: 0x7f0c000b
			public const int abc_config_prefDialogWidth = 2131427339;
			
			// aapt resource value: 0x7f0c002b
			public const int abc_control_corner_material = 2131427371;
			
			// aapt resource value: 0x7f0c002c
			public const int abc_control_inset_material = 2131427372;
			
			// aapt resource value: 0x7f0c002d
			public const int abc_control_padding_material = 2131427373;
			
			// aapt resource value: 0x7f0c000c
			public const int abc_dialog_fixed_height_major = 2131427340;
			
			// aapt resource value: 0x7f0c000d
			public const int abc_dialog_fixed_height_minor = 2131427341;
			
			// aapt resource value: 0x7f0c000e
			public const int abc_dialog_fixed_width_major = 2131427342;
			
			// aapt resource value: 0x7f0c000f
			public const int abc_dialog_fixed_width_minor = 2131427343;
			
			// aapt resource value: 0x7f0c002e
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131427374;
			
			// aapt resource value: 0x7f0c002f
			public const int abc_dialog_list_padding_top_no_title = 2131427375;
			
			// aapt resource value: 0x7f0c0010
			public const int abc_dialog_min_width_major = 2131427344;
			
			// aapt resource value: 0x7f0c0011
			public const int abc_dialog_min_width_minor = 2131427345;
			
			// aapt resource value: 0x7f0c0030
			public const int abc_dialog_padding_material = 2131427376;
			
			// aapt resource value: 0x7f0c0031
			public const int abc_dialog_padding_top_material = 2131427377;
			
			// aapt resource value: 0x7f0c0032
			public const int abc_dialog_title_divider_material = 2131427378;
			
			// aapt resource value: 0x7f0c0033
			public const int abc_disabled_alpha_material_dark = 2131427379;
			
			// aapt resource value: 0x7f0c0034
			public const int abc_disabled_alpha_material_light = 2131427380;
			
			// aapt resource value: 0x7f0c0035
			public const int abc_dropdownitem_icon_width = 2131427381;
			
			// aapt resource value: 0x7f0c0036
			public const int abc_dropdownitem_text_padding_left = 2131427382;
			
			// aapt resource value: 0x7f0c0037
			public const int abc_dropdownitem_text_padding_right = 2131427383;
			
			// aapt resource value: 0x7f0c0038
			public const int abc_edit_text_inset_bottom_material = 2131427384;
			
			// aapt resource value: 0x7f0c0039
			public const int abc_edit_text_inset_horizontal_material = 2131427385;
			
			// aapt resource value: 0x7f0c003a
			public const int abc_edit_text_inset_top_material = 2131427386;
			
			// aapt resource value: 0x7f0c003b
			public const int abc_floating_window_z = 2131427387;
			
			// aapt resource value: 0x7f0c003c
			public const int abc_list_item_padding_horizontal_material = 2131427388;
			
			// aapt resource value: 0x7f0c003d
			public const int abc_panel_menu_list_width = 2131427389;
			
			// aapt resource value: 0x7f0c003e
			public const int abc_progress_bar_height_material = 2131427390;
			
			// aapt resource value: 0x7f0c003f
			public const int abc_search_view_preferred_height = 2131427391;
			
			// aapt resource value: 0x7f0c0040
			public const int abc_search_view_preferred_width = 2131427392;
			
			// aapt resource value: 0x7f0c0041
			public const int abc_seekbar_track_background_height_material = 2131427393;
			
			// aapt resource value: 0x7f0c0042
			public const int abc_seekbar_track_progress_height_material = 2131427394;
			
			// aapt resource value: 0x7f0c0043
			public const int abc_select_dialog_padding_start_material = 2131427395;
			
			// aapt resource value: 0x7f0c0017
			public const int abc_switch_padding = 2131427351;
			
			// aapt resource value: 0x7f0c0044
			public const int abc_text_size_body_1_material = 2131427396;
			
			// aapt resource value: 0x7f0c0045
			public const int abc_text_size_body_2_material = 2131427397;
			
			// aapt resource value: 0x7f0c0046
			public const int abc_text_size_button_material = 2131427398;
			
			// aapt resource value: 0x7f0c0047
			public const int abc_text_size_caption_material = 2131427399;
			
			// aapt resource value: 0x7f0c0048
			public const int abc_text_size_display_1_material = 2131427400;
			
			// aapt resource value: 0x7f0c0049
			public const int abc_text_size_display_2_material = 2131427401;
			
			// aapt resource value: 0x7f0c004a
			public const int abc_text_size_display_3_material = 2131427402;
			
			// aapt resource value: 0x7f0c004b
			public const int abc_text_size_display_4_material = 2131427403;
			
			// aapt resource value: 0x7f0c004c
			public const int abc_text_size_headline_material = 2131427404;
			
			// aapt resource value: 0x7f0c004d
			public const int abc_text_size_large_material = 2131427405;
			
			// aapt resource value: 0x7f0c004e
			public const int abc_text_size_medium_material = 2131427406;
			
			// aapt resource value: 0x7f0c004f
			public const int abc_text_size_menu_header_material = 2131427407;
			
			// aapt resource value: 0x7f0c0050
			public const int abc_text_size_menu_material = 2131427408;
			
			// aapt resource value: 0x7f0c0051
			public const int abc_text_size_small_material = 2131427409;
			
			// aapt resource value: 0x7f0c0052
			public const int abc_text_size_subhead_material = 2131427410;
			
			// aapt resource value: 0x7f0c0009
			public const int abc_text_size_subtitle_material_toolbar = 2131427337;
			
			// aapt resource value: 0x7f0c0053
			public const int abc_text_size_title_material = 2131427411;
			
			// aapt resource value: 0x7f0c000a
			public const int abc_text_size_title_material_toolbar = 2131427338;
			
			// aapt resource value: 0x7f0c0099
			public const int avatarSize = 2131427481;
			
			// aapt resource value: 0x7f0c009b
			public const int biggerAvatarSize = 2131427483;
			
			// aapt resource value: 0x7f0c0003
			public const int cardview_compat_inset_shadow = 2131427331;
			
			// aapt resource value: 0x7f0c0004
			public const int cardview_default_elevation = 2131427332;
			
			// aapt resource value: 0x7f0c0005
			public const int cardview_default_radius = 2131427333;
			
			// aapt resource value: 0x7f0c0070
			public const int design_appbar_elevation = 2131427440;
			
			// aapt resource value: 0x7f0c0071
			public const int design_bottom_navigation_active_item_max_width = 2131427441;
			
			// aapt resource value: 0x7f0c0072
			public const int design_bottom_navigation_active_text_size = 2131427442;
			
			// aapt resource value: 0x7f0c0073
			public const int design_bottom_navigation_elevation = 2131427443;
			
			// aapt resource value: 0x7f0c0074
			public const int design_bottom_navigation_height = 2131427444;
			
			// aapt resource value: 0x7f0c0075
			public const int design_bottom_navigation_item_max_width = 2131427445;
			
			// aapt resource value: 0x7f0c0076
			public const int design_bottom_navigation_item_min_width = 2131427446;
			
			// aapt resource value: 0x7f0c0077
			public const int design_bottom_navigation_margin = 2131427447;
			
			// aapt resource value: 0x7f0c0078
			public const int design_bottom_navigation_shadow_height = 2131427448;
			
			// aapt resource value: 0x7f0c0079
			public const int design_bottom_navigation_text_size = 2131427449;
			
			// aapt resource value: 0x7f0c007a
			public const int design_bottom_sheet_modal_elevation = 2131427450;
			
			// aapt resource value: 0x7f0c007b
			public const int design_bottom_sheet_peek_height_min = 2131427451;
			
			// aapt resource value: 0x7f0c007c
			public const int design_fab_border_width = 2131427452;
			
			// aapt resource value: 0x7f0c007d
			public const int design_fab_elevation = 2131427453;
			
			// aapt resource value: 0x7f0c007e
			public const int design_fab_image_size = 2131427454;
			
			// aapt resource value: 0x7f0c007f
			public const int design_fab_size_mini = 2131427455;
			
			// aapt resource value: 0x7f0c0080
			public const int design_fab_size_normal = 2131427456;
			
			// aapt resource value: 0x7f0c0081
			public const int design_fab_translation_z_pressed = 2131427457;
			
			// aapt resource value: 0x7f0c0082
			public const int design_navigation_elevation = 2131427458;
			
			// aapt resource value: 0x7f0c0083
			public const int design_navigation_icon_padding = 2131427459;
			
			// aapt resource value: 0x7f0c0084
			public const int design_navigation_icon_size = 2131427460;
			
			// aapt resource value: 0x7f0c0068
			public const int design_navigation_max_width = 2131427432;
			
			// aapt resource value: 0x7f0c0085
			public const int design_navigation_padding_bottom = 2131427461;
			
			// aapt resource value: 0x7f0c0086
			public const int design_navigation_separator_vertical_padding = 2131427462;
			
			// aapt resource value: 0x7f0c0069
			public const int design_snackbar_action_inline_max_width = 2131427433;
			
			// aapt resource value: 0x7f0c006a
			public const int design_snackbar_background_corner_radius = 2131427434;
			
			// aapt resource value: 0x7f0c0087
			public const int design_snackbar_elevation = 2131427463;
			
			// aapt resource value: 0x7f0c006b
			public const int design_snackbar_extra_spacing_horizontal = 2131427435;
			
			// aapt resource value: 0x7f0c006c
			public const int design_snackbar_max_width = 2131427436;
			
			// aapt resource value: 0x7f0c006d
			public const int design_snackbar_min_width = 2131427437;
			
			// aapt resource value: 0x7f0c0088
			public const int design_snackbar_padding_horizontal = 2131427464;
			
			// aapt resource value: 0x7f0c0089
			public const int design_snackbar_padding_vertical = 2131427465;
			
			// aapt resource value: 0x7f0c006e
			public const int design_snackbar_padding_vertical_2lines = 2131427438;
			
			// aapt resource value: 0x7f0c008a
			public const int design_snackbar_text_size = 2131427466;
			
			// aapt resource value: 0x7f0c008b
			public const int design_tab_max_width = 2131427467;
			
			// aapt resource value: 0x7f0c006f
			public const int design_tab_scrollable_min_width = 2131427439;
			
			// aapt resource value: 0x7f0c008c
			public const int design_tab_text_size = 2131427468;
			
			// aapt resource value: 0x7f0c008d
			public const int design_tab_text_size_2line = 2131427469;
			
			// aapt resource value: 0x7f0c0054
			public const int disabled_alpha_material_dark = 2131427412;
			
			// aapt resource value: 0x7f0c0055
			public const int disabled_alpha_material_light = 2131427413;
			
			// aapt resource value: 0x7f0c0056
			public const int highlight_alpha_material_colored = 2131427414;
			
			// aapt resource value: 0x7f0c0057
			public const int highlight_alpha_material_dark = 2131427415;
			
			// aapt resource value: 0x7f0c0058
			public const int highlight_alpha_material_light = 2131427416;
			
			// aapt resource value: 0x7f0c0059
			public const int hint_alpha_material_dark = 2131427417;
			
			// aapt resource value: 0x7f0c005a
			public const int hint_alpha_material_light = 2131427418;
			
			// aapt resource value: 0x7f0c005b
			public const int hint_pressed_alpha_material_dark = 2131427419;
			
			// aapt resource value: 0x7f0c005c
			public const int hint_pressed_alpha_material_light = 2131427420;
			
			// aapt resource value: 0x7f0c00b3
			public const int imageSize = 2131427507;
			
			// aapt resource value: 0x7f0c0000
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131427328;
			
			// aapt resource value: 0x7f0c0001
			public const int item_touch_helper_swipe_escape_max_velocity = 2131427329;
			
			// aapt resource value: 0x7f0c0002
			public const int item_touch_helper_swipe_escape_velocity = 2131427330;
			
			// aapt resource value: 0x7f0c0096
			public const int labelPaddingContact = 2131427478;
			
			// aapt resource value: 0x7f0c0095
			public const int labelServicePaddingLefft = 2131427477;
			
			// aapt resource value: 0x7f0c009a
			public const int mediumAvatarSize = 2131427482;
			
			// aapt resource value: 0x7f0c005d
			public const int notification_action_icon_size = 2131427421;
			
			// aapt resource value: 0x7f0c005e
			public const int notification_action_text_size = 2131427422;
			
			// aapt resource value: 0x7f0c005f
			public const int notification_big_circle_margin = 2131427423;
			
			// aapt resource value: 0x7f0c0018
			public const int notification_content_margin_start = 2131427352;
			
			// aapt resource value: 0x7f0c0060
			public const int notification_large_icon_height = 2131427424;
			
			// aapt resource value: 0x7f0c0061
			public const int notification_large_icon_width = 2131427425;
			
			// aapt resource value: 0x7f0c0019
			public const int notification_main_column_padding_top = 2131427353;
			
			// aapt resource value: 0x7f0c001a
			public const int notification_media_narrow_margin = 2131427354;
			
			// aapt resource value: 0x7f0c0062
			public const int notification_right_icon_size = 2131427426;
			
			// aapt resource value: 0x7f0c0016
			public const int notification_right_side_padding_top = 2131427350;
			
			// aapt resource value: 0x7f0c0063
			public const int notification_small_icon_background_padding = 2131427427;
			
			// aapt resource value: 0x7f0c0064
			public const int notification_small_icon_size_as_large = 2131427428;
			
			// aapt resource value: 0x7f0c0065
			public const int notification_subtext_size = 2131427429;
			
			// aapt resource value: 0x7f0c0066
			public const int notification_top_pad = 2131427430;
			
			// aapt resource value: 0x7f0c0067
			public const int notification_top_pad_large_text = 2131427431;
			
			// aapt resource value: 0x7f0c0091
			public const int pagePadding = 2131427473;
			
			// aapt resource value: 0x7f0c0092
			public const int pagePaddingAverage = 2131427474;
			
			// aapt resource value: 0x7f0c008e
			public const int pagePaddingExtraSmall = 2131427470;
			
			// aapt resource value: 0x7f0c0093
			public const int pagePaddingLarge = 2131427475;
			
			// aapt resource value: 0x7f0c0090
			public const int pagePaddingMedium = 2131427472;
			
			// aapt resource value: 0x7f0c008f
			public const int pagePaddingSmall = 2131427471;
			
			// aapt resource value: 0x7f0c0098
			public const int smallAvatarSize = 2131427480;
			
			// aapt resource value: 0x7f0c009d
			public const int text10 = 2131427485;
			
			// aapt resource value: 0x7f0c009e
			public const int text11 = 2131427486;
			
			// aapt resource value: 0x7f0c009f
			public const int text12 = 2131427487;
			
			// aapt resource value: 0x7f0c00a0
			public const int text13 = 2131427488;
			
			// aapt resource value: 0x7f0c00a1
			public const int text14 = 2131427489;
			
			// aapt resource value: 0x7f0c00a2
			public const int text15 = 2131427490;
			
			// aapt resource value: 0x7f0c00a3
			public const int text16 = 2131427491;
			
			// aapt resource value: 0x7f0c00a4
			public const int text17 = 2131427492;
			
			// aapt resource value: 0x7f0c00a5
			public const int text18 = 2131427493;
			
			// aapt resource value: 0x7f0c00a6
			public const int text20 = 2131427494;
			
			// aapt resource value: 0x7f0c00a7
			public const int text21 = 2131427495;
			
			// aapt resource value: 0x7f0c00a8
			public const int text22 = 2131427496;
			
			// aapt resource value: 0x7f0c00a9
			public const int text24 = 2131427497;
			
			// aapt resource value: 0x7f0c00aa
			public const int text25 = 2131427498;
			
			// aapt resource value: 0x7f0c00ab
			public const int text36 = 2131427499;
			
			// aapt resource value: 0x7f0c0094
			public const int titlePaddingLefft = 2131427476;
			
			// aapt resource value: 0x7f0c0097
			public const int toolbarHeight = 2131427479;
			
			/// <summary>
			/// A static constructor runs only on first use of a non-const member or on creation of
			/// an instance. Reading one of the const fields above never triggers it, because C#
			/// copies const values into the calling code at build time.
			/// </summary>
			static Dimension()
			{
				// Asks the Xamarin.Android runtime to bring resource id values in line with the
				// application's resource table before this type is first used. Ids built into
				// library assemblies can differ from the final app values, so this call has to run
				// before any of those ids are read.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor keeps this type from being instantiated; it exists only to
			/// hold constants.
			/// </summary>
			private Dimension()
			{
			}
		}
		
		/// <summary>
		/// Drawable ids use type byte 0x02. For example, 0x7f020070 = 2130837616 is Icon, entry
		/// 0x70 = 112. The entries are listed by name, not by number, so the numbers are not in
		/// ascending order (the avd_*_1 to _3 entries come after 0x00b7).
		/// </summary>
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int abc_action_bar_item_background_material = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int abc_btn_borderless_material = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int abc_btn_check_material = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int abc_btn_colored_material = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int abc_btn_radio_material = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int abc_cab_background_internal_bg = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int abc_cab_background_top_material = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int abc_cab_background_top_mtrl_alpha = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int abc_control_background_material = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int abc_dialog_material_background = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int abc_edit_text_material = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int abc_ic_ab_back_material = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int abc_ic_clear_material = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int abc_ic_go_search_api_material = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int abc_ic_menu_overflow_material = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int abc_ic_search_api_material = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int abc_ic_star_black_16dp = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int abc_ic_star_black_36dp = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int abc_ic_star_black_48dp = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int abc_ic_star_half_black_16dp = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int abc_ic_star_half_black_36dp = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int abc_ic_star_half_black_48dp = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int abc_ic_voice_search_api_material = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int abc_item_background_holo_dark = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int abc_item_background_holo_light = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int abc_list_divider_mtrl_alpha = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abc_list_focused_holo = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abc_list_longpressed_holo = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abc_list_pressed_holo_dark = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abc_list_pressed_holo_light = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abc_list_selector_background_transition_holo_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abc_list_selector_background_transition_holo_light = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abc_list_selector_disabled_holo_dark = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abc_list_selector_disabled_holo_light = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abc_list_selector_holo_dark = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abc_list_selector_holo_light = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abc_popup_background_mtrl_mult = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abc_ratingbar_indicator_material = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abc_ratingbar_material = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abc_ratingbar_small_material = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abc_scrubber_track_mtrl_alpha = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abc_seekbar_thumb_material = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abc_seekbar_tick_mark_material = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abc_seekbar_track_material = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abc_spinner_mtrl_am_alpha = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abc_spinner_textfield_background_material = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abc_switch_thumb_material = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abc_switch_track_mtrl_alpha = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abc_tab_indicator_material = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int abc_tab_indicator_mtrl_alpha = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int abc_text_cursor_material = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int abc_text_select_handle_left_mtrl_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int abc_text_select_handle_left_mtrl_light = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int abc_text_select_handle_middle_mtrl_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int abc_text_select_handle_right_mtrl_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int abc_text_select_handle_right_mtrl_light = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int abc_textfield_activated_mtrl_alpha = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int abc_textfield_default_mtrl_alpha = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int abc_textfield_search_default_mtrl_alpha = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int abc_textfield_search_material = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int abc_vector_test = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int avd_hide_password = 2130837587;
			
			// aapt resource value: 0x7f0200ba
			public const int avd_hide_password_1 = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int avd_hide_password_2 = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int avd_hide_password_3 = 2130837692;
			
			// aapt resource value: 0x7f020054
			public const int avd_show_password = 2130837588;
			
			// aapt resource value: 0x7f0200bd
			public const int avd_show_password_1 = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int avd_show_password_2 = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int avd_show_password_3 = 2130837695;
			
			// aapt resource value: 0x7f020055
			public const int common_full_open_on_phone = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int common_google_signin_btn_icon_dark = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int common_google_signin_btn_icon_dark_focused = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int common_google_signin_btn_icon_dark_normal = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int common_google_signin_btn_icon_dark_normal_background = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int common_google_signin_btn_icon_disabled = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int common_google_signin_btn_icon_light = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int common_google_signin_btn_icon_light_focused = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int common_google_signin_btn_icon_light_normal = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int common_google_signin_btn_icon_light_normal_background = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int common_google_signin_btn_text_dark = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int common_google_signin_btn_text_dark_focused = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int common_google_signin_btn_text_dark_normal = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int common_google_signin_btn_text_dark_normal_background = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int common_google_signin_btn_text_disabled = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int common_google_signin_btn_text_light = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int common_google_signin_btn_text_light_focused = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int common_google_signin_btn_text_light_normal = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int common_google_signin_btn_text_light_normal_background = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int design_bottom_navigation_item_background = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int design_fab_background = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int design_ic_visibility = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int design_ic_visibility_off = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int design_password_eye = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int design_snackbar_background = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int googleg_disabled_color_18 = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int googleg_standard_color_18 = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int Icon = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int icon_app_catalog = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int icon_cam_scanner = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int icon_camera_dark = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int icon_camera_light = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int icon_clock = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int icon_close = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int icon_contact_background = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int icon_alletra_rollup = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int icon_dots_vertical = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int icon_flyout_background = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int icon_hamburger = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int icon_image_multiple_dark = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int icon_image_multiple_light = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int icon_left_arrow = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int icon_main_menu = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int icon_main_menu_app_catalog = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int icon_main_menu_contact = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int icon_main_menu_home = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int icon_main_menu_meeting = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int icon_main_menu_news = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int icon_main_menu_receipts = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int icon_main_menu_user_profile = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int icon_meeting_room_background = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int icon_menu_app_catalog = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int icon_menu_contact = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int icon_menu_home = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int icon_menu_meeting = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int icon_menu_news = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int icon_menu_receipts = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int icon_menu_user_profile = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int icon_office_lens = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int icon_people = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int icon_phone_call = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int icon_placeholder = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int icon_receipt_instruction = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int icon_receipts_background = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int icon_receipts_background_universal = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int icon_show_less = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int icon_show_more = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int icon_skype = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int icon_step_1 = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int icon_step_1_universal = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int icon_step_2 = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int icon_step_2_universal = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int icon_step_3 = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int icon_step_3_universal = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int icon_three_dots = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int navigation_empty_icon = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int notification_action_background = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int notification_bg = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int notification_bg_low = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int notification_bg_low_normal = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int notification_bg_low_pressed = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int notification_bg_normal = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int notification_bg_normal_pressed = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int notification_icon_background = 2130837672;
			
			// aapt resource value: 0x7f0200b8
			public const int notification_template_icon_bg = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int notification_template_icon_low_bg = 2130837689;
			
			// aapt resource value: 0x7f0200a9
			public const int notification_tile_bg = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int notify_panel_notification_icon_bg = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int profile = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int scrubber_control_disabled_holo = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int scrubber_control_focused_holo = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int scrubber_control_normal_holo = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int scrubber_control_pressed_holo = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int seek_arc_control_selector = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int shape_elevation = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int shape_frame_edit_text = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int shape_outline = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int shape_seek_bar_progress = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int shape_white_overlay = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int splash = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int splash2 = 2130837687;
			
			/// <summary>
			/// As with Dimension, this static constructor does not run when a caller reads one of
			/// the const fields in this class.
			/// </summary>
			static Drawable()
			{
				// Makes sure the runtime updates the resource id values before this class is first
				// used; see the matching call in Dimension.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor keeps this holder of constants from being instantiated.
			/// </summary>
			private Drawable()
			{
			}
		}
		
		/// <summary>
		/// View and enum ids use type byte 0x0f. For example, 0x7f0f009b = 2131493019 is
		/// DrawerLayoutMenu. The names add and fixed carry the @ prefix because they are C#
		/// keywords; the prefix does not become part of the name.
		/// </summary>
		public class Id
		{
			
			// aapt resource value: 0x7f0f009b
			public const int DrawerLayoutMenu = 2131493019;
			
			// aapt resource value: 0x7f0f000f
			public const int MvvmCrossTagId = 2131492879;
			
			// aapt resource value: 0x7f0f0010
			public const int MvxBindingTagUnique = 2131492880;
			
			// aapt resource value: 0x7f0f00ae
			public const int action0 = 2131493038;
			
			// aapt resource value: 0x7f0f0070
			public const int action_bar = 2131492976;
			
			// aapt resource value: 0x7f0f0001
			public const int action_bar_activity_content = 2131492865;
			
			// aapt resource value: 0x7f0f006f
			public const int action_bar_container = 2131492975;
			
			// aapt resource value: 0x7f0f006b
			public const int action_bar_root = 2131492971;
			
			// aapt resource value: 0x7f0f0002
			public const int action_bar_spinner = 2131492866;
			
			// aapt resource value: 0x7f0f004e
			public const int action_bar_subtitle = 2131492942;
			
			// aapt resource value: 0x7f0f004d
			public const int action_bar_title = 2131492941;
			
			// aapt resource value: 0x7f0f00ab
			public const int action_container = 2131493035;
			
			// aapt resource value: 0x7f0f0071
			public const int action_context_bar = 2131492977;
			
			// aapt resource value: 0x7f0f00b2
			public const int action_divider = 2131493042;
			
			// aapt resource value: 0x7f0f00ac
			public const int action_image = 2131493036;
			
			// aapt resource value: 0x7f0f0003
			public const int action_menu_divider = 2131492867;
			
			// aapt resource value: 0x7f0f0004
			public const int action_menu_presenter = 2131492868;
			
			// aapt resource value: 0x7f0f006d
			public const int action_mode_bar = 2131492973;
			
			// aapt resource value: 0x7f0f006c
			public const int action_mode_bar_stub = 2131492972;
			
			// aapt resource value: 0x7f0f004f
			public const int action_mode_close_button = 2131492943;
			
			// aapt resource value: 0x7f0f00ad
			public const int action_text = 2131493037;
			
			// aapt resource value: 0x7f0f00bb
			public const int actions = 2131493051;
			
			// aapt resource value: 0x7f0f0050
			public const int activity_chooser_view_content = 2131492944;
			
			// aapt resource value: 0x7f0f002b
			public const int @add = 2131492907;
			
			// aapt resource value: 0x7f0f0016
			public const int adjust_height = 2131492886;
			
			// aapt resource value: 0x7f0f0017
			public const int adjust_width = 2131492887;
			
			// aapt resource value: 0x7f0f0064
			public const int alertTitle = 2131492964;
			
			// aapt resource value: 0x7f0f0049
			public const int all = 2131492937;
			
			// aapt resource value: 0x7f0f0030
			public const int always = 2131492912;
			
			// aapt resource value: 0x7f0f001b
			public const int auto = 2131492891;
			
			// aapt resource value: 0x7f0f002d
			public const int beginning = 2131492909;
			
			// aapt resource value: 0x7f0f0035
			public const int bottom = 2131492917;
			
			// aapt resource value: 0x7f0f0092
			public const int btnCreateOfflineOd = 2131493010;
			
			// aapt resource value: 0x7f0f00a6
			public const int btnEdit = 2131493030;
			
			// aapt resource value: 0x7f0f00a4
			public const int btnSave = 2131493028;
			
			// aapt resource value: 0x7f0f00a5
			public const int btnSend = 2131493029;
			
			// aapt resource value: 0x7f0f0057
			public const int buttonPanel = 2131492951;
			
			// aapt resource value: 0x7f0f00a9
			public const int camScannerBnt = 2131493033;
			
			// aapt resource value: 0x7f0f00af
			public const int cancel_action = 2131493039;
			
			// aapt resource value: 0x7f0f003c
			public const int center = 2131492924;
			
			// aapt resource value: 0x7f0f003d
			public const int center_horizontal = 2131492925;
			
			// aapt resource value: 0x7f0f003e
			public const int center_vertical = 2131492926;
			
			// aapt resource value: 0x7f0f0067
			public const int checkbox = 2131492967;
			
			// aapt resource value: 0x7f0f00b7
			public const int chronometer = 2131493047;
			
			// aapt resource value: 0x7f0f0045
			public const int clip_horizontal = 2131492933;
			
			// aapt resource value: 0x7f0f0046
			public const int clip_vertical = 2131492934;
			
			// aapt resource value: 0x7f0f0031
			public const int collapseActionView = 2131492913;
			
			// aapt resource value: 0x7f0f0083
			public const int container = 2131492995;
			
			// aapt resource value: 0x7f0f005a
			public const int contentPanel = 2131492954;
			
			// aapt resource value: 0x7f0f0084
			public const int coordinator = 2131492996;
			
			// aapt resource value: 0x7f0f0096
			public const int ctrContentContainer = 2131493014;
			
			// aapt resource value: 0x7f0f00a3
			public const int ctrStatusChooser = 2131493027;
			
			// aapt resource value: 0x7f0f0061
			public const int custom = 2131492961;
			
			// aapt resource value: 0x7f0f0060
			public const int customPanel = 2131492960;
			
			// aapt resource value: 0x7f0f001c
			public const int dark = 2131492892;
			
			// aapt resource value: 0x7f0f006e
			public const int decor_content_parent = 2131492974;
			
			// aapt resource value: 0x7f0f0053
			public const int default_activity_button = 2131492947;
			
			// aapt resource value: 0x7f0f0086
			public const int design_bottom_sheet = 2131492998;
			
			// aapt resource value: 0x7f0f008d
			public const int design_menu_item_action_area = 2131493005;
			
			// aapt resource value: 0x7f0f008c
			public const int design_menu_item_action_area_stub = 2131493004;
			
			// aapt resource value: 0x7f0f008b
			public const int design_menu_item_text = 2131493003;
			
			// aapt resource value: 0x7f0f008a
			public const int design_navigation_view = 2131493002;
			
			// aapt resource value: 0x7f0f0020
			public const int disableHome = 2131492896;
			
			// aapt resource value: 0x7f0f0072
			public const int edit_query = 2131492978;
			
			// aapt resource value: 0x7f0f002e
			public const int end = 2131492910;
			
			// aapt resource value: 0x7f0f00c1
			public const int end_padder = 2131493057;
			
			// aapt resource value: 0x7f0f0037
			public const int enterAlways = 2131492919;
			
			// aapt resource value: 0x7f0f0038
			public const int enterAlwaysCollapsed = 2131492920;
			
			// aapt resource value: 0x7f0f0039
			public const int exitUntilCollapsed = 2131492921;
			
			// aapt resource value: 0x7f0f0051
			public const int expand_activities_button = 2131492945;
			
			// aapt resource value: 0x7f0f00c2
			public const int expandable_text = 2131493058;
			
			// aapt resource value: 0x7f0f0066
			public const int expanded_menu = 2131492966;
			
			// aapt resource value: 0x7f0f0047
			public const int fill = 2131492935;
			
			// aapt resource value: 0x7f0f0048
			public const int fill_horizontal = 2131492936;
			
			// aapt resource value: 0x7f0f003f
			public const int fill_vertical = 2131492927;
			
			// aapt resource value: 0x7f0f004b
			public const int @fixed = 2131492939;
			
			// aapt resource value: 0x7f0f0095
			public const int flyoutButton = 2131493013;
			
			// aapt resource value: 0x7f0f009d
			public const int flyoutMenu = 2131493021;
			
			// aapt resource value: 0x7f0f009c
			public const int fragmentContainer = 2131493020;
			
			// aapt resource value: 0x7f0f00aa
			public const int gridView = 2131493034;
			
			// aapt resource value: 0x7f0f0005
			public const int home = 2131492869;
			
			// aapt resource value: 0x7f0f0021
			public const int homeAsUp = 2131492897;
			
			// aapt resource value: 0x7f0f0011
			public const int hybrid = 2131492881;
			
			// aapt resource value: 0x7f0f0055
			public const int icon = 2131492949;
			
			// aapt resource value: 0x7f0f00bc
			public const int icon_group = 2131493052;
			
			// aapt resource value: 0x7f0f0018
			public const int icon_only = 2131492888;
			
			// aapt resource value: 0x7f0f0032
			public const int ifRoom = 2131492914;
			
			// aapt resource value: 0x7f0f0052
			public const int image = 2131492946;
			
			// aapt resource value: 0x7f0f00b8
			public const int info = 2131493048;
			
			// aapt resource value: 0x7f0f0000
			public const int item_touch_helper_previous_elevation = 2131492864;
			
			// aapt resource value: 0x7f0f0082
			public const int largeLabel = 2131492994;
			
			// aapt resource value: 0x7f0f0040
			public const int left = 2131492928;
			
			// aapt resource value: 0x7f0f001d
			public const int light = 2131492893;
			
			// aapt resource value: 0x7f0f00bd
			public const int line1 = 2131493053;
			
			// aapt resource value: 0x7f0f00bf
			public const int line3 = 2131493055;
			
			// aapt resource value: 0x7f0f008f
			public const int linearContainer = 2131493007;
			
			// aapt resource value: 0x7f0f001e
			public const int listMode = 2131492894;
			
			// aapt resource value: 0x7f0f0054
			public const int list_item = 2131492948;
			
			// aapt resource value: 0x7f0f00c4
			public const int masked = 2131493060;
			
			// aapt resource value: 0x7f0f00b1
			public const int media_actions = 2131493041;
			
			// aapt resource value: 0x7f0f0091
			public const int message = 2131493009;
			
			// aapt resource value: 0x7f0f002f
			public const int middle = 2131492911;
			
			// aapt resource value: 0x7f0f004a
			public const int mini = 2131492938;
			
			// aapt resource value: 0x7f0f0026
			public const int multiply = 2131492902;
			
			// aapt resource value: 0x7f0f0090
			public const int mvxLayout = 2131493008;
			
			// aapt resource value: 0x7f0f0089
			public const int navigation_header_container = 2131493001;
			
			// aapt resource value: 0x7f0f0033
			public const int never = 2131492915;
			
			// aapt resource value: 0x7f0f0093
			public const int newsList = 2131493011;
			
			// aapt resource value: 0x7f0f0012
			public const int none = 2131492882;
			
			// aapt resource value: 0x7f0f0013
			public const int normal = 2131492883;
			
			// aapt resource value: 0x7f0f00ba
			public const int notification_background = 2131493050;
			
			// aapt resource value: 0x7f0f00b4
			public const int notification_main_column = 2131493044;
			
			// aapt resource value: 0x7f0f00b3
			public const int notification_main_column_container = 2131493043;
			
			// aapt resource value: 0x7f0f0043
			public const int parallax = 2131492931;
			
			// aapt resource value: 0x7f0f009f
			public const int parentLayout = 2131493023;
			
			// aapt resource value: 0x7f0f0059
			public const int parentPanel = 2131492953;
			
			// aapt resource value: 0x7f0f0044
			public const int pin = 2131492932;
			
			// aapt resource value: 0x7f0f0006
			public const int progress_circular = 2131492870;
			
			// aapt resource value: 0x7f0f0007
			public const int progress_horizontal = 2131492871;
			
			// aapt resource value: 0x7f0f0069
			public const int radio = 2131492969;
			
			// aapt resource value: 0x7f0f0041
			public const int right = 2131492929;
			
			// aapt resource value: 0x7f0f00b9
			public const int right_icon = 2131493049;
			
			// aapt resource value: 0x7f0f00b5
			public const int right_side = 2131493045;
			
			// aapt resource value: 0x7f0f0014
			public const int satellite = 2131492884;
			
			// aapt resource value: 0x7f0f0027
			public const int screen = 2131492903;
			
			// aapt resource value: 0x7f0f003a
			public const int scroll = 2131492922;
			
			// aapt resource value: 0x7f0f005f
			public const int scrollIndicatorDown = 2131492959;
			
			// aapt resource value: 0x7f0f005b
			public const int scrollIndicatorUp = 2131492955;
			
			// aapt resource value: 0x7f0f005c
			public const int scrollView = 2131492956;
			
			// aapt resource value: 0x7f0f004c
			public const int scrollable = 2131492940;
			
			// aapt resource value: 0x7f0f0074
			public const int search_badge = 2131492980;
			
			// aapt resource value: 0x7f0f0073
			public const int search_bar = 2131492979;
			
			// aapt resource value: 0x7f0f0075
			public const int search_button = 2131492981;
			
			// aapt resource value: 0x7f0f007a
			public const int search_close_btn = 2131492986;
			
			// aapt resource value: 0x7f0f0076
			public const int search_edit_frame = 2131492982;
			
			// aapt resource value: 0x7f0f007c
			public const int search_go_btn = 2131492988;
			
			// aapt resource value: 0x7f0f0077
			public const int search_mag_icon = 2131492983;
			
			// aapt resource value: 0x7f0f0078
			public const int search_plate = 2131492984;
			
			// aapt resource value: 0x7f0f0079
			public const int search_src_text = 2131492985;
			
			// aapt resource value: 0x7f0f007d
			public const int search_voice_btn = 2131492989;
			
			// aapt resource value: 0x7f0f009e
			public const int seekArc = 2131493022;
			
			// aapt resource value: 0x7f0f00a7
			public const int selectAvatarBtn = 2131493031;
			
			// aapt resource value: 0x7f0f007e
			public const int select_dialog_listview = 2131492990;
			
			// aapt resource value: 0x7f0f0068
			public const int shortcut = 2131492968;
			
			// aapt resource value: 0x7f0f0022
			public const int showCustom = 2131492898;
			
			// aapt resource value: 0x7f0f0023
			public const int showHome = 2131492899;
			
			// aapt resource value: 0x7f0f0024
			public const int showTitle = 2131492900;
			
			// aapt resource value: 0x7f0f00a8
			public const int signInBtn = 2131493032;
			
			// aapt resource value: 0x7f0f0081
			public const int smallLabel = 2131492993;
			
			// aapt resource value: 0x7f0f0088
			public const int snackbar_action = 2131493000;
			
			// aapt resource value: 0x7f0f0087
			public const int snackbar_text = 2131492999;
			
			// aapt resource value: 0x7f0f003b
			public const int snap = 2131492923;
			
			// aapt resource value: 0x7f0f0058
			public const int spacer = 2131492952;
			
			// aapt resource value: 0x7f0f0008
			public const int split_action_bar = 2131492872;
			
			// aapt resource value: 0x7f0f0028
			public const int src_atop = 2131492904;
			
			// aapt resource value: 0x7f0f0029
			public const int src_in = 2131492905;
			
			// aapt resource value: 0x7f0f002a
			public const int src_over = 2131492906;
			
			// aapt resource value: 0x7f0f0019
			public const int standard = 2131492889;
			
			// aapt resource value: 0x7f0f0042
			public const int start = 2131492930;
			
			// aapt resource value: 0x7f0f00b0
			public const int status_bar_latest_event_content = 2131493040;
			
			// aapt resource value: 0x7f0f006a
			public const int submenuarrow = 2131492970;
			
			// aapt resource value: 0x7f0f007b
			public const int submit_area = 2131492987;
			
			// aapt resource value: 0x7f0f0094
			public const int swipeContainer = 2131493012;
			
			// aapt resource value: 0x7f0f001f
			public const int tabMode = 2131492895;
			
			// aapt resource value: 0x7f0f0015
			public const int terrain = 2131492885;
			
			// aapt resource value: 0x7f0f00c0
			public const int text = 2131493056;
			
			// aapt resource value: 0x7f0f00be
			public const int text2 = 2131493054;
			
			// aapt resource value: 0x7f0f005e
			public const int textSpacerNoButtons = 2131492958;
			
			// aapt resource value: 0x7f0f005d
			public const int textSpacerNoTitle = 2131492957;
			
			// aapt resource value: 0x7f0f008e
			public const int text_input_password_toggle = 2131493006;
			
			// aapt resource value: 0x7f0f000c
			public const int textinput_counter = 2131492876;
			
			// aapt resource value: 0x7f0f000d
			public const int textinput_error = 2131492877;
			
			// aapt resource value: 0x7f0f00b6
			public const int time = 2131493046;
			
			// aapt resource value: 0x7f0f0056
			public const int title = 2131492950;
			
			// aapt resource value: 0x7f0f0065
			public const int titleDividerNoCustom = 2131492965;
			
			// aapt resource value: 0x7f0f0063
			public const int title_template = 2131492963;
			
			// aapt resource value: 0x7f0f0036
			public const int top = 2131492918;
			
			// aapt resource value: 0x7f0f0062
			public const int topPanel = 2131492962;
			
			// aapt resource value: 0x7f0f0085
			public const int touch_outside = 2131492997;
			
			// aapt resource value: 0x7f0f000a
			public const int transition_current_scene = 2131492874;
			
			// aapt resource value: 0x7f0f000b
			public const int transition_scene_layoutid_cache = 2131492875;
			
			// aapt resource value: 0x7f0f00a1
			public const int txtDescription = 2131493025;
			
			// aapt resource value: 0x7f0f00a0
			public const int txtTitle = 2131493024;
			
			// aapt resource value: 0x7f0f00a2
			public const int txtWorkaround = 2131493026;
			
			// aapt resource value: 0x7f0f0009
			public const int up = 2131492873;
			
			// aapt resource value: 0x7f0f0025
			public const int useLogo = 2131492901;
			
			// aapt resource value: 0x7f0f000e
			public const int view_offset_helper = 2131492878;
			
			// aapt resource value: 0x7f0f00c3
			public const int visible = 2131493059;
			
			// aapt resource value: 0x7f0f009a
			public const int webView = 2131493018;
			
			// aapt resource value: 0x7f0f007f
			public const int webViewContainer = 2131492991;
			
			// aapt resource value: 0x7f0f0098
			public const int webViewContent = 2131493016;
			
			// aapt resource value: 0x7f0f0099
			public const int webViewFooter = 2131493017;
			
			// aapt resource value: 0x7f0f0097
			public const int webViewSummary = 2131493015;
			
			// aapt resource value: 0x7f0f0080
			public const int webview = 2131492992;
			
			// aapt resource value: 0x7f0f001a
			public const int wide = 2131492890;
			
			// aapt resource value: 0x7f0f0034
			public const int withText = 2131492916;
			
			// aapt resource value: 0x7f0f002c
			public const int wrap_content = 2131492908;
			
			// aapt resource value: 0x7f0f00c5
			public const int content_frame = 2131493061;
			
			// aapt resource value: 0x7f0f00c6
			public const int item1 = 2131493062;
			
			// aapt resource value: 0x7f0f00c7
			public const int item2 = 2131493063;
			
			// aapt resource value: 0x7f0f00c8
			public const int item3 = 2131493064;
			
			// aapt resource value: 0x7f0f00c9
			public const int layer_send_push_message = 2131493065;
			
			/// <summary>
			/// This static constructor does not run when a const field of Id is read, because those
			/// values are copied into the calling code.
			/// </summary>
			static Id()
			{
				// Has the runtime update the resource id values before Id is first used, the same
				// as for the other resource classes.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor prevents instances; the class only groups constants.
			/// </summary>
			private Id()
			{
			}
		}
		
		/// <summary>
		/// Integer resource ids use type byte 0x0a. For example, 0x7f0a0000 = 2131296256. These
		/// fields are identifiers of integer resources, not the integer values themselves; the
		/// values have to be read through the resources API.
		/// </summary>
		public class Integer
		{
			
			// aapt resource value: 0x7f0a0001
			public const int abc_config_activityDefaultDur = 2131296257;
			
			// aapt resource value: 0x7f0a0002
			public const int abc_config_activityShortDur = 2131296258;
			
			// aapt resource value: 0x7f0a0006
			public const int app_bar_elevation_anim_duration = 2131296262;
			
			// aapt resource value: 0x7f0a0007
			public const int bottom_sheet_slide_duration = 2131296263;
			
			// aapt resource value: 0x7f0a0003
			public const int cancel_button_image_alpha = 2131296259;
			
			// aapt resource value: 0x7f0a0005
			public const int design_snackbar_text_max_lines = 2131296261;
			
			// aapt resource value: 0x7f0a0000
			public const int google_play_services_version = 2131296256;
			
			// aapt resource value: 0x7f0a0008
			public const int hide_password_duration = 2131296264;
			
			// aapt resource value: 0x7f0a0009
			public const int show_password_duration = 2131296265;
			
			// aapt resource value: 0x7f0a0004
			public const int status_bar_notification_info_maxnum = 2131296260;
			
			/// <summary>
			/// Reading a const field of Integer does not trigger this static constructor.
			/// </summary>
			static Integer()
			{
				// Has the runtime update the resource id values before Integer is first used,
				// matching the other resource classes.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor blocks instantiation of this holder of constants.
			/// </summary>
			private Integer()
			{
			}
		}
	}
}
#pragma warning restore 1591
