/*
 * Drives the girl's idle animation. Every six seconds SwitchAnimate raises smile, fone or blow for
 * three seconds, or none when it rolls 0. Update copies these flags to the Animator. GetCaught
 * sets caught and stops the loop, after which Update writes only caught.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class girlAni : MonoBehaviour 
{

    public Animator anim;

    bool smile = false;

    bool fone = false;

    bool blow = false;

    bool caught = false;

	// Use this for initialization
	void Start () {

        StartCoroutine(SwitchAnimate());
	}
	
	// Update is called once per frame
	void Update () {

        if (!caught){

        anim.SetBool("smile", smile);       

        anim.SetBool("fone", fone);

        anim.SetBool("blow", blow);

        }

        anim.SetBool("caught", caught);

    }

    IEnumerator SwitchAnimate(){

        if (!caught){

            // The integer Random.Range excludes its maximum, so r is 0 to 3.
            int r = Random.Range(0, 4);

            if (r == 1){
            
                smile = true;

                }
            
            if (r == 2){
            
                fone = true;

                }

            if (r == 3){

                blow = true;

                }
        }

        yield return new WaitForSeconds(3.0f);

        smile = false;

        fone = false;

        blow = false;

        yield return new WaitForSeconds(3.0f);

        StartCoroutine(SwitchAnimate());


    }

    public void GetCaught(){

        caught = true;

        // Stopping mid-wait can leave a flag true, but Update no longer sends it to the Animator
        // once caught is set.
        StopAllCoroutines();
    }
}
