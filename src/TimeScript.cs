using UnityEngine;

public class TimeScript : MonoBehaviour {
	public float totalTime;

	// Update is called once per frame
	void Update () {
		totalTime -= Time.deltaTime;
	}
}
