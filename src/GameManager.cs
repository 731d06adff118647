/*
 * Holds the run's distance score and coin display, drives the end-of-run and pause menus, and
 * starts the looping level music. Distance rises by one per tick while canAchive is set, and Pie
 * and PlayerController switch that flag on landing and in flight. Coins are stored in PlayerPrefs
 * under "coin" and top scores under "top0", "top1" and "top2". Menu buttons call EndGame and Pause
 * with an index that picks the action.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour 
{
	public static GameManager instance;
	public GameObject player;

	[Header("Sky Objects")]
	public GameObject skyObj;

	[Header("Achive")]
	public Text coinText;
	[Header("Achive")]
	public Text coinText1;
	public Text distanceText;
	public Text distanceEnd;
	public Text[] topScore;

	[HideInInspector]
	public int distance;
	[HideInInspector]
	public bool canAchive;

	[Header("End and pause game")]
	public GameObject endPanel;
	public GameObject pausePanel;
	[HideInInspector]
	public bool isGamePause;




	void Awake () 
	{
		// Set in Awake so other scripts can reach it from their Start and Update.
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		SetCoinText ();
		SetDistanceText ();
		// A 0.075-second tick is about 13 distance points per second of counted time. GetAchive
		// checks canAchive itself, so this repeat runs for the whole scene.
		InvokeRepeating ("GetAchive",0f, 0.075f); 

		SoundManager.instance.source.clip = SoundManager.instance.backgroundClip [1];
		SoundManager.instance.source.Play ();
		SoundManager.instance.source.loop = true;

	}


	//Ham cua trong pan end game
	public void EndGame(int index)
	{
		switch (index) 
		{
			case 0:
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
				break;
			case 1:

				// Continuing costs 100 coins and needs strictly more than 100 stored. With exactly
				// 100, nothing happens.
				if (PlayerPrefs.GetInt ("coin") > 100) {
					PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - 100);
					SetCoinText();
					//fix loi khoang cach sau khi chet
					for (int i = 0; i < ObjectPooling.instance.pooledPie.Count; i++) 
					{
						// A pie that caught the player turns its own collider off, so all
						// colliders are switched back on before the respawn.
						ObjectPooling.instance.pooledPie [i].GetComponent<Collider2D> ().enabled = true;
					}

					// Places the player at the horizontal centre and top edge of the screen. The
					// idle sprite shows until PlayerRespawn restarts the fly animation 0.25
					// seconds later.
					player.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width / 2f, 0)).x, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height)).y, 0); 
					player.GetComponent<PlayerController> ().anim.enabled = false;
					player.GetComponent<SpriteRenderer> ().sprite = player.GetComponent<PlayerController> ().idleSpr;

					Invoke ("PlayerRespawn", 0.25f);
					player.SetActive (true);
					endPanel.SetActive (false);
					Time.timeScale = 1;
				}

				break;
			case 2:

				Time.timeScale = 1;

				SoundManager.instance.source.Stop ();
				SoundManager.instance.SoundSystem ();
				SoundManager.instance.PlayBG ();

				Application.LoadLevel ("Menu");
				break;
		}

	}

	void PlayerRespawn()
	{
		player.GetComponent<PlayerController> ().anim.enabled = true;
		player.GetComponent<PlayerController> ().anim.Play ("fly1", -1, 0);
	}

	public void SetCoinText(){
		coinText.text = PlayerPrefs.GetInt ("coin").ToString ();
		coinText1.text = PlayerPrefs.GetInt ("coin").ToString ();
	}

	public void SetDistanceText(){
		distanceText.text = distance.ToString ();
	}
		

	//ham dung de cho khoang cach tang khi cham bay
	public void GetAchive(){

		if (canAchive == true) {
			distance += 1;
			SetDistanceText ();
		} else {
			return;
		}

	}

	//Set distance khi end
	public void SetDistanceFinish(){
		distanceEnd.text = distance.ToString()+" M";
	}

	//set top score
	public void SetTopScore()
	{
		for (int i = 0; i < topScore.Length; i++) 
		{
		
			// Produces lines such as "1.          350   M" from keys top0, top1 and so on by array
			// index. A key that was never saved reads as 0.
			topScore [i].text = (i + 1).ToString () + ".          " + PlayerPrefs.GetInt ("top" + i.ToString ()).ToString () + "   M";
		
		}
		
	}


	//ham dung de pause game
	public void Pause(int index)
	{
		// Every index sets this flag, including resume; only EndPause clears it.
		isGamePause = true;
		switch (index)
		{
			case 0:
				Time.timeScale = 0;
				pausePanel.SetActive (true);
			break;
			case 1:
				Time.timeScale = 1;
				pausePanel.SetActive (false);
			break;
			case 2:
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
			break;
			case 3:
				Time.timeScale = 1;
				Application.LoadLevel ("Menu");
			break;
		}

	}
		
	public void EndPause()
	{
		isGamePause = false;
	}

}
