/*
 * Sets a sprite's scale one axis at a time, keeping the other axes, and reads or sets its alpha
 * while keeping the color's other channels.
 */
using UnityEngine;

/// <summary>
/// A sprite's scale and transparency.
/// </summary>
public class MSprite : MonoBehaviour {

	public float scaleX {
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3 (value, transform.localScale.y, transform.localScale.z); }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { transform.localScale = new Vector3 (transform.localScale.x, value, transform.localScale.z); }
	}

	public float alpha {
		// Reads the SpriteRenderer on this same object, which the host adds to the finish popup's
		// Back.
		get { return (renderer as SpriteRenderer).color.a; }
		set {
			SpriteRenderer sprite = renderer as SpriteRenderer;
			Color color = sprite.color;
			color.a = value;
			sprite.color = color;
		}
	}
}
