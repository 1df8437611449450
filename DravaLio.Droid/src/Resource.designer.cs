#pragma warning disable 1591

namespace DravaLio.Droid
{
	public partial class Resource
	{
		public partial class Layout
		{
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_bar_view_list_nav_layout = 2130968578;
			
			public const int abc_action_menu_item_layout = 2130968579;
			
			public const int abc_action_menu_layout = 2130968580;
			
			public const int abc_action_mode_bar = 2130968581;
			
			public const int abc_action_mode_close_item_material = 2130968582;
			
			public const int abc_activity_chooser_view = 2130968583;
			
			public const int abc_activity_chooser_view_list_item = 2130968584;
			
			public const int abc_alert_dialog_button_bar_material = 2130968585;
			
			public const int abc_alert_dialog_material = 2130968586;
			
			public const int abc_alert_dialog_title_material = 2130968587;
			
			public const int abc_dialog_title_material = 2130968588;
			
			public const int abc_expanded_menu_layout = 2130968589;
			
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			public const int abc_list_menu_item_icon = 2130968591;
			
			public const int abc_list_menu_item_layout = 2130968592;
			
			public const int abc_list_menu_item_radio = 2130968593;
			
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			public const int abc_popup_menu_item_layout = 2130968595;
			
			public const int abc_screen_content_include = 2130968596;
			
			public const int abc_screen_simple = 2130968597;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			public const int abc_screen_toolbar = 2130968599;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			public const int abc_search_view = 2130968601;
			
			public const int abc_select_dialog_material = 2130968602;
			
			public const int activity_web_view_test = 2130968603;
			
			public const int design_bottom_navigation_item = 2130968604;
			
			public const int design_bottom_sheet_dialog = 2130968605;
			
			public const int design_layout_snackbar = 2130968606;
			
			public const int design_layout_snackbar_include = 2130968607;
			
			public const int design_layout_tab_icon = 2130968608;
			
			public const int design_layout_tab_text = 2130968609;
			
			public const int design_menu_item_action_area = 2130968610;
			
			public const int design_navigation_item = 2130968611;
			
			public const int design_navigation_item_header = 2130968612;
			
			public const int design_navigation_item_separator = 2130968613;
			
			public const int design_navigation_item_subheader = 2130968614;
			
			public const int design_navigation_menu = 2130968615;
			
			public const int design_navigation_menu_item = 2130968616;
			
			public const int design_text_input_password_icon = 2130968617;
			
			public const int layout_app_catalog_fragment = 2130968618;
			
			public const int layout_booking_meeting_room_dialog = 2130968619;
			
			public const int layout_contact_fragment = 2130968620;
			
			public const int layout_home_fragment = 2130968621;
			
			public const int layout_intranet_news_details_activity = 2130968622;
			
			public const int layout_intranet_news_fragment = 2130968623;
			
			public const int layout_login_activity = 2130968624;
			
			public const int layout_main_activity = 2130968625;
			
			public const int layout_meeting_rooms_fragment = 2130968626;
			
			public const int layout_new_offline_od_activity = 2130968627;
			
			public const int layout_operational_disturbances_activity = 2130968628;
			
			public const int layout_push_message_activity = 2130968629;
			
			public const int layout_submit_receipts_fragment = 2130968630;
			
			public const int layout_user_profile_fragment = 2130968631;
			
			public const int notification_action = 2130968632;
			
			public const int notification_action_tombstone = 2130968633;
			
			public const int notification_media_action = 2130968634;
			
			public const int notification_media_cancel_action = 2130968635;
			
			public const int notification_template_big_media = 2130968636;
			
			public const int notification_template_big_media_custom = 2130968637;
			
			public const int notification_template_big_media_narrow = 2130968638;
			
			public const int notification_template_big_media_narrow_custom = 2130968639;
			
			public const int notification_template_custom_big = 2130968640;
			
			public const int notification_template_icon_group = 2130968641;
			
			public const int notification_template_lines_media = 2130968642;
			
			public const int notification_template_media = 2130968643;
			
			public const int notification_template_media_custom = 2130968644;
			
			public const int notification_template_part_chronometer = 2130968645;
			
			public const int notification_template_part_time = 2130968646;
			
			public const int select_dialog_item_material = 2130968647;
			
			public const int select_dialog_multichoice_material = 2130968648;
			
			public const int select_dialog_singlechoice_material = 2130968649;
			
			public const int support_simple_spinner_dropdown_item = 2130968650;
			
			public const int view_app_catalog_cell = 2130968651;
			
			public const int view_contact_disturbance_cell = 2130968652;
			
			public const int view_empty = 2130968653;
			
			public const int view_image = 2130968654;
			
			public const int view_image_cell = 2130968655;
			
			public const int view_main_menu_cell = 2130968656;
			
			public const int view_meeting_room_cell = 2130968657;
			
			public const int view_menu_cell = 2130968658;
			
			public const int view_menu_flyout = 2130968659;
			
			public const int view_news_cell = 2130968660;
			
			public const int view_progress_dialog = 2130968661;
			
			public const int view_status_cell = 2130968662;
			
			public const int activity_main = 2130968663;
			
			public const int activity_new_offline_od = 2130968664;
			
			public const int activity_news_details = 2130968665;
			
			public const int activity_operational_disturbances = 2130968666;
			
			public const int activity_pm_details = 2130968667;
			
			public const int appcatalog_screen = 2130968668;
			
			public const int bookingmeetingroom_alert = 2130968669;
			
			public const int contact_screen = 2130968670;
			
			public const int home_screen = 2130968671;
			
			public const int intranetnews_screen = 2130968672;
			
			public const int meetingrooms_screen = 2130968673;
			
			public const int submitreceipt_screen = 2130968674;
			
			public const int userprofile_screen = 2130968675;
			
			public const int activity_login = 2130968676;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Mipmap
		{
			public const int Icon = 2130903040;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class Style
		{
			public const int MyDialogTheme = 2131558400;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class String
		{
			public const int ApplicationName = 2131230721;
			
			public const int Hello = 2131230720;
			
			public const int abc_action_bar_home_description = 2131230739;
			
			public const int abc_action_bar_home_description_format = 2131230740;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131230741;
			
			public const int abc_action_bar_up_description = 2131230742;
			
			public const int abc_action_menu_overflow_description = 2131230743;
			
			public const int abc_action_mode_done = 2131230744;
			
			public const int abc_activity_chooser_view_see_all = 2131230745;
			
			public const int abc_activitychooserview_choose_application = 2131230746;
			
			public const int abc_capital_off = 2131230747;
			
			public const int abc_capital_on = 2131230748;
			
			public const int abc_font_family_body_1_material = 2131230760;
			
			public const int abc_font_family_body_2_material = 2131230761;
			
			public const int abc_font_family_button_material = 2131230762;
			
			public const int abc_font_family_caption_material = 2131230763;
			
			public const int abc_font_family_display_1_material = 2131230764;
			
			public const int abc_font_family_display_2_material = 2131230765;
			
			public const int abc_font_family_display_3_material = 2131230766;
			
			public const int abc_font_family_display_4_material = 2131230767;
			
			public const int abc_font_family_headline_material = 2131230768;
			
			public const int abc_font_family_menu_material = 2131230769;
			
			public const int abc_font_family_subhead_material = 2131230770;
			
			public const int abc_font_family_title_material = 2131230771;
			
			public const int abc_search_hint = 2131230749;
			
			public const int abc_searchview_description_clear = 2131230750;
			
			public const int abc_searchview_description_query = 2131230751;
			
			public const int abc_searchview_description_search = 2131230752;
			
			public const int abc_searchview_description_submit = 2131230753;
			
			public const int abc_searchview_description_voice = 2131230754;
			
			public const int abc_shareactionprovider_share_with = 2131230755;
			
			public const int abc_shareactionprovider_share_with_application = 2131230756;
			
			public const int abc_toolbar_collapse_description = 2131230757;
			
			public const int app_name = 2131230781;
			
			public const int appbar_scrolling_view_behavior = 2131230772;
			
			public const int bottom_sheet_behavior = 2131230773;
			
			public const int character_counter_pattern = 2131230774;
			
			public const int common_google_play_services_enable_button = 2131230723;
			
			public const int common_google_play_services_enable_text = 2131230724;
			
			public const int common_google_play_services_enable_title = 2131230725;
			
			public const int common_google_play_services_install_button = 2131230726;
			
			public const int common_google_play_services_install_text = 2131230727;
			
			public const int common_google_play_services_install_title = 2131230728;
			
			public const int common_google_play_services_notification_ticker = 2131230729;
			
			public const int common_google_play_services_unknown_issue = 2131230722;
			
			public const int common_google_play_services_unsupported_text = 2131230730;
			
			public const int common_google_play_services_update_button = 2131230731;
			
			public const int common_google_play_services_update_text = 2131230732;
			
			public const int common_google_play_services_update_title = 2131230733;
			
			public const int common_google_play_services_updating_text = 2131230734;
			
			public const int common_google_play_services_wear_update_text = 2131230735;
			
			public const int common_open_on_phone = 2131230736;
			
			public const int common_signin_button_text = 2131230737;
			
			public const int common_signin_button_text_long = 2131230738;
			
			public const int library_name = 2131230780;
			
			public const int password_toggle_content_description = 2131230775;
			
			public const int path_password_eye = 2131230776;
			
			public const int path_password_eye_mask_strike_through = 2131230777;
			
			public const int path_password_eye_mask_visible = 2131230778;
			
			public const int path_password_strike_through = 2131230779;
			
			public const int search_menu_title = 2131230758;
			
			public const int status_bar_notification_info_overflow = 2131230759;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
