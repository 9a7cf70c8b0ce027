using UnityEngine;
/// <summary>
/// Two-step scare. Dragging onto a "man" collider and releasing arms it. The next press calls
/// ScareMan instead of starting a drag.
/// </summary>
public class dragw : MonoBehaviour {

	private bool dragging = false;

	private float distance;

    private bool ready;

    private bool armed;

    private GameObject man;

    private blowsc BlowSC;

	// Use this for initialization
	void Start () {	

        if (GameObject.Find("blowUI")){

        BlowSC = GameObject.Find("blowUI").GetComponent<blowsc>();

        }

	}

	// Update is called once per frame
	void Update () {

		if(dragging)
		{
			Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);

			Vector2 rayPos = rayPoint.GetPoint(distance) ;

			transform.position = rayPos;
        }
	}
	void OnMouseDown()
	{
		distance = Vector2.Distance(transform.position, Camera.main.transform.position);

		dragging = true;

        if (ready && armed){

            dragging = false;

            armed = false;

            ready = false;

            BlowSC.ScareMan(man);
        }

	}
    void OnMouseUp()
	{
		dragging = false;

        // armed is set only if a man was touched before release. ready stays set until a scare
        // fires.
        if (ready){

            armed = true;

        }else{

            armed = false;

        }


	}
    void OnTriggerEnter2D(Collider2D col)
    {
		if (col.name.Contains("man")){

            ready = true;

            man = col.gameObject; 

        }
    }
 

} 
