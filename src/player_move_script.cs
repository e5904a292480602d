/*
 * Drives a runner character across depth lanes, turning arrow keys or vertical touch flicks into
 * timed lane-change jumps and playing scripted event walks. Every move, whether jump, knockback or
 * event walk, is started by filling the same moving_* fields and setting moving, then played out
 * by the shared move block in Update until its time ends and z snaps to a lane. While a move plays
 * the collider is a trigger and gravity is off. The current td_clip_manager clip name doubles as
 * state, deciding which collisions apply, and score, speed and game-over effects go to components
 * on game_mastar.
 */
using System;
using UnityEngine;

[Serializable]
public class player_move_script : MonoBehaviour
{
	/// <summary>
	/// While true, lane input and the hazard-zone reactions are ignored and Update runs the
	/// scripted event block instead.
	/// </summary>
	public bool event_animeition;

	/// <summary>
	/// When set during an event, the event cannot be skipped and instead ends by playing
	/// ev_clip_stop once event_timer runs out.
	/// </summary>
	public bool goal_animeition;

	/// <summary>
	/// Set by the Over zone; blocks both the event skip and the opening fade.
	/// </summary>
	public bool gameover_animeition;

	/// <summary>
	/// Seconds left in the current event; at 0.6 the opening fade starts, and at 0 a normal event
	/// ends by itself.
	/// </summary>
	public float event_timer = 26.4f;

	/// <summary>
	/// One-shot guard so the opening fade on event_black is started only once.
	/// </summary>
	private bool on_opening = true;

	/// <summary>
	/// One-shot guard so ev_clip_stop is started only on the first frame after a goal event's timer
	/// expires.
	/// </summary>
	private bool on_resolt = true;

	/// <summary>
	/// True while a move plays; it blocks new lane changes and enemy hits, and the move block in
	/// Update clears it when the move's time is up.
	/// </summary>
	public bool moving;

	/// <summary>
	/// Scales forward jump distance and the backward drift; exactly zero triggers the blink-jump
	/// return, and any value at or below zero stops lane input.
	/// </summary>
	public float action_speed = 1f;

	/// <summary>
	/// Forward x distance of a normal lane jump before scaling by action_speed; the nier_car hop
	/// does not use it.
	/// </summary>
	public float jump_dist;

	/// <summary>
	/// Forward x distance of the medium-hit knockback.
	/// </summary>
	public float dammage_dist;

	public GameObject hit_effect;

	public GameObject hit_effect_1;

	public GameObject hit_effect_2;

	public GameObject arrat_effect;

	public GameObject nier_effect;

	/// <summary>
	/// Set by touching a FrontHit trigger while running; while true, lane jumps become a short hop
	/// and nier_timer counts down toward a reward.
	/// </summary>
	public bool nier_car;

	/// <summary>
	/// Seconds left before the nier_car reward; restored from nier_timer_abs whenever that state
	/// ends.
	/// </summary>
	public float nier_timer;

	/// <summary>
	/// Copy of the starting nier_timer, taken in Start, used to restore the countdown.
	/// </summary>
	private float nier_timer_abs;

	/// <summary>
	/// Total displacement per axis for the current move, spread evenly over moving_time.
	/// </summary>
	private float moving_dist_x;

	private float moving_dist_y;

	private float moving_dist_z;

	/// <summary>
	/// Length in seconds of the current move.
	/// </summary>
	private float moving_time;

	/// <summary>
	/// Curvature of the vertical arc; zero means y changes linearly by moving_dist_y instead.
	/// </summary>
	private float on_parabolic;

	/// <summary>
	/// Height at the start of the move, the base of the arc.
	/// </summary>
	private float tmp_y_position;

	/// <summary>
	/// Runs from moving_time/2 down to -moving_time/2, so zero marks the arc's apex; it keeps its
	/// last value after the move ends.
	/// </summary>
	private float timer_cnt;

	/// <summary>
	/// Cooldown that must reach zero before the next lane change; it only counts down once
	/// timer_cnt is at or below zero, that is from the apex on.
	/// </summary>
	private float action_direi;

	/// <summary>
	/// Whether the warning object in sigin_boad currently exists.
	/// </summary>
	private bool danger_sigin;

	private GameObject sigin_boad;

	public bool on_flick_up;

	public bool on_flick_down;

	/// <summary>
	/// Drag distance summed across touch frames until it counts as a flick.
	/// </summary>
	public Vector2 moved_dis;

	public void Start()
	{
		// Taken here so that later resets return to the starting countdown rather than to a partly
		// used one.
		nier_timer_abs = nier_timer;
	}

	public void Update()
	{
		// Drag deltas are summed until y passes 2% of screen height, e.g. 21.6 pixels on a
		// 1080-pixel screen; once a direction is flagged, summing stops until the flag is used or
		// cleared.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && !on_flick_up && !on_flick_down)
		{
			moved_dis += Input.GetTouch(0).deltaPosition;
			if (!(moved_dis.y <= 0f) && !(moved_dis.y < Screen.height * 0.02f))
			{
				on_flick_up = true;
				moved_dis = Vector2.zero;
			}
			else if (!(moved_dis.y >= 0f) && !(moved_dis.y > Screen.height * -0.02f))
			{
				on_flick_down = true;
				moved_dis = Vector2.zero;
			}
		}
		else if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended || moving)
		{
			// Flags clear when the finger lifts or a move is under way, so a flick made mid-jump
			// is dropped rather than queued.
			on_flick_up = false;
			on_flick_down = false;
			moved_dis = Vector2.zero;
		}
		// Lane input works only at normal time scale, outside events, and with a positive
		// action_speed.
		if (!(action_speed <= 0f) && !event_animeition && Time.timeScale == 1f)
		{
			// Down lowers z by 3; the z < -4 guard stops at the lowest lane, -6. Both directions
			// need no move in progress and an expired cooldown, so at most one lane change starts
			// per frame.
			if ((Input.GetKeyDown(KeyCode.DownArrow) || on_flick_down) && !moving && !(action_direi > 0f) && !(base.transform.position.z < -4f))
			{
				on_flick_down = false;
				moving = true;
				// The nier_car hop has no forward travel and is lower and shorter: apex 5.8 *
				// 0.15^2 ≈ 0.13 over 0.3 s, against 8.5 * 0.28^2 ≈ 0.67 over 0.56 s for a normal
				// jump.
				if (nier_car)
				{
					((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_girijump", "test");
					base.transform.collider.isTrigger = true;
					base.transform.rigidbody.useGravity = false;
					base.rigidbody.Sleep();
					moving_dist_x = 0f;
					moving_dist_y = 0f;
					moving_dist_z = -3f;
					on_parabolic = 5.8f;
					tmp_y_position = base.transform.position.y;
					moving_time = 0.3f;
					timer_cnt = moving_time / 2f;
					// This cooldown is spent about 0.16 s in, before landing, so only moving holds
					// back the next hop.
					action_direi = 0.01f;
				}
				else
				{
					((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_jump", "test");
					base.transform.collider.isTrigger = true;
					base.transform.rigidbody.useGravity = false;
					base.rigidbody.Sleep();
					moving_dist_x = jump_dist * action_speed;
					moving_dist_y = 0f;
					moving_dist_z = -3f;
					on_parabolic = 8.5f;
					tmp_y_position = base.transform.position.y;
					moving_time = 0.56f;
					timer_cnt = moving_time / 2f;
					// The cooldown starts at the apex, 0.28 s in, so the next lane change is
					// possible about 0.72 s after this one starts, 0.16 s after landing.
					action_direi = 0.44f;
				}
			}
			// Up mirrors down with z + 3; the z > 4 guard stops at the top lane, 6.
			if ((Input.GetKeyDown(KeyCode.UpArrow) || on_flick_up) && !moving && !(action_direi > 0f) && !(base.transform.position.z > 4f))
			{
				on_flick_up = false;
				moving = true;
				if (nier_car)
				{
					((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_girijump", "test");
					base.transform.collider.isTrigger = true;
					base.transform.rigidbody.useGravity = false;
					base.rigidbody.Sleep();
					moving_dist_x = 0f;
					moving_dist_y = 0f;
					moving_dist_z = 3f;
					on_parabolic = 5.8f;
					tmp_y_position = base.transform.position.y;
					moving_time = 0.3f;
					timer_cnt = moving_time / 2f;
					action_direi = 0.01f;
				}
				else
				{
					((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_jump", "test");
					base.transform.collider.isTrigger = true;
					base.transform.rigidbody.useGravity = false;
					base.rigidbody.Sleep();
					moving_dist_x = jump_dist * action_speed;
					moving_dist_y = 0f;
					moving_dist_z = 3f;
					on_parabolic = 8.5f;
					tmp_y_position = base.transform.position.y;
					moving_time = 0.56f;
					timer_cnt = moving_time / 2f;
					action_direi = 0.44f;
				}
			}
			// The reward countdown only runs while lane input is active, so it pauses during
			// events and slowed time.
			if (nier_car)
			{
				nier_timer -= Time.deltaTime;
			}
			// When the countdown runs out the reward fires once (effect, 10 points, a giri_count
			// step), and nier_car ends with the timer restored.
			if (nier_car && !(nier_timer > 0f))
			{
				UnityEngine.Object.Instantiate(nier_effect, base.transform.position + new Vector3(0f, 0.5f, 0f), base.transform.rotation);
				nier_timer = nier_timer_abs;
				nier_car = false;
				((scoer_cont_script)GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script))).GetScoer(10);
				((giri_rush_script)GameObject.Find("game_mastar").GetComponent(typeof(giri_rush_script))).giri_count++;
			}
		}
		else if (action_speed == 0f && !moving && !event_animeition)
		{
			((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(1f, "OVER");
			// Reached with action_speed exactly zero and no move or event: game speed is set back
			// to 1, and unless blinkjump already plays, a jump starts that returns the player to x
			// = 0.
			if (!(((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_blinkjump"))
			{
				moving = true;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_blinkjump", "test");
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				// E.g. from x = -2.4 the move covers +2.4.
				moving_dist_x = base.transform.position.x * -1f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 8.5f;
				tmp_y_position = base.transform.position.y;
				moving_time = 0.56f;
				timer_cnt = moving_time / 2f;
				action_direi = 0.44f;
			}
		}
		// On the first frame a walk or run clip plays with nothing moving, a fixed slide along x
		// starts, e.g. ev_clip_wark covers 15.5 units in 4.5 s; a zero arc and zero moving_dist_y
		// keep the height level.
		if (event_animeition)
		{
			if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "ev_clip_wark" && !moving)
			{
				moving = true;
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = 15.5f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 0f;
				tmp_y_position = base.transform.position.y;
				moving_time = 4.5f;
				timer_cnt = moving_time / 2f;
				action_direi = 0f;
			}
			else if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "ev_clip_run" && !moving)
			{
				moving = true;
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = 20f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 0f;
				tmp_y_position = base.transform.position.y;
				moving_time = 2.5f;
				timer_cnt = moving_time / 2f;
				action_direi = 0f;
			}
			else if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "ev_clip_wark_bag" && !moving)
			{
				moving = true;
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = 8.73f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 0f;
				tmp_y_position = base.transform.position.y;
				moving_time = 5f;
				timer_cnt = moving_time / 2f;
				action_direi = 0f;
			}
			event_timer -= Time.deltaTime;
			// Starts the fade 0.6 s before the event times out, unless a game over is playing.
			if (on_opening && !(event_timer > 0.6f) && !gameover_animeition)
			{
				on_opening = false;
				((td_clip_manager)GameObject.Find("event_black").GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chenge_w2b_ev", "test");
			}
			// A Space press, a new touch or the timer running out ends a normal event: the player
			// is set back to running at (0.238, 0, 0), and speed control and event_master are
			// told. Goal and game-over events never take this path.
			if ((Input.GetKeyDown(KeyCode.Space) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || !(event_timer > 0f)) && !goal_animeition && !gameover_animeition)
			{
				event_animeition = false;
				moving = false;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_run", "test");
				base.transform.position = new Vector3(0.238f, 0f, 0f);
				((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(1f, "OVER");
				((event_master_script)GameObject.Find("game_mastar").GetComponent(typeof(event_master_script))).EventEnd();
			}
			else if (goal_animeition && !(event_timer > 0f) && on_resolt)
			{
				// A goal event instead holds, switching to ev_clip_stop once when time runs out.
				on_resolt = false;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("ev_clip_stop", "test");
			}
		}
		// timer_cnt falls by deltaTime each frame, and the move ends once it reaches
		// -moving_time/2, after moving_time seconds.
		if (moving)
		{
			timer_cnt -= Time.deltaTime;
			if (!(timer_cnt > moving_time / -2f))
			{
				moving = false;
				// On finishing, z snaps to the nearest of the lanes 6, 3, 0, -3, -6, with
				// boundaries at ±1.5 and ±4.5, e.g. z = 2.9 becomes 3; this removes the error left
				// by the per-frame steps.
				if (base.transform.position.z > 4.5f)
				{
					Vector3 position = base.transform.position;
					position.z = 6f;
					base.transform.position = position;
				}
				else if (base.transform.position.z <= 4.5f && base.transform.position.z > 1.5f)
				{
					Vector3 position = base.transform.position;
					position.z = 3f;
					base.transform.position = position;
				}
				else if (base.transform.position.z <= 1.5f && base.transform.position.z > -1.5f)
				{
					Vector3 position = base.transform.position;
					position.z = 0f;
					base.transform.position = position;
				}
				else if (base.transform.position.z <= -1.5f && base.transform.position.z > -4.5f)
				{
					Vector3 position = base.transform.position;
					position.z = -3f;
					base.transform.position = position;
				}
				else if (base.transform.position.z <= -4.5f)
				{
					Vector3 position = base.transform.position;
					position.z = -6f;
					base.transform.position = position;
				}
			}
			else
			{
				// x and z each gain deltaTime/moving_time of their totals per frame, so a full
				// move covers about moving_dist; the frame that ends the move adds no step.
				float x = base.transform.position.x + Time.deltaTime / moving_time * moving_dist_x;
				Vector3 position_x = base.transform.position;
				position_x.x = x;
				base.transform.position = position_x;
				float z = base.transform.position.z + Time.deltaTime / moving_time * moving_dist_z;
				Vector3 position_z = base.transform.position;
				position_z.z = z;
				base.transform.position = position_z;
				if (on_parabolic != 0f)
				{
					// y = on_parabolic * ((moving_time/2)^2 - timer_cnt^2) + base height, which is
					// the base height at both ends and peaks at timer_cnt 0; e.g. the damage hop,
					// 15 over 1.3 s, rises 15 * 0.65^2 ≈ 6.34.
					float y = Mathf.Pow(timer_cnt, 2f) * on_parabolic * -1f + Mathf.Pow(moving_time / 2f, 2f) * on_parabolic + tmp_y_position;
					Vector3 position_y = base.transform.position;
					position_y.y = y;
					base.transform.position = position_y;
				}
				else
				{
					float y = base.transform.position.y + Time.deltaTime / moving_time * moving_dist_y;
					Vector3 position_y = base.transform.position;
					position_y.y = y;
					base.transform.position = position_y;
				}
			}
		}
		else if (!moving && base.transform.collider.isTrigger)
		{
			// Physics returns the frame after a move ends: the collider is solid again and gravity
			// is back on.
			base.transform.collider.isTrigger = false;
			base.transform.rigidbody.useGravity = true;
			on_parabolic = 0f;
		}
		// Counting only from the apex on means the cooldown overlaps the second half of the move
		// and then runs on past it.
		if (action_direi > 0f && !(timer_cnt > 0f))
		{
			action_direi -= Time.deltaTime;
		}
		// Backward drift is applied every frame in every state, 0.5 units per second at
		// action_speed 1.
		float drift_x = base.transform.position.x - Time.deltaTime * 0.5f * action_speed;
		Vector3 drift_position = base.transform.position;
		drift_position.x = drift_x;
		base.transform.position = drift_position;
	}

	public void OnTriggerEnter(Collider touthed)
	{
		// An enemy hit counts only when no move plays and no blink clip is active; such a hit
		// cancels nier_car and the rush mode, and adds to all_dmage_count.
		if (touthed.transform.tag == "Enemy" && !moving && ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name != "chara_clip_blink" && ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name != "chara_clip_blinkase" && ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name != "chara_clip_blinkase2")
		{
			nier_car = false;
			((car_rush_script)GameObject.Find("game_mastar").GetComponent(typeof(car_rush_script))).rush_mode = 0;
			nier_timer = nier_timer_abs;
			// Hit strength comes from the enemy's my_forse: above 0 and up to 29.5, without
			// max_damage, gives a light stumble (speed -0.15, a 0.05 slide over 1.2 s).
			if (!(((move_power_script)touthed.GetComponent(typeof(move_power_script))).my_forse > 29.5f) && !(((move_power_script)touthed.GetComponent(typeof(move_power_script))).my_forse <= 0f) && !((move_power_script)touthed.GetComponent(typeof(move_power_script))).max_damage)
			{
				UnityEngine.Object.Instantiate(hit_effect, base.transform.position, base.transform.rotation);
				((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(-0.15f, "ADD");
				moving = true;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_turn", "test");
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = 0.05f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 0f;
				tmp_y_position = base.transform.position.y;
				moving_time = 1.2f;
				timer_cnt = moving_time / 2f;
				action_direi = 0.45f;
			}
			else if (!(((move_power_script)touthed.GetComponent(typeof(move_power_script))).my_forse > 50f) && !((move_power_script)touthed.GetComponent(typeof(move_power_script))).max_damage)
			{
				// Otherwise a force up to 50, zero or negative ones included, gives a medium hit:
				// LoseCoke(1), speed -0.4 and a knockback hop of dammage_dist.
				UnityEngine.Object.Instantiate(hit_effect_1, base.transform.position, base.transform.rotation);
				((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(-0.4f, "ADD");
				((scoer_cont_script)GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script))).LoseCoke(1);
				moving = true;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_dammage", "test");
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = dammage_dist;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 15f;
				tmp_y_position = base.transform.position.y;
				moving_time = 1.3f;
				timer_cnt = moving_time / 2f;
				action_direi = 0.45f;
			}
			else if (((move_power_script)touthed.GetComponent(typeof(move_power_script))).my_forse > 50f || ((move_power_script)touthed.GetComponent(typeof(move_power_script))).max_damage)
			{
				// Above 50, or any max_damage hit, sets game speed to zero and holds the player
				// still for 1.68 s.
				UnityEngine.Object.Instantiate(hit_effect_2, base.transform.position, base.transform.rotation);
				((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(0f, "OVER");
				((scoer_cont_script)GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script))).LoseCoke(0);
				moving = true;
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_petan", "test");
				base.transform.collider.isTrigger = true;
				base.transform.rigidbody.useGravity = false;
				base.rigidbody.Sleep();
				moving_dist_x = 0f;
				moving_dist_y = 0f;
				moving_dist_z = 0f;
				on_parabolic = 0f;
				tmp_y_position = base.transform.position.y;
				moving_time = 1.68f;
				timer_cnt = moving_time / 2f;
				action_direi = 0.45f;
			}
			((fancar_rush_script)GameObject.Find("game_mastar").GetComponent(typeof(fancar_rush_script))).all_dmage_count++;
		}
		else if (touthed.transform.tag == "FrontHit" && !event_animeition && ((((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_runase2" || ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_runase") || ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_run"))
		{
			// Touching FrontHit in any run clip turns on nier_car and so starts its countdown.
			nier_car = true;
		}
		// An enemy hit during the blink clip skips the damage branch above, yet it still cancels
		// nier_car here.
		if (nier_car && touthed.transform.tag == "Enemy" && !moving && ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_blink")
		{
			nier_car = false;
			nier_timer = nier_timer_abs;
		}
	}

	public void OnTriggerStay(Collider touthed)
	{
		// On each frame of overlap, Kiken and Dead zones swap run and blink clips for their ase
		// variants; Dead raises them to the ase2 variants.
		if (touthed.transform.tag == "Kiken" && !event_animeition)
		{
			if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_run")
			{
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_runase", "test");
			}
			else if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_blink")
			{
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_blinkase", "test");
			}
		}
		else if (touthed.transform.tag == "Dead" && !event_animeition)
		{
			if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_run" || ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_runase")
			{
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_runase2", "test");
			}
			else if (((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_blink" || ((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name == "chara_clip_blinkase")
			{
				((td_clip_manager)base.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chara_clip_blinkase2", "test");
			}
			// The warning effect is spawned 2.5 units ahead, once per stay; danger_sigin stops
			// later frames from spawning more.
			if (!danger_sigin)
			{
				danger_sigin = true;
				sigin_boad = (GameObject)UnityEngine.Object.Instantiate(arrat_effect, base.transform.position + new Vector3(2.5f, 0.4f, 0f), base.transform.rotation);
			}
		}
		else if (touthed.transform.tag == "Over" && !event_animeition && !gameover_animeition)
		{
			((speed_control_script)GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).ChangeGameSpeed(0f, "OVER");
			// Setting both flags sends Update into the event block with skip and opening fade off;
			// the gameover flag also stops this branch from running again.
			event_animeition = true;
			gameover_animeition = true;
			if (danger_sigin)
			{
				danger_sigin = false;
				// The warning is removed here, since the Dead-zone exit handler no longer runs
				// once an event has started.
				UnityEngine.Object.Destroy(sigin_boad);
			}
			((td_clip_manager)GameObject.Find("main_black").GetComponent(typeof(td_clip_manager))).ActionAnimeClip("chenge_w2b_main", "test");
			((event_master_script)GameObject.Find("game_mastar").GetComponent(typeof(event_master_script))).StartCoroutine_Auto(((event_master_script)GameObject.Find("game_mastar").GetComponent(typeof(event_master_script))).GameOver());
		}
	}

	public void OnTriggerExit(Collider touthed)
	{
		// Leaving a Dead zone removes the warning, so the next entry can show it again.
		if (touthed.transform.tag == "Dead" && !event_animeition && danger_sigin)
		{
			danger_sigin = false;
			UnityEngine.Object.Destroy(sigin_boad);
		}
	}
}
