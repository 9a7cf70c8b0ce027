/*
 * Runs the photo mission as three steps under child 0. Start wires step 1's button to ShowStep2,
 * which in turn wires step 2's button to ShowStep3. GetInput shows the send button only when the
 * text matches the expected phrase in one of four capitalisations. SendPhoto hides the send
 * controls and shows the third child of step 3. A second later, DoneUploadPhoto marks mission 6
 * and adds the time-based score, and closing resets the timer and play flag and asks GameManager
 * to check for a win.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class fotosc : MonoBehaviour {

    private GameObject step1;
    private GameObject step2;
    private GameObject step3;
    private GameObject clearText;
    private GameObject closeBtn;
    private Animator closeAnim;

    private bool done = false;



    // Use this for initialization
    void Start () {

        step1 = transform.GetChild(0).GetChild(1).gameObject;
        step2 = transform.GetChild(0).GetChild(2).gameObject;
        step3 = transform.GetChild(0).GetChild(3).gameObject;

        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();

        step1.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(ShowStep2);

        closeBtn.GetComponent<Button>().onClick.AddListener(CloseFotoUI);


    }
	
	// Update is called once per frame
	void Update () {
        
        closeAnim.SetBool("done", done);

        if (!done){

        GameManager.game.timems += Time.deltaTime;

        }
    }

    void ShowStep2(){

        sound.sd.PlayClick();

        step1.SetActive(false);

        step2.SetActive(true);

        // Step 1 is hidden before this runs, so its button cannot be pressed again and this
        // listener is added once.
        step2.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(ShowStep3);

    }

    void ShowStep3(){

        sound.sd.PlayClick();

        step2.SetActive(false);

        step3.SetActive(true);

        step3.transform.GetChild(1).GetComponent<TMP_InputField>().onValueChanged.AddListener((string s)=>{});
    }

    public void GetInput(string s){

        // Comparisons are exact, so any other casing, spacing or extra character leaves the send
        // button hidden.
        if (s == "Happy New Year All!"){

        step3.transform.GetChild(3).gameObject.SetActive(true);           

        // Removing before adding keeps a single SendPhoto listener even if a matching text is
        // entered several times.
        step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);

        step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }

        if (s == "Happy new year all!"){

        step3.transform.GetChild(3).gameObject.SetActive(true);           

        step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);

        step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }

        if (s == "happy new year all!"){

        step3.transform.GetChild(3).gameObject.SetActive(true);           

        step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);

        step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);

        }

        if (s == "Happy New Year all!"){

        step3.transform.GetChild(3).gameObject.SetActive(true);           

        step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);

        step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);

        }
    }

    void SendPhoto(){

        sound.sd.PlayClick();

        step3.transform.GetChild(3).gameObject.SetActive(false);
        step3.transform.GetChild(4).gameObject.SetActive(false);

        step3.transform.GetChild(2).gameObject.SetActive(true);

        // The one-second gap keeps the step 3 child shown before the mission counts as done.
        Invoke("DoneUploadPhoto", 1f);
    }

    void DoneUploadPhoto(){

        sound.sd.PlayClearSd();

        clearText.SetActive(true);

        done = true;

        GameManager.game.mission[6] = true;
        
        GameManager.game.SetMissionButtons();

        // Points are dscore divided by seconds spent in this panel, truncated to an int.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        
        GameManager.game.SetScore();
    
    }

    void CloseFotoUI(){

        sound.sd.PlayClick();

        // Resetting here lets the next mission panel start timing from zero.
        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject); 
    }
}
