/*
 * Lets the player drag a sprite with the mouse inside the bomb or make-up mini-game, whose panels
 * are found by name. Touching a collider with the same name hands the item to bomcs.SetFireworks
 * and hides both objects. Touching a collider whose name contains "cheek" passes that name and
 * position to makesc.RubPowder. Inside bomUI a released item snaps back to its start position, and
 * pressing inside makeUI calls DestroyArrow.
 */
using UnityEngine;

public class drag : MonoBehaviour {

    private makesc MakeSC;
    private bomcs BomCS;

    private bool dragging = false;

    private float distance;

    //item position
    private Vector3 pos;

    // Start is called before the first frame update
    void Start()
    {
        
        if (GameObject.Find("bomUI")){
            BomCS = GameObject.Find("bomUI").GetComponent<bomcs>();            
        }

        if (GameObject.Find("makeUI")){

             MakeSC = GameObject.Find("makeUI").GetComponent<makesc>();

        }                

        //item start position
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (dragging)
        {
            Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);

            // The cursor ray is projected to the camera distance measured at press time; going
            // through a Vector2 sets z to 0 on assignment.
            Vector2 rayPos = rayPoint.GetPoint(distance);

            transform.position = rayPos;
        }
    }
    void OnMouseDown()
    {

        distance = Vector2.Distance(transform.position, Camera.main.transform.position);

        dragging = true;

        if (GameObject.Find("makeUI")){

        MakeSC.DestroyArrow();

        }

    }

    void OnMouseUp()
    {
        dragging = false;

        if (GameObject.Find("bomUI")){

        //back to start position
        transform.position = pos;
        }

    }

     void OnTriggerEnter2D(Collider2D col)
    {
        // Item and target are matched by GameObject name, so both must share the same name.
        if (col.name == gameObject.name){

            BomCS.SetFireworks(gameObject);

            col.gameObject.SetActive(false);

            gameObject.SetActive(false);
        }

        //makeUI
        if (col.name.Contains("cheek")){

            MakeSC.RubPowder(col.name, col.transform.position);
        }

    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.name == gameObject.name){            
        }
    }


    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name == gameObject.name){
        }
    }


}
