/*
 * Sets up the level chosen by MainMenue.LevelNo: it places the player at that level's spawn point,
 * enables the level, and gives the player and timer that level's enemy count and time limit. Each
 * frame it ends the game when the timer runs out. On level 10 it also ends the game when any
 * object tagged Flesh comes within 4 units of Target. Level 10 also swaps the touch controls and
 * pauses the game behind a mission panel until MissionPlayFunc restores time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ExtraWork : MonoBehaviour {
	public FPSPlayer FPSPlayerInstance;
	public GameObject[] PlayerPosition;
    public GameObject[] AllLevels;
    /// <summary>
    /// PlayerPosition, AllLevels, LevelsTime and ZombiesPerLevel are all indexed by level number,
    /// so each needs an entry for every level that can be loaded.
    /// </summary>
    public float []LevelsTime;
	public int []ZombiesPerLevel;
    public GameObject JoystickWalkRegion;
    public GameObject LookTrackPadSmall;
    public GameObject LookTrackPadLarg;
    public GameObject RunButton;
    public GameObject Target;
    public GameObject MissionPanel;
    public TimeScript TimeInstance;
    void Start () {
        AudioListener.pause = false;
		//get position according to level no
		FPSPlayerInstance.transform.position = PlayerPosition[MainMenue.LevelNo].transform.position;
		FPSPlayerInstance.transform.eulerAngles = PlayerPosition[MainMenue.LevelNo].transform.eulerAngles;
	
		//detach children
		PlayerPosition[MainMenue.LevelNo].SetActive(true);
		AllLevels[MainMenue.LevelNo].SetActive(true);
        // Detaching unparents the level's children so they sit at the scene root.
        AllLevels[MainMenue.LevelNo].transform.DetachChildren ();
		FPSPlayerInstance.TotalEnemies = ZombiesPerLevel [MainMenue.LevelNo];
		TimeInstance.totalTime = LevelsTime [MainMenue.LevelNo];
        if (MainMenue.LevelNo == 10)
        {
            LookTrackPadLarg.SetActive(true);
            LookTrackPadSmall.SetActive(false);
            JoystickWalkRegion.SetActive(false);
            RunButton.SetActive(false);
            MissionStartFunc();
        }
	}
	
	// Update is called once per frame
	void Update () {
        GameOverOnTimeFunc();
        if (MainMenue.LevelNo == 10)
        {
            ReachToTargetFunc();
        }
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (FPSPlayerInstance.SettingPanel.activeSelf)
            {
                FPSPlayerInstance.SettingPanel.SetActive(false);
                FPSPlayerInstance.ResumeFunc();
            }
        }
	}
    public void ReachToTargetFunc()
    {
        GameObject[] FleshObjects = GameObject.FindGameObjectsWithTag("Flesh");
        {
            foreach (GameObject FleshObject in FleshObjects)
            {
                if (Vector3.Distance(Target.transform.position, FleshObject.transform.position) < 4.0f)
                {
                    FPSPlayerInstance.ApplyDamage(200f, transform, false);
                    // Disabling this component stops further Update calls, including the timer
                    // check.
                    this.enabled = false;
                }
            }
        }
    }
    public void MissionPlayFunc()
    {
        MissionPanel.SetActive(false);
        Time.timeScale = 1;
       
    }
    public void MissionStartFunc()
    {       
            MissionPanel.SetActive(true);
            Time.timeScale = 0;
       
    }
    public void GameOverOnTimeFunc()
    {
        // Reads the timer from a TimeScript on this GameObject rather than through TimeInstance.
        if (GetComponent<TimeScript>().totalTime <= 0f)
        {
            FPSPlayerInstance.ApplyDamage(200f, transform, false);
            TimeInstance.totalTime = 0;
            TimeInstance.enabled = false;


        }
    }
}
