/*
 * Loops a decorative fireworks flash over this object's child Images, each coloured at random from
 * five colours. Each cycle waits 0.4 s and lights one random child f. After 0.1 s it lights every
 * other child, and after another 0.1 s every child other than f and w. It then turns off only f, w
 * and r, 0.1 s apart, and after 0.3 s the coroutine starts itself again. SetFireWork starts an
 * extra loop running alongside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class firewg : MonoBehaviour {
    GameObject f;
    GameObject w;
    GameObject r;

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

        // The palette is filled on first use; the integer Random.Range excludes its maximum, so it
        // picks index 0 to 4.
        if (colors.Count == 0){
        colors.Add(Color.green);
        colors.Add(Color.red);
        colors.Add(Color.magenta);
        colors.Add(Color.cyan);
        colors.Add(Color.yellow);
        }
        
        return colors[Random.Range(0, colors.Count)];
    }

    public void SetFireWork(){

        StartCoroutine(Fireworks());
    }


    IEnumerator Fireworks(){

            yield return new WaitForSeconds(0.4f);

            f = fws[Random.Range(0, fws.Count)];

            f.GetComponent<Image>().color = color();

            f.SetActive(true);

            yield return new WaitForSeconds(0.1f);

            foreach (GameObject e in fws){

                if (e != f){

                    // Every other child is lit, but w ends up as only the last one visited.
                    w = e;

                    w.GetComponent<Image>().color = color();

                    w.SetActive(true);

                }
            }

            yield return new WaitForSeconds(0.1f);
        
            foreach (GameObject e in fws){

                if (e != f && e != w){

                    r = e;

                    r.GetComponent<Image>().color = color();

                    r.SetActive(true);

                }
            }

            yield return new WaitForSeconds(0.1f);

            f.SetActive(false);

            yield return new WaitForSeconds(0.1f);

            w.SetActive(false);

            yield return new WaitForSeconds(0.1f);

            r.SetActive(false);

            yield return new WaitForSeconds(0.3f);

        // Each cycle starts a fresh coroutine, so each SetFireWork call adds another parallel
        // chain of flashes.
        StartCoroutine(Fireworks());

    }
}
