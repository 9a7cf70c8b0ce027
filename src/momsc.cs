using System.Collections;
using UnityEngine;
/// <summary>
/// Mom checks on Sarah every 30 s of running clock. A warning sounds, and 2 s later she looks in
/// (child 0): a mission panel open then means Sarah is caught.
/// </summary>
public class momsc : MonoBehaviour {

    private float time = 0f;

	// Update is called once per frame
	void Update () {

        if (GameManager.game.timetick){

            time += Time.deltaTime;

            if (time >= 30f){

                time = 0f;

                StartCoroutine(LookIn());
            }
        }
    }

    IEnumerator LookIn(){

        sound.sd.PlayWarnSd();

        yield return new WaitForSeconds(2f);

        transform.GetChild(0).gameObject.SetActive(true);

        // The time-out ends the game on its own; she catches nobody after it.
        if (GameManager.game.play && !GameManager.game.over){

            sound.sd.PlayAngrySd();

            GameManager.game.CloseAllUI();

        }else{

            yield return new WaitForSeconds(2f);

            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
