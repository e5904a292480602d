/*
 * Drives whole scenes through the test host and checks what the game's scripts do. Each test loads
 * a scene, often with saved keys given as "key=value" strings. It then sends commands such as "tap
 * name", "key Escape", "swipe down" or "touch", and lets time pass with Wait or Step. Results are
 * read back from positions, the shown clip, clone lists, behaviour fields, PlayerPrefs and
 * Application.loadedLevelName. The engine's objects, Time.timeScale and PlayerPrefs are static and
 * shared by every test. The tests that set the time scale to 0 themselves set it back to 1, and
 * xUnit runs the tests of one class one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of JOBS.md, run through the example host's scenes and commands.</summary>
public class JobTests
{
	[Fact]
	public void Splash_slides_snaps_on_one_tap_fades_and_loads_the_menu()
	{
		// After 1 s the logo is still sliding, between x −4.5 and 0. One tap snaps logo and keroko
		// to their end x of 4.11 and 19.06. A second tap starts the black fade, which loads
		// main_title about 0.9 s later.
		Host host = Play.Load("title");
		host.Wait(1);
		Assert.InRange(Play.Position("logo").x, -4.5f, 0);
		Assert.True(Play.Position("keroko").x > -12);
		host.Execute("tap pre_bg");
		Assert.Equal(4.11f, Play.Position("logo").x, 3);
		Assert.Equal(19.06f, Play.Position("keroko").x, 3);
		host.Wait(0.3f);
		host.Execute("tap pre_bg");
		Assert.True(Play.Position("keroko").x > 19.5f);
		Assert.False(Host.FindAny("black_out").active);
		host.Wait(0.3f);
		Assert.True(Host.FindAny("black_out").active);
		Assert.Equal("title", Application.loadedLevelName);
		host.Wait(0.6f);
		Assert.Equal("main_title", Application.loadedLevelName);

		// Left alone, the logo reaches the same 4.11 by 3.2 s and is still there 0.5 s later, so
		// the slide stops at its end.
		host = Play.Load("title");
		host.Wait(3.2f);
		Assert.Equal(4.11f, Play.Position("logo").x, 2);
		host.Wait(0.5f);
		Assert.Equal(4.11f, Play.Position("logo").x, 2);
	}

	[Fact]
	public void First_run_writes_the_save_data_and_a_later_run_keeps_it()
	{
		Play.Load("title");
		// The first load writes cars 0–3 as 1 and later ones as 0, a board from 3000 at rank 1
		// down to 500 at rank 10, and langage UN.
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 0 }, Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("car_" + i)));
		Assert.Equal(0, PlayerPrefs.GetInt("car_31"));
		Assert.Equal(3000, PlayerPrefs.GetInt("heigh_score_1"));
		Assert.Equal(500, PlayerPrefs.GetInt("heigh_score_10"));
		Assert.Equal("UN", PlayerPrefs.GetString("langage"));
		// The 10 stored under car_7 must survive a reload. The reload must not overwrite car_0 or
		// the JP written through PlayerPrefs.Save.
		Play.Get<save_deta_script>("master").StateChange(7, 10);
		Play.Reload("title");
		Assert.Equal(10, PlayerPrefs.GetInt("car_7"));
		PlayerPrefs.SetString("langage", "JP");
		PlayerPrefs.Save();
		Play.Reload("title");
		Assert.Equal("JP", PlayerPrefs.GetString("langage"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_0"));
	}

	[Fact]
	public void Menu_taps_and_keys_move_between_the_panels()
	{
		// Loading the menu with langage UN leaves JP stored, and master and title_camera start at
		// y −50.
		Host host = Play.Load("main_title", "langage=UN");
		Transform master = GameObject.Find("master").transform;
		Assert.Equal("JP", PlayerPrefs.GetString("langage"));
		Assert.Equal(-50, master.position.y);
		Assert.Equal(-50, Play.Position("title_camera").y);
		// Pairs of a command and the y that master must have 0.2 s later. From −50, Escape goes to
		// 0. Escape or Backspace returns from each side panel to 0, and Escape at 0 opens −75,
		// which no_buttom closes.
		string[] steps = { "key Escape", "0", "tap tap_01", "25", "tap back_buttom", "0", "tap tap_03", "-25", "key Backspace", "0",
			"tap tap_04", "50", "key Escape", "0", "key L", "-50", "key Escape", "0", "key Escape", "-75", "tap no_buttom", "0" };
		for (int i = 0; i < steps.Length; i += 2)
		{
			host.Execute(steps[i]);
			host.Wait(0.2f);
			Assert.Equal(float.Parse(steps[i + 1]), master.position.y);
		}
		host.Execute("tap tap_02");
		host.Wait(0.2f);
		Assert.Equal("zukan_view", Application.loadedLevelName);

		// Space loads game_playing only after more than 1.2 s, so at that point the level is still
		// main_title.
		host = Play.Load("main_title");
		host.Execute("key Space");
		host.Wait(1.2f);
		Assert.Equal("main_title", Application.loadedLevelName);
		host.Wait(0.1f);
		Assert.Equal("game_playing", Application.loadedLevelName);

		// The yes_buttom of the panel that Escape opens must make the host report Quit.
		host = Play.Load("main_title");
		host.Execute("key Escape");
		host.Execute("tap yes_buttom");
		host.Wait(0.2f);
		Assert.True(host.Quit);
	}

	[Fact]
	public void The_language_switch_stores_EN_and_the_EN_pictures_and_signs_follow()
	{
		// Switching to EN stores it at once and swaps the switch clip. The menu textures follow
		// only on the next Step, when tap_01_up shows its _en texture.
		Host host = Play.Load("main_title", "langage=JP");
		host.Execute("key L");
		host.Execute("tap laguage_jp2en");
		Assert.Equal("EN", PlayerPrefs.GetString("langage"));
		Assert.Equal("laguage_en2jp", Play.Clip("lang_switch"));
		host.Step();
		Assert.Equal("tap_01_up_en", Host.FindAny("tap_01/tap_01_up").renderer.material.mainTexture.name);
		host.Execute("tap laguage_en2jp");
		Assert.Equal("JP", PlayerPrefs.GetString("langage"));
		Assert.Equal("laguage_jp2en", Play.Clip("lang_switch"));

		// With EN saved, the book title, the speech and every sign use the EN object: one clone of
		// it and none of the JP one.
		Play.Load("main_title", "langage=EN");
		Assert.Equal("laguage_en2jp", Play.Clip("lang_switch"));
		Play.Load("zukan_view", "langage=EN");
		Assert.Single(Play.Clones("zukan_entitle"));
		Assert.Empty(Play.Clones("zukan_title"));

		host = Play.Load("game_playing", "langage=EN");
		host.Step();
		Assert.Null(Host.FindAny("serifu_jp"));
		Assert.NotNull(Host.FindAny("serifu_en"));
		host.Execute("key Space");
		Assert.Single(Play.Clones("enstart_sign"));
		Assert.Empty(Play.Clones("start_sign"));
		// A distance of 0.01 makes the next Step reach the goal. GameOver is started directly on
		// the event script so that its sign can be checked.
		Play.Master_<speed_control_script>().distance_value = 0.01f;
		host.Step();
		Assert.Single(Play.Clones("engoal_sign"));
		Play.Master_<event_master_script>().StartCoroutine(Play.Master_<event_master_script>().GameOver());
		host.Wait(0.6f);
		Assert.Single(Play.Clones("enover_sign"));
		Assert.Empty(Play.Clones("over_sign"));
	}

	[Fact]
	public void tap_04_fills_the_high_score_board()
	{
		// Rank i holds (11 − i) × 111, so rank 1 is 1110 and rank 10 is 111, and each board cell
		// must show that number.
		string[] prefs = Enumerable.Range(1, 10).Select(i => "heigh_score_" + i + "=" + (11 - i) * 111).ToArray();
		Host host = Play.Load("main_title", prefs);
		host.Execute("tap tap_04");
		host.Wait(0.2f);
		Assert.Equal(50, GameObject.Find("master").transform.position.y);
		for (int i = 1; i <= 10; i++)
			Assert.Equal((11 - i) * 111, Play.Get<td_numberfont_manager>("hi_score_" + i).number_value);
	}

	[Fact]
	public void The_car_book_shows_known_and_unknown_cars_and_the_reward()
	{
		// The book must list exactly 32 checks, in order 0 to 31. Car 1 shows known, car 2 shows
		// unknown, and check 16 sits at y 8.2.
		Host host = Play.Load("zukan_view", "car_0=1", "car_1=1", "car_5=10");
		Assert.Equal(Enumerable.Range(0, 32).Select(i => "encount_chek_" + i), Engine.AllObjects.Where(o => o.name.StartsWith("encount_chek_")).Select(o => o.name));
		Assert.Equal("known", Play.Clip("encount_chek_1"));
		Assert.Equal("unknown", Play.Clip("encount_chek_2"));
		Assert.Equal(8.2f, Play.Position("encount_chek_16").y, 3);
		host.Execute("tap arrow_mark_r");
		host.Wait(0.5f);
		Assert.Equal(0, Play.Get<zukan_gui_script>("master").car_view_count);
		Assert.Equal("car_comment_0", Play.Clip("comment_text"));
		Assert.Equal(0, Play.Clones("book_car_0")[0].transform.position.x);
		host.Execute("tap encount_chek_2");
		host.Wait(0.5f);
		Assert.Equal("car_nuknown", Play.Clip("comment_text"));
		Assert.Equal("zukan_speak_2", Play.Clip("speak_chara"));
		Assert.Single(Play.Clones("unknown_car"));
		// Car 5 is saved as 10, the value the sensor test stores for a newly met car. Tapping it
		// shows new_mark at y 5.7 and rewrites the value as 1.
		host.Execute("tap encount_chek_5");
		Assert.Equal(5.7f, Play.Clones("new_mark")[0].transform.position.y, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("car_5"));
		Assert.Equal(25, Play.Position("gohoubi").y);
		host.Execute("key Escape");
		host.Wait(0.4f);
		Assert.Equal("main_title", Application.loadedLevelName);

		// With all 32 cars known, gohoubi starts at y 0 and rises to 25 on a tap.
		host = Play.Load("zukan_view", Enumerable.Range(0, 32).Select(i => "car_" + i + "=1").ToArray());
		Assert.Equal(0, Play.Position("gohoubi").y);
		host.Execute("tap gohoubi");
		Assert.Equal(25, Play.Position("gohoubi").y);
		host.Execute("tap back_buttom");
		host.Wait(0.4f);
		Assert.Equal("main_title", Application.loadedLevelName);
	}

	[Fact]
	public void The_opening_runs_in_the_event_view_until_Space_or_its_timer()
	{
		// The opening runs as event 1 with only the event cameras on. Space turns it into event 2,
		// removes the opening's objects, switches cameras and starts a clock of 130 s at speed 1.
		Host host = Play.Load("game_playing");
		var events = Play.Master_<event_master_script>();
		Assert.Equal(1, events.event_number);
		Assert.True(events.event_main_cam.enabled && events.event_gui_cam.enabled && events.event_bg_cam.enabled);
		Assert.False(events.game_main_cam.enabled || events.game_gui_cam.enabled || events.game_bg_cam.enabled);
		host.Wait(1);
		Assert.True(Play.Player.transform.position.x > -13);
		host.Execute("key Space");
		Assert.Equal(2, events.event_number);
		Assert.Null(GameObject.Find("event_ossan_op"));
		Assert.Null(GameObject.Find("cora_track"));
		Assert.Single(Play.Clones("start_sign"));
		Assert.True(events.game_main_cam.enabled && !events.event_main_cam.enabled);
		Assert.True(Play.Get<BoxCollider>("dead_line_2").enabled);
		var speed = Play.Master_<speed_control_script>();
		Assert.True(speed.on_time);
		Assert.InRange(speed.time_value_float, 129.9f, 130);
		Assert.Equal(1, speed.game_speed);
		Assert.Equal("chara_clip_run", Play.Clip("player_chara"));

		// Without Space the opening is still event 1 at 26.3 s, playing chenge_w2b_ev, and it
		// becomes event 2 within 0.2 s more.
		host = Play.Load("game_playing");
		host.Wait(26.3f);
		Assert.Equal(1, Play.Master_<event_master_script>().event_number);
		Assert.Equal("chenge_w2b_ev", Play.Clip("event_black"));
		host.Wait(0.2f);
		Assert.Equal(2, Play.Master_<event_master_script>().event_number);
	}

	[Fact]
	public void Up_and_down_hop_one_lane_forward_but_not_while_paused()
	{
		Host host = Play.Playing();
		float x = Play.Player.transform.position.x;
		host.Execute("key UpArrow");
		Assert.Equal("chara_clip_jump", Play.Clip("player_chara"));
		host.Wait(0.6f);
		Assert.Equal(3, Play.Player.transform.position.z);
		// The net forward move is 1.5 − 0.5 × 0.64 = 1.18.
		Assert.Equal(x + 1.5f - 0.5f * 0.64f, Play.Player.transform.position.x, 2);
		host.Execute("key DownArrow");
		Assert.False(Play.Get<player_move_script>("player_chara").moving);
		host.Wait(0.3f);
		// A downward swipe hops one lane too, from z 3 back to 0.
		host.Execute("swipe down");
		host.Wait(0.6f);
		Assert.Equal(0, Play.Player.transform.position.z);
		host.Wait(0.3f);
		// A DownArrow sent while the time scale is 0 must not hop, even once time runs again.
		Time.timeScale = 0;
		host.Execute("key DownArrow");
		Time.timeScale = 1;
		host.Wait(0.6f);
		Assert.Equal(0, Play.Player.transform.position.z);
	}

	[Fact]
	public void Traffic_spawns_on_the_lanes_and_moves_at_the_game_speed()
	{
		Host host = Play.Playing(false);
		host.Wait(4.5f);
		GameObject car = Engine.AllObjects.First(o => o.name.StartsWith("enemy_") && o.name.EndsWith("(Clone)"));
		// The spawn must land on one of the four lanes z −6, −3, 0 or 3.
		Assert.Contains(car.transform.position.z, new[] { -6f, -3f, 0f, 3f });
		host.Step();
		var power = car.GetComponent<move_power_script>();
		Assert.Equal(-power.my_forse, car.rigidbody.velocity.x);
		float start = car.transform.position.x;
		host.Wait(0.2f);
		// Within two decimals, the car moves by velocity × 0.2 in 0.2 s.
		Assert.Equal(start + car.rigidbody.velocity.x * 0.2f, car.transform.position.x, 2);

		Play.Master_<giri_rush_script>().giri_count = 12;
		Play.Master_<giri_rush_script>().enemy_timer = 0;
		host.Step();
		// A giri_count of 12 with a zero timer must bring exactly one car among enemy_14 to
		// enemy_17, the four names that Range(14, 4) gives.
		Assert.Single(Enumerable.Range(14, 4).SelectMany(n => Play.Clones("enemy_" + n)));

		var team = Play.Master_<team_rush_script>();
		// At speed 2.3 the team timer raises one alert and two alert_side clones. A second later
		// the car rush is in mode 1 with 9–10 s left and one enemy_12.
		Play.Master_<speed_control_script>().ChangeGameSpeed(2.3f, "OVER");
		team.enemy_timer = 1;
		host.Step();
		Assert.True(team.alert_sign);
		Assert.Single(Play.Clones("alert"));
		Assert.Equal(2, Play.Clones("alert_side").Length);
		host.Wait(1);
		var cars = Play.Master_<car_rush_script>();
		Assert.Equal(1, cars.rush_mode);
		Assert.InRange(cars.mode_timer, 9, 10);
		Assert.Single(Play.Clones("enemy_12"));

		GameObject drifter = Play.Spawn("enemy_14", new Vector3(2, 2, 6.5f));
		host.Step();
		// A car spawned at z 6.5, between lanes, must be at 5.99 after one Step.
		Assert.Equal(5.99f, drifter.transform.position.z, 3);
	}

	[Fact]
	public void Items_and_cokes_are_picked_up_for_score_speed_and_counts()
	{
		Host host = Play.Playing();
		// Items spawned 0.516 above the player are picked up. The check at the end of the test
		// expects a lost coke at that same height.
		Vector3 at = Play.Player.transform.position + new Vector3(0, 0.516f, 0);
		GameObject coke = Play.Spawn("item_coke", at);
		host.Step();
		var score = Play.Master_<scoer_cont_script>();
		// A coke counts 1, scores 5 and is destroyed, so the stub's bool conversion gives false. A
		// sprite then raises the speed to 1.2 and the score by 10.
		Assert.Equal(1, score.coke_number);
		Assert.Equal(5, score.scoer_number);
		Assert.Equal(1, Play.Master_<coaqu_rush_script>().coke_count);
		Assert.False(coke);
		Assert.Single(Play.Clones("get_effect"));
		Play.Spawn("item_spri", at);
		host.Step();
		Assert.Equal(1.2f, Play.Master_<speed_control_script>().game_speed, 3);
		Assert.Equal(15, score.scoer_number);
		Assert.Equal(1, Play.Master_<coaqu_rush_script>().aque_count);

		Play.Master_<coke_rush_script>().enabled = true;
		Play.Master_<coke_rush_script>().coke_timer = 0;
		Play.Master_<item_rush_script>().enabled = true;
		Play.Master_<item_rush_script>().item_timer = 0;
		Play.Master_<coaqu_rush_script>().enabled = true;
		Play.Master_<coaqu_rush_script>().coke_count = 5;
		Play.Master_<coaqu_rush_script>().enemy_timer = 0;
		// With each rush enabled and its timer at 0, one Step spawns an enemy_18 for five cokes, a
		// coke near x 29, and one aque or sprite item.
		host.Step();
		Assert.Single(Play.Clones("enemy_18"));
		Assert.Equal(29, Play.Clones("item_coke").Single().transform.position.x, 1);
		Assert.Single(Play.Clones("item_aque").Concat(Play.Clones("item_spri")));
		// An enemy_32 on lane −6 must leave a coke on that lane at pickup height within 0.2 s.
		Play.Spawn("enemy_32", new Vector3(20, 2, -6));
		host.Wait(0.2f);
		Assert.Contains(Play.Clones("item_coke"), c => c.transform.position.z == -6 && c.transform.position.y == 0.516f);
	}

	[Fact]
	public void A_middle_hit_slows_the_player_and_loses_a_flying_coke()
	{
		Host host = Play.Playing();
		var score = Play.Master_<scoer_cont_script>();
		score.GetCoke(1);
		score.GetCoke(1);
		Play.Master_<speed_control_script>().ChangeGameSpeed(2, "OVER");
		// A car 4 ahead in the same lane hits within 0.2 s. The speed falls from 2 to 1.6 and the
		// cokes from 2 to 1, and the lost coke then rises.
		Play.Spawn("enemy_1", Play.Player.transform.position + new Vector3(4, 2, 0));
		host.Wait(0.2f);
		Assert.Equal(1.6f, Play.Master_<speed_control_script>().game_speed, 3);
		Assert.Equal(1, score.coke_number);
		Assert.Equal("chara_clip_dammage", Play.Clip("player_chara"));
		Assert.Equal(1, Play.Master_<fancar_rush_script>().all_dmage_count);
		GameObject lost = Play.Clones("lost_coke").Single();
		float y = lost.transform.position.y;
		host.Wait(0.3f);
		Assert.True(lost.transform.position.y > y);
	}

	[Fact]
	public void A_near_miss_pays_and_the_danger_lines_warn_and_end_the_game()
	{
		Host host = Play.Playing();
		// A car 8 ahead sets nier_car on the next Step. Jumping then plays the girijump clip and
		// pays 10 points and one giri count.
		Play.Spawn("enemy_1", Play.Player.transform.position + new Vector3(8, 2, 0));
		host.Step();
		Assert.True(Play.Get<player_move_script>("player_chara").nier_car);
		host.Execute("key UpArrow");
		Assert.Equal("chara_clip_girijump", Play.Clip("player_chara"));
		host.Wait(0.8f);
		Assert.Equal(10, Play.Master_<scoer_cont_script>().scoer_number);
		Assert.Equal(1, Play.Master_<giri_rush_script>().giri_count);

		// Moving the player back along x walks through the warnings. At −2.5 it shows runase; at
		// −4.5 it shows runase2 with an arrat_effect, which goes when the player is back at 0. At
		// −6.5 the game ends as event 5 with speed 0, as a time-out does.
		Transform player = Play.Player.transform;
		player.position = new Vector3(-2.5f, 0, 3);
		host.Wait(0.04f);
		Assert.Equal("chara_clip_runase", Play.Clip("player_chara"));
		player.position = new Vector3(-4.5f, 0, 3);
		host.Wait(0.04f);
		Assert.Equal("chara_clip_runase2", Play.Clip("player_chara"));
		Assert.Single(Play.Clones("arrat_effect"));
		player.position = new Vector3(0, 0, 3);
		host.Step();
		Assert.Empty(Play.Clones("arrat_effect"));
		player.position = new Vector3(-6.5f, 0, 3);
		host.Wait(0.04f);
		Assert.Equal(5, Play.Master_<event_master_script>().event_number);
		Assert.Equal(0, Play.Master_<speed_control_script>().game_speed);
	}

	[Fact]
	public void The_clock_and_distance_count_down_and_the_pointer_moves()
	{
		Host host = Play.Playing();
		var speed = Play.Master_<speed_control_script>();
		// After 2 s the clock is 127.98 and both counters show 128.
		host.Wait(2);
		Assert.Equal(127.98f, speed.time_value_float, 2);
		Assert.Equal("128秒", speed.time_counter.text);
		Assert.Equal(128, Play.Get<td_numberfont_manager>("time_count_text").number_value);
		// Adding 1 gives speed 2, as the pointer's frame_speed confirms. One frame of 0.02 s then
		// takes 1.3889 × 0.02 × 2 ≈ 0.0556 off the distance. The text rounds to two decimals and
		// the number display drops the fraction.
		speed.ChangeGameSpeed(1, "ADD");
		float distance = speed.distance_value;
		host.Step();
		Assert.Equal(2, Play.Get<td_animation_clip>("road_pointer/pointer_run").frame_speed);
		Assert.Equal(distance - 1.3889f * 0.02f * 2, speed.distance_value, 4);
		Assert.Equal(Mathf.Round(speed.distance_value * 100) / 100 + "ｍ", speed.distance_counter.text);
		Assert.Equal((int)speed.distance_value, Play.Get<td_numberfont_manager>("dist_count_text").number_value);
		// At 200 left the pointer is at x −5, at 100 it is at 0, and at 0 it is at 5.
		Assert.Equal((200 - speed.distance_value) / 200 * 10 - 5, Play.Position("road_pointer").x, 3);
	}

	[Fact]
	public void The_goal_tallies_ranks_the_score_and_plays_the_ending()
	{
		// The board runs from 3000 at rank 1 down to 300 at rank 10, with EN chosen.
		string[] prefs = Enumerable.Range(1, 10).Select(i => "heigh_score_" + i + "=" + (11 - i) * 300).Append("langage=EN").ToArray();
		Host host = Play.Playing(true, prefs);
		var score = Play.Master_<scoer_cont_script>();
		for (int i = 0; i < 12; i++)
			score.GetCoke(0);
		var speed = Play.Master_<speed_control_script>();
		speed.distance_value = 0.01f;
		host.Step();
		var events = Play.Master_<event_master_script>();
		Assert.Equal(3, events.event_number);
		Assert.Equal("ev_clip_run", Play.Clip("player_chara"));
		Assert.Single(Play.Clones("engoal_sign"));
		int time = speed.time_value;
		// The score is 50 per coke plus 30 per started 5 s of clock, because (time + 4) / 5 rounds
		// up. With 128 s left that is 600 + 30 × 26 = 1380.
		int expected = 12 * 50 + 30 * ((time + 4) / 5);
		host.Execute("key Space");
		Assert.Equal(0, events.res_direi);
		host.Wait(6);
		Assert.Equal(expected + "点", events.res_scor_cont.text);
		// The score takes rank 11 − score / 300. For 1380 the integer quotient is 4, giving rank
		// 7, which held 1200 while rank 6 held 1500.
		Assert.Equal(expected, PlayerPrefs.GetInt("heigh_score_" + (11 - expected / 300)));
		host.Wait(1);
		Assert.Equal(4, events.event_number);
		Assert.Equal("ev_clip_wark_bag", Play.Clip("player_chara"));
		host.Wait(0.6f);
		Assert.Single(Play.Clones("entork_event"));
		host.Wait(5);
		Assert.Equal("ev_clip_wait_ed", Play.Clip("player_chara"));
		Assert.Single(Play.Clones("coke_in_bag"));
		// Once the ending waits with coke_in_bag, one touch returns to main_title within 0.8 s.
		host.Execute("touch");
		host.Wait(0.8f);
		Assert.Equal("main_title", Application.loadedLevelName);
	}

	[Fact]
	public void Time_out_shows_game_over_and_returns_to_the_menu()
	{
		Host host = Play.Playing();
		// With 0.3 s left the game ends within 0.1 s as event 5 and run_guide is removed. The over
		// sign, background and sound follow, then main_title loads within 8.6 s.
		Play.Master_<speed_control_script>().time_value_float = 0.3f;
		host.Wait(0.1f);
		Assert.Equal(5, Play.Master_<event_master_script>().event_number);
		Assert.Null(GameObject.Find("run_guide"));
		host.Wait(0.5f);
		Assert.Single(Play.Clones("over_sign"));
		Assert.Single(Play.Clones("over_bg"));
		Assert.Equal("over_sound", Play.Master.audio.clip.name);
		host.Wait(8);
		Assert.Equal("main_title", Application.loadedLevelName);
	}

	[Fact]
	public void The_pause_menu_stops_time_resumes_after_its_frames_and_quits()
	{
		Host host = Play.Playing();
		// The pause button starts at y 90 and is at 53.5 after 0.2 s from a clock of 125.1. Escape
		// stops time and brings the window to 36.7.
		Assert.Equal(90, Play.Position("pose_button").y);
		Play.Master_<speed_control_script>().time_value_float = 125.1f;
		host.Wait(0.2f);
		Assert.Equal(53.5f, Play.Position("pose_button").y);
		host.Execute("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(36.7f, Play.Position("poase_window").y, 3);
		float clock = Play.Master_<speed_control_script>().time_value_float;
		host.Execute("tap resume_hit");
		Assert.Equal("poase_resume", Play.Clip("poase_window"));
		// After resume, time stays stopped with the clock unchanged for more than 0.14 s, and runs
		// again by 0.18 s.
		host.Wait(0.14f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(clock, Play.Master_<speed_control_script>().time_value_float);
		host.Wait(0.04f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(90, Play.Position("poase_window").y);
		host.Execute("tap pose_button");
		Assert.Equal(0, Time.timeScale);
		host.Execute("tap resume_hit");
		// A resume after the pause button needs more than one Step before time runs again.
		host.Step();
		Assert.Equal(0, Time.timeScale);
		host.Wait(0.2f);
		Assert.Equal(1, Time.timeScale);
		host.Execute("tap pose_button");
		host.Execute("tap quit_hit");
		Assert.Equal("poase_quit", Play.Clip("poase_window"));
		host.Wait(0.2f);
		Assert.Equal("main_title", Application.loadedLevelName);
		// The stub keeps Time.timeScale across a load, so the scale of 1 here must come from the
		// game's own scripts.
		host.Step();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void A_car_met_at_the_sensor_is_stored_as_new()
	{
		Host host = Play.Playing();
		// Meeting enemy_5 at x 8 writes 10 under car_4 and shows one new_car_icon.
		Play.Spawn("enemy_5", new Vector3(8, 2, 0));
		host.Step();
		Assert.Equal(10, PlayerPrefs.GetInt("car_4"));
		Assert.Single(Play.Clones("new_car_icon"));
	}

	[Fact]
	public void Sprite_clips_step_loop_hand_on_blink_and_pause_their_sound()
	{
		Host host = Play.Load("game_playing");
		GameObject walk = Host.FindAny("player_chara/ev_clip_wark");
		host.Wait(0.14f);
		// The walk offset is 0.25 at 0.14 s and back to 0 at 0.64 s, and the walk clip is the
		// player's only active child.
		Assert.Equal(0.25f, Play.Offset(walk).x, 3);
		host.Wait(0.5f);
		Assert.Equal(0, Play.Offset(walk).x, 3);
		Assert.Equal(new[] { "ev_clip_wark" }, Engine.AllObjects.Where(o => o.active && o.transform.parent == Play.Player.transform).Select(o => o.name));
		host.Execute("key Space");
		host.Execute("key UpArrow");
		host.Wait(0.7f);
		Assert.Equal("chara_clip_run", Play.Clip("player_chara"));
		GameObject run = Host.FindAny("player_chara/chara_clip_run");
		host.Wait(0.4f);
		Assert.True(run.audio.isPlaying);
		// The run clip's sound stops on a Step with time scale 0 and plays again on the next Step
		// at 1.
		Time.timeScale = 0;
		host.Step();
		Assert.False(run.audio.isPlaying);
		Time.timeScale = 1;
		host.Step();
		Assert.True(run.audio.isPlaying);

		Play.Get<td_clip_manager>("player_chara").ActionAnimeClip("chara_clip_blink", "test");
		// The blink hides its renderer at 0.12 s, shows it again by 0.22 s, and hands back to the
		// run clip.
		host.Wait(0.12f);
		Assert.False(Host.FindAny("player_chara/chara_clip_blink").renderer.enabled);
		host.Wait(0.1f);
		Assert.True(Host.FindAny("player_chara/chara_clip_blink").renderer.enabled);
		host.Wait(1.5f);
		Assert.Equal("chara_clip_run", Play.Clip("player_chara"));

		Play.Get<td_clip_manager>("player_chara").ActionAnimeClip("ev_clip_wark_bag", "test");
		// The bag walk has offset (0, 0.5) at 3.1 s and hands on to ev_clip_wait_ed by 5.1 s.
		host.Wait(3.1f);
		Assert.Equal(new Vector2(0, 0.5f), Play.Offset(Host.FindAny("player_chara/ev_clip_wark_bag")));
		host.Wait(2);
		Assert.Equal("ev_clip_wait_ed", Play.Clip("player_chara"));

		// A lost coke shows dest_coke by 1.5 s. That child is gone 0.4 s later, so the bool
		// conversion of what FindAny returns is false.
		GameObject lost = Play.Spawn("lost_coke", new Vector3(0, 5, 20));
		host.Wait(1.5f);
		Assert.Equal("dest_coke", Play.Clip(lost.name));
		host.Wait(0.4f);
		Assert.False(Host.FindAny(lost.name + "/dest_coke"));
	}

	[Fact]
	public void Number_displays_draw_the_value_right_aligned_with_blank_cells()
	{
		Host host = Play.Load("main_title", "heigh_score_1=807");
		// Engine.LoadLevel builds the scene again without running Start, which waits for the next
		// Step. This lets left_fit be set before the display starts.
		Engine.LoadLevel("main_title");
		Play.Get<td_numberfont_manager>("hi_score_2").left_fit = true;
		host.Step();
		host.Execute("tap tap_04");
		host.Wait(0.3f);
		Transform display = Host.FindAny("hi_score_1").transform;
		GameObject[] digits = Engine.AllObjects.Where(o => o.transform.parent == display).ToArray();
		// Cells lie 3 apart towards −x. For 807 the digits fill three cells and the last two stay
		// blank at (1.875, 0.5). Digits up to 7 sit at x = digit × 0.125 on row 0, so 7 is at
		// 0.875.
		Assert.Equal(new[] { 0f, -3, -6, -9, -12 }, digits.Select(d => d.transform.localPosition.x));
		Assert.Equal(new[] { new Vector2(0.875f, 0), new Vector2(0, 0), new Vector2(1, 0.5f), new Vector2(1.875f, 0.5f), new Vector2(1.875f, 0.5f) }, digits.Select(Play.Offset));
		Assert.Equal(1, display.localScale.z);
		Transform fitted = Host.FindAny("hi_score_2").transform;
		// With left_fit the order is reversed, with positions from 12 down to 0.
		Assert.Equal(new[] { 12f, 9, 6, 3, 0 }, Engine.AllObjects.Where(o => o.transform.parent == fitted).Select(d => d.transform.localPosition.x));
		display.GetComponent<td_numberfont_manager>().number_value = -2.5f;
		host.Step();
		// For −2.5 the 5 and the 2 take offsets 0.625 and 0.25, and the other three cells show
		// blank.
		Assert.Equal(new[] { new Vector2(0.625f, 0), new Vector2(1.875f, 0.5f), new Vector2(0.25f, 0), new Vector2(1.875f, 0.5f), new Vector2(1.875f, 0.5f) }, digits.Select(Play.Offset));
	}

	[Fact]
	public void Scrolling_textures_move_by_their_rate_and_reset_at_one()
	{
		Host host = Play.Load("game_playing");
		GameObject road = Host.FindAny("road");
		host.Wait(1.5f);
		// At about 0.507 a second, 1.5 s gives 0.76 and 2.1 s would give about 1.06, which the
		// reset at 1 brings down to under 0.1.
		Assert.Equal(0.76f, Play.Offset(road).x, 2);
		host.Wait(0.6f);
		Assert.InRange(Play.Offset(road).x, 0, 0.1f);
	}

	[Fact]
	public void Small_behaviours_slide_expire_pop_pitch_and_start_the_game()
	{
		Host host = Play.Playing();
		GameObject sign = Play.Clones("start_sign").Single();
		host.Wait(0.4f);
		// The start sign is at x 48 at 0.4 s and has come to 0–6 by 1.5 s.
		Assert.Equal(48, sign.transform.position.x);
		host.Wait(1.1f);
		Assert.InRange(sign.transform.position.x, 0, 6);

		GameObject pop = Play.Spawn("hit_effect_2", new Vector3(0, 20, 0));
		GameObject sound = Play.Spawn("get_effect", new Vector3(0, 20, 0));
		host.Step();
		// On its first Step a pop gets an x velocity of 80–150 and a y velocity of 40–100, and a
		// pickup sound gets a pitch of 0.8–1.2. The pop is gone between 0.94 and 1 s.
		Assert.InRange(pop.rigidbody.velocity.x, 80, 150);
		Assert.InRange(pop.rigidbody.velocity.y, 40, 100);
		Assert.InRange(sound.audio.pitch, 0.8f, 1.2f);
		host.Wait(0.94f);
		Assert.True(pop);
		host.Wait(0.06f);
		Assert.False(pop);

		// A push_space_script on a new object starts game_playing on Space, which opens as event
		// 1.
		new GameObject("push").AddComponent<push_space_script>();
		host.Execute("key Space");
		host.Step();
		Assert.Equal("game_playing", Application.loadedLevelName);
		Assert.Equal(1, Play.Master_<event_master_script>().event_number);
	}
}
