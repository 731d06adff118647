/*
 * Moves the player sideways from touch or mouse input, wraps it between the screen edges, and ends
 * the run when it falls below the camera's bottom edge. Step size and gravity come from the speed
 * and _gravityScale arrays indexed by speedLevel, which CheckSpeed sets from distance at 100 and
 * 200. Pie calls SetPlayerBehindPie, SetPlayerInfrontPie and the WaitFly methods while it catches
 * and relaunches the player. PlayerDie pauses time, shows the end panel and puts the distance into
 * a three-entry top-score table.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{

	[HideInInspector]
	public Animator anim;
	[HideInInspector]
	public Rigidbody2D rb;
	[HideInInspector]
	public SpriteRenderer spr;


	[HideInInspector]
	public float currentLine;
	[HideInInspector]
	public float currentLine1;
	[HideInInspector]
	public int sameLineCount;
	[HideInInspector]
	public bool nextLine;

	[HideInInspector]
	public int speedLevel;
	public float[] speed;
	public float[] _gravityScale;

	public Sprite idleSpr;

	public GameObject powerEffect;

	int oldTop0;
	int oldTop1;
	bool newTop0;
	bool newTop1;




	void Awake () 
	{

		anim = GetComponent<Animator> ();

		rb = GetComponent<Rigidbody2D> ();

		spr = GetComponent<SpriteRenderer> ();

		currentLine = -1;

	}

	// Update is called once per frame
	void Update () 
	{
		if (gameObject.activeInHierarchy == true) {
			BorderLimit ();

			CheckSpeed ();

			MovePlayer ();

			// Falling below the bottom edge ends the run and switches the looping music to the
			// third background clip.
			if (transform.position.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y) {
				PlayerDie ();

				SoundManager.instance.source.Stop ();

				SoundManager.instance.source.clip = SoundManager.instance.backgroundClip [2];
				SoundManager.instance.source.Play ();
				SoundManager.instance.source.loop = true;
			}
		}
	}

	void BorderLimit()
	{
		if (transform.position.x < Camera.main.ScreenToWorldPoint (Vector3.zero).x) 
		{
			// Leaving past the left edge puts the player at the right edge, and the reverse, so
			// the screen wraps.
			transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x, 
				transform.position.y,
				0);
		} 

		if (transform.position.x > Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x) 
		{
			transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Vector3.zero).x, 
				transform.position.y,
				0);
		}

	}

	void MovePlayer()
	{
		if (Input.GetMouseButton(0)) {

			// Only presses in the lower three quarters steer. The left half moves left by
			// speed[speedLevel] per frame and also sets gravity, while the right half moves right
			// and leaves gravity as it is.
			if (Input.mousePosition.x < Screen.width / 2f && Input.mousePosition.y<(Screen.height*0.75f)) 
			{

				// No movement happens while time is scaled, as it is during pause and on the end
				// panel.
				if (Time.timeScale == 1) 
				{

					//New Move
					switch (speedLevel) 
					{
						case 0:
							transform.position = new Vector3 (transform.position.x - speed [speedLevel], transform.position.y);
							rb.gravityScale = _gravityScale [speedLevel];

							break;
						case 1:
							transform.position = new Vector3 (transform.position.x - speed [speedLevel], transform.position.y);
							rb.gravityScale = _gravityScale [speedLevel];

							break;
						case 2:
							transform.position = new Vector3 (transform.position.x - speed [speedLevel], transform.position.y);
							rb.gravityScale = _gravityScale [speedLevel];

							break;
					}

				}

			}

			if (Input.mousePosition.x > Screen.width / 2f && Input.mousePosition.y<(Screen.height*0.75f)) 
			{
				if (Time.timeScale == 1) 
				{
					//New Move
					switch (speedLevel) 
					{
						case 0:
							transform.position = new Vector3 (transform.position.x + speed [speedLevel], transform.position.y);
							break;
						case 1:
							transform.position = new Vector3 (transform.position.x + speed [speedLevel], transform.position.y);
							break;
						case 2:
							transform.position = new Vector3 (transform.position.x + speed [speedLevel], transform.position.y);
							break;
					}
				}

			}
		}
	}

	//ham xu ly khi player chet
	public void PlayerDie () 
	{

		Time.timeScale = 0;

		gameObject.SetActive (false);

		GameManager.instance.endPanel.SetActive (true);

		GameManager.instance.SetDistanceFinish (); 

		// Both old values are read before any write so they can each shift down one place.
		oldTop0 = PlayerPrefs.GetInt ("top0");
		oldTop1=PlayerPrefs.GetInt ("top1");


		// Worked example: with top scores 300, 200, 100, a distance of 250 makes them 300, 250,
		// 200, and 350 makes them 350, 300, 200. A distance equal to an existing entry changes
		// nothing.
		if (PlayerPrefs.GetInt ("top0") < GameManager.instance.distance) 
		{
			PlayerPrefs.SetInt ("top0", GameManager.instance.distance);
			PlayerPrefs.SetInt ("top1", oldTop0);
			PlayerPrefs.SetInt ("top2", oldTop1);
		} 

		else if(GameManager.instance.distance<PlayerPrefs.GetInt("top0") && GameManager.instance.distance>PlayerPrefs.GetInt("top1"))
		{
			PlayerPrefs.SetInt ("top1", GameManager.instance.distance);
			PlayerPrefs.SetInt ("top2", oldTop1);
		}

		else if(GameManager.instance.distance<PlayerPrefs.GetInt("top1") && GameManager.instance.distance> PlayerPrefs.GetInt("top2"))
		{
			PlayerPrefs.SetInt ("top2", GameManager.instance.distance);
		}

		//set text dao top
		GameManager.instance.SetTopScore();

	}

	//ham dung bat lua phan trang thai xen ke green và orange
	public void WaitFly1 () 
	{
		// Fly stops distance counting, so counting turned on by a landing stops one second after a
		// normal launch and two seconds after an orange one.
		Invoke ("Fly", 1.0f);
	}

	public void WaitFly2()
	{
		Invoke ("Fly", 2.0f);
	}
		

	//ham dung de bat player dung day
	void Fly()
	{
		if(anim.enabled==false)
		{
			anim.enabled = true;
		}

		anim.Play ("fly1", -1, 0);
		if (powerEffect.activeInHierarchy == true) 
		{
			powerEffect.SetActive (false);
		}
		GameManager.instance.canAchive = false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		switch (col.tag) {
		case "cflower"://enemy
			gameObject.SetActive (false);
			// The cflower is a child of its red pie, so the parent holds the Pie whose animator
			// plays the attack.
			col.gameObject.transform.parent.GetComponent<Pie> ().anim.Play ("cflower1");
			SoundManager.instance.source.PlayOneShot (SoundManager.instance.effectClip [2]);

			break;
		
		case "coin":
			SoundManager.instance.source.PlayOneShot (SoundManager.instance.effectClip [1]);

			// Enabling the coin's animator plays its pickup; Coin.OnEnable turns it off again when
			// the coin is reused.
			col.gameObject.GetComponent<Coin> ().anim.enabled = true;
			PlayerPrefs.SetInt ("coin",PlayerPrefs.GetInt("coin")+1);
			GameManager.instance.SetCoinText ();
			break;
		
		}
	}

	//ham dung chinh sprite renderer de dua player ra trc hay sau pie 
	public void SetPlayerBehindPie()
	{
			spr.sortingOrder = 0;
	}

	public void SetPlayerInfrontPie()
	{
			// The 0.2-second delay keeps the player drawn behind the pie for a moment after it
			// reappears.
			Invoke ("LayerHigh",0.2f);
	}

	//di nhien coi no la hieu ung thoi
	void LayerHigh()
	{
		spr.sortingOrder = 100;
	}

	void CheckSpeed()
	{
		if(GameManager.instance.distance<100)
		{
			speedLevel = 0;
		}

		else if (GameManager.instance.distance < 200 && GameManager.instance.distance >= 100) 
		{
			speedLevel = 1;
		} 

		else
		{
			speedLevel = 2;
		}
		 
	}
	
}
