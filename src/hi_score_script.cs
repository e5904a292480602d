/*
 * Copies ten saved high scores into ten number-font displays, one per rank. ScoreOutpu reads the
 * PlayerPrefs integers heigh_score_1 through heigh_score_10 and assigns each to the
 * td_numberfont_manager on the matching score object, first to tenth. No Unity message in this
 * class calls it, so another script has to call it to refresh the board.
 */
using UnityEngine;

[System.Serializable]
public class hi_score_script : MonoBehaviour {

    /// <summary>
    /// Rank objects in order: score_1st receives heigh_score_1 and score_10th receives
    /// heigh_score_10.
    /// </summary>
    public GameObject score_1st;
    public GameObject score_2nd;
    public GameObject score_3rd;
    public GameObject score_4th;
    public GameObject score_5th;
    public GameObject score_6th;
    public GameObject score_7th;
    public GameObject score_8th;
    public GameObject score_9th;
    public GameObject score_10th;

	public void ScoreOutpu () {
        td_numberfont_manager outscore01 = (td_numberfont_manager)score_1st.GetComponent(typeof(td_numberfont_manager));
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an empty rank shows 0.
        // Each score object must carry a td_numberfont_manager.
        outscore01.number_value = PlayerPrefs.GetInt("heigh_score_1");
        td_numberfont_manager outscore02 = (td_numberfont_manager)score_2nd.GetComponent(typeof(td_numberfont_manager));
        outscore02.number_value = PlayerPrefs.GetInt("heigh_score_2");
        td_numberfont_manager outscore03 = (td_numberfont_manager)score_3rd.GetComponent(typeof(td_numberfont_manager));
        outscore03.number_value = PlayerPrefs.GetInt("heigh_score_3");
        td_numberfont_manager outscore04 = (td_numberfont_manager)score_4th.GetComponent(typeof(td_numberfont_manager));
        outscore04.number_value = PlayerPrefs.GetInt("heigh_score_4");
        td_numberfont_manager outscore05 = (td_numberfont_manager)score_5th.GetComponent(typeof(td_numberfont_manager));
        outscore05.number_value = PlayerPrefs.GetInt("heigh_score_5");
        td_numberfont_manager outscore06 = (td_numberfont_manager)score_6th.GetComponent(typeof(td_numberfont_manager));
        outscore06.number_value = PlayerPrefs.GetInt("heigh_score_6");
        td_numberfont_manager outscore07 = (td_numberfont_manager)score_7th.GetComponent(typeof(td_numberfont_manager));
        outscore07.number_value = PlayerPrefs.GetInt("heigh_score_7");
        td_numberfont_manager outscore08 = (td_numberfont_manager)score_8th.GetComponent(typeof(td_numberfont_manager));
        outscore08.number_value = PlayerPrefs.GetInt("heigh_score_8");
        td_numberfont_manager outscore09 = (td_numberfont_manager)score_9th.GetComponent(typeof(td_numberfont_manager));
        outscore09.number_value = PlayerPrefs.GetInt("heigh_score_9");
        td_numberfont_manager outscore10 = (td_numberfont_manager)score_10th.GetComponent(typeof(td_numberfont_manager));
        outscore10.number_value = PlayerPrefs.GetInt("heigh_score_10");
	}
}
