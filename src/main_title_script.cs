/*
 * Drives the title menu by moving this object and title_camera together to a fixed y per screen.
 * The screens are 0 for the title, 25, -25 and 50 for the tap_01, tap_03 and tap_04 panels, -50
 * for the Menu/L screen and first run, and -75 for Escape from the title. Update maps keys and
 * OnTapingObject maps tapped object names onto these moves, onto BackToTitle, or onto scene loads.
 * The current y is the only screen state, so every check depends on these exact values being
 * written back.
 */
using System;
using UnityEngine;

[Serializable]
public class main_title_script : MonoBehaviour
{
	public GameObject title_camera;

	public GameObject button_01;

	public GameObject button_02;

	public GameObject button_03;

	public GameObject button_04;

	public GameObject hi_score_boad;

	public AudioClip tap_sound;

	public AudioClip start_sound;

	public GameObject lang_switch;

	public GameObject end_messe;

	public virtual void Start()
	{
		// WaitForSeconds in the coroutines below runs on scaled time, so a timeScale of 0 left by
		// another scene would stall every delayed move and scene load.
		Time.timeScale = 1;
		// EN plays the same clip the jp2en tap plays, so the switch matches the stored choice. UN
		// is what save_deta_script writes to fresh save data. Here it is replaced with JP and
		// saved at once, so this branch runs once and the view opens at y -50.
		if (PlayerPrefs.GetString("langage") == "EN")
		{
			((td_clip_manager)lang_switch.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("laguage_en2jp", "TEST");
		}
		else if (PlayerPrefs.GetString("langage") == "UN")
		{
			PlayerPrefs.SetString("langage", "JP");
			PlayerPrefs.Save();
			Vector3 title_pos = transform.position;
			title_pos.y = -50;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = -50;
			title_camera.transform.position = camera_pos;
		}
	}

	public virtual void Update()
	{
		// On a sub-screen, back keys play that screen's release clip where one exists and return
		// to y 0. The position stays unchanged until BackToTitle's 0.2 s wait ends, so the y == 0
		// checks below cannot also fire this frame.
		if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) && transform.position.y == 25)
		{
			((td_clip_manager)button_01.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_01_up", "TEST");
			StartCoroutine_Auto(BackToTitle());
		}
		else if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) && transform.position.y == -25)
		{
			((td_clip_manager)button_03.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_03_up", "TEST");
			StartCoroutine_Auto(BackToTitle());
		}
		else if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) && transform.position.y == 50)
		{
			((td_clip_manager)button_04.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_04_up", "TEST");
			StartCoroutine_Auto(BackToTitle());
		}
		else if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) && (transform.position.y == -50 || transform.position.y == -75))
		{
			StartCoroutine_Auto(BackToTitle());
		}
		// Separate from the chain above and only from the title: Menu or L jumps to y -50 and a
		// back key to y -75, both at once with only the tap sound.
		if ((Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.L)) && transform.position.y == 0)
		{
			Vector3 title_pos = transform.position;
			title_pos.y = -50;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = -50;
			title_camera.transform.position = camera_pos;
			audio.clip = tap_sound;
			audio.Play();
		}
		else if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) && transform.position.y == 0)
		{
			Vector3 title_pos = transform.position;
			title_pos.y = -75;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = -75;
			title_camera.transform.position = camera_pos;
			audio.clip = tap_sound;
			audio.Play();
		}
		else if (Input.GetKeyDown(KeyCode.Space))
		{
			if (transform.position.y == 0)
			{
				StartCoroutine_Auto(StartGame());
			}
		}
	}

	/// <summary>
	/// The game_playing scene loads only after a 1.3 s delay, so start_sound is heard first.
	/// </summary>
	public virtual System.Collections.IEnumerator StartGame()
	{
		audio.clip = start_sound;
		audio.Play();
		yield return new WaitForSeconds(1.3f);
		Application.LoadLevel("game_playing");
	}

	/// <summary>
	/// Shared return path for the back keys: after the tap sound and a 0.2 s wait, both this object
	/// and the camera return to y 0.
	/// </summary>
	public virtual System.Collections.IEnumerator BackToTitle()
	{
		audio.clip = tap_sound;
		audio.Play();
		yield return new WaitForSeconds(0.2f);
		Vector3 title_pos = transform.position;
		title_pos.y = 0;
		transform.position = title_pos;
		Vector3 camera_pos = title_camera.transform.position;
		camera_pos.y = 0;
		title_camera.transform.position = camera_pos;
	}

	/// <summary>
	/// Each branch matches a different name, so at most one runs per call. Navigation taps play a
	/// press clip and the tap sound, wait 0.2 s, then move or load a scene.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTapingObject(Transform taped_obj)
	{
		if (taped_obj.name == "tap_01")
		{
			((td_clip_manager)button_01.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_01_down", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Vector3 title_pos = transform.position;
			title_pos.y = 25;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = 25;
			title_camera.transform.position = camera_pos;
			((td_clip_manager)button_01.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_01_up", "TEST");
		}
		if (taped_obj.name == "tap_02")
		{
			((td_clip_manager)button_02.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_02_down", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Application.LoadLevel("zukan_view");
		}
		if (taped_obj.name == "tap_03")
		{
			((td_clip_manager)button_03.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_03_down", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Vector3 title_pos = transform.position;
			title_pos.y = -25;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = -25;
			title_camera.transform.position = camera_pos;
		}
		if (taped_obj.name == "tap_04")
		{
			((td_clip_manager)button_04.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("tap_04_down", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			((hi_score_script)hi_score_boad.GetComponent(typeof(hi_score_script))).ScoreOutpu();
			Vector3 title_pos = transform.position;
			title_pos.y = 50;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = 50;
			title_camera.transform.position = camera_pos;
		}
		if (taped_obj.name == "back_buttom")
		{
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Vector3 title_pos = transform.position;
			title_pos.y = 0;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = 0;
			title_camera.transform.position = camera_pos;
		}
		if (taped_obj.name == "laguage_jp2en")
		{
			((td_clip_manager)lang_switch.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("laguage_en2jp", "TEST");
			PlayerPrefs.SetString("langage", "EN");
			PlayerPrefs.Save();
			audio.clip = tap_sound;
			audio.Play();
		}
		if (taped_obj.name == "laguage_en2jp")
		{
			((td_clip_manager)lang_switch.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("laguage_jp2en", "TEST");
			PlayerPrefs.SetString("langage", "JP");
			PlayerPrefs.Save();
			audio.clip = tap_sound;
			audio.Play();
		}
		if (taped_obj.name == "no_buttom")
		{
			((td_clip_manager)end_messe.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("end_messe_no", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			Vector3 title_pos = transform.position;
			title_pos.y = 0;
			transform.position = title_pos;
			Vector3 camera_pos = title_camera.transform.position;
			camera_pos.y = 0;
			title_camera.transform.position = camera_pos;
		}
		if (taped_obj.name == "yes_buttom")
		{
			((td_clip_manager)end_messe.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("end_messe_yes", "TEST");
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			// The 0.2 s wait lets the end message clip and tap sound start before quitting.
			Application.Quit();
		}
	}
}
