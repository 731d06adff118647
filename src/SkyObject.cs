/*
 * Gives a sky decoration a random look or position. Balloons pick a random sprite or one of two
 * balloon animations, and spacecraft jump to a random point along the bottom edge of the screen.
 * Awake caches the Image and Animator these methods need.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ObjectType
{
    balloon,
    cloud,
    plane,
    spacecraft
}
public class SkyObject : MonoBehaviour
{
    public ObjectType type;

    public Sprite[] balloonSpr, cloudSprte;

    private Image objectImage;
    private Animator anim;
     
    void Awake()
    {
        objectImage = GetComponent<Image>();
        anim = GetComponent<Animator>();
    }

    void RandomBalloon()
    {
        // The integer Range excludes its upper bound, so indices 0 to 2 are chosen and balloonSpr
        // needs at least three sprites.
        objectImage.sprite = balloonSpr[Random.RandomRange(0, 3)];
    }

    void NextBallo()
    {
        // Plays "balloon0" or "balloon1".
        anim.Play("balloon" + Random.Range(0, 2));
    }

    void RandomSpaceCraftPos()
    {
            // x comes from a random pixel column in [0, Screen.width) projected at depth 9; y is
            // the world y of the screen's bottom-left corner; z is fixed at 0.
            transform.position =  new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0,Screen.width),0,9)).x
                , Camera.main.ScreenToWorldPoint(Vector3.zero).y,0);
    }
}
