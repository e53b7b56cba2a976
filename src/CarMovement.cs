/*
 * Drives this object back and forth along its waypoints. Each frame it moves and turns toward the
 * current waypoint, then reverses direction at either end of the list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarMovement : MonoBehaviour {
	public GameObject[] Waypoints;
	private int waypointIndex;
	public float speed = 0.5f;
	private bool movingForward = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // An empty waypoint array leaves the object where it is.
        if (waypointIndex < Waypoints.Length)
        {
            // Speed is a distance per frame, not per second.
            transform.position = Vector3.MoveTowards(transform.position, Waypoints[waypointIndex].transform.position, speed);
            transform.LookAt(Waypoints[waypointIndex].transform.position);
            if (Vector3.Distance(transform.position, Waypoints[waypointIndex].transform.position) < 1.0f)
            {
                if (movingForward)
                {
                    waypointIndex++;
                }
                if (!movingForward)
                {
                    waypointIndex--;
                }
                // With three waypoints the index runs 0, 1, 2. The next step to 3 is clamped back
                // to 2 and the direction flips, so the following frame steps to 1.
                if (waypointIndex >= Waypoints.Length)
                {
                    movingForward = false;
                    waypointIndex = Waypoints.Length - 1;
                }
                if (waypointIndex <= 0)
                {
                    movingForward = true;
                    waypointIndex = 0;
                }
            }
        }
	}
	
}
