/*
 * Process-wide static switches and values that select platform, store and feature behaviour for
 * the rest of the game. They are plain statics set at type load, and other code reads and writes
 * them directly. Only is_test is computed, by asking Saver each time its cached value is still
 * false.
 */
using UnityEngine;

public class GlobalGame {
	public static bool is_kongregate = false;
	public static bool is_big_fish_games = false;
	static bool _is_test = false;
	/// <summary>
	/// The flag is read from Saver until it becomes true, and after that it stays true without
	/// being read again.
	/// </summary>
	public static bool is_test { get {
			if (_is_test == true) {
				return (true);
			}
			else {
				// Reading Saver.Instance may create the Saver and load the save on first use, so
				// an early read of is_test can touch disk or even reload the Logo scene when the
				// save is damaged.
				_is_test = Saver.Instance.is_test;
				return (_is_test);
			}
		}
	}
	public static bool is_demo = false;
	public static bool is_editor = false;


	public static bool is_pc = false;
	public static bool is_ios = false;
	
	public static bool is_steam = true;
	
	public static bool is_mobile = true;
	public static bool is_android = true;
	public static bool is_android_no_iaps_and_services = true;
	public static bool is_turning_level = true;
	public static bool playing_music = true;
	public static bool take_energy_before_play_level = true;
	public static bool open_treasury_on_global_map = true;
	public static bool open_treasury_by_energy = true;
	public static bool buying_rubies = false;
	public static bool show_dialog_start_level_in_global_map = false;
	
	public static bool load_first_logo_from_data = false;
	public static bool use_food = false;
	public static bool use_screenshot = true;
	public static bool stop_monsters_anim = false;
	
	public static bool replay_kit_on = false;
	public static bool replay_kit_active = false;
	public static bool load_sound_from_res = false;
	public static bool is_show_wiki_after_find_subobject = false;
	public static int fast_first_levels_count = 4;
	public static bool user_tried_to_auth=false;
	public static bool load_langs_from_other_path = false;
	
	public static string version="v 1.1.5";
	public static bool kongtest=false;

	public static int play_level_num = -1;
}
