/*
 * Builds each scene in code when the engine asks for it by name. Build first makes a fresh,
 * inactive "prefabs" holder and forgets the digit prefab, then a per-scene method creates the
 * objects and writes them into the script fields. Obj places objects in world coordinates, and
 * Prefab puts them under the holder. Clip, Once and Lingual make sprite clips as children of an
 * object, and Manager gathers whichever clip children exist when it is called, so it must run
 * after all of that object's clips. Some fields are filled afterwards by looking up objects with
 * Host.FindAny, so those objects must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Builds the four scenes that the scripts name, in code, as the engine would load them:
/// the objects, names, tags, fields and prefabs that the scripts look up or use. Art is a blank
/// placeholder texture and sound a named AudioClip. Prefabs sit under an inactive holder.</summary>
public static class Scenes
{
	/// <summary>
	/// The holder for the current scene's prefabs; each Build replaces it.
	/// </summary>
	static GameObject prefabs;

	public static void Build(string name)
	{
		// A new holder is made on every load. digitPrefab is cleared so that the first Number call
		// in this scene makes its own digit prefab under this holder instead of reusing one from
		// an earlier scene.
		prefabs = Obj("prefabs", 0, 0, 0);
		digitPrefab = null;
		prefabs.active = false;
		switch (name)
		{
			case "title": Title(); break;
			case "main_title": MainTitle(); break;
			case "zukan_view": Zukan(); break;
			case "game_playing": GamePlaying(); break;
			// An unknown name throws after the holder has already been created.
			default: throw new ArgumentException("no scene named " + name);
		}
	}

	// --- building blocks ---

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		// Parenting happens before the position is set, so x, y and z are world coordinates
		// whatever the parent's position.
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Prefab(string name)
	{
		return Obj(name, 0, 0, 0, prefabs);
	}

	/// <summary>
	/// Size is in unscaled units; BoxCollider bounds are later multiplied by the object's scale.
	/// </summary>
	static BoxCollider Box(GameObject go, float width, float height, float depth, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}

	static Rigidbody Body(GameObject go)
	{
		var body = go.AddComponent<Rigidbody>();
		// Gravity is turned off for every body made here. The player's Rigidbody is added directly
		// and keeps its default.
		body.useGravity = false;
		return body;
	}

	static AudioSource Audio(GameObject go, string clip = null)
	{
		var audio = go.AddComponent<AudioSource>();
		if (clip != null)
			audio.clip = new AudioClip(clip);
		return audio;
	}

	static TextMesh Text(string name, float x, float y, float z, GameObject parent = null)
	{
		return Obj(name, x, y, z, parent).AddComponent<TextMesh>();
	}

	/// <summary>A sprite clip of frames cells (128 px square, columns a row) under its manager.</summary>
	static td_animation_clip Clip(GameObject manager, string name, int frames, float seconds, int columns = 0)
	{
		// Columns default to the frame count, giving a single row. Rows round up: 5 frames in 3
		// columns need (5+2)/3 = 2 rows, a 384×256 sheet.
		columns = columns > 0 ? columns : frames;
		int rows = (frames + columns - 1) / columns;
		GameObject go = Obj(name, 0, 0, 0, manager);
		// Obj placed the clip at the world origin; resetting the local position puts it on its
		// manager.
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<Renderer>();
		var clip = go.AddComponent<td_animation_clip>();
		clip.root_obj = manager;
		clip.texture_file = new Texture2D(128 * columns, 128 * rows);
		clip.texture_file.name = name;
		clip.x_splits = columns;
		clip.y_splits = rows;
		clip.cell_width = 128;
		clip.cell_height = 128;
		// Every frame of the clip gets the same duration.
		clip.frame_seconds = Enumerable.Repeat(seconds, frames).ToArray();
		return clip;
	}

	/// <summary>A clip whose EN picture (sub_texture_file) is shown when the language is EN.</summary>
	static td_animation_clip Lingual(td_animation_clip clip)
	{
		clip.switch_extur = true;
		// The EN sheet has the same size as the main sheet, and its name gets the suffix "_en".
		clip.sub_texture_file = new Texture2D(clip.texture_file.width, clip.texture_file.height);
		clip.sub_texture_file.name = clip.texture_file.name + "_en";
		return clip;
	}

	/// <summary>A clip that plays once and stays on its last frame, or hands on to next.</summary>
	static td_animation_clip Once(GameObject manager, string name, int frames, float seconds, string next = null, int columns = 0)
	{
		td_animation_clip clip = Clip(manager, name, frames, seconds, columns);
		clip.loop_play = false;
		// Auto-advance is on only when a next clip name is given.
		clip.auto_next_clip = next != null;
		clip.next_clip_name = next;
		return clip;
	}

	/// <summary>The manager of the clips under go; the first clip is the one shown.</summary>
	static td_clip_manager Manager(GameObject go)
	{
		var manager = go.AddComponent<td_clip_manager>();
		// Collects the clip children that exist now, in AllObjects order. With no clip child,
		// indexing the first one throws IndexOutOfRangeException.
		manager.has_crips = ClipChildren(go);
		manager.now_plaing_clip = manager.has_crips[0];
		return manager;
	}

	static GameObject[] ClipChildren(GameObject go)
	{
		// Only direct children that carry a td_animation_clip count, so plain children such as hit
		// boxes are skipped.
		return Engine.AllObjects.Where(o => o.transform.parent == go.transform && o.GetComponent<td_animation_clip>() != null).ToArray();
	}

	static GameObject digitPrefab;

	/// <summary>A number display of digits cells drawn from the number sheet (cell 15 is blank).</summary>
	static td_numberfont_manager Number(string name, float x, float y, float z, int digits, GameObject parent = null)
	{
		// One digit prefab is made lazily per scene and shared by every number display in it. An
		// 8×2 grid of 64 px cells exactly fills the 512×128 sheet.
		if (digitPrefab == null)
		{
			digitPrefab = Prefab("number_font");
			digitPrefab.AddComponent<Renderer>();
			var font = digitPrefab.AddComponent<td_nouber_font>();
			font.texture_file = new Texture2D(512, 128);
			font.x_splits = 8;
			font.y_splits = 2;
			font.cell_width = 64;
			font.cell_height = 64;
		}
		var display = Obj(name, x, y, z, parent).AddComponent<td_numberfont_manager>();
		display.max_digits = digits;
		display.number_obj = digitPrefab;
		return display;
	}

	/// <summary>
	/// The camera gets a gui_tap_script pointing at the scene's master; Host.Tap later finds this
	/// camera through that script.
	/// </summary>
	static GameObject TapCamera(string name, float x, float y, float z, float size, GameObject master)
	{
		GameObject go = Obj(name, x, y, z);
		go.AddComponent<Camera>().orthographicSize = size;
		go.AddComponent<gui_tap_script>().scene_mastor = master;
		return go;
	}

	// --- title ---

	static void Title()
	{
		GameObject master = Obj("master", 0, 0, 0);
		var title = master.AddComponent<title_script>();
		// The save script gets the same car count of 32 that the book and the new-car sensor use.
		master.AddComponent<save_deta_script>().max_car_number = 32;
		title.rogo_obj = Obj("logo", -7.889f, 2, 0);
		title.rogo_obj.AddComponent<title_move_script>().move_speed = 4;
		title.keroko_obj = Obj("keroko", -12, -2, 0);
		title.keroko_obj.AddComponent<title_keroko_script>().move_speed = 3;
		title.black_out = Obj("black_out", 0, 0, -1);
		// The black-out object starts inactive.
		title.black_out.active = false;
		title.rogo_timer = 6;
		// A 34×20 box behind everything at z 5. Its height matches the tap camera's view height of
		// 2 × 10, so a tap anywhere in view hits something.
		Box(Obj("pre_bg", 0, 0, 5), 34, 20, 1);
		TapCamera("title_camera", 0, 0, -10, 10, master);
	}

	// --- main_title ---

	static void MainTitle()
	{
		GameObject master = Obj("master", 0, 0, 0);
		var menu = master.AddComponent<main_title_script>();
		Audio(master);
		menu.title_camera = TapCamera("title_camera", 0, 0, -10, 10, master);
		// Parented to the camera object, but Obj still places it at world (-12, 8, 0).
		Box(Obj("back_buttom", -12, 8, 0, menu.title_camera), 3, 2, 1);
		var buttons = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			string name = "tap_0" + (i + 1);
			// Buttons tap_01 to tap_04 sit at x = -9, -3, 3 and 9, six units apart.
			buttons[i] = Obj(name, -9 + 6 * i, -6, 0);
			Box(buttons[i], 4, 2, 1);
			// The up clip is created before the down clip, so it is listed first and shown first.
			Lingual(Clip(buttons[i], name + "_up", 1, 0.1f));
			Lingual(Clip(buttons[i], name + "_down", 1, 0.1f));
			Manager(buttons[i]);
		}
		menu.button_01 = buttons[0];
		menu.button_02 = buttons[1];
		menu.button_03 = buttons[2];
		menu.button_04 = buttons[3];

		// The board is at y 50, beyond the top edge of a camera at y 0 with size 10, which sees y
		// -10 to 10.
		menu.hi_score_boad = Obj("hi_score_boad", 0, 50, 0);
		var board = menu.hi_score_boad.AddComponent<hi_score_script>();
		var slots = new GameObject[10];
		for (int i = 0; i < 10; i++)
			slots[i] = Number("hi_score_" + (i + 1), 4, 57 - 1.5f * i, 0, 5, menu.hi_score_boad).gameObject;
		board.score_1st = slots[0]; board.score_2nd = slots[1]; board.score_3rd = slots[2]; board.score_4th = slots[3]; board.score_5th = slots[4];
		board.score_6th = slots[5]; board.score_7th = slots[6]; board.score_8th = slots[7]; board.score_9th = slots[8]; board.score_10th = slots[9];

		menu.lang_switch = Obj("lang_switch", 0, -50, 0);
		// Both language clips carry a hit box; the jp2en clip is made first, so it is listed
		// first.
		Box(Clip(menu.lang_switch, "laguage_jp2en", 1, 0.1f).gameObject, 8, 3, 1);
		Box(Clip(menu.lang_switch, "laguage_en2jp", 1, 0.1f).gameObject, 8, 3, 1);
		Manager(menu.lang_switch);

		menu.end_messe = Obj("end_messe", 0, -72, 0);
		// Two-frame clips with no next clip: each stays on its last frame after playing.
		Once(menu.end_messe, "end_messe_no", 2, 0.1f);
		Once(menu.end_messe, "end_messe_yes", 2, 0.1f);
		Manager(menu.end_messe);
		// The yes and no hit boxes are separate objects outside end_messe, 7 units below it.
		Box(Obj("yes_buttom", -4, -79, 0), 4, 2, 1);
		Box(Obj("no_buttom", 4, -79, 0), 4, 2, 1);
		menu.tap_sound = new AudioClip("tap_sound");
		menu.start_sound = new AudioClip("start_sound");
	}

	// --- zukan_view ---

	static void Zukan()
	{
		GameObject master = Obj("master", 0, 0, 0);
		var book = master.AddComponent<zukan_gui_script>();
		Audio(master);
		book.max_car_number = 32;
		// Thirty-two book car prefabs, book_car_0 to book_car_31, one per car number up to
		// max_car_number.
		book.car_object = new GameObject[32];
		for (int i = 0; i < 32; i++)
			book.car_object[i] = Prefab("book_car_" + i);
		book.unknown_car_obj = Prefab("unknown_car");
		book.title_rogo = Prefab("zukan_title");
		book.entitle_rogo = Prefab("zukan_entitle");

		book.encount_chek = Prefab("encount_chek");
		Box(book.encount_chek, 1.2f, 1.2f, 1);
		Audio(book.encount_chek, "chek_sound");
		// The unknown clip is made first, so it is the one shown when the manager is built.
		Clip(book.encount_chek, "unknown", 1, 0.1f);
		Clip(book.encount_chek, "known", 1, 0.1f);
		Manager(book.encount_chek);
		book.new_mark = Prefab("new_mark");

		book.index_number = Number("index_number", -9, 5, -1, 2).gameObject;
		book.index_number.GetComponent<td_numberfont_manager>().puton_zeros = true;
		book.speak_chara = Obj("speak_chara", -11, -5, -1);
		Clip(book.speak_chara, "zukan_speak_1", 2, 0.2f);
		Clip(book.speak_chara, "zukan_speak_2", 2, 0.2f);
		Manager(book.speak_chara);
		book.comment_text_obj = Obj("comment_text", 2, -5, -1);
		Clip(book.comment_text_obj, "no_comment", 1, 0.1f);
		Clip(book.comment_text_obj, "car_nuknown", 1, 0.1f);
		// Thirty-two language-switching comment clips follow the two plain ones, making 34 clips
		// under one manager.
		for (int i = 0; i < 32; i++)
			Lingual(Clip(book.comment_text_obj, "car_comment_" + i, 1, 0.1f));
		Manager(book.comment_text_obj);

		book.arrow_left_crip = Obj("arrow_left", -12, 2.3f, -1);
		Clip(book.arrow_left_crip, "left_arrow_up", 1, 0.1f);
		// The pressed arrow plays two frames and then hands back to its up clip.
		Once(book.arrow_left_crip, "left_arrow_down", 2, 0.1f, "left_arrow_up").return_top = true;
		Manager(book.arrow_left_crip);
		book.arrow_right_crip = Obj("arrow_right", 12, 2.3f, -1);
		Clip(book.arrow_right_crip, "right_arrow_up", 1, 0.1f);
		Once(book.arrow_right_crip, "right_arrow_down", 2, 0.1f, "right_arrow_up").return_top = true;
		Manager(book.arrow_right_crip);
		// The arrow clips have no collider; these separate boxes at the same positions take the
		// taps.
		Box(Obj("arrow_mark_l", -12, 2.3f, -1), 2, 2, 1);
		Box(Obj("arrow_mark_r", 12, 2.3f, -1), 2, 2, 1);
		Box(Obj("back_buttom", -12, -7, -1), 3, 2, 1);

		// At y 25 the reward picture is outside the book camera's view, which runs from y -8 to 12
		// (centre 2, size 10).
		book.gohoubi_img = Obj("gohoubi", 0, 25, -5);
		Box(book.gohoubi_img, 16, 10, 1);
		book.tap_sound = new AudioClip("tap_sound");
		book.hogoubi_sound = new AudioClip("hogoubi_sound");
		TapCamera("zukan_camera", 0, 2, -10, 10, master);
	}

	// --- game_playing ---

	static GameObject Effect(string name, float life)
	{
		GameObject go = Prefab(name);
		// The timer_end_script is given a lifetime in seconds.
		go.AddComponent<timer_end_script>().LifeLimit = life;
		return go;
	}

	static GameObject Sign(string name)
	{
		GameObject go = Prefab(name);
		var move = go.AddComponent<messeage_move_script>();
		// Every sign gets the same movement settings, including a horizontal travel of 46 units.
		move.start_direi = 0.5f;
		move.moving_time = 1;
		move.on_parabolic = 3;
		move.moving_dist_x = 46;
		return go;
	}

	/// <summary>An enemy car named enemy_id: a trigger with a body that move_power_script drives,
	/// and a FrontHit trigger reaching ahead of it.</summary>
	static GameObject Car(string id, float force, bool maxDamage = false, bool drift = false)
	{
		GameObject car = Prefab("enemy_" + id);
		car.tag = "Enemy";
		// A trigger box, so Physics reports overlaps with the player and with item and line
		// triggers.
		Box(car, 3, 1.6f, 1.6f, true);
		Body(car);
		var power = car.AddComponent<move_power_script>();
		power.my_forse = force;
		power.on_rilative = true;
		power.max_damage = maxDamage;
		power.z_pos_move = drift;
		car.AddComponent<timer_end_script>().LifeLimit = 8;
		// The FrontHit box is centred 5 units toward -x and is 7 wide, so it covers local x -8.5
		// to -1.5, just ahead of the car's own box at -1.5 to 1.5. Physics skips pairs with the
		// same root, so the car and its own front box never trigger each other.
		GameObject front = Obj("front_hit", 0, 0, 0, car);
		front.tag = "FrontHit";
		front.transform.localPosition = new Vector3(-5, 0, 0);
		Box(front, 7, 1.6f, 1.6f, true);
		return car;
	}

	static GameObject Item(string name, int score, GameObject effect)
	{
		GameObject item = Prefab(name);
		Box(item, 1, 1, 1, true);
		Body(item);
		// Items are driven toward -x with a force of -7.
		item.AddComponent<move_power_script>().my_forse = -7;
		var gain = item.AddComponent<item_gain_script>();
		gain.add_scoer = score;
		gain.get_effect = effect;
		item.AddComponent<timer_end_script>().LifeLimit = 8;
		return item;
	}

	static void GamePlaying()
	{
		GameObject master = Obj("game_mastar", 0, 0, 0);
		var speed = master.AddComponent<speed_control_script>();
		var events = master.AddComponent<event_master_script>();
		var cars = master.AddComponent<car_rush_script>();
		var coaqu = master.AddComponent<coaqu_rush_script>();
		var cokes = master.AddComponent<coke_rush_script>();
		var fancars = master.AddComponent<fancar_rush_script>();
		var giri = master.AddComponent<giri_rush_script>();
		var items = master.AddComponent<item_rush_script>();
		var team = master.AddComponent<team_rush_script>();
		var score = master.AddComponent<scoer_cont_script>();
		Audio(master);

		// Effects, signs and pieces that the scripts instantiate.
		GameObject getEffect = Effect("get_effect", 1);
		var pitch = getEffect.AddComponent<randm_pich>();
		// The pickup effect's sound is marked as playing from the start, and randm_pich varies its
		// pitch between 0.8 and 1.2.
		Audio(getEffect, "get_sound").isPlaying = true;
		pitch.MinPich = 0.8f;
		pitch.MaxPich = 1.2f;
		GameObject coke = Item("item_coke", 5, getEffect);
		coke.GetComponent<item_gain_script>().is_coke = true;
		GameObject aque = Item("item_aque", 10, getEffect);
		aque.GetComponent<item_gain_script>().is_aque = true;
		GameObject spri = Item("item_spri", 10, getEffect);
		spri.GetComponent<item_gain_script>().is_spri = true;

		// Enemy cars enemy_1 … enemy_32 (car_0 … car_31 of the book) and the two not in it.
		float[] forces = { -22, -24, -26, -45, -30, -48, -65, -70, -22, -24, -22, -30, -45, -25, -35, -45, -28,
			-23, -27, -40, -46, -25, -33, -44, -18, -20, -38, -42, -55, -40, -40, -20 };
		// The array has 33 slots, so car number n is stored at index n and slot 0 stays empty.
		var enemies = new GameObject[33];
		for (int n = 1; n <= 32; n++)
			enemies[n] = Car(n.ToString(), forces[n - 1], n == 30 || n == 31, n >= 14 && n <= 17);
		enemies[32].AddComponent<coke_drop_script>().item_obj = coke;
		// Prefabs are shared between spawners: cars 7 and 8 are in the first and third car lists,
		// and cars 12 and 13 are in both the car and team lists.
		cars.enemy_obj = new[] { enemies[1], enemies[2], enemies[3], enemies[4], enemies[5], enemies[6], enemies[7], enemies[8], enemies[30], enemies[31], enemies[32] };
		cars.enemy_2nd_obj = new[] { enemies[12], enemies[13] };
		cars.enemy_3rd_obj = new[] { enemies[7], enemies[8] };
		team.enemy_obj = new[] { enemies[9], enemies[10], enemies[11] };
		team.enemy_2nd_obj = new[] { enemies[12], enemies[13] };
		// Two more cars, enemy_out1 and enemy_out2, exist only in this list and are outside the
		// numbered set.
		team.enemy_3rd_obj = new[] { Car("out1", -40), Car("out2", -60, true) };
		team.alert_obj = Effect("alert", 2);
		team.alert2_obj = Effect("alert_side", 2);
		team.enemy_timer = 20;
		giri.enemy_obj = new[] { enemies[14], enemies[15], enemies[16], enemies[17] };
		giri.enemy_timer = 3;
		coaqu.co_enemy_obj = new[] { enemies[18], enemies[19], enemies[20], enemies[21] };
		coaqu.aq_enemy_obj = new[] { enemies[22], enemies[23], enemies[24] };
		coaqu.enemy_timer = 3;
		coaqu.enemy_timer2 = 3;
		fancars.enemy_obj = new[] { enemies[25], enemies[26], enemies[27], enemies[28], enemies[29] };
		items.item_obj = new[] { aque, spri };
		cokes.coke_obj = coke;

		// The player and its clips; six of them are speed_control's.
		GameObject player = Obj("player_chara", -15, 0, 0);
		player.tag = "Player";
		// Raising the centre by 1 makes the 2-tall box span y 0 to 2 above the player's position.
		Box(player, 1, 2, 1).center = new Vector3(0, 1, 0);
		player.AddComponent<Rigidbody>();
		var move = player.AddComponent<player_move_script>();
		move.event_animeition = true;
		move.jump_dist = 1.5f;
		move.dammage_dist = -1.5f;
		move.nier_timer = 0.8f;
		move.hit_effect = Effect("hit_effect", 1);
		move.hit_effect_1 = Effect("hit_effect_1", 1);
		move.hit_effect_2 = Effect("hit_effect_2", 1);
		Body(move.hit_effect_2);
		move.hit_effect_2.AddComponent<pop_ase_script>();
		move.nier_effect = Effect("nier_effect", 1);
		move.arrat_effect = Prefab("arrat_effect");
		// The walk clip is created first, so it is what the player shows when the manager is
		// built.
		Clip(player, "ev_clip_wark", 4, 0.15f);
		td_animation_clip run = Clip(player, "chara_clip_run", 4, 0.1f);
		run.on_sound = true;
		run.sound_span = 0.4f;
		Audio(run.gameObject, "run_step");
		Once(player, "chara_clip_jump", 4, 0.14f, "chara_clip_run");
		Once(player, "chara_clip_girijump", 3, 0.1f, "chara_clip_run");
		Once(player, "chara_clip_blinkjump", 4, 0.14f, "chara_clip_blink");
		Once(player, "chara_clip_turn", 4, 0.3f, "chara_clip_run");
		Once(player, "chara_clip_dammage", 4, 0.325f, "chara_clip_run");
		Once(player, "chara_clip_petan", 4, 0.42f);
		foreach (string blink in new[] { "chara_clip_blink", "chara_clip_blinkase", "chara_clip_blinkase2" })
		{
			td_animation_clip clip = Clip(player, blink, 4, 0.1f);
			clip.blinking_play = true;
			clip.blink_span = 0.1f;
			clip.set_timeout = true;
			clip.onece_timer = 1.5f;
			clip.auto_next_clip = true;
			clip.next_clip_name = "chara_clip_run";
		}
		Clip(player, "chara_clip_runase", 4, 0.1f);
		Clip(player, "chara_clip_runase2", 4, 0.1f);
		Clip(player, "ev_clip_run", 4, 0.1f);
		// Five 1-second frames in 3 columns use 2 rows, and ev_clip_wait_ed follows (4 frames in 2
		// columns, also 2 rows).
		Once(player, "ev_clip_wark_bag", 5, 1, "ev_clip_wait_ed", 3);
		Once(player, "ev_clip_stop", 2, 0.2f);
		Clip(player, "ev_clip_wait_ed", 4, 0.2f, 2);
		Manager(player);
		speed.chara_obj = player;
		speed.run_clip_obj = run.gameObject;
		// These path lookups only succeed because the clips above were already created under
		// player_chara.
		speed.blink_clip_obj = Host.FindAny("player_chara/chara_clip_blink");
		speed.runase_clip_obj = Host.FindAny("player_chara/chara_clip_runase");
		speed.blinkase_clip_obj = Host.FindAny("player_chara/chara_clip_blinkase");
		speed.runase2_clip_obj = Host.FindAny("player_chara/chara_clip_runase2");
		speed.blinkase2_clip_obj = Host.FindAny("player_chara/chara_clip_blinkase2");

		// The opening: speed 0 and the clock stopped until EventEnd.
		speed.game_speed = 0;
		speed.on_time = false;
		speed.time_value = 130;
		speed.time_counter = Text("time_text", -10, 52, 0);
		speed.distance_counter = Text("dist_text", -4, 52, 0);
		speed.speed_counter = Text("speed_text", 2, 52, 0);
		speed.road_pointer = Obj("road_pointer", -5, 55, 0);
		Clip(speed.road_pointer, "pointer_run", 4, 0.1f).gameObject.AddComponent<clip_speed_script>();
		speed.goal_sign_obj = Sign("goal_sign");
		speed.engoal_sign_obj = Sign("engoal_sign");
		int layer = 0;
		foreach (string name in new[] { "road", "bg_01", "bg_02", "bg_03" })
		{
			// Layer 0 to 3 places road, bg_01, bg_02 and bg_03 at y -1, 3, 7, 11 and z 5, 10, 15,
			// 20. The post-increment in second_move_x makes the scroll 0.5, 0.25, 0.1667 and 0.125
			// for the same layers.
			GameObject plane = Obj(name, 0, -1 + 4 * layer, 5 + 5 * layer);
			plane.AddComponent<Renderer>();
			var scroll = plane.AddComponent<td_scroll_clip>();
			scroll.texture_file = new Texture2D(1024, 256);
			scroll.x_splits = 1;
			scroll.y_splits = 1;
			scroll.cell_width = 1024;
			scroll.cell_height = 256;
			scroll.x_cells = 1;
			scroll.y_cells = 1;
			scroll.second_move_x = 0.5f / (1 + layer++);
		}
		speed.road_obj = Host.FindAny("road");
		speed.bg_01_obj = Host.FindAny("bg_01");
		speed.bg_02_obj = Host.FindAny("bg_02");
		speed.bg_03_obj = Host.FindAny("bg_03");
		// These displays are not stored in any field here.
		Number("time_count_text", -10, 50, 0, 3);
		Number("dist_count_text", -4, 50, 0, 3);
		Number("scor_count_text", 2, 50, 0, 5);
		Number("coke_count_text", 8, 50, 0, 3);

		score.coke_counter = Text("coke_text", 8, 52, 0);
		score.scoer_counter = Text("scor_text", 2, 52, 0);
		score.player_chara = player;
		score.lost_coke_obj = Prefab("lost_coke");
		score.lost_coke_obj.AddComponent<drop_coke_script>();
		score.lost_coke_obj.AddComponent<timer_end_script>().LifeLimit = 3;
		Clip(score.lost_coke_obj, "coke_fly", 2, 0.1f);
		Once(score.lost_coke_obj, "dest_coke", 3, 0.1f).dead_end = true;
		Manager(score.lost_coke_obj);

		// Cameras: three for play, three for the events; the play GUI camera takes the pause taps.
		GameObject pause = Obj("poase_menu", 0, 0, 0);
		events.game_main_cam = Obj("game_main_cam", 0, 3, -20).AddComponent<Camera>();
		// Only camera with a gui_tap_script in this scene, so it is the one Host.Tap uses.
		events.game_gui_cam = TapCamera("game_gui_cam", 0, 45, -20, 10, pause).camera;
		events.game_bg_cam = Obj("game_bg_cam", 0, 10, -30).AddComponent<Camera>();
		events.event_main_cam = Obj("event_main_cam", 0, 3, -25).AddComponent<Camera>();
		events.event_gui_cam = Obj("event_gui_cam", 0, -15, -20).AddComponent<Camera>();
		events.event_bg_cam = Obj("event_bg_cam", 0, 10, -35).AddComponent<Camera>();
		events.main_cam_black = Obj("main_black", 0, 3, -15);
		// Clip order decides which overlay shows first: white-to-black for the main view,
		// black-to-white for the event view.
		Once(events.main_cam_black, "chenge_w2b_main", 4, 0.1f);
		Once(events.main_cam_black, "chenge_b2w_main", 4, 0.1f);
		Manager(events.main_cam_black);
		events.event_cam_black = Obj("event_black", 0, 3, -16);
		Once(events.event_cam_black, "chenge_b2w_ev", 4, 0.1f);
		Once(events.event_cam_black, "chenge_w2b_ev", 4, 0.1f);
		Manager(events.event_cam_black);
		events.start_sign_obj = Sign("start_sign");
		events.enstart_sign_obj = Sign("enstart_sign");
		events.over_sign_obj = Sign("over_sign");
		events.enover_sign_obj = Sign("enover_sign");
		events.over_bg = Prefab("over_bg");
		events.over_sound = new AudioClip("over_sound");
		events.res_sound = new AudioClip("res_sound");
		events.res_burst = new AudioClip("res_burst");
		events.end_sound = new AudioClip("end_sound");
		events.resort_boad = Obj("resort_boad", 0, 90, 0);
		events.res_coke_cont = Text("res_coke", -4, 92, 0, events.resort_boad);
		events.res_time_cont = Text("res_time", 0, 92, 0, events.resort_boad);
		events.res_scor_cont = Text("res_scor", 4, 92, 0, events.resort_boad);
		Number("res_coke_text", -4, 90, 0, 3, events.resort_boad);
		Number("res_time_text", 0, 90, 0, 3, events.resort_boad);
		Number("res_scor_text", 4, 90, 0, 5, events.resort_boad);
		// The result logic gets the same TextMesh objects as the in-game counters, not copies.
		events.game_coke_cont = score.coke_counter;
		events.game_time_cont = speed.time_counter;
		events.game_scor_cont = score.scoer_counter;
		events.ossan_ed_obj = Prefab("ossan_ed");
		events.coke_trak_obj = Prefab("coke_track_ed");
		events.tork_event_obj = Sign("tork_event");
		events.entork_event_obj = Sign("entork_event");
		events.player_chara_obj = player;
		events.coke_in_bag = Prefab("coke_in_bag");

		// The lines behind the player, switched on when the opening ends.
		string[] zones = { "Kiken", "Dead", "Over" };
		for (int i = 0; i < 3; i++)
		{
			// The lines sit at x -2.5, -4.5 and -6.5 and are each 2 wide, so Kiken, Dead and Over
			// cover -3.5 to -1.5, -5.5 to -3.5 and -7.5 to -5.5 without gaps.
			GameObject line = Obj("dead_line_" + i, -2.5f - 2 * i, 1, 0);
			line.tag = zones[i];
			// Disabled colliders are left out of every Physics pass until the box is enabled
			// again.
			Box(line, 2, 4, 15, true).enabled = false;
		}
		Obj("event_ossan_op", 6, 0, 0);
		Obj("cora_track", 10, 0, 0);
		GameObject serifu = Obj("event_serifu", 0, -15, 0);
		var lines = serifu.AddComponent<serifu_switch_script>();
		lines.serifu_jp = Obj("serifu_jp", 0, -15, 0, serifu);
		lines.serifu_en = Obj("serifu_en", 0, -15, 0, serifu);

		GameObject sensor = Obj("new_car_sensor", 8, 2, 0);
		// A trigger 4 tall and 15 deep at x 8 that passing cars overlap.
		Box(sensor, 1, 4, 15, true);
		var newCars = sensor.AddComponent<new_car_script>();
		newCars.max_car_number = 32;
		newCars.new_car_icon = Effect("new_car_icon", 2);

		var menu = pause.AddComponent<stop_menu_script>();
		Audio(pause);
		menu.poase_sound = new AudioClip("poase_sound");
		// The stop menu's return_cnt is set to 10.
		menu.return_cnt = 10;
		menu.poase_button = Obj("pose_button", 10, 90, 0);
		Box(menu.poase_button, 2, 2, 1);
		menu.poase_window = Obj("poase_window", 0, 90, 0);
		Lingual(Clip(menu.poase_window, "poase_mnue", 1, 0.1f));
		Lingual(Once(menu.poase_window, "poase_resume", 2, 0.1f));
		Lingual(Once(menu.poase_window, "poase_quit", 2, 0.1f));
		Manager(menu.poase_window);
		// The resume and quit hit boxes are children of the window at the pause button's height;
		// the window itself has no collider.
		Box(Obj("resume_hit", -3, 90, -1, menu.poase_window), 4, 2, 1);
		Box(Obj("quit_hit", 3, 90, -1, menu.poase_window), 4, 2, 1);
		Obj("run_guide", 0, 48, 0).AddComponent<gameover_remove_script>();
	}
}
