/*
 * Drives the run's clock, distance and pace every frame, and ends the run either by time-out or by
 * reaching the goal. Update counts time_value_float down from 300 and distance_value down from 200
 * at a rate scaled by game_speed. It writes both to TextMesh labels and number-font displays found
 * by name, and slides road_pointer along the track. ChangeGameSpeed keeps game_speed in step with
 * the speeds of the player, four scrolling layers and six animation clips. Both endings require
 * on_time and clear it, so whichever runs first blocks the other.
 */
using UnityEngine;

[System.Serializable]
public class speed_control_script : MonoBehaviour
{
    /// <summary>
    /// team_rush_script reads this multiplier to time and size enemy waves, and stops spawning when
    /// it is 0 or below.
    /// </summary>
    public float game_speed = 1.0f;
    public GameObject chara_obj;
    public GameObject road_obj;
    public GameObject bg_01_obj;
    public GameObject bg_02_obj;
    public GameObject bg_03_obj;
    public GameObject run_clip_obj;
    public GameObject blink_clip_obj;
    public GameObject runase_clip_obj;
    public GameObject blinkase_clip_obj;
    public GameObject runase2_clip_obj;
    public GameObject blinkase2_clip_obj;
    public TextMesh time_counter;
    public int time_value;
    public float time_value_float;
    public bool on_time = true;
    public TextMesh distance_counter;
    public float distance_value;
    public TextMesh speed_counter;
    /// <summary>
    /// Recomputed each Update as game_speed times 5, rounded to two decimals; for example, 1.234
    /// gives 6.17.
    /// </summary>
    public float speed_value;
    public GameObject road_pointer;
    public float pointer_distance;
    private float rilative_pos;
    public GameObject goal_sign_obj;
    public GameObject engoal_sign_obj;

    void Start()
    {
        time_value_float = 300;
        distance_value = 200;
        speed_value = 5;
        // The travel is twice the pointer's starting x, negated, so Update moves the pointer from
        // x0 at distance 200 to -x0 at distance 0. For example, x0 = -5 gives travel 10, and the
        // pointer is at x = 0 when the distance is 100.
        pointer_distance = road_pointer.transform.position.x * -2;
        rilative_pos = road_pointer.transform.position.x;
    }

    void Update()
    {
            // The clock only runs while on_time is set, so it stays frozen once either ending
            // clears the flag.
            if ( on_time) { time_value_float = time_value_float - Time.deltaTime; }
            // time_value here still holds the rounding stored by the previous Update. The
            // game-over coroutine runs on the event_master_script attached to this same object.
            if (time_value <= 0 && on_time)
            {
                on_time = false;
                event_master_script script1 = (event_master_script)gameObject.GetComponent(typeof(event_master_script));
        script1.StartCoroutine_Auto(script1.GameOver());
            }
            // Mathf.RoundToInt rounds halves to even, so 2.5 seconds shows as 2 and 3.5 as 4.
            time_value = Mathf.RoundToInt(time_value_float);
            time_counter.text = time_value + "秒";

            // The display is found by name on every frame, so renaming that scene object breaks
            // this lookup.
            td_numberfont_manager script2 = (td_numberfont_manager)GameObject.Find("time_count_text").GetComponent(typeof(td_numberfont_manager));
        script2.number_value = time_value;

        //距離更新
        distance_value = distance_value - ( 1.3889f * Time.deltaTime) * game_speed;
        // Distance falls by 1.3889 per second times game_speed and is shown to two decimals; at
        // speed 1 the 200 takes about 144 seconds.
        float shown_distance = Mathf.Round(distance_value * 100) / 100;
        distance_counter.text = shown_distance + "ｍ";

            td_numberfont_manager script3 = (td_numberfont_manager)GameObject.Find("dist_count_text").GetComponent(typeof(td_numberfont_manager));
        // The number-font display gets the distance truncated toward zero, so 12.87 shows as 12.
        // The TextMesh above keeps two decimals.
        script3.number_value = (int)distance_value;

            //ポインタ位置更新
            road_pointer.transform.position = new Vector3((( (200 - distance_value ) /200) * pointer_distance) +  rilative_pos,road_pointer.transform.position.y, road_pointer.transform.position.z);

        //速度表記
        speed_value = Mathf.Round(game_speed * 5 * 100) / 100;

        // The goal fires only while on_time is set and the event master reports event_number 2. In
        // any other event state, zero distance does nothing and the distance keeps falling while
        // game_speed is above zero.
        if (distance_value <= 0 && on_time && ((event_master_script)gameObject.GetComponent(typeof(event_master_script))).event_number == 2)
        {
            on_time = false;
            // Mode OVER with 0 sets game_speed and every linked speed to zero. This halts
            // scrolling and the enemy spawning in team_rush_script.
            ChangeGameSpeed(0, "OVER");

            player_move_script script4 = (player_move_script)GameObject.Find("player_chara").GetComponent(typeof(player_move_script));
            script4.event_animeition = true;
            script4.goal_animeition = true;

            player_move_script script5 = (player_move_script)GameObject.Find("player_chara").GetComponent(typeof(player_move_script));
            script5.event_timer = 5;

            td_clip_manager script6 = (td_clip_manager)GameObject.Find("player_chara").GetComponent(typeof(td_clip_manager));
            // The goal run clip is started and its frame speed set back to 1, because the OVER
            // call just zeroed the other clips. The player is then made a trigger without gravity,
            // so physics no longer pushes or drops it.
            script6.ActionAnimeClip("ev_clip_run", "test");

            td_animation_clip script7 = (td_animation_clip)GameObject.Find("player_chara/ev_clip_run").GetComponent(typeof(td_animation_clip));
            script7.frame_speed = 1;

            GameObject.Find("player_chara").transform.collider.isTrigger = true;
            GameObject.Find("player_chara").transform.rigidbody.useGravity = false;

            // Any saved language other than EN gets the Japanese goal sign. Both signs use the
            // same fixed position.
            if ( PlayerPrefs.GetString("langage") == "EN") {
                Instantiate(engoal_sign_obj, new Vector3(46, 40.4f , 12), transform.rotation);
            }
            else {
                Instantiate(goal_sign_obj, new Vector3(46, 40.4f , 12), transform.rotation);
            }
            
            event_master_script script8 = (event_master_script)gameObject.GetComponent(typeof(event_master_script));
        script8.StartCoroutine_Auto(script8.GoalResalt());
        }
    }

    /// <summary>
    /// Applies one speed change to game_speed and to the player, the road, three background layers
    /// and six animation clips. ADD and MULT change each value relative to its current value, so
    /// each component keeps its own offset. OVER sets them all to one absolute value. Any other
    /// mode string changes nothing.
    /// </summary>
    public void ChangeGameSpeed(float new_speed, string change_mode)
    {
        //アニメーション速度も合わせて変更したいので変数管理

        //通常加算
        if (change_mode == "ADD")
        {
            // ADD never leaves game_speed below 1. A delta that would do so is shrunk to 1 -
            // game_speed: game_speed 1.3 with -0.5 becomes -0.3 and ends at 1.0. A game_speed
            // already below 1 is raised to exactly 1.
            if (game_speed + new_speed >= 1) { }
            else { new_speed = 1 - game_speed; }

            player_move_script script1 = (player_move_script)chara_obj.GetComponent(typeof(player_move_script));
            script1.action_speed = script1.action_speed + new_speed;

            td_scroll_clip script2 = (td_scroll_clip)road_obj.GetComponent(typeof(td_scroll_clip));
            script2.move_speed_x = script2.move_speed_x + new_speed;

            td_scroll_clip script3 = (td_scroll_clip)bg_01_obj.GetComponent(typeof(td_scroll_clip));
            script3.move_speed_x = script3.move_speed_x + new_speed;

            td_scroll_clip script4 = (td_scroll_clip)bg_02_obj.GetComponent(typeof(td_scroll_clip));
            script4.move_speed_x = script4.move_speed_x + new_speed;

            td_scroll_clip script5 = (td_scroll_clip)bg_03_obj.GetComponent(typeof(td_scroll_clip));
            script5.move_speed_x = script5.move_speed_x + new_speed;

            td_animation_clip script6 = (td_animation_clip)run_clip_obj.GetComponent(typeof(td_animation_clip));
            script6.frame_speed = script6.frame_speed + new_speed;

            td_animation_clip script7 = (td_animation_clip)blink_clip_obj.GetComponent(typeof(td_animation_clip));
            script7.frame_speed = script7.frame_speed + new_speed;

            td_animation_clip script8 = (td_animation_clip)runase_clip_obj.GetComponent(typeof(td_animation_clip));
            script8.frame_speed = script8.frame_speed + new_speed;

            td_animation_clip script9 = (td_animation_clip)blinkase_clip_obj.GetComponent(typeof(td_animation_clip));
            script9.frame_speed = script9.frame_speed + new_speed;

            td_animation_clip script10 = (td_animation_clip)runase2_clip_obj.GetComponent(typeof(td_animation_clip));
            script10.frame_speed = script10.frame_speed + new_speed;

            td_animation_clip script11 = (td_animation_clip)blinkase2_clip_obj.GetComponent(typeof(td_animation_clip));
            script11.frame_speed = script11.frame_speed + new_speed;

            // game_speed changes last, after the same delta has reached every component.
            game_speed += new_speed;
        }
        else if (change_mode == "OVER")
        {
            player_move_script script1 = (player_move_script)chara_obj.GetComponent(typeof(player_move_script));
            script1.action_speed = new_speed;

            td_scroll_clip script2 = (td_scroll_clip)road_obj.GetComponent(typeof(td_scroll_clip));
            script2.move_speed_x = new_speed;

            td_scroll_clip script3 = (td_scroll_clip)bg_01_obj.GetComponent(typeof(td_scroll_clip));
            script3.move_speed_x = new_speed;

            td_scroll_clip script4 = (td_scroll_clip)bg_02_obj.GetComponent(typeof(td_scroll_clip));
            script4.move_speed_x = new_speed;

            td_scroll_clip script5 = (td_scroll_clip)bg_03_obj.GetComponent(typeof(td_scroll_clip));
            script5.move_speed_x = new_speed;

            td_animation_clip script6 = (td_animation_clip)run_clip_obj.GetComponent(typeof(td_animation_clip));
            script6.frame_speed = new_speed;

            td_animation_clip script7 = (td_animation_clip)blink_clip_obj.GetComponent(typeof(td_animation_clip));
            script7.frame_speed = new_speed;

            td_animation_clip script8 = (td_animation_clip)runase_clip_obj.GetComponent(typeof(td_animation_clip));
            script8.frame_speed = new_speed;

            td_animation_clip script9 = (td_animation_clip)blinkase_clip_obj.GetComponent(typeof(td_animation_clip));
            script9.frame_speed = new_speed;

            td_animation_clip script10 = (td_animation_clip)runase2_clip_obj.GetComponent(typeof(td_animation_clip));
            script10.frame_speed = new_speed;

            td_animation_clip script11 = (td_animation_clip)blinkase2_clip_obj.GetComponent(typeof(td_animation_clip));
            script11.frame_speed = new_speed;

            game_speed = new_speed;
        }
        else if (change_mode == "MULT")
        {
            // MULT is skipped entirely when the product would fall below 1. For example, 1.5 × 0.6
            // = 0.9 leaves everything unchanged, while 1.5 × 0.8 = 1.2 scales every component by
            // 0.8.
            if (game_speed * new_speed < 1) { }
            else
            {
                if (game_speed * new_speed >= 1) { }
                else { new_speed = 1 / game_speed; }

                player_move_script script1 = (player_move_script)chara_obj.GetComponent(typeof(player_move_script));
                script1.action_speed *= new_speed;

                td_scroll_clip script2 = (td_scroll_clip)road_obj.GetComponent(typeof(td_scroll_clip));
                script2.move_speed_x *= new_speed;

                td_scroll_clip script3 = (td_scroll_clip)bg_01_obj.GetComponent(typeof(td_scroll_clip));
                script3.move_speed_x *= new_speed;

                td_scroll_clip script4 = (td_scroll_clip)bg_02_obj.GetComponent(typeof(td_scroll_clip));
                script4.move_speed_x *= new_speed;

                td_scroll_clip script5 = (td_scroll_clip)bg_03_obj.GetComponent(typeof(td_scroll_clip));
                script5.move_speed_x *= new_speed;

                td_animation_clip script6 = (td_animation_clip)run_clip_obj.GetComponent(typeof(td_animation_clip));
                script6.frame_speed *= new_speed;

                td_animation_clip script7 = (td_animation_clip)blink_clip_obj.GetComponent(typeof(td_animation_clip));
                script7.frame_speed *= new_speed;

                td_animation_clip script8 = (td_animation_clip)runase_clip_obj.GetComponent(typeof(td_animation_clip));
                script8.frame_speed *= new_speed;

                td_animation_clip script9 = (td_animation_clip)blinkase_clip_obj.GetComponent(typeof(td_animation_clip));
                script9.frame_speed *= new_speed;

                td_animation_clip script10 = (td_animation_clip)runase2_clip_obj.GetComponent(typeof(td_animation_clip));
                script10.frame_speed *= new_speed;

                td_animation_clip script11 = (td_animation_clip)blinkase2_clip_obj.GetComponent(typeof(td_animation_clip));
                script11.frame_speed *= new_speed;

                game_speed *= new_speed;
            }
        }
    }

}
