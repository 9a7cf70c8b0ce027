using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Horn mission. Each man scared with the horn runs off, and with none left it flags mission[3].
/// </summary>
public class blowsc : MonoBehaviour {

    private GameObject clearText;
    private GameObject closeBtn;
    private Animator closeAnim;

    private bool done = false;

	// Use this for initialization
	void Start () {

        // Child 0 holds the horn and the men; 2 the clear text and 3 the close button.
        clearText = transform.GetChild(2).gameObject;

        closeBtn = transform.GetChild(3).gameObject;

        closeAnim = closeBtn.GetComponent<Animator>();

        closeBtn.GetComponent<Button>().onClick.AddListener(CloseBlowUI);
    }

	// Update is called once per frame
	void Update () {

        closeAnim.SetBool("done", done);

        if (!done){

        GameManager.game.timems += Time.deltaTime;

        }
    }

    public void ScareMan(GameObject man){

        sound.sd.PlayHornSd();

        sound.sd.PlayShoutSd();

        sound.sd.PlayRunSd();

        man.SetActive(false);

        foreach (Transform t in transform.GetChild(0).GetChild(1)){

            if (t.gameObject.activeSelf){

                return;
            }
        }

        DoneScareMen();
    }

    void DoneScareMen(){

        sound.sd.PlayClearSd();

        clearText.SetActive(true);

        done = true;

        GameManager.game.mission[3] = true;

        GameManager.game.SetMissionButtons();

        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);

        GameManager.game.SetScore();
    }

    void CloseBlowUI(){

        sound.sd.PlayClick();

        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);
    }
}
