using UnityEngine;

/// <summary>
/// A star's effect.
/// </summary>
public class CFX_MyScript : MonoBehaviour {

	public void play () {
		particleSystem.Play ();
	}
}
