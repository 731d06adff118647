/*
 * Gives each pooled pie a random kind when it is created and handles the player landing in it.
 * Four rolls in six make it green, one orange and one red. A landing hides the player, plays the
 * pie's colour animation and turns off the pie's collider. PushPlayer then brings the hidden
 * player back: orange launches it at 15 upward speed, the others at 9.75. Red pies also show a
 * cflower whose warning animation repeats; CflowerAttack kills the player.
 */
using UnityEngine;

//enum dung de tinh trang green or Red or orange pie
public enum PieType
{
	normal,
	green,
	red,
	orange
}

public class Pie : MonoBehaviour {

	public PieType pieType;

	public SpriteRenderer spr;
	public Animator anim;
	public Sprite[] pieSprite;

	public GameObject cflower;

	public int typeOfPie;
	GameObject playerObj;
	bool powerPush;
	bool canWarning;

	[Header("Check Out Screen")]
	public Collider2D col;
	Plane[] planes;


	void Awake () {

		// Because this roll happens in Awake, a pie keeps its colour through every reuse from the
		// pool. ObjectPooling's colour lookups depend on the sprite chosen here.
		typeOfPie = Random.Range (0, 6);

		//chia ti le spawn
		//typeofpie [0-3] green]
		//typeofpie [4] orange ]
		//typeofpie [5] red]


		if (typeOfPie >= 0 && typeOfPie <= 3) 
		{
			spr.sprite = pieSprite [0];
			pieType = PieType.green;

			cflower.SetActive (false);
		} 
		else if (typeOfPie == 4) 
		{
			spr.sprite = pieSprite [1];
			pieType = PieType.orange;

			cflower.SetActive (false);
		} 

		else if (typeOfPie == 5) 
		{
			spr.sprite = pieSprite [2];
			pieType = PieType.red;
			cflower.SetActive (true);

			//tao cflower
			InvokeRepeating("CflowerWarning",(Random.Range(0f,2f)),4f);


		}

	}

	void OnEnable()
	{
		// A pie that caught the player disables its collider, and re-enabling it here lets the pie
		// catch again after reuse.
		GetComponent<Collider2D> ().enabled = true;
	}

	void Update()
	{
		if (CanBeSeen () == false) {
			if (transform.position.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y - 2) {
				this.gameObject.SetActive (false);
			}
		}

	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "Player")
		{

			switch (pieType) 
			{
				case PieType.green:

						// Worked example: a pie at (2, 5) catches a player at (2.1, 5.8) but not
						// one at (2.3, 5.8) or at (2.1, 5.4).
						if (collision.gameObject.transform.position.y>(transform.position.y+0.5f)) {
							if(collision.gameObject.transform.position.x> gameObject.transform.position.x-0.2f)
							{
								if(collision.gameObject.transform.position.x< gameObject.transform.position.x+0.2f)
								{

									// Snaps the player onto the pie's x so it reappears centred
									// over it.
									collision.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, collision.gameObject.transform.position.y);

									playerObj = collision.gameObject;
									playerObj.GetComponent<PlayerController> ().SetPlayerBehindPie (); // lay scprite setorder to 0


									anim.Play ("green");
									// The player stays inactive inside the pie, and PushPlayer
									// acts only while that holds.
									collision.gameObject.SetActive (false);

									gameObject.GetComponent<Collider2D> ().enabled = false;
								}

							}

						}	

					break;

				case PieType.orange:
						if (collision.gameObject.transform.position.y>(transform.position.y+0.5f)) {
							if(collision.gameObject.transform.position.x> gameObject.transform.position.x-0.2f)
							{
								if(collision.gameObject.transform.position.x< gameObject.transform.position.x+0.2f)
								{
									// Kept until PushPlayer, which then uses the stronger launch
									// and clears it.
									powerPush=true;

									collision.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, collision.gameObject.transform.position.y);

									playerObj = collision.gameObject;
									playerObj.GetComponent<PlayerController> ().SetPlayerBehindPie (); // lay scprite setorder to 0


									anim.Play ("orange");
									collision.gameObject.SetActive (false);

									gameObject.GetComponent<Collider2D> ().enabled = false;
								}

							}

						}
					break;

				case PieType.red:
						if (collision.gameObject.transform.position.y>(transform.position.y+0.5f)) {
							if(collision.gameObject.transform.position.x> gameObject.transform.position.x-0.2f)
							{
								if(collision.gameObject.transform.position.x< gameObject.transform.position.x+0.2f)
								{
									// While set, CflowerWarning skips its animation. The player
									// leaving the trigger clears it.
									canWarning=true;

									collision.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, collision.gameObject.transform.position.y);
									 
									playerObj = collision.gameObject;
									playerObj.GetComponent<PlayerController> ().SetPlayerBehindPie ();



									anim.Play ("red");
									collision.gameObject.SetActive (false);

									gameObject.GetComponent<Collider2D> ().enabled = false;
								}

							}

						}
					break;

			}



		}
	}

	void OnTriggerExit2D(Collider2D collision){
		if (collision.tag == "Player" && pieType==PieType.red) {
			canWarning = false;
		}
	}

	//Ham Update vi tri
	public void PushPlayer()
	{

		if (playerObj.activeInHierarchy == false) {

			// nextLine flips on each landing. Distance counting resumes on every landing, but
			// currentLine only moves up when the pie is higher than the last one landed on.
			if (playerObj.GetComponent<PlayerController> ().nextLine == false) {
				playerObj.GetComponent<PlayerController> ().nextLine = true;
				GameManager.instance.canAchive = true;
				playerObj.GetComponent<PlayerController> ().currentLine = transform.position.y;

			}

			else if(playerObj.GetComponent<PlayerController> ().nextLine == true)
			{

				// Worked example: with nextLine true and currentLine 5, a pie at y 5 changes
				// nothing, while a pie at y 8 sets currentLine to 8, turns on counting and flips
				// nextLine back to false.
				if (transform.position.y > playerObj.GetComponent<PlayerController> ().currentLine) {
					playerObj.GetComponent<PlayerController> ().nextLine = false;
					GameManager.instance.canAchive = true;
					playerObj.GetComponent<PlayerController> ().currentLine = transform.position.y;



				}
			
			}

			if (powerPush == true) {

				PlayerController tempPlayerCtn=playerObj.GetComponent<PlayerController> ();

				powerPush = false;

				// Turning the animator off lets the idle sprite show. Fly, two seconds later
				// through WaitFly2, turns it back on and hides powerEffect.
				tempPlayerCtn.anim.enabled=false;

				playerObj.GetComponent<SpriteRenderer>().sprite=tempPlayerCtn.idleSpr;

				playerObj.SetActive(true);
				// Only the vertical speed is replaced, so sideways motion carries over.
				tempPlayerCtn.rb.velocity=new Vector2(tempPlayerCtn.rb.velocity.x,15);

				tempPlayerCtn.WaitFly2 ();
				tempPlayerCtn.powerEffect.SetActive (true);

				tempPlayerCtn.SetPlayerInfrontPie (); 

			} 

			else {
				PlayerController tempPlayerCtn=playerObj.GetComponent<PlayerController> ();

				tempPlayerCtn.anim.enabled=false;
			

				playerObj.GetComponent<SpriteRenderer>().sprite=tempPlayerCtn.idleSpr;
				playerObj.SetActive(true);
				tempPlayerCtn.rb.velocity=new Vector2(tempPlayerCtn.rb.velocity.x,9.75f);
				tempPlayerCtn.WaitFly1 ();
				tempPlayerCtn.SetPlayerInfrontPie ();

			} 

			SoundManager.instance.source.PlayOneShot (SoundManager.instance.effectClip[0]);

		}

	}

	void CflowerWarning(){
		if (canWarning == false) 
		{

			// No warning plays while the red landing animation is running.
			if (anim.GetCurrentAnimatorStateInfo (0).IsName ("red") == false) {
				anim.Play ("cflower", -1, 0);
			}
		} 

		else 
		{
		
			print ("can't warning");
		
		}
			
	}

	void CflowerAttack(){

		// Uses GameManager's player reference rather than playerObj, so it works even when the
		// player never landed in this pie.
		GameManager.instance.player.GetComponent<PlayerController> ().PlayerDie ();

	}

	private bool CanBeSeen() {
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes,col.bounds)) {
			return true;
		}
		return false;
	}


}
