using UnityEngine;

/// <summary>
/// A button whose states are its children in order; only the current state's child is shown, and
/// each click moves to the next state before the listeners added later read it.
/// </summary>
public class MSwitchButton : MonoBehaviour {

	public MButton button;
	private int state;

	void Awake () {
		button = GetComponent<MButton> ();
		button.onClick += (MButton target) => {
			setState ((state + 1) % transform.childCount);
		};
		setState (0);
	}

	public int getState () {
		return state;
	}

	public void setState (int state) {
		this.state = state;
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (i == state);
		}
	}
}
