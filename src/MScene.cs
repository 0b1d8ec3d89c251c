using UnityEngine;

/// <summary>
/// Base for a scene's script.
/// </summary>
public class MScene : MonoBehaviour {

	protected MButton getButton (string name) {
		return GameObject.Find (name).GetComponent<MButton> ();
	}
}
