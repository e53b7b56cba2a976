using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarMovement : MonoBehaviour {
	public GameObject[] Waypoints;
	private int i;
	public float speed = 0.5f;
	private bool movement = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (i < Waypoints.Length)
        {
            transform.position = Vector3.MoveTowards(transform.position, Waypoints[i].transform.position, speed);
            transform.LookAt(Waypoints[i].transform.position);
            // Within 1 unit the car counts as arrived and steps to the next waypoint in its
            // current direction.
            if (Vector3.Distance(transform.position, Waypoints[i].transform.position) < 1.0f)
            {
                if (movement)
                {
                    i++;
                }
                if (!movement)
                {
                    i--;
                }
                // Past the last waypoint, turn back and head for the last one again, so the car
                // ping-pongs along the path.
                if (i >= Waypoints.Length)
                {
                    movement = false;
                    i = Waypoints.Length - 1;
                }
                // Reaching index 0 on the way back flips direction forward again.
                if (i <= 0)
                {
                    movement = true;
                    i = 0;
                }
            }
        }
	}
	
}
