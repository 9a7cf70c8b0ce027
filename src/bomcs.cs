using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fireworks colour mission. Each firework dropped on the slot of its name is placed, and with all
/// slots filled it flags mission[1].
/// </summary>
public class bomcs : MonoBehaviour {

    private GameObject clearText;
    private GameObject closeBtn;
    private GameObject achive;
    private Animator closeAnim;

    private bool done = false;

	// Use this for initialization
	void Start () {

        // Child 0 holds the items, the slots and the placed fireworks; 2 the clear text, 3 the
        // close button and 4 the achievement.
        clearText = transform.GetChild(2).gameObject;

        closeBtn = transform.GetChild(3).gameObject;

        closeAnim = closeBtn.GetComponent<Animator>();

        closeBtn.GetComponent<Button>().onClick.AddListener(CloseBomUI);

        achive = transform.GetChild(4).gameObject;
    }

	// Update is called once per frame
	void Update () {

        closeAnim.SetBool("done", done);

        if (!done){

        GameManager.game.timems += Time.deltaTime;

        }
    }

    public void SetFireworks(GameObject item){

        sound.sd.PlayFireSd();

        bool full = true;

        foreach (Transform t in transform.GetChild(0).GetChild(2)){

            if (t.name == item.name){

                t.gameObject.SetActive(true);
            }

            full = full && t.gameObject.activeSelf;
        }

        if (full){

            DoneSetFireworks();
        }
    }

    void DoneSetFireworks(){

        sound.sd.PlayClearSd();

        clearText.SetActive(true);

        done = true;

        GameManager.game.mission[1] = true;

        GameManager.game.SetMissionButtons();

        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);

        GameManager.game.SetScore();

        // The "colors" achievement shows on the first completion only.
        if (!PlayerPrefs.HasKey("colors")){

            sound.sd.PlayAchiveSd();

            achive.SetActive(true);

            PlayerPrefs.SetInt("colors", 1);

            PlayerPrefs.Save();
        }
    }

    void CloseBomUI(){

        sound.sd.PlayClick();

        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);
    }
}
