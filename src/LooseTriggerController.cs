using UnityEngine;

/// <summary>
/// Any trigger entrant except Bonus or Finish tagged objects ends the race as lost.
/// </summary>
public class LooseTriggerController : MonoBehaviour {

	public Game game;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if("Bonus".Equals(other.gameObject.tag) || other.CompareTag("Finish")){
			return;
		}
		if (game != null) {
			game.loose();
		}
	}
}
