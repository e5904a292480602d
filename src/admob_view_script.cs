using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
[System.Serializable]
public class admob_view_script : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

}
