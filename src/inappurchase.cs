/*
 * Runs the bike-selection and shop screen. Buttons cycle through the player models with
 * wrap-around, and the static index keeps the choice so that GamePlay spawns that bike. Ownership
 * is stored in PlayerPrefs under each model's ToString() key, where 1 means owned, and the first
 * model is marked owned at Start. Each frame, Update shows the buy or play button to match. Buying
 * compares a fixed price per index with "Totalscore" and either confirms and deducts the price or
 * offers a rewarded video that adds 500.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class inappurchase : MonoBehaviour {

	public GameObject buyy;

	public GameObject watchVideo;
	public GameObject buyPanel;
	public GameObject play;

	public GameObject[] player;

	public GameObject[]  other;
	public Text scoretxt;
	public Text price;
	public string[] playerprices;
	 public static int index;

	ads ad;
	int scorecount;

	public static int set;
    public static int count = 0;
	// Use this for initialization
	void Start () {

		buyy.SetActive(false);
		play.SetActive(true);

		ad = FindObjectOfType(typeof(ads)) as ads;

		scorecount = PlayerPrefs.GetInt("Totalscore");
		scoretxt.text = scorecount.ToString();
		count = 0;
		player[index].SetActive(true);
		price.text = playerprices[index];


		PlayerPrefs.SetInt(player[0].ToString(), 1);

	}
	
	// Update is called once per frame
	void Update () {
		
		scorecount = PlayerPrefs.GetInt("Totalscore");
		scoretxt.text = scorecount.ToString();

		// An unset key reads as 0, so any model never bought shows the buy button and its price.
		if (PlayerPrefs.GetInt(player[index].ToString()) == 0)
		{
			buyy.SetActive(true);
			play.SetActive(false);

				price.gameObject.SetActive(true);

		}


	if (PlayerPrefs.GetInt(player[index].ToString()) == 1)
		{
			buyy.SetActive(false);
			play.SetActive(true);
				price.gameObject.SetActive(false);
		}
	}


	public void next()
	{
		// For example, with 5 models and index 4, the increment gives 5, which wraps to 0:
		// player[4] is hidden and player[0] is shown.
		index++;
		if(index < player.Length)
		{
			player[index].SetActive(true);
		
			player[index -1].SetActive(false);
			price.text = playerprices[index];
			
		}
		else
		{
			index=0;
			player[player.Length-1].SetActive(false);
			player[index].SetActive(true);
			price.text = playerprices[index];
		}

	}

	public void Bck()
	{
		// With index 0 the decrement gives -1, which wraps to the last model and hides player[0].
		index--;
		if(index >=0)
		{
			player[index].SetActive(true);
			
			player[index +1].SetActive(false);
			price.text = playerprices[index];
		}
		else
		{
			index=player.Length -1;
			
			player[0].SetActive(false);
			player[index].SetActive(true);
			price.text = playerprices[index];
		}
	}

	int prices;

	public void buy()
	{
		// Logs the price left by the previous call, before it is recomputed.
		print(prices);

		// Prices exist only for indices 1–4. Any other index leaves prices at its previous value,
		// which is 0 before any assignment.
		if(index == 1)
		{
			prices = 2000;
		}
		else if(index ==2)
		{
			prices = 5000;
		}
		else if(index ==3)
		{
			prices = 7000;
		}

		else if(index ==4)
		{
			prices = 8000;
		}
		// An affordable price opens the purchase confirmation, and any other price opens the video
		// offer; the other objects are hidden in both cases.
		if (prices <= scorecount)
		{
			buyPanel.SetActive(true);
		}
		else{
			watchVideo.SetActive(true);
		}

		for(int i =0;i<other.Length;i++)
		{
			other[i].SetActive(false);
		}
		




	}

	public void buyCAr()
	{
		if(index == 1)
		{
			prices = 2000;
		}
		else if(index ==2)
		{
			prices = 5000;
		}
		else if(index ==3)
		{
			prices = 7000;
		}
		else if(index ==4)
		{
			prices = 8000;
		}


		PlayerPrefs.SetInt(player[index].ToString(),1);
		buyPanel.SetActive(false);

		

		// Deducts from scorecount, the total read by the last Update.
		PlayerPrefs.SetInt("Totalscore", scorecount - prices );

		for(int i =0;i<other.Length;i++)
		{
			other[i].SetActive(true);
		}
	}

	public void NoCarBuy()
	{
		buyPanel.SetActive(false);
		for(int i =0;i<other.Length;i++)
		{
			other[i].SetActive(true);
		}
	}

	public void watch()
	{
		ShowRewardedAd();
		watchVideo.SetActive(false);
		for(int i =0;i<other.Length;i++)
		{
			other[i].SetActive(true);
		}
	}

	public void Nowatch()
	{
		ad.AdmobInterStatial();
		watchVideo.SetActive(false);
		for(int i =0;i<other.Length;i++)
		{
			other[i].SetActive(true);
		}
	}

	public void playscene()
	{
		ad.AdmobInterStatial();
		SceneManager.LoadScene(2);	
	}








	public void ShowRewardedAd()
	{
		
		// When the placement isn't ready, nothing is shown and no reward is given.
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
			return;
		}
		
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}
	
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// Only a finished video grants the 500, added to the cached scorecount; skipped or
			// failed videos give nothing.
			PlayerPrefs.SetInt("Totalscore", scorecount +500);
			
			
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}





}
