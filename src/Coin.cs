/*
 * Hides a pooled coin once it has dropped more than two world units below the bottom of the main
 * camera's view. It uses either renderer visibility or a frustum test of its collider.
 */
using UnityEngine;

public class Coin: MonoBehaviour {

	public SpriteRenderer spr;
	public Animator anim;
	[Header("Check Out Screen")]
	public Collider2D col;
	Plane[] planes;


	void OnEnable () {
		// Resets the coin for reuse. The animator stays off until the player touches the coin, and
		// the sprite goes back to opaque white.
		anim.enabled = false;
		spr.color=new Color32(255, 255, 255, 255);
	}

	void Update () {

		//check coin cóin screen hay là không
		//nếu mà ko sẽ set disable
		if (spr.isVisible) {
			if (transform.position.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y-2) {
				spr.gameObject.SetActive (false);
			}
		}
			
		if (CanBeSeen () == false) {
			if (transform.position.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y - 2) {
				this.gameObject.SetActive (false);
			}
		}

	}
		
	void Disappear(){
		gameObject.SetActive (false);
	}

	private bool CanBeSeen() {
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes,col.bounds)) {
			return true;
		}
		return false;
	}

}
