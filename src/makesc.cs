/*
 * Runs the blush mini-game panel: the player rubs powder on the two cheeks in turn, and each rub
 * fills a progress bar and fades the cheeks in for half a second. When the bar is full, the panel
 * disables the stick, adds a time-based score and marks mission 5 on GameManager.game. Its close
 * button resets the shared timer and destroys the panel. Start finds children by fixed index, so
 * the prefab's hierarchy order must not change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class makesc : MonoBehaviour
{
    private GameObject clearText;
    private GameObject closeBtn;
    private GameObject arrow;
    private GameObject bar;
    private GameObject cheek1;
    private GameObject cheek2;
    private GameObject stick;
    private Animator closeAnim;
    /// <summary>
    /// Set as soon as the bar fills; it stops the timer, stops the filling and prevents DoneMakeup
    /// from being invoked a second time.
    /// </summary>
    private bool done;
    private bool rub;
    /// <summary>
    /// Starts at 0 whatever the cheeks' prefab alpha is, so the first rubbing frame sets their
    /// alpha to 0.0025.
    /// </summary>
    private float alpha;
    private Color cheekColor1;
    private Color cheekColor2;
    public GameObject powderEF;

    // Start is called before the first frame update
    void Start()
    {
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseMakeUI);
        bar = transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).gameObject;
        cheek1 = transform.GetChild(0).GetChild(0).GetChild(5).GetChild(4).gameObject;
        cheek2 = transform.GetChild(0).GetChild(0).GetChild(5).GetChild(5).gameObject;
        arrow = transform.GetChild(0).GetChild(4).gameObject;
        // The hint arrow removes itself after three seconds unless DestroyArrow removes it
        // earlier.
        Destroy(arrow, 3.0f);
        cheekColor1 = cheek1.GetComponent<Image>().color;
        cheekColor2 = cheek2.GetComponent<Image>().color;
        stick = transform.GetChild(0).GetChild(3).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        closeAnim.SetBool("done", done);

        if (!done)
        {
            // timems is the shared elapsed time that later divides the score, and it keeps growing
            // until done is set.
            GameManager.game.timems += Time.deltaTime;
        }

        if (!done && rub)
        {
            // The step is per frame, not per second, so a full bar takes 400 rubbing frames; at 60
            // fps one half-second rub adds about 0.075, so about 14 rubs are needed.
            bar.GetComponent<Image>().fillAmount += 0.0025f;
            // alpha grows by the same step as the bar, so the cheek alpha follows the fill level.
            alpha += 0.0025f;
            cheekColor1.a = alpha;
            cheekColor2.a = alpha;
            cheek1.GetComponent<Image>().color = cheekColor1;
            cheek2.GetComponent<Image>().color = cheekColor2;
        }

        if (!done && bar.GetComponent<Image>().fillAmount >= 1.0f)
        {
            stick.GetComponent<BoxCollider2D>().enabled = false;
            // done is set here, before the delayed call, so this branch and the Invoke run only
            // once.
            done = true;
            Invoke("DoneMakeup", 0.5f);
        }
    }

    //destroy hint arrow
    public void DestroyArrow()
    {
        if (arrow)
        {
            Destroy(arrow);
        }
    }

    //func rub powder
    public void RubPowder(string namec, Vector3 pos)
    {
        // Rubbing one cheek turns off its own collider and turns on the other's, which makes the
        // player alternate; a name with neither digit only spawns the powder effect.
        if (namec.Contains("1"))
        {
            cheek1.GetComponent<BoxCollider2D>().enabled = false;
            cheek2.GetComponent<BoxCollider2D>().enabled = true;
            StartCoroutine(DisableRub());
        }
        if (namec.Contains("2"))
        {
            cheek2.GetComponent<BoxCollider2D>().enabled = false;
            cheek1.GetComponent<BoxCollider2D>().enabled = true;
            StartCoroutine(DisableRub());
        }
        GameObject powder = Instantiate(powderEF, transform.GetChild(0));
        powder.transform.position = pos;
        Destroy(powder, 0.3f);
    }

    //Rub effect
    IEnumerator DisableRub()
    {
        rub = true;
        sound.sd.PlaySweepSd();
        yield return new WaitForSeconds(0.5f);
        rub = false;
    }

    //Function makeup done
    private void DoneMakeup()
    {
        sound.sd.PlayClearSd();
        clearText.SetActive(true);
        done = true;
        //mission clear
        GameManager.game.mission[5] = true;
        GameManager.game.SetMissionButtons();
        // Faster play scores more: dscore 100 over a timems of 20 s adds 5 points, and the int
        // cast drops any fraction.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
    }

    //Close UI
    private void CloseMakeUI()
    {
        sound.sd.PlayClick();
        // Resetting timems here makes the next panel's timer start from zero.
        GameManager.game.timems = 0.0f;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
