/*
 * Drives the main menu: starting play, muting and unmuting, the rate link, and an exit
 * confirmation that hides the other menu objects while it is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject exitPanel;

    public GameObject ratePanel;

    public Button volumeBtn;
    public GameObject[] otherthings;


    public ads ad;
	// Use this for initialization
	void Start () {



	
		ad = FindObjectOfType(typeof(ads)) as ads;
		exitPanel.SetActive(false);
		ratePanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

    public void Play()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
        ad.unityAds();
    }


    public void Volume()
    {
        // Toggles the global listener volume between 0 and 1, and swaps the button sprite to the
        // "off" or "on" resource to match.
        if (AudioListener.volume > 0)
        {
            AudioListener.volume = 0;
            
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
        }
        else
        {
            AudioListener.volume = 1;
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
        }
    }

    public void Share()
    {
    }

    public void exit()
    {
		ad.showApplovinAd();
        exitPanel.SetActive(true);

        for(int i =0;i<otherthings.Length;i++)
        {
            otherthings[i].SetActive(false);
        }
    }


    public void Rate()
    {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Cyravo.SuperSpiderMotoBikeStunts&hl=en");




    }

    /// <summary>
    /// Closing the rate panel leads straight to the exit confirmation.
    /// </summary>
    public void Later()
    {
        ratePanel.SetActive(false);
        exitPanel.SetActive(true);

    }


    public void Yes()
    {

        Application.Quit();
    }
    /// <summary>
    /// Undoes exit by hiding the panel and showing the menu objects again.
    /// </summary>
    public void No()
    {

        exitPanel.SetActive(false);

        for (int i = 0; i < otherthings.Length; i++)
        {
            otherthings[i].SetActive(true);
        }
    }
}
