using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public int TotalEnemies;
	public GameObject SettingPanel;
	public float hitPoints = 100f;

	// Damage after death is ignored; at 0 hit points the player is dead and the game stops.
	public void ApplyDamage(float damage, Transform attacker, bool isMeleeDamage) {
		if (hitPoints <= 0f) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0f) {
			hitPoints = 0f;
			Time.timeScale = 0;
		}
	}

	// The in-game settings button.
	public void PauseFunc() {
		SettingPanel.SetActive(true);
		Time.timeScale = 0;
		AudioListener.pause = true;
	}

	public void ResumeFunc() {
		SettingPanel.SetActive(false);
		Time.timeScale = 1;
		AudioListener.pause = false;
	}
}
