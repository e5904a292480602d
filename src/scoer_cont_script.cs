/*
 * Keeps the run's score and coke count. Every change writes the new value to a TextMesh with a
 * unit suffix and to a number-font display that is looked up by name each time. LoseCoke turns
 * lost coke into drop objects spawned just below the player.
 */
using UnityEngine;

[System.Serializable]
public class scoer_cont_script : MonoBehaviour
{
    public int coke_number;
    public TextMesh coke_counter;
    public int scoer_number;
    public TextMesh scoer_counter;
    public GameObject player_chara;
    public GameObject lost_coke_obj;

    void Start()
    {
        coke_number = 0;
        scoer_number = 0;
        scoer_counter.text = scoer_number + "点";
        coke_counter.text = coke_number + "本";
    }

    public void GetScoer (int game_point )
    {
        scoer_number += game_point;
        scoer_counter.text = scoer_number + "点";

        td_numberfont_manager score_display = (td_numberfont_manager)GameObject.Find("scor_count_text").GetComponent(typeof(td_numberfont_manager));
        score_display.number_value = scoer_number;
    }

    public void GetCoke(int game_point)
    {
        coke_number += 1;
        coke_counter.text = coke_number + "本";

        td_numberfont_manager coke_display = (td_numberfont_manager)GameObject.Find("coke_count_text").GetComponent(typeof(td_numberfont_manager));
        coke_display.number_value = coke_number;
    }

    public void LoseCoke(int lose_point)
    {
        // With no coke, nothing is lost or spawned, but both displays are still refreshed.
        if (coke_number > 0)
        {
            if (lose_point == 0)
            {
                // Mode 0 halves the count with integer division and spawns one randomly moving
                // drop per coke lost. For example, 5 leaves 2 and spawns 3 drops.
                int cal = coke_number;
                coke_number /= 2;
                cal = cal - coke_number;

                for (int i = 0; i < cal; i++)
                {
                    GameObject newLostCoke = (GameObject)Instantiate(lost_coke_obj, player_chara.transform.position + new Vector3(0, -0.7f, 0), transform.rotation);
                    drop_coke_script drop_script = (drop_coke_script)newLostCoke.GetComponent(typeof(drop_coke_script));
                    drop_script.random_act = true;
                }
            }
            else
            {
                // Any other amount is subtracted, and a single drop is spawned whatever the
                // amount. The clamp below keeps the count from going negative.
                coke_number -= lose_point;
                Instantiate(lost_coke_obj, player_chara.transform.position + new Vector3(0, -0.7f, 0), transform.rotation);
            }
            if (coke_number < 0) coke_number = 0;
        }
        coke_counter.text = coke_number + "本";

        td_numberfont_manager coke_display = (td_numberfont_manager)GameObject.Find("coke_count_text").GetComponent(typeof(td_numberfont_manager));
        coke_display.number_value = coke_number;
    }

}
