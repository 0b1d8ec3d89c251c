using UnityEngine;

/// <summary>
/// A checkpoint: reports itself to the level when the Player enters.
/// </summary>
public class TrackSpot : MonoBehaviour {

	public LevelController level;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if ("Player".Equals(other.gameObject.tag)) {
			level.PassControlPoint(gameObject);
		}
	}

}
