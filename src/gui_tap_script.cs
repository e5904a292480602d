/*
 * On each left-button press, casts a ray from this object's camera through the cursor and sends
 * OnTapingObject with the hit transform to scene_mastor; a miss sends nothing.
 */
using UnityEngine;

[System.Serializable]
public class gui_tap_script : MonoBehaviour {

	public GameObject scene_mastor;
	public Vector3 taping_point;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			Vector3 tapingPoint = Input.mousePosition;
			taping_point = camera.ScreenToViewportPoint(tapingPoint);
			Ray ray = camera.ViewportPointToRay(new Vector3(taping_point.x,taping_point.y,0f));
			var hit = new RaycastHit();

			if(Physics.Raycast(ray, out hit))
			{
				scene_mastor.SendMessage("OnTapingObject", hit.transform);
			}
		}
	}
}
