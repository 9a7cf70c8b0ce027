/*
 * Keeps one persistent sound player: the first instance becomes the static sd and survives scene
 * loads, and any later copy destroys itself. Every Play method fires its clip through the single
 * soundAudio source with PlayOneShot, so clips overlap instead of cutting each other off, and
 * muting that source silences all of them.
 */
using UnityEngine;

public class sound : MonoBehaviour
{
    //static instance
    public static sound sd;

    //âm thanh
    public AudioSource soundAudio;
    public AudioClip clicksd;
    public AudioClip startsd;
    public AudioClip angrysd;
    public AudioClip warnsd;
    public AudioClip clearsd;
    public AudioClip achivesd;
    public AudioClip oversd;
    public AudioClip winsd;
    public AudioClip popsd;
    public AudioClip sweepsd;
    public AudioClip hornsd;
    public AudioClip firesd;
    public AudioClip expsd;
    public AudioClip runsd;
    public AudioClip shoutsd;
    /// <summary>
    /// The field is static, so the mute choice outlives the instance; ChangeSound is the only place
    /// that applies it to soundAudio.
    /// </summary>
    public static bool mute;

    //Awake luôn được thực thi đầu tiên
    private void Awake()
    {
        if(sd == null)
        {
            DontDestroyOnLoad(gameObject);
            sd = this;
        }
        else if(sd != this)
        {
            // A second sound object removes itself, so sd keeps pointing at the first instance.
            Destroy(gameObject);
        }
    }

    //change sound
    public void ChangeSound()
    {
        // This is a toggle, so calling it twice restores the sound.
        mute = !mute;
        soundAudio.mute = mute;
    }

    //click
    public void PlayClick()
    {
        // PlayOneShot does not stop a clip that is already playing on the source.
        soundAudio.PlayOneShot(clicksd);
    }

    //start
    public void PlayStartSd()
    {
        soundAudio.PlayOneShot(startsd);
    }

    //warn
    public void PlayWarnSd()
    {
        soundAudio.PlayOneShot(warnsd);
    }

    //clear
    public void PlayClearSd()
    {
        soundAudio.PlayOneShot(clearsd);
    }

    //angry
    public void PlayAngrySd()
    {
        soundAudio.PlayOneShot(angrysd);
    }

    //achive
    public void PlayAchiveSd()
    {
        soundAudio.PlayOneShot(achivesd);
    }

    //over
    public void PlayOverSd()
    {
        soundAudio.PlayOneShot(oversd);
    }

    //win
    public void PlayWinSd()
    {
        soundAudio.PlayOneShot(winsd);
    }

    //pop
    public void PlayPopSd()
    {
        soundAudio.PlayOneShot(popsd);
    }

    //sweep
    public void PlaySweepSd()
    {
        soundAudio.PlayOneShot(sweepsd);
    }

    //horn
    public void PlayHornSd()
    {
        soundAudio.PlayOneShot(hornsd);
    }

    //exp
    public void PlayExpSd()
    {
        soundAudio.PlayOneShot(expsd);
    }

    //run
    public void PlayRunSd()
    {
        soundAudio.PlayOneShot(runsd);
    }

    //fire
    public void PlayFireSd()
    {
        soundAudio.PlayOneShot(firesd);
    }

    //shout
    public void PlayShoutSd()
    {
        soundAudio.PlayOneShot(shoutsd);
    }
}
