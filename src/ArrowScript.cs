using UnityEngine;

public class ArrowScript : MonoBehaviour {
    

int count;
	int level;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only active objects are found, so the arrow points at the next shown ring and hides
		// itself once none remain.
		if(GameObject.FindGameObjectWithTag("Rings")!=null)
		{
			transform.LookAt(GameObject.FindGameObjectWithTag("Rings").transform);
		}
		else if(GameObject.FindGameObjectWithTag("Rings") == null)
		{
			gameObject.SetActive(false);
		}


	}


	

	void OnCollisionEnter(Collision col)
	{
	}
}
