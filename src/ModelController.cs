/*
 * Applies the saved car customization to the model and lets the garage preview edits before
 * saving. InitModel reads colour and wheel type from the stored profile. ApplyColor and ApplyWheel
 * change the model and record temp values. SaveChenges writes those temps to the profile and
 * reapplies, and CancelChanges reapplies the profile and resets the temps. Start also points
 * skybox-dependent materials at the garage or game cubemap by scene name.
 */
using UnityEngine;

public class ModelController : MonoBehaviour {

	public Material MainColorMaterial;
	public string ColorName;
	public Material[] SkyboxDependentMaterials;
	public Cubemap GarageCubemap;
	public Cubemap GameCubemap;

	public Color tempColor;
	public int tempWheelId;

	// Use this for initialization
	void Start () {
		InitModel ();

		Cubemap cubemap = null;
		if (Application.loadedLevelName.Equals ("Garage")) {
			cubemap = GarageCubemap;
		} else if (Application.loadedLevelName.Equals ("Game")) {
			cubemap = GameCubemap;
		}

		// In scenes other than Garage or Game, the cubemap stays null and is set on every material
		// that way.
		foreach (Material material in SkyboxDependentMaterials) {
			material.SetTexture("_Cube", cubemap);
		}
	}

	private void InitModel() {
		ApplyColor (MApplication.instance.ModelProfile.ModelMainColor);
		ApplyWheel (MApplication.instance.ModelProfile.ModelWheelType);
	}

	public void ApplyColor(Color color) {
		MainColorMaterial.SetColor (ColorName, color);
		tempColor = color;
	}

	public void ApplyWheel(int id) {
		this.tempWheelId = id;
		string[] wheelWrappers = new string[]{"BRWrapper", "BLWrapper", "FRWrapper", "FLWrapper"};
		foreach (string wheelWrapperName in wheelWrappers) {
            Transform child = this.transform.FindChild(wheelWrapperName);
			int wheelsCount = child.childCount;
			for (int i = 0; i < wheelsCount; i++) {
				Transform wheel = child.GetChild(i);
				// Each wrapper holds one child per wheel style, and only the child whose index
				// equals the id stays active, so an out-of-range id hides every wheel.
				wheel.gameObject.SetActive(i == tempWheelId);
			}
		}
	}

	public void SetTempColor(Color color) {
		MainColorMaterial.SetColor (ColorName, color);
		tempColor = color;
	}

	public void SaveChenges() {
		MApplication.instance.ModelProfile.ModelMainColor = tempColor;
		MApplication.instance.ModelProfile.ModelWheelType = tempWheelId;
		InitModel ();
	}

	public void CancelChanges() {
		InitModel ();
		tempColor = MApplication.instance.ModelProfile.ModelMainColor;
		tempWheelId = MApplication.instance.ModelProfile.ModelWheelType;
	}
}
