/*
 * Animation events on a loading screen play sounds and, at the end, show ads, hide the parent
 * screen and start a second sound object. A static counter records finished runs, and once it
 * equals 1, Start hides the screen at once.
 */
using UnityEngine;

public class LoadingTimer : MonoBehaviour
{
    /// <summary>
    /// Static, so its value is shared by every instance; only EndAnimation increments it.
    /// </summary>
    public static int iterator;

    public GameObject SoundObj;

    public AudioClip Sound;

    private AudioSource Audio;

    private void Start()
    {
        if (LoadingTimer.iterator == 1)
        {
			ConsoliAds.Instance.ShowBanner(Constants.bannerPositions.BOTTOM_CENTER);
			ConsoliAds.Instance.ShowInterstitial(Constants.interstitialPlacements.LEVEL_START);
            base.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void Sound1()
    {
        // Audio is cached only here, so Sound1 must run before Sound2 or Stop.
        this.Audio = base.gameObject.GetComponent<AudioSource>();
        this.Audio.Play();
    }

    public void Sound2()
    {
        this.Audio.clip = this.Sound;
        this.Audio.Play();
    }

    public void SlowVolume()
    {
        base.GetComponent<AudioSource>().volume = 0.3f;
    }

    public void Stop()
    {
        this.Audio.Stop();
    }

    public void EndAnimation()
    {
		ConsoliAds.Instance.ShowBanner(Constants.bannerPositions.BOTTOM_CENTER);
		ConsoliAds.Instance.ShowInterstitial(Constants.interstitialPlacements.LEVEL_START);
		
        base.gameObject.transform.parent.gameObject.SetActive(false);
        this.SoundObj.SetActive(true);
        this.SoundObj.GetComponent<AudioSource>().Play();
        LoadingTimer.iterator++;
        MonoBehaviour.print("MenuCall1");
    }
}
