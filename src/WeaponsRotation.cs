using UnityEngine;

// The store's weapon model; Buy is set once the weapon is owned.
public class WeaponsRotation : MonoBehaviour {
	public bool Buy;
}
