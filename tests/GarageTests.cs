/*
 * Drives the Garage scene, and the Levels scene's control dialog, through the shared test harness.
 * Each test resets the world and profile with Play.Scene, which can seed profile fields before the
 * scene loads, and then sends input lines with Play.Run. It then checks scene objects, the profile
 * and the saved PlayerPrefs file. The two static properties read live state on every access, so
 * each assertion sees the current car colour.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static ModelProfile Profile { get { return MApplication.instance.ModelProfile; } }
    static Color CarColor { get { return Play.Get<ModelController>("Car").MainColorMaterial.GetColor("_Color"); } }

    [Fact]
    public void PaintCyclesColoursConfirmKeepsThemAndCancelPutsTheSavedOneBack()
    {
        Play.Scene("Garage");
        // Two taps from the default colour land on blue, and the assertion below depends on
        // exactly two.
        Play.Run("tap PaintTab", "frames 1", "tap ColorBtn", "tap ColorBtn");
        Assert.Equal(Color.blue, CarColor);
        Play.Run("tap ConfirmBtn");
        Assert.False(Play.Active("PaintPanel"));
        // The saved file holds the key, a tab, then the colour as RGBA components joined by
        // colons, so blue is 0:0:1:1.
        Assert.Contains("ModelMainColor\t0:0:1:1", File.ReadAllText(PlayerPrefs.path));
        Play.Run("tap PaintTab", "tap ColorBtn");
        Assert.Equal(Color.green, CarColor);
        Play.Run("tap CancelBtn");
        Assert.Equal(Color.blue, CarColor);
        Assert.False(Play.Active("PaintPanel"));
    }

    [Fact]
    public void WheelButtonStartsOnTheSavedWheelAndEachWrapperShowsOnlyTheChosenOne()
    {
        // The callback runs after the reset and before the scene loads, so the garage starts from
        // wheel type 2.
        Play.Scene("Garage", () => Profile.ModelWheelType = 2);
        Play.Run("tap WheelTab", "frames 1");
        Assert.Equal(2, Play.Get<MSwitchButton>("WheelBtn").getState());
        // One tap from state 2 wraps to 0, as the confirmed value below shows, so the button
        // cycles through three types.
        Play.Run("tap WheelBtn");
        foreach (string wrapper in new[] { "BRWrapper", "BLWrapper", "FRWrapper", "FLWrapper" })
        {
            // Each corner wrapper has three type children, and only Type0 may be active after the
            // tap.
            Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Play.Active(wrapper + "Type" + i)));
        }
        Play.Run("tap ConfirmBtn");
        Assert.Equal(0, Profile.ModelWheelType);
    }

    [Fact]
    public void GarageShowsTheSavedLookBackLoadsLevelsAndSpaceTakesAScreenshot()
    {
        Play.Scene("Garage", () => { Profile.ModelMainColor = Color.red; Profile.ModelWheelType = 1; });
        ModelController car = Play.Get<ModelController>("Car");
        Assert.Equal(Color.red, CarColor);
        Assert.True(Play.Active("FLWrapperType1"));
        Assert.False(Play.Active("FLWrapperType0"));
        Assert.Same(car.GarageCubemap, car.SkyboxDependentMaterials[0].GetTexture("_Cube"));
        // Counting before and after makes screenshots left by earlier runs irrelevant.
        int shots = Directory.GetFiles(AppContext.BaseDirectory, "Screenshot*").Length;
        Play.Run("key Space", "frames 1");
        Assert.Equal(shots + 1, Directory.GetFiles(AppContext.BaseDirectory, "Screenshot*").Length);
        Play.Run("tap BackBtn");
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void DragMovesTheCameraRoundTheCarOnItsEllipse()
    {
        Play.Scene("Garage");
        // A 200-pixel drag to the left, then 400 frames for the camera to settle on its final
        // position.
        Play.Run("touch 0 Began 400 100", "frames 1", "touch 0 Moved 200 100", "frames 1", "touch 0 Ended 200 100", "frames 400");
        GarageCameraController camera = Play.Get<GarageCameraController>("Camera");
        Assert.Equal(25f, camera.positionParam, 3);
        // The orbit is an ellipse with radius 1 on x and 2 on z. At 25 degrees, x is cos 25° ≈
        // 0.906 and z is 2·sin 25° ≈ 0.845.
        Assert.Equal(Mathf.Cos(25 * Mathf.PI / 180), camera.transform.position.x, 0.01);
        Assert.Equal(2 * Mathf.Sin(25 * Mathf.PI / 180), camera.transform.position.z, 0.01);
    }

    [Fact]
    public void TabShowsItsPanelAndHidesTheOthers()
    {
        Play.Scene("Garage");
        Play.Run("tap PaintTab");
        Assert.True(Play.Active("PaintPanel"));
        Play.Run("tap WheelTab");
        Assert.True(Play.Active("WheelPanel"));
        Assert.False(Play.Active("PaintPanel"));
    }

    [Fact]
    public void ControlButtonStoresTheSchemeHidesTheDialogAndLoadsTheRace()
    {
        Play.Scene("Levels");
        // The object reference is taken before the tap so that its activeSelf can still be read
        // once it is hidden.
        GameObject dialog = Host.Find("ControlsDialog");
        Play.Run("tap RotateBtn");
        Assert.False(dialog.activeSelf);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(BaseProfile.Controls.ROTATE, MApplication.instance.profile.controls);
        // The rotate scheme is stored as the number 3.
        Assert.Contains("Controls\t3", File.ReadAllText(PlayerPrefs.path));
    }
}
