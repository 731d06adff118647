/*
 * Hides the GameObject this component sits on when HelpDone is called.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    public void HelpDone()
    {
        gameObject.SetActive(false);
    }
}
