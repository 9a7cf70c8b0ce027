/*
 * Runs the fruit-pouring mini-game. spoonsc reports the spoon touching fruit, which sets pour, and
 * touching a glass while pour is set, which advances that glass's step. The first glass takes
 * three pours before its collider turns off and the second glass's collider turns on. Three pours
 * into the second glass schedule completion one second later, which adds the time-based score and
 * marks mission 4. After each pour the spoon is hidden for 0.6 s while the pour sound plays, then
 * returned to its starting sprite and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class poursc : MonoBehaviour
{
    private AudioSource poursd;
    private GameObject clearText;
    private GameObject closeBtn;
    private GameObject spoon;
    private GameObject glass1;
    private GameObject glass2;
    private GameObject arrow;
    private Animator closeAnim;
    private Animator glassAnim1;
    private Animator glassAnim2;
    /// <summary>
    /// Public because spoonsc reads it to decide whether touching a glass pours; CheckCanPour sets
    /// it and each pour clears it.
    /// </summary>
    public bool pour;
    private bool done;
    /// <summary>
    /// Counts the pours into each glass; Update passes it to that glass's Animator as "step" every
    /// frame.
    /// </summary>
    private int step1;
    private int step2;
    public Sprite[] spoonImgs;
    private Vector3 startpos;

    // Start is called before the first frame update
    void Start()
    {
        poursd = GetComponent<AudioSource>();
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(ClosePourUI);
        spoon = transform.GetChild(0).GetChild(2).gameObject;
        glass1 = transform.GetChild(0).GetChild(0).GetChild(6).gameObject;
        glass2 = transform.GetChild(0).GetChild(0).GetChild(7).gameObject;
        glassAnim1 = glass1.GetComponent<Animator>();
        glassAnim2 = glass2.GetComponent<Animator>();
        // Saved once so that EnableSpoon can return the spoon here after each pour.
        startpos = spoon.transform.position;
        arrow = transform.GetChild(0).GetChild(3).gameObject;
        Destroy(arrow, 3.0f);
    }

    // Update is called once per frame
    void Update()
    {
        closeAnim.SetBool("done", done);

        if (!done)
        {
            GameManager.game.timems += Time.deltaTime;
        }

        glassAnim1.SetInteger("step", step1);
        glassAnim2.SetInteger("step", step2);
    }

    //destroy hint object
    public void DestroyArrow()
    {
        if (arrow)
        {
            Destroy(arrow);
        }
    }

    //func can pour
    public void CheckCanPour()
    {
        sound.sd.PlayPopSd();
        pour = true;
        // Sprite index 1 shows the loaded spoon, and EnableSpoon restores index 0.
        spoon.GetComponent<Image>().sprite = spoonImgs[1];
    }

    //func pour fruit into glass
    public void PourFuit(GameObject obj)
    {
        // Both branches require pour, so each fruit pickup counts as exactly one pour into the
        // glass whose name has the matching digit.
        if (obj.name.Contains("1") && pour)
        {
            sound.sd.PlayPopSd();
            spoon.GetComponent<BoxCollider2D>().enabled = false;
            spoon.SetActive(false);
            StartCoroutine(EnableSpoon());
            pour = false;
            step1++;
            // The third pour (step1 == 3) closes glass 1 and opens glass 2, so the glasses must be
            // filled in order.
            if (step1 > 2)
            {
                glass1.GetComponent<BoxCollider2D>().enabled = false;
                glass2.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        if (obj.name.Contains("2") && pour)
        {
            sound.sd.PlayPopSd();
            spoon.GetComponent<BoxCollider2D>().enabled = false;
            spoon.SetActive(false);
            StartCoroutine(EnableSpoon());
            pour = false;
            step2++;
            if (step2 > 2)
            {
                // Turning the collider off keeps step2 at 3, and the one-second delay lets the
                // last pour play before the clear text appears.
                Invoke("DonePourFruit", 1.0f);
                glass2.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// The spoon stays hidden and without its collider while the pour sound plays, so it cannot
    /// touch fruit or a glass during that time.
    /// </summary>
    IEnumerator EnableSpoon()
    {
        poursd.Play();
        yield return new WaitForSeconds(0.6f);
        poursd.Stop();
        spoon.GetComponent<BoxCollider2D>().enabled = true;
        spoon.GetComponent<Image>().sprite = spoonImgs[0];
        spoon.SetActive(true);
        spoon.transform.position = startpos;
    }

    //Function pour fruit done
    private void DonePourFruit()
    {
        sound.sd.PlayClearSd();
        // EnableSpoon shows the spoon again 0.6 s after the last pour, before this method runs at
        // 1 s, so it is hidden here for good.
        spoon.SetActive(false);
        clearText.SetActive(true);
        done = true;
        //mission clear
        GameManager.game.mission[4] = true;
        GameManager.game.SetMissionButtons();
        // Uses the same scoring as makesc: dscore divided by the elapsed seconds, then truncated.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
    }

    //Close UI
    private void ClosePourUI()
    {
        sound.sd.PlayClick();
        // Resets the shared timer so the next mini-game starts from zero.
        GameManager.game.timems = 0.0f;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
