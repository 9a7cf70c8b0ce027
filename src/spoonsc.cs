/*
 * Lets the player drag the spoon in the pour panel and reports its collisions to that panel's
 * poursc: touching fruit loads the spoon, and touching a glass while loaded ends the drag and
 * pours.
 */
using UnityEngine;

public class spoonsc : MonoBehaviour
{
    private poursc PourSC;
    private bool dragging;
    private float distance;
    private Vector3 pos;

    // Start is called before the first frame update
    void Start()
    {
        // Find returns only active objects, so if the panel is not active when this Start runs,
        // PourSC stays null.
        if (GameObject.Find("pourUI"))
        {
            PourSC = GameObject.Find("pourUI").GetComponent<poursc>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (dragging)
        {
            Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector2 rayPos = rayPoint.GetPoint(distance);
            transform.position = rayPos;
        }
    }

    private void OnMouseDown()
    {
        // The camera distance at grab time fixes the depth along the mouse ray, so the spoon
        // follows the cursor in its own plane.
        distance = Vector2.Distance(transform.position, Camera.main.transform.position);
        dragging = true;
        if (GameObject.Find("pourUI"))
        {
            PourSC.DestroyArrow();
        }
    }

    private void OnMouseUp()
    {
        dragging = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Contains("fruit"))
        {
            PourSC.CheckCanPour();
        }
        if (col.name.Contains("glass") && PourSC.pour)
        {
            // The drag stops here because PourFuit hides the spoon and EnableSpoon moves it back
            // afterwards.
            dragging = false;
            PourSC.PourFuit(col.gameObject);
        }
    }
}
