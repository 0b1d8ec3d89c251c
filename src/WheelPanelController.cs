/*
 * Sets the wheel switch to the model's current preview wheel, then on each click applies the wheel
 * matching the switch's new state as an unsaved preview.
 */
using UnityEngine;

public class WheelPanelController : AbstractPanelController
{
	protected override void InitPanel ()
	{
		Transform wheelBtn =  this.transform.FindChild("WheelBtn");
		MSwitchButton switchButton = wheelBtn.gameObject.GetComponent<MSwitchButton>();
		switchButton.setState (modelController.tempWheelId);
		switchButton.button.onClick += (MButton target) => {
			int state = switchButton.getState();
			modelController.ApplyWheel(state);
		};
	}
}
