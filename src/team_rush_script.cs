/*
 * Spawns waves of enemy cars across lanes spaced 3 units apart in z, timed by a countdown and
 * shaped by the game_speed of speed_control_script on the same object. Shortly before each wave,
 * alerts mark the lane the wave is centred on. When the countdown passes zero, one of three
 * layouts is chosen by speed. The two faster layouts set car_rush_script's rush_mode and
 * mode_timer, and while rush_mode is not 0 this Update does nothing, so the countdown pauses.
 */
using UnityEngine;

[System.Serializable]
public class team_rush_script : MonoBehaviour
{
    public GameObject[] enemy_obj;
    public GameObject[] enemy_2nd_obj;
    public GameObject[] enemy_3rd_obj;
    public GameObject alert_obj;
    public GameObject alert2_obj;
    public float enemy_timer;
    public bool alert_sign;
    int puton_line;

    void Start()
    {
        enemy_timer = 20.0f;
    }

    void Update()
    {
        if (((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed <= 0) { }
        else
        {
            if (((car_rush_script)gameObject.GetComponent(typeof(car_rush_script))).rush_mode != 0) { }
            else
            {
                enemy_timer -= Time.deltaTime;

                // The warning lead time shrinks as speed rises: 2.5 seconds at game_speed 1, 1.25
                // at game_speed 2. alert_sign limits this to one alert per wave.
                if (enemy_timer < (2.5f / ((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed) && !alert_sign)
                {
                    alert_sign = true;
                    // The lane is chosen here and reused when the wave spawns, so the alerts and
                    // cars line up. Random.Range(-1, 2) yields -1, 0 or 1.
                    puton_line = Random.Range(-1, 2);

                    // The centre lane gets alert_obj and its two neighbours get alert2_obj; with
                    // puton_line 1 they sit at z 3, 0 and 6.
                    Instantiate(alert_obj, new Vector3(12.1f, 1.53f, puton_line * 3), transform.rotation);
                    Instantiate(alert2_obj, new Vector3(12.1f, 1.53f, (puton_line - 1) * 3), transform.rotation);
                    Instantiate(alert2_obj, new Vector3(12.1f, 1.53f, (puton_line + 1) * 3), transform.rotation);
                }

                if (enemy_timer < 0.0f)
                {
                    float my_speed = ((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed;
                    int puton_distance = 1;

                    if (my_speed < 2.2) //低速は通常処理
                    {
                        Instantiate(enemy_obj[0], new Vector3(29, 2, puton_line * 3), transform.rotation);
                        Instantiate(enemy_obj[1], new Vector3(33.5f, 2, (puton_line - 1) * 3), transform.rotation);
                        Instantiate(enemy_obj[2], new Vector3(33.5f, 2, (puton_line + 1) * 3), transform.rotation);

                        // Adds roughly one extra car per 0.1 of speed above 1, about five at speed
                        // 1.5. Each extra sits farther along x, on the centre lane or one next to
                        // it. Random.Range(1, 3) picks element 1 or 2.
                        while (my_speed > 1)
                        {
                            Instantiate(enemy_obj[Random.Range(1, 3)], new Vector3(33.5f + puton_distance * Random.Range(2, 3.5f), 2, puton_line * 3 + Random.Range(-1, 2) * 3), transform.rotation);
                            my_speed -= 0.1f;
                            puton_distance += 1;
                        }
                    }
                    else if (my_speed < 2.6f) //中速は各列に１台ずつ
                    {
                        car_rush_script car_rush = (car_rush_script)gameObject.GetComponent(typeof(car_rush_script));
                        car_rush.mode_timer = 10;
                        car_rush.rush_mode = 1;

                        // Random.Range(1, Length) never picks element 0, which is kept for the
                        // single centre car placed after the loop. At speed 2.2 the loop makes
                        // about six side pairs spaced 8 apart.
                        Instantiate(enemy_2nd_obj[Random.Range(1, enemy_2nd_obj.Length)], new Vector3(33.5f, 2, (puton_line - 1) * 3), transform.rotation);
                        Instantiate(enemy_2nd_obj[Random.Range(1, enemy_2nd_obj.Length)], new Vector3(33.5f, 2, (puton_line + 1) * 3), transform.rotation);

                        while (my_speed > 1)
                        {
                            Instantiate(enemy_2nd_obj[Random.Range(1, enemy_2nd_obj.Length)], new Vector3(33.5f + puton_distance * 8, 2, (puton_line + 1) * 3), transform.rotation);
                            Instantiate(enemy_2nd_obj[Random.Range(1, enemy_2nd_obj.Length)], new Vector3(33.5f + puton_distance * 8, 2, (puton_line - 1) * 3), transform.rotation);

                            my_speed -= 0.2f;
                            puton_distance += 1;
                        }
                        Instantiate(enemy_2nd_obj[0], new Vector3(33.5f + puton_distance * 4, 2, puton_line * 3), transform.rotation);
                    }
                    else //高速は距離を中央にぶつける運命
                    {
                        car_rush_script car_rush = (car_rush_script)gameObject.GetComponent(typeof(car_rush_script));
                        car_rush.mode_timer = 13;
                        car_rush.rush_mode = 2;

                        Instantiate(enemy_3rd_obj[1], new Vector3(29, 2, puton_line * 3), transform.rotation);
                        Instantiate(enemy_3rd_obj[0], new Vector3(33.5f, 2, (puton_line - 1) * 3), transform.rotation);
                        Instantiate(enemy_3rd_obj[0], new Vector3(33.5f, 2, (puton_line + 1) * 3), transform.rotation);

                        while (my_speed > 1)
                        {
                            Instantiate(enemy_3rd_obj[0], new Vector3(33.5f + puton_distance * Random.Range(1.9f, 2.8f), 2, puton_line * 3 + Random.Range(-1, 2) * 3), transform.rotation);
                            my_speed -= 0.1f;
                            puton_distance += 1;
                        }
                    }

                    alert_sign = false;
                    // The next wave comes 15 to 25 seconds later, counted only while game_speed is
                    // above zero and rush_mode is 0.
                    enemy_timer = Random.Range(15.0f, 25.0f);
                }
            }
        }
    }
}
