using UnityEngine;

/// <summary>
/// A button: a press fires onDown, a release over the button onClick, and a release off it
/// onCancel. Unity sends OnMouseUpAsButton before OnMouseUp.
/// </summary>
public class MButton : MonoBehaviour {

	public delegate void Func(MButton target);

	public Func onDown;
	public Func onClick;
	public Func onCancel;

	private bool pressed;

	void OnMouseDown () {
		pressed = true;
		if (onDown != null) {
			onDown (this);
		}
	}

	void OnMouseUpAsButton () {
		pressed = false;
		if (onClick != null) {
			onClick (this);
		}
	}

	void OnMouseUp () {
		if (pressed && onCancel != null) {
			onCancel (this);
		}
		pressed = false;
	}
}
