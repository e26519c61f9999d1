/*
 * Handles the trigger hits of the object it is attached to: rings advance GamePlay's ring sequence
 * and add 100 to "Totalscore", while "Finish" and "Lava" set the completion and failure flags that
 * GamePlay handles in its next Update.
 */
using UnityEngine;

public class rings : MonoBehaviour {

	public GameObject collideSound;
	public int score;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider col)
    {

        if(col.gameObject.tag == "Rings")
        {
			collideSound.GetComponent<AudioSource>().Play();
			// Hiding the ring stops it from being counted again.
			col.gameObject.SetActive(false);
			GamePlay.ringno++;
			GamePlay.isCollide = true;

			score = PlayerPrefs.GetInt("Totalscore");
			PlayerPrefs.SetInt("Totalscore",score +100);
        }



        if(col.gameObject.tag == "Finish")
        {
			GamePlay.LevelCompletedTrigger = true;
		
        }

        if (col.gameObject.tag == "Lava")
        {
			print("finish");
            GamePlay.LevelFailedTrigger = true;
        }




    }
	
	
}
