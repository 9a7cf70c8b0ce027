/*
 * Runs the fireworks mission panel, finding its parts by child index in Start. Each launcher
 * Animator starts frozen. Each SetFireUp call starts one launcher, shows its effect for three
 * seconds and counts down from five. At zero, DoneSetFireworks runs one second later: it marks
 * mission 2, adds the time-based score and schedules the achievement check. Closing resets the
 * shared timer, clears play and lets GameManager check for a win.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class firesc : MonoBehaviour {

    private GameObject clearText;
    private GameObject closeBtn;
    private GameObject achive;
    private Animator closeAnim;
    private GameObject arrow;

    private int count = 5;

    private bool done = false;

    List<Animator> launchers = new List<Animator>(); 

	// Use this for initialization
	void Start () {
    
        // Fixed child order: 0 holds the launchers, 2 the clear text, 3 the close button, 4 the
        // achievement and 5 an arrow removed after two seconds.
        clearText = transform.GetChild(2).gameObject; 

        closeBtn = transform.GetChild(3).gameObject;

        closeAnim = closeBtn.GetComponent<Animator>();

        closeBtn.GetComponent<Button>().onClick.AddListener(CloseFireUI);

        achive = transform.GetChild(4).gameObject;  

        arrow = transform.GetChild(5).gameObject; Destroy(arrow, 2.0f);

        foreach (Transform t in transform.GetChild(0)){

            if (t.GetComponent<Animator>()){
            
            // A speed of 0 freezes the launcher until SetFireUp sets it back to 1.
            t.GetComponent<Animator>().speed = 0f;
            
            launchers.Add(t.GetComponent<Animator>());

            }
        }
    }

	// Update is called once per frame
	void Update () {

        closeAnim.SetBool("done", done);

        // The timer stops once done, so the score reflects time to completion.
        if (!done){

        GameManager.game.timems += Time.deltaTime;

        }

    }

    public void SetFireUp(GameObject p){

        sound.sd.PlayExpSd();

        p.transform.GetChild(3).gameObject.SetActive(true);

        p.GetComponent<Animator>().speed = 1f;

        Destroy(p.transform.GetChild(3).gameObject, 3f);        

        count --;

        if (count <= 0){

            Invoke("DoneSetFireworks", 1.0f);

        }
    }

    void DoneSetFireworks(){

        sound.sd.PlayClearSd();

        done = true;

        clearText.SetActive(true);

        Invoke("CheckAchivement", 0.5f);    

        GameManager.game.mission[2] = true;     

        GameManager.game.SetMissionButtons();

        // E.g. dscore 100 over timems 8 gives 12.5, and the cast truncates it to 12 points.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        
        GameManager.game.SetScore();
    }

    void CheckAchivement(){

        // "fire" counts completions 1, 2, 3. A completion that finds 3 shows the achievement
        // without raising the count, so every later completion shows it again.
        if (PlayerPrefs.HasKey("fire")){

            int i = PlayerPrefs.GetInt("fire");

            if (i == 3){

                sound.sd.PlayAchiveSd(); 

                achive.SetActive(true);

                PlayerPrefs.SetInt("fires", i);

            }else{

                i ++;

                PlayerPrefs.SetInt("fire", i);
            }

        }else{

            PlayerPrefs.SetInt("fire", 1);

        }

        PlayerPrefs.Save();

    }

    void CloseFireUI(){

        sound.sd.PlayClick();

        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);         

    }
}
