/*
 * Loops a two-stage fireworks flash over this object's child Images, colouring each at random from
 * five colours. A random child f lights after 0.4 s and every other child 0.3 s later. f turns off
 * after another 0.3 s, then w after another 0.3 s, before the cycle restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class firewm : MonoBehaviour {

    GameObject f;
    GameObject w;

    List<GameObject> fws = new List<GameObject>(); 

    List<Color> colors = new List<Color>(); 

	// Use this for initialization
	void Start () {
       
        foreach (Transform t in transform){

            fws.Add(t.gameObject);
        }

        StartCoroutine(Fireworks());
	}

    Color color(){

        if (colors.Count == 0){
        colors.Add(Color.green);
        colors.Add(Color.red);
        colors.Add(Color.magenta);
        colors.Add(Color.cyan);
        colors.Add(Color.yellow);
        }
        
        return colors[Random.Range(0, colors.Count)];
    }


    IEnumerator Fireworks(){

            yield return new WaitForSeconds(0.4f);

            f = fws[Random.Range(0, fws.Count)];

            f.GetComponent<Image>().color = color();

            f.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            foreach (GameObject e in fws){

                if (e != f){

                    // w ends up as the last child other than f, so only that one of the others is
                    // turned off later.
                    w = e;

                    w.GetComponent<Image>().color = color();

                    w.SetActive(true);

                }
            }        
            
            yield return new WaitForSeconds(0.3f);

            f.SetActive(false);

            yield return new WaitForSeconds(0.3f);

            w.SetActive(false);

        // The loop continues by starting a new coroutine.
        StartCoroutine(Fireworks());
    }



}
