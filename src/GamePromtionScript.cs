using UnityEngine;
	
public class GamePromtionScript : MonoBehaviour {
	public string [] GamePromotionsLinks;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// index must be within GamePromotionsLinks, as set on the button.
	/// </summary>
	public void GamePromtionsURLFunc(int index)
	{
		Application.OpenURL(GamePromotionsLinks[index]);
	}
}
