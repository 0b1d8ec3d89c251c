/*
 * When the colour switch is clicked, takes the ColorBtn child at the switch's current state index
 * and applies its sprite colour to the model as an unsaved preview.
 */
using UnityEngine;

public class PaintPanelController : AbstractPanelController
{
	protected override void InitPanel ()
	{
		Transform colorsBtn =  this.transform.FindChild("ColorBtn");
		MSwitchButton switchButton = colorsBtn.gameObject.GetComponent<MSwitchButton>();
		switchButton.button.onClick += (MButton target) => {
			int state = switchButton.getState();
			Transform colorTransform = colorsBtn.GetChild(state);
			Color color = colorTransform.GetComponent<SpriteRenderer>().color;
			modelController.ApplyColor(color);
		};
	}
}
