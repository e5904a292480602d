/*
 * Drives the example game through the Play helpers and checks the numbers its rules produce: game
 * speed, high-score ranks, coke losses, hit tiers, lanes, the goal tally, digit displays, the car
 * book and the spawners. Each test loads a fresh scene with its own preferences file, so no state
 * carries over between tests. Spawners whose type name contains "rush" start disabled, and the
 * tests that need one enable it again. Tests that need a result the same frame call Host.Step or
 * Host.Wait, since many values change only when a frame runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Gathers the speeds that ChangeGameSpeed has to keep equal: the player's action speed, then
	/// four scroll speeds, then six clip frame speeds, which makes 1 + 4 + 6 = 11 values.
	/// </summary>
	static float[] ElevenSpeeds(speed_control_script speed)
	{
		var clips = new[] { speed.run_clip_obj, speed.blink_clip_obj, speed.runase_clip_obj, speed.blinkase_clip_obj, speed.runase2_clip_obj, speed.blinkase2_clip_obj };
		var scrolls = new[] { speed.road_obj, speed.bg_01_obj, speed.bg_02_obj, speed.bg_03_obj };
		return new[] { speed.chara_obj.GetComponent<player_move_script>().action_speed }
			.Concat(scrolls.Select(s => s.GetComponent<td_scroll_clip>().move_speed_x))
			.Concat(clips.Select(c => c.GetComponent<td_animation_clip>().frame_speed)).ToArray();
	}

	[Fact]
	public void ChangeGameSpeed_keeps_all_eleven_speeds_in_step_and_adds_never_under_one()
	{
		Play.Playing();
		var speed = Play.Master_<speed_control_script>();
		// OVER sets the speed outright, so all eleven values become 0.5.
		speed.ChangeGameSpeed(0.5f, "OVER");
		Assert.Equal(Enumerable.Repeat(0.5f, 11), ElevenSpeeds(speed));
		Assert.Equal(0.5f, speed.game_speed);
		speed.ChangeGameSpeed(1, "OVER");
		speed.ChangeGameSpeed(0.5f, "ADD");
		// Traced: 1 + 0.5 = 1.5, then 1.5 - 1 = 0.5, which the assertion expects held up at 1.
		speed.ChangeGameSpeed(-1, "ADD");
		Assert.Equal(1, speed.game_speed);
		Assert.Equal(Enumerable.Repeat(1f, 11), ElevenSpeeds(speed));
		speed.ChangeGameSpeed(2, "MULT");
		// 1 × 2 = 2; the assertion expects the 0.25 factor to leave the speed at 2.
		speed.ChangeGameSpeed(0.25f, "MULT");
		Assert.Equal(2, speed.game_speed);
		Assert.Equal(Enumerable.Repeat(2f, 11), ElevenSpeeds(speed));
	}

	[Fact]
	public void HiScoreSave_ranks_a_new_score_below_its_equals_and_drops_the_tenth()
	{
		// Fills all ten ranks, from 3000 down to 500.
		Play.Playing(true, Enumerable.Range(1, 10).Select(i => "heigh_score_" + i + "=" + new[] { 3000, 2500, 2000, 1500, 1000, 900, 800, 700, 600, 500 }[i - 1]).ToArray());
		var events = Play.Master_<event_master_script>();
		events.HiScoreSave(3500);
		events.HiScoreSave(2000);
		events.HiScoreSave(950);
		// 3500 goes in first and pushes out 500, 2000 goes in after the 2000 already there, and
		// 950 goes in between 1000 and 900. Each insert drops the last entry, and 100 ranks below
		// every score, so it is not kept.
		events.HiScoreSave(100);
		Assert.Equal(new[] { 3500, 3000, 2500, 2000, 2000, 1500, 1000, 950, 900, 800 }, Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("heigh_score_" + i)));
		// Reloading keeps the preferences file, so this shows the ranks were saved and not only
		// held in memory.
		Play.Reload("game_playing");
		Assert.Equal(950, PlayerPrefs.GetInt("heigh_score_8"));
	}

	[Fact]
	public void LoseCoke_halves_or_takes_away_never_under_zero_and_drops_nothing_when_empty()
	{
		Host host = Play.Playing();
		var score = Play.Master_<scoer_cont_script>();
		for (int i = 0; i < 7; i++)
			score.GetCoke(0);
		// A zero amount halves the count: 7 becomes 3 and 4 lost_coke clones appear, each set to
		// act at random.
		score.LoseCoke(0);
		Assert.Equal(3, score.coke_number);
		Assert.Equal(4, Play.Clones("lost_coke").Length);
		Assert.All(Play.Clones("lost_coke"), c => Assert.True(c.GetComponent<drop_coke_script>().random_act));
		// Losing 5 from 3 stops at 0; five clones are expected in all.
		score.LoseCoke(5);
		Assert.Equal(0, score.coke_number);
		Assert.Equal(5, Play.Clones("lost_coke").Length);
		// At zero cokes there is nothing to drop, so the clone count stays at five.
		score.LoseCoke(1);
		Assert.Equal(5, Play.Clones("lost_coke").Length);
		Assert.Equal("0本", score.coke_counter.text);
		host.Step();
		Assert.Equal(0, Play.Get<td_numberfont_manager>("coke_count_text").number_value);
	}

	/// <summary>
	/// Spawns the car far off at x = 100 and calls the trigger directly, so no physics step is
	/// needed. Returns the clip the player shows after the hit.
	/// </summary>
	static string Hit(float force, bool maxDamage = false)
	{
		var player = Play.Get<player_move_script>("player_chara");
		GameObject car = Play.Spawn("enemy_1", new Vector3(100, 2, 0));
		car.GetComponent<move_power_script>().my_forse = force;
		car.GetComponent<move_power_script>().max_damage = maxDamage;
		player.OnTriggerEnter(car.collider);
		return Play.Clip("player_chara");
	}

	/// <summary>
	/// Puts the player back into a plain running state at a known speed before each hit, so the
	/// hits don't depend on each other.
	/// </summary>
	static void Ready(float speed)
	{
		Play.Get<player_move_script>("player_chara").moving = false;
		Play.Get<td_clip_manager>("player_chara").ActionAnimeClip("chara_clip_run", "test");
		Play.Master_<speed_control_script>().ChangeGameSpeed(speed, "OVER");
	}

	[Fact]
	public void Hits_fall_into_tiers_by_force_and_miss_a_hopping_or_blinking_player()
	{
		Host host = Play.Playing();
		var speed = Play.Master_<speed_control_script>();
		var score = Play.Master_<scoer_cont_script>();
		for (int i = 0; i < 8; i++)
			score.GetCoke(0);
		Ready(2);
		// Force 29.5 at speed 2 gives a turn and a 0.15 drop, to 1.85.
		Assert.Equal("chara_clip_turn", Hit(29.5f));
		Assert.Equal(1.85f, speed.game_speed, 3);
		Ready(1);
		// At speed 1 the same kind of drop is expected to leave the speed at 1.
		Hit(20);
		Assert.Equal(1, speed.game_speed);
		Ready(2);
		// Force 50 is the damage tier: speed falls by 0.4 and one coke is lost, 8 → 7.
		Assert.Equal("chara_clip_dammage", Hit(50));
		Assert.Equal(1.6f, speed.game_speed, 3);
		Assert.Equal(7, score.coke_number);
		Ready(2);
		Assert.Equal("chara_clip_dammage", Hit(0));
		Assert.Equal(6, score.coke_number);
		Ready(2);
		// max_damage overrides a low force: petan, and cokes halve, 6 → 3.
		Assert.Equal("chara_clip_petan", Hit(10, true));
		Assert.Equal(3, score.coke_number);
		Ready(2);
		// Above 50 the player goes flat: speed 0 and cokes 3 → 1. The fancar script counts all six
		// hits.
		Assert.Equal("chara_clip_petan", Hit(50.5f));
		Assert.Equal(0, speed.game_speed);
		Assert.Equal(1, score.coke_number);
		Assert.Equal(6, Play.Master_<fancar_rush_script>().all_dmage_count);
		// After the flattening, a jump while blinking follows, and the speed comes back to 1.
		host.Wait(1.8f);
		Assert.Equal("chara_clip_blinkjump", Play.Clip("player_chara"));
		Assert.Equal(1, speed.game_speed);
		host.Wait(0.7f);
		Assert.Equal("chara_clip_blink", Play.Clip("player_chara"));
		Assert.InRange(Play.Player.transform.position.x, -0.5f, 0);

		// A blinking player takes no hit, and neither does one that is moving between lanes.
		Assert.Equal("chara_clip_blink", Hit(40));
		Ready(2);
		Play.Get<player_move_script>("player_chara").moving = true;
		Assert.Equal("chara_clip_run", Hit(40));
		Assert.Equal(2, speed.game_speed);
		Assert.Equal(1, score.coke_number);
	}

	[Fact]
	public void Hops_stop_at_the_edge_lanes()
	{
		Host host = Play.Playing();
		Transform player = Play.Player.transform;
		player.position = new Vector3(0, 0, 3);
		// Lanes are 3 apart, so one hop up from z = 3 lands on the top lane at 6.
		host.Execute("key UpArrow");
		host.Wait(0.8f);
		Assert.Equal(6, player.position.z);
		host.Execute("key UpArrow");
		// At the top lane the key does not start a hop.
		Assert.False(Play.Get<player_move_script>("player_chara").moving);
		host.Wait(0.6f);
		Assert.Equal(6, player.position.z);
		player.position = new Vector3(0, 0, -6);
		host.Execute("key DownArrow");
		host.Wait(0.6f);
		Assert.Equal(-6, player.position.z);
	}

	/// <summary>
	/// Sets the cokes and the clock, zeroes the distance to reach the goal, then waits out the
	/// tally. heigh_score_10 = 1 lets any saved score show up in the ranks.
	/// </summary>
	static Host Goal(int cokes, float time)
	{
		Host host = Play.Playing(true, "heigh_score_10=1");
		for (int i = 0; i < cokes; i++)
			Play.Master_<scoer_cont_script>().GetCoke(0);
		Play.Master_<speed_control_script>().time_value_float = time;
		host.Step();
		Play.Master_<speed_control_script>().distance_value = 0;
		host.Execute("touch");
		host.Wait(5.6f);
		return host;
	}

	[Fact]
	public void The_tally_ends_in_game_over_under_ten_cokes_and_pays_time_in_five_second_steps()
	{
		Host host = Goal(9, 23);
		var events = Play.Master_<event_master_script>();
		// Nine cokes: 450 points. The time stays unpaid, and the run ends in event 5 with one
		// over_sign and no score saved.
		Assert.Equal("450点", events.res_scor_cont.text);
		Assert.Equal("23秒", events.res_time_cont.text);
		host.Wait(2.6f);
		Assert.Equal(5, events.event_number);
		Assert.Single(Play.Clones("over_sign"));
		Assert.Equal(1, PlayerPrefs.GetInt("heigh_score_10"));

		host = Goal(10, 23);
		events = Play.Master_<event_master_script>();
		// Ten cokes: the 23 seconds are paid into 650 points, the clock reads 0, the score ranks
		// first, and event 4 follows.
		Assert.Equal("650点", events.res_scor_cont.text);
		Assert.Equal("0秒", events.res_time_cont.text);
		Assert.Equal(650, PlayerPrefs.GetInt("heigh_score_1"));
		host.Wait(1.2f);
		Assert.Equal(4, events.event_number);
	}

	[Fact]
	public void Number_displays_fill_with_zeros_or_blanks_and_clear_digits_a_shorter_number_leaves()
	{
		Host host = Play.Load("zukan_view");
		host.Execute("tap arrow_mark_r");
		host.Wait(0.6f);
		Transform index = Host.FindAny("index_number").transform;
		// Compares the texture offset of each digit child of the display, in object order.
		Assert.Equal(new[] { new Vector2(0.125f, 0), Vector2.zero }, Engine.AllObjects.Where(o => o.transform.parent == index).Select(Play.Offset));

		host = Play.Playing();
		host.Step();
		Transform clock = Host.FindAny("time_count_text").transform;
		Assert.Equal(new[] { Vector2.zero, new Vector2(0.375f, 0), new Vector2(0.125f, 0) }, Engine.AllObjects.Where(o => o.transform.parent == clock).Select(Play.Offset));
		Play.Master_<speed_control_script>().time_value_float = 42;
		host.Wait(0.04f);
		// Setting the clock to 42 has to change the digit offsets, and the third digit is expected
		// at (1.875, 0.5).
		Assert.Equal(new[] { new Vector2(0.25f, 0), new Vector2(0.5f, 0), new Vector2(1.875f, 0.5f) }, Engine.AllObjects.Where(o => o.transform.parent == clock).Select(Play.Offset));
	}

	[Fact]
	public void The_book_wraps_at_both_ends_and_shows_a_new_car_mark_once()
	{
		// car_31 = 10 marks car 31 as newly found, so the new mark is expected on that car's first
		// view only.
		Host host = Play.Load("zukan_view", "car_31=10");
		var book = Play.Get<zukan_gui_script>("master");
		GameObject mark = Play.Clones("new_mark").Single();
		string[] taps = { "arrow_mark_r", "arrow_mark_l", "arrow_mark_r", "arrow_mark_l" };
		int[] cars = { 0, 31, 0, 31 };
		// A y of 20 keeps the mark off the page; 5.7 shows it.
		float[] marks = { 20, 5.7f, 20, 20 };
		for (int i = 0; i < taps.Length; i++)
		{
			host.Execute("tap " + taps[i]);
			Assert.Equal(cars[i], book.car_view_count);
			Assert.Equal(marks[i], mark.transform.position.y, 3);
			host.Wait(0.5f);
			// Sixteen cars fit on a row, and integer division picks the row: car 0 gives 9.9, and
			// car 31 gives 9.9 - 1.5 × 1 = 8.4.
			Assert.Equal(9.9f - 1.5f * (cars[i] / 16), Play.Position("encount_chek_" + cars[i]).y, 3);
		}
		// Viewing the car clears the new flag, from 10 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("car_31"));
		Assert.Equal("car_comment_31", Play.Clip("comment_text"));
		Assert.Single(Engine.AllObjects, o => o.name.StartsWith("book_car_") && o.name.EndsWith("(Clone)"));
	}

	[Fact]
	public void New_cars_skip_out1_and_out2_and_mark_a_car_only_once()
	{
		// Captures Console.Error, so that errors logged during spawning fail the test; the finally
		// puts the old writer back.
		var errors = new StringWriter();
		TextWriter before = System.Console.Error;
		System.Console.SetError(errors);
		try
		{
			Host host = Play.Playing(true, "car_1=1");
			Play.Spawn("enemy_out1", new Vector3(8, 2, 0));
			Play.Spawn("enemy_out2", new Vector3(8, 2, 3));
			// enemy_out1, enemy_out2 and an enemy_2 that car_1 = 1 already records add no icon.
			Play.Spawn("enemy_2", new Vector3(8, 2, -3));
			host.Step();
			Assert.Empty(Play.Clones("new_car_icon"));
			Play.Spawn("enemy_9", new Vector3(8, 2, 6));
			host.Step();
			// A second enemy_9 adds no second icon; car_8 is expected to be marked 10.
			Play.Spawn("enemy_9", new Vector3(8, 2, 6));
			host.Step();
			Assert.Single(Play.Clones("new_car_icon"));
			Assert.Equal(10, PlayerPrefs.GetInt("car_8"));
			Assert.Equal("", errors.ToString());
		}
		finally
		{
			System.Console.SetError(before);
		}
	}

	[Fact]
	public void Funny_cars_come_for_clean_stretches_only()
	{
		Host host = Play.Playing();
		var funny = Play.Master_<fancar_rush_script>();
		var speed = Play.Master_<speed_control_script>();
		funny.enabled = true;
		speed.distance_value = 150;
		host.Step();
		funny.all_dmage_count = 1;
		speed.distance_value = 100;
		host.Step();
		speed.distance_value = 50;
		host.Step();
		// Range(25, 5) counts enemy_25 to enemy_29: one each of 25 and 29, after the stretches at
		// 150 and 50, and none while the damage count is 1.
		Assert.Equal(new[] { 1, 0, 0, 0, 1 }, Enumerable.Range(25, 5).Select(n => Play.Clones("enemy_" + n).Length));
	}

	[Fact]
	public void Team_rushes_pick_their_pattern_by_speed_and_rush_modes_time_out()
	{
		Host host = Play.Playing();
		var team = Play.Master_<team_rush_script>();
		var cars = Play.Master_<car_rush_script>();
		team.enabled = true;
		// A near-zero timer makes the team spawn on the next step.
		team.enemy_timer = 0.01f;
		host.Step();
		Assert.Equal(0, cars.rush_mode);
		Assert.Single(Play.Clones("enemy_9"));
		// At 2.7 the team switches the car rush to mode 2 for 13 seconds.
		Play.Master_<speed_control_script>().ChangeGameSpeed(2.7f, "OVER");
		team.enemy_timer = 0.01f;
		host.Step();
		Assert.Equal(2, cars.rush_mode);
		Assert.Equal(13, cars.mode_timer);
		Assert.Single(Play.Clones("enemy_out2"));
		cars.enabled = true;
		// Once the car rush script is running again, its mode timer runs down and the mode returns
		// to 0.
		host.Wait(13);
		Assert.Equal(0, cars.rush_mode);
	}
}
