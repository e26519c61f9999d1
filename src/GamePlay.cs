/*
 * Runs one stunt level: it sets up the chosen bike and level, counts the time limit down, steps
 * through ring targets on odd levels, and shows the success, failure, pause and rate panels. Start
 * resets the static flags and picks the level, time limit and ring count from the level-selection
 * argument. Each frame, Update reads the stored score, refreshes the timer and reacts to the
 * static flags that the rings component sets on collisions. MissionCompleted and MissionFailed
 * stop the sounds, hide the listed objects and freeze time after a one-second wait. The buttons
 * handle resuming, pausing, moving to the next level, restarting, going home and rating.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour {

   /// <summary>
   /// Set by the rings component after each ring is hit, so that Update shows the next ring; it
   /// starts true so that the first ring is shown.
   /// </summary>
   [HideInInspector]
	public static bool isCollide= true; 
	public static int rings;

	/// <summary>
	/// Count of rings passed so far; it is also the child index of the next ring to show.
	/// </summary>
	public static int ringno=0;
	 public GameObject[] Bikes;

	public GameObject[] Levels;
	public GameObject[] positions;


	public  GameObject[] otherThings;
    [HideInInspector]
	public static bool LevelCompletedTrigger=false;
    [HideInInspector]

    public static bool LevelFailedTrigger=false;
	public GameObject SuccessPanel;
	public GameObject FailedPanel;

	public GameObject ratePanel;
	public Text score;
	public Text totalTime;

	public GameObject pausePanel;

	public int Score;

	public int CurLev;

	public ads ad;

	void Start()
	{

		ad = FindObjectOfType(typeof(ads)) as ads;

		Time.timeScale = 1.00f;

		SuccessPanel.SetActive(false);
		ratePanel.SetActive(false);
		FailedPanel.SetActive(false);
		pausePanel.SetActive(false);

		// Static fields keep their values across scene loads, so they are reset here or a restart
		// would inherit the last run's state.
		LevelFailedTrigger = false;
		LevelCompletedTrigger = false;
		isCollide= true;

		ringno=0;
		for(int i=0;i<Levels.Length;i++)
		{
			
			    Levels[i].SetActive(false);
			
		}
		for(int i = 0;i< Bikes.Length;i++)
		{
			
				Bikes[i].SetActive(false);
			
		}

		// inappurchase.index is the static selection from the bike screen, so it picks the bike
		// that is shown here.
		Bikes[inappurchase.index].SetActive(true);

		Score = PlayerPrefs.GetInt("Totalscore");


		// Levels "1" to "10" map to CurLev, with a limit of 60 s for levels 1–2, 100 s for levels
		// 3–5 and 150 s for levels 6–10. Only the odd levels set rings from the level's child
		// count, and only odd levels run the ring sequence in Update.
		if(MadLevelManager.MadLevel.arguments == "1")
		{
			rings = Levels[0].transform.childCount;
		
			CurLev=1;

			timeLeft=60.00f;
			
		}

		else if(MadLevelManager.MadLevel.arguments == "2")
		{
			CurLev=2;
			timeLeft=60.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "3")
		{
			rings = Levels[2].transform.childCount;
			CurLev=3;
			timeLeft=100.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "4")
		{
			CurLev=4;
			timeLeft=100.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "5")
		{
			rings = Levels[4].transform.childCount;
			CurLev=5;
			timeLeft=100.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "6")
		{
			CurLev=6;
			timeLeft=150.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "7")
		{
			rings = Levels[6].transform.childCount;
			CurLev=7;
			timeLeft=150.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "8")
		{
			CurLev=8;
			timeLeft=150.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "9")
		{
			rings = Levels[8].transform.childCount;
			CurLev=9;
			timeLeft=150.00f;
			
		}
		else if(MadLevelManager.MadLevel.arguments == "10")
		{
			CurLev=10;
			timeLeft=150.00f;
			
		}

		
		// Level N uses spawn point and level object N-1.
		Bikes[inappurchase.index].transform.position= positions[CurLev-1].transform.position;
		Bikes[inappurchase.index].transform.rotation = positions[CurLev-1].transform.rotation;


		Levels[CurLev-1].SetActive(true);
		Bikes[inappurchase.index].GetComponent<BikeControl>().enabled = true;

		
	}
	
	
	void Update()
	{

		// Read each frame because the rings component and the shop write "Totalscore" directly.
		Score = PlayerPrefs.GetInt("Totalscore");

		score.text = Score.ToString();



		// The call also subtracts this frame's delta from timeLeft and refreshes sec, so the text
		// shows the value from the previous frame.
		totalTime.text = convertToHHMMSS(	sec);


		if(timeLeft<=0)
		{

			totalTime.text = "00:00";
			// timeLeft stays at or below 0, so the failure is started on the first such frame only.
			if(!timeUp)
				StartCoroutine(	MissionFailed());
			timeUp = true;

		}


		// The ring sequence for odd levels works like this: with ringno 0 and isCollide true,
		// child 0 is shown and isCollide is cleared. Each ring hit raises ringno and sets
		// isCollide again, so the next child appears. When ringno equals rings, completion starts.
		if(CurLev%2!=0)
		{
			if(isCollide){
				if(ringno<rings )
				{
					Levels[CurLev-1].transform.GetChild(ringno).gameObject.SetActive(true);
				}
				if(rings== ringno)
				{
					StartCoroutine(	MissionCompleted());

				}
				isCollide= false;
			}
		}

		if(LevelCompletedTrigger )
		{
			
			StartCoroutine(	MissionCompleted());
			
			LevelCompletedTrigger = false;
		}


		
		if(LevelFailedTrigger)
		{
			
			StartCoroutine(	MissionFailed());
			LevelFailedTrigger = false;
		}
		
		
		
		
	}
	public void PlayGame()
	{
	}



public void Resume()
	{
		Time.timeScale = 1.00f;
		pausePanel.SetActive(false);



	}

	public void Pause()
	{
		// Calls an ad method on the shared ad object before freezing time; Resume sets the time
		// scale back to 1.
		ad.AdmobInterStatial();
		Time.timeScale = 0.00f;
		pausePanel.SetActive(true);


	}



	public void NextLevel()
	{
		ad.showApplovinAd();
		Time.timeScale = 1.00f;
		SuccessPanel.SetActive(false);
		MarkLevelCompleted();
		
		Application.LoadLevel("MadLevel");
	}

	
	public void RestartLevel()
	{
		ad.unityAds();

		// Reloads the current scene by its build index, and Start then resets all of the state.
		SceneManager.LoadScene(Application.loadedLevel);
	}


	public void Home()
	{
		ad.unityAds();
		SceneManager.LoadScene("MainMenu");
	}

	public void Now()
	{
		ratePanel.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Cyravo.SuperSpiderMotoBikeStunts&hl=en");
	}

	public void Later()
	{
		ad.AdmobInterStatial();
		ratePanel.SetActive(false);
	}


	private float timeLeft=150.00f;
	private int sec;
	private bool timeUp;
	/// <summary>
	/// Returns the parameter formatted as [HH:]MM:SS, and as a side effect counts timeLeft down by
	/// the frame delta and stores its floor in sec. For example, 75 gives s=15, m=1 and h=0, which
	/// makes "01:15", and 0 gives "00:00".
	/// </summary>
	public string	convertToHHMMSS(float seconds)
	{
		timeLeft -= Time.deltaTime;
		
		sec = Mathf.FloorToInt(timeLeft);

		var s = seconds % 60;
		var m = Mathf.Floor(seconds % 3600 / 60);
		var h = Mathf.Floor(seconds / 3600);
		
		var hDisplay = h == 0 ? string.Empty : doubleDigitFormat((uint)h) + ":";
		var mDisplay = m > 0 ? doubleDigitFormat((uint)m) : "00";
		var sDisplay = s > 0 ? ":" + doubleDigitFormat((uint)s): ":00";
		
		return hDisplay + mDisplay + sDisplay;
	}
	
	public string doubleDigitFormat(uint num)
	{
		// Pads to two digits, so 7 becomes "07" and 12 stays "12".
		return (num <= 9 ? "0" : "") + num;
	} 










	float snowTime;
	int z;
	public IEnumerator MissionCompleted()
	{
		if(GameObject.FindGameObjectWithTag("sounds") != null)
		{

			GameObject.FindGameObjectWithTag("sounds").SetActive(false);
		}


		if(GameObject.FindGameObjectWithTag("MainCamera") != null)
		{
			
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Stop();
		}
		// Enabling the panel's AudioSource plays the success sound while the level's other audio
		// is stopped.
		SuccessPanel.GetComponent<AudioSource>().enabled = true;

		z = 1;
 
		for (int i=0; i< otherThings.Length; i++)
		{
			otherThings[i].SetActive(false);
		}

		// WaitForSeconds uses scaled time, so a pause started during this second holds the panel
		// back until Resume.
		yield return new WaitForSeconds(1.0f);


		
		SuccessPanel.SetActive(true);
		
		MarkLevelCompleted();
		// Freezing time here leaves the success panel as the only active flow; NextLevel sets the
		// time scale back to 1.
		Time.timeScale = 0.00f;
		
	
		
	}

    public IEnumerator MissionFailed()
    {
        if (GameObject.FindGameObjectWithTag("sounds") != null)
        {

            GameObject.FindGameObjectWithTag("sounds").SetActive(false);
        }


        if (GameObject.FindGameObjectWithTag("MainCamera") != null)
        {

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().Stop();
        }
        FailedPanel.GetComponent<AudioSource>().enabled = true;


        for (int i = 0; i < otherThings.Length; i++)
        {
            otherThings[i].SetActive(false);
        }

        yield return new WaitForSeconds(1.0f);

        FailedPanel.SetActive(true);
        Time.timeScale = 0.00f;



    }


	private bool completed;
	private void MarkLevelCompleted()
	{
		// Records the current level as completed in the level profile, and also sets completed,
		// which WaitForAnimation reads.
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		completed = true;
	}
	
	
	/// <summary>
	/// After 2.2 s, a completed level goes to the extension's continuation if one exists, otherwise
	/// to the next level in the group, and otherwise back to the "MadLevel" scene. An incomplete
	/// level always returns to "MadLevel".
	/// </summary>
	private IEnumerator WaitForAnimation()
	{
		yield return new WaitForSeconds(2.2f);

		

		if (completed)
		{
			if (MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue())
			{
				MadLevelManager.MadLevel.Continue();
			}
			else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level))
			{
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			}
			else
			{
				Application.LoadLevel("MadLevel");
			}
		}
		else
		{
			Application.LoadLevel("MadLevel");
			
		}


	}



	
	
}
