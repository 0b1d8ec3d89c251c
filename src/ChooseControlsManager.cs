/*
 * Dialog that sets the profile's control scheme to accelerometer, slide or rotate, depending on
 * which button is clicked. It then hides itself and shows the loading screen.
 */
using UnityEngine;

public class ChooseControlsManager : MonoBehaviour {

    public MButton accelBtn;
    public MButton slideBtn;
    public MButton rotateBtn;

    public GameObject[] toEnableList;
    public bool isEnabled = true; 


	// Use this for initialization
	void Start () {
        // Each button is optional; a null one is skipped, so its scheme can't be chosen from this
        // dialog.
        if (accelBtn != null)
        {
            accelBtn.onClick += new MButton.Func(delegate(MButton a)
                {
                    MApplication.instance.profile.controls = BaseProfile.Controls.ACCELEROMETR;
                    closeDialog();
                });
        }
        if (slideBtn != null)
        {
            slideBtn.onClick += new MButton.Func(delegate(MButton a)
            {
                MApplication.instance.profile.controls = BaseProfile.Controls.SLIDE;
                closeDialog();
            });
        }
        if (rotateBtn != null)
        {
            rotateBtn.onClick += new MButton.Func(delegate(MButton a)
            {
                MApplication.instance.profile.controls = BaseProfile.Controls.ROTATE;
                closeDialog();
            });
        }
	}

    /// <summary>
    /// The dialog is made inactive before ShowLoadingScreen is called.
    /// </summary>
    private void closeDialog()
    {
        gameObject.SetActive(false);
        LoadingScreen.ShowLoadingScreen();
    }
}
