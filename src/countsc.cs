using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// Countdown mission. Ten clicks count from 10 to 0, which flags mission[0].
/// </summary>
public class countsc : MonoBehaviour {

    private GameObject clearText;
    private GameObject closeBtn;
    private GameObject achive;
    private Animator closeAnim;
    private TextMeshProUGUI countText;

    private int count = 10;

    private bool done = false;

	// Use this for initialization
	void Start () {

        // Child 0 holds the count text and the count button; 2 the clear text, 3 the close button
        // and 4 the achievement.
        clearText = transform.GetChild(2).gameObject;

        closeBtn = transform.GetChild(3).gameObject;

        closeAnim = closeBtn.GetComponent<Animator>();

        closeBtn.GetComponent<Button>().onClick.AddListener(CloseCountUI);

        achive = transform.GetChild(4).gameObject;

        countText = transform.GetChild(0).GetChild(0).GetComponent<TextMeshProUGUI>();

        countText.text = count.ToString();

        transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.AddListener(CountDown);
    }

	// Update is called once per frame
	void Update () {

        closeAnim.SetBool("done", done);

        if (!done){

        GameManager.game.timems += Time.deltaTime;

        }
    }

    void CountDown(){

        if (count > 0){

            sound.sd.PlayPopSd();

            count --;

            countText.text = count.ToString();

            if (count == 0){

                DoneCount();
            }
        }
    }

    void DoneCount(){

        sound.sd.PlayClearSd();

        clearText.SetActive(true);

        done = true;

        GameManager.game.mission[0] = true;

        GameManager.game.SetMissionButtons();

        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);

        GameManager.game.SetScore();

        // The "count" achievement shows on the first completion only.
        if (!PlayerPrefs.HasKey("count")){

            sound.sd.PlayAchiveSd();

            achive.SetActive(true);

            PlayerPrefs.SetInt("count", 1);

            PlayerPrefs.Save();
        }
    }

    void CloseCountUI(){

        sound.sd.PlayClick();

        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);
    }
}
