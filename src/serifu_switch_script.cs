/*
 * Keeps the dialogue for the saved language: "EN" keeps English, anything else keeps Japanese.
 */
using UnityEngine;

[System.Serializable]
public class serifu_switch_script : MonoBehaviour
{
    public GameObject serifu_jp;
    public GameObject serifu_en;

    void Start()
    {
        if ( PlayerPrefs.GetString("langage") == "EN" ) { Destroy(serifu_jp); }
        else { Destroy(serifu_en); }
    }
}
