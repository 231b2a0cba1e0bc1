/*
 * Each frame, copies one Text's string into another Text. It also makes the copy's active state
 * follow the target's own activeSelf.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyText : MonoBehaviour
{

    public Text target;
    public Text copy;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is copied or toggled while either reference is unassigned.
        if (target != null && copy != null)
        {
            copy.text = target.text;
            // This reads activeSelf, not activeInHierarchy, so a target hidden only by an inactive
            // parent still counts as active.
            if (target.gameObject.activeSelf && !copy.gameObject.activeSelf)
                copy.gameObject.SetActive(true);
            else if (!target.gameObject.activeSelf && copy.gameObject.activeSelf)
                copy.gameObject.SetActive(false);
        }
    }
}
