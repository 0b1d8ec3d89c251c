/*
 * Sets up a race level and decides when the player may finish. InitLevel activates the level,
 * moves the AI root and the player to their spawn transforms, counts the TrackSpot components
 * under controlPoints and gives each AI the waypoint list. Passed control points go into a set so
 * each counts once. Finishiate calls the game's finish only when that set has reached the counted
 * total. In the editor, gizmos mark the first waypoint and draw the path between waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	public PlayerController player;
	public Game game;
	public SmartAICar2_3[] AIs;
	public GameObject aiRoot;
	public Transform aiPosition;
	public Transform playerPosition;
	public GameObject waypoints;
	public GameObject controlPoints;
	private int triggersCount; 
	private HashSet<GameObject> spotPoints = new HashSet<GameObject>();
	private int terrainMask = 16;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitLevel() {
		gameObject.SetActive (true);
		aiRoot.transform.position = aiPosition.position;
		aiRoot.transform.rotation = aiPosition.rotation;

		player.gameObject.transform.position = playerPosition.position;
		// The player faces an extra 90 degrees about Y relative to the spawn transform.
		player.gameObject.transform.rotation = playerPosition.rotation * Quaternion.Euler (0, 90, 0);

		this.triggersCount = controlPoints.GetComponentsInChildren<TrackSpot> ().Length;
		Debug.Log ("Trigers count = " + triggersCount);

		foreach (SmartAICar2_3 ai in AIs) {
			// GetComponentsInChildren includes the waypoints object's own Transform at index 0, so
			// removing index 0 leaves only its descendants as waypoints.
			ai.waypoints = new List<Transform> (waypoints.GetComponentsInChildren<Transform> ());
			ai.waypoints.RemoveAt (0);
		}
    }

	public void PassControlPoint(GameObject controlPoint) {
		spotPoints.Add (controlPoint);
	}

	public void Finishiate() {
		if (spotPoints.Count >= triggersCount) {
			game.finishate ();
		}
    }

	void OnDrawGizmos() {
		List<Transform> aiWaypoints = new List<Transform>(waypoints.GetComponentsInChildren<Transform>());
		aiWaypoints.RemoveAt (0);
		if (aiWaypoints.Count > 0 && aiWaypoints [0]) {
			Gizmos.DrawIcon(aiWaypoints [0].transform.position, "FinishIcon.png", false);
		}
		for (int i = 0; i < aiWaypoints.Count; ++i) {
			if (i < aiWaypoints.Count-1 && aiWaypoints[i] && aiWaypoints[i+1]) {
				Gizmos.color = new Color(0, 1, 1, 0.3f);
				Gizmos.DrawSphere(aiWaypoints[i+1].transform.position, 2);
				if (aiWaypoints.Count > 0) {

					Gizmos.color = Color.green;
					if(i < aiWaypoints.Count-1){
						Gizmos.DrawLine(aiWaypoints[i].position, aiWaypoints[i+1].position);
					}else{
						Gizmos.DrawLine(aiWaypoints[i].position, aiWaypoints[0].position);
					}
				}
			}
		}
	}
}
