/*
 * Central singleton controller for the game scene, reached by other components through the static
 * field game. The Show methods spawn a mission panel prefab under canvas2, set play and record the
 * copy in AllUIs. Panels such as firesc and fotosc later set their mission flag, call
 * SetMissionButtons and SetScore, and on closing reset timems, clear play and call CheckWinGame.
 * When every mission flag is set, WinGame runs two seconds later. CloseAllUI instead ends the run:
 * it destroys the spawned panels and shows GameOver after four seconds. Both endings compare score
 * with the "best" value kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Events;

public class GameManager : MonoBehaviour {
 
    public GameObject pauseUI;
    public GameObject exitUI;
    public GameObject itemPanel;
    public GameObject canvas2;
    public GameObject overUI;
    public GameObject winUI;
    public GameObject countUI;
    public GameObject bomUI;
    public GameObject fireUI;
    public GameObject blowUI;
    public GameObject pourUI;
    public GameObject makeUI;
    public GameObject fotoUI;
    
    private GameObject promoAds;

    /// <summary>
    /// Every panel copy made by the Show methods is added here, so that CloseAllUI can destroy them
    /// together.
    /// </summary>
    List<GameObject> AllUIs = new List<GameObject>();

    /// <summary>
    /// One flag per mission, matched by index to the children of itemPanel; firesc sets index 2 and
    /// fotosc index 6. The game counts as won only once all seven are true.
    /// </summary>
    public bool[] mission = new bool[7];

    /// <summary>
    /// Cleared on pause, on a win and when caught; set again when the pause is lifted.
    /// </summary>
    public bool timetick = false;

    /// <summary>
    /// True while a mission panel is open. Update offers the exit dialog only while it is false,
    /// and panels clear it when they close.
    /// </summary>
    public bool play = false;

    /// <summary>
    /// Chooses the game-over message: true gives the out-of-time text, false the caught text.
    /// </summary>
    public bool over = false;

    private bool pause = false;

    private bool exit = false;

    public float gametime;

    /// <summary>
    /// Seconds spent in the current mission panel. The panel's Update adds to it and the panel
    /// resets it to zero on close; it divides dscore to give that mission's points.
    /// </summary>
    public float timems = 0f;

    /// <summary>
    /// Numerator of each mission's score, e.g. dscore 300 over timems 25 adds (int)12.0 = 12
    /// points.
    /// </summary>
    public float dscore;

    public Toggle soundBtn;

    /// <summary>
    /// Set in Awake, so it is ready before any Start in the scene reads it.
    /// </summary>
    public static GameManager game = null;

    public int score = 0;

    public TextMeshProUGUI scoreText;

    public TextMeshProUGUI winText;

    public TextMeshProUGUI winscoreText;

    public TextMeshProUGUI bestwinscoreText;    

    public TextMeshProUGUI overText;

    public TextMeshProUGUI ovscoreText;

    public TextMeshProUGUI bestovText;

    public static int noads = 0;

    public girlAni GirlAnimate;

    void Awake(){

        game = this;

    }
    // Use this for initialization
    void Start () {

        SetSoundSetting();

        promoAds = GameObject.Find("promoads");
	}
	
	// Update is called once per frame
	void Update () {        



        // Escape toggles the exit dialog only while no mission panel is open.
        if (!play && Input.GetKeyDown(KeyCode.Escape)){

            ExitGame();

        }
	}

    void SetSoundSetting(){

        // isOn is set before the listener is attached, so syncing the toggle with the mute state
        // does not itself call ChangeSound.
        soundBtn.isOn = sound.mute;

        // The new toggle value is ignored; each change simply calls ChangeSound.
        soundBtn.onValueChanged.AddListener((bool a)=>{

            sound.sd.ChangeSound();
            
        });
    }

    public void PauseGame(){

        sound.sd.PlayClick();

        // Each call flips the flag, so the same button opens and closes the pause panel, and
        // timetick follows the opposite state.
        pause = !pause;

        pauseUI.SetActive(pause);

        if (pause){

            game.timetick = false;

        }else{

            game.timetick = true;

        }

    }

    public void ExitGame(){

        sound.sd.PlayClick();

        // Flips like pause, so the same call both opens and closes the exit dialog.
        exit = !exit;

        exitUI.SetActive(exit);

    }

    public void QuitPlay(){

        sound.sd.PlayClick();

        StartCoroutine(BackMenu());
    }

    IEnumerator BackMenu(){

        // WaitForSeconds uses scaled time, so this delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("MenuScene");
    }

    /// <summary>
    /// For each finished mission, this hides the item's first child, shows its second and disables
    /// its Button so the mission can't be reopened. Unfinished items are left untouched, so
    /// repeated calls are harmless.
    /// </summary>
    public void SetMissionButtons(){

        for (int i = 0; i < mission.Length; i ++){

            if (mission[i]){

                itemPanel.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                itemPanel.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                itemPanel.transform.GetChild(i).GetComponent<Button>().enabled = false;

            }

        }

    }

    public void SetScore(){

        scoreText.text = score.ToString();

    }


    public void ShowCountUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(countUI, canvas2.transform);

        // Renaming drops the "(Clone)" suffix that Instantiate adds, so drag can find "bomUI" and
        // "makeUI" by their exact names.
        g.name = "countUI";

        AllUIs.Add(g);

    }

    public void ShowBomUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(bomUI, canvas2.transform);

        g.name = "bomUI";

        AllUIs.Add(g);

    }

    public void ShowFireUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(fireUI, canvas2.transform);

        g.name = "fireUI";

        AllUIs.Add(g);

    }

    public void ShowBlowUI(){

        sound.sd.PlayClick();
        
        play = true;

        GameObject g = Instantiate(blowUI, canvas2.transform);

        g.name = "blowUI";

        AllUIs.Add(g);

    }


    public void ShowPourUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(pourUI, canvas2.transform);

        g.name = "pourUI";

        AllUIs.Add(g);
    }


    public void ShowMakeUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(makeUI, canvas2.transform);

        g.name = "makeUI";

        AllUIs.Add(g);
    }

    public void ShowFotoUI(){

        sound.sd.PlayClick();

        play = true;

        GameObject g = Instantiate(fotoUI, canvas2.transform);

        g.name = "fotoUI";

        AllUIs.Add(g);
    }


    /// <summary>
    /// Called when a panel closes. On a win, the "complete" key is written at once while the win
    /// screen waits two seconds.
    /// </summary>
    public void CheckWinGame(){

        if (YouWin()){

            Invoke("WinGame", 2f);

            PlayerPrefs.SetString("complete", "complete");
            PlayerPrefs.Save();

            
        }
    }

    bool YouWin(){

        // Stops at the first unfinished mission; true only when every flag is set.
        bool win = true;

        for (int i = 0; i < mission.Length; i ++){

            if (!mission[i]){

                win = false;

                break;
            }
        }

        return win;
    }

    void WinGame(){

        timetick = false;

        sound.sd.PlayWinSd();

        winUI.SetActive(true);

        winText.text = "Sarah had her own Happy New Year Eve. She also helped her family have a lot of fun. Great Girl!";

        winscoreText.text = "Points: " + score.ToString();

        // A stored best that is strictly higher is shown unchanged. Otherwise, ties included, the
        // current score is saved as the new best, e.g. stored 40 and score 55 shows and saves 55.
        if (PlayerPrefs.HasKey("best")){

            int i = PlayerPrefs.GetInt("best");

            if (i > score){

                bestwinscoreText.text = "Best Points: " + i.ToString();

            }else{

                bestwinscoreText.text = "Best Points: " + score.ToString();

                PlayerPrefs.SetInt("best", score);
                
                PlayerPrefs.Save();
                
            }

        }else{

            bestwinscoreText.text = "Best Points: " + score.ToString();

            PlayerPrefs.SetInt("best", score);
            
            PlayerPrefs.Save();

        }

        PlayerPrefs.SetInt("complete", 1);
                
        PlayerPrefs.Save();

    }


    /// <summary>
    /// Ends the run: it stops the timer, plays the caught animation, destroys every spawned panel
    /// and disables the active item buttons before GameOver runs four seconds later.
    /// </summary>
    public void CloseAllUI(){

        timetick = false;

        GirlAnimate.GetCaught();

        foreach (GameObject g in AllUIs){

            Destroy(g);
            
        }

        foreach (Button t in itemPanel.GetComponentsInChildren<Button>()){

            t.enabled = false;
        } 

        Invoke("GameOver", 4f);

    }

    void GameOver(){

        sound.sd.PlayOverSd();

        overUI.SetActive(true);

        // Ads are shown only if an object named "promoads" existed when Start ran.
        if (promoAds != null){

            promoads.ad.ShowAds();

        }

        if (over){
            overText.text = "Sarah can't complete all missions on time!";
        }else{
            overText.text = "Sarah has been caught by her mom!";
        }

        ovscoreText.text = "You scored: " + score.ToString();

        // Same best-score rule as WinGame, sharing the "best" key, so a loss can also set a new
        // best.
        if (PlayerPrefs.HasKey("best")){

            int i = PlayerPrefs.GetInt("best");

            if (i > score){

                bestovText.text = "Best Score: " + i.ToString();

            }else{

                bestovText.text = "Best Score: " + score.ToString();

                PlayerPrefs.SetInt("best", score);
                
                PlayerPrefs.Save();
                
            }

        }else{

            bestovText.text = "Best Score: " + score.ToString();

            PlayerPrefs.SetInt("best", score);
            
            PlayerPrefs.Save();

        }
    }

    /// <summary>
    /// Opens an external store page in the device's browser or store app.
    /// </summary>
    public void MoreGame(){

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");

    }

    public void RateGame(){

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.newyeargame");

    }
}
