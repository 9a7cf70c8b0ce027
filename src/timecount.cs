/*
 * Counts down GameManager.game.gametime on a text label. The countdown starts one second after the
 * scene begins and runs while timetick is true; when the time reaches zero it sets over and closes
 * all panels. It also opens a guide panel whose close button resumes the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class timecount : MonoBehaviour
{
    public GameObject guide;
    public GameObject canvas2;
    private GameObject guideUI;

    /// <summary>
    /// Running Start as a coroutine delays the first tick by one second.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);
        GameManager.game.timetick = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.game.timetick && GameManager.game.gametime > 0.0f)
        {
            GameManager.game.gametime -= Time.deltaTime;
            SetTime(GameManager.game.gametime);
        }
    }

    private void SetTime(float time)
    {
        int minute = Mathf.FloorToInt(time / 60.0f);
        // For 125.7 seconds, minute is 2 and second is 5, shown as "02:05".
        int second = Mathf.FloorToInt(time % 60);
        if (second == 60)
        {
            second = 0;
            minute--;
        }
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = minute.ToString("00") + ":" + second.ToString("00");
        // The last frame's subtraction can go below zero, for example 0.01 minus a 0.016 s frame.
        // The label is then overwritten with "00:00", and Update stops calling this because
        // gametime is no longer positive.
        if (time <= 0)
        {
            GameManager.game.timetick = false;
            transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "00:00";
            GameManager.game.over = true;
            GameManager.game.CloseAllUI();
        }
    }

    public void ShowGuide()
    {
        guideUI = Instantiate(guide, canvas2.transform);
        guideUI.transform.GetChild(0).GetChild(3).GetComponent<Button>().onClick.AddListener(CloseGuideUI);
    }

    private void CloseGuideUI()
    {
        sound.sd.PlayClick();
        // Sets timetick whatever its earlier state was, so closing the guide always resumes the
        // countdown.
        GameManager.game.timetick = true;
        Destroy(guideUI);
    }
}
