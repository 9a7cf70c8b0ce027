/*
 * Lets the player pull a string straight down inside the fire panel. Releasing it above a
 * threshold snaps it back, and touching the object named "pop" passes the string's parent to
 * firesc.SetFireUp.
 */
using UnityEngine;

public class stringpp : MonoBehaviour
{
    private firesc FireSC;
    private bool dragging;
    private float distance;
    private Vector3 pos;

    // Start is called before the first frame update
    void Start()
    {
        FireSC = GameObject.Find("fireUI").GetComponent<firesc>();
        // The starting world position, restored on release.
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (dragging)
        {
            Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector2 rayPos = rayPoint.GetPoint(distance);
            transform.position = new Vector2(0.0f, rayPos.y);
            // The local clamp keeps the string between -86 and -31, and its local x of 0 replaces
            // the world x set on the line above.
            transform.localPosition = new Vector2(0.0f, Mathf.Clamp(transform.localPosition.y, -86.0f, -31.0f));
        }
    }

    private void OnMouseDown()
    {
        distance = Vector2.Distance(transform.position, Camera.main.transform.position);
        dragging = true;
    }

    private void OnMouseUp()
    {
        dragging = false;
        // Only a pull below -80, such as -83, leaves the string where it is; at -60 it snaps back.
        if (transform.localPosition.y >= -80.0f)
        {
            transform.position = pos;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.name == "pop")
        {
            FireSC.SetFireUp(transform.parent.gameObject);
            // Turning the collider off makes SetFireUp run only once for each string.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
