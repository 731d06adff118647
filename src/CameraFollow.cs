using UnityEngine;

/// <summary>
/// Raises the camera to the player whenever the player is above it; it never goes down, so a
/// missed landing falls out of the view.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	void Update ()
	{
		Vector3 playerPos = GameManager.instance.player.transform.position;

		if (playerPos.y > transform.position.y) 
		{
			transform.position = new Vector3 (transform.position.x, playerPos.y, transform.position.z);
		}
	}
}
