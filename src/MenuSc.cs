/*
 * Drives the main menu: each button toggles one panel (start, achievements, settings or exit), and
 * the three main buttons hide while the start or achievement panel is open. Starting the game
 * plays a sound and loads "GameScene" a second later. Opening achievements marks entries from four
 * PlayerPrefs keys, and opening settings asks the Purchaser for the store price. Every handler
 * plays its sound through sound.sd, so that object must already exist.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSc : MonoBehaviour
{
    public GameObject achiveUI;
    public GameObject startUI;
    public GameObject exitUI;
    public GameObject aboard;
    public GameObject startBtn;
    public GameObject achiveBtn;
    public GameObject moreBtn;
    public GameObject setUI;
    /// <summary>
    /// Tracks whether exitUI is shown; only ShowCloseExitUI flips it.
    /// </summary>
    private bool exit;
    private bool sett;
    public TextMeshProUGUI adprice;
    public Purchaser purchase;

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the exit panel, so a second press closes it again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowCloseExitUI();
        }
    }

    //popup start ui
    public void ShowCloseStartUI(bool start)
    {
        sound.sd.PlayClick();
        // The argument is inverted, so callers pass the panel's current state: false opens the
        // panel and hides the buttons, and true closes it and shows them.
        start = !start;
        startUI.SetActive(start);
        startBtn.SetActive(!start);
        achiveBtn.SetActive(!start);
        moreBtn.SetActive(!start);
    }

    //start game
    public void StartGame()
    {
        sound.sd.PlayStartSd();
        // Invoke finds PlayGame by name, so renaming that method breaks the scene load; the
        // one-second delay lets the start sound play first.
        Invoke("PlayGame", 1.0f);
    }
    private void PlayGame()
    {
        SceneManager.LoadScene("GameScene");
    }

    //popup achive ui
    public void ShowCloseAchiveUI(bool achive)
    {
        sound.sd.PlayClick();
        achive = !achive;
        achiveUI.SetActive(achive);
        startBtn.SetActive(!achive);
        achiveBtn.SetActive(!achive);
        moreBtn.SetActive(!achive);

        //if open file
        if (achive)
        {
            //acive fires
            if (PlayerPrefs.HasKey("fires"))
            {
                // The earned entries sit under the panel's second child in the order fires,
                // colors, complete, count. Only the key's presence matters, not its value, and
                // each earned entry is tinted green.
                achiveUI.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(0).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }
            //acive color
            if (PlayerPrefs.HasKey("colors"))
            {
                achiveUI.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(1).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }
            //acive complete
            if (PlayerPrefs.HasKey("complete"))
            {
                achiveUI.transform.GetChild(1).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(2).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }
            //acive count
            if (PlayerPrefs.HasKey("count"))
            {
                achiveUI.transform.GetChild(1).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(3).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }
        }
    }

    //popup setting ui
    public void ShowSettingUI()
    {
        sound.sd.PlayClick();
        sett = !sett;
        setUI.SetActive(sett);
        if (sett)
        {
            // Until the store finishes initializing, price keeps its earlier value, so the label
            // may show a stale or empty price.
            purchase.GetPrices();
            adprice.text = purchase.price;
        }
    }

    //popup exit ui
    public void ShowCloseExitUI()
    {
        sound.sd.PlayClick();
        exit = !exit;
        exitUI.SetActive(exit);
    }

    //exit
    public void QuitGame()
    {
        Application.Quit();
    }
}
