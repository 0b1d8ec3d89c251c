/*
 * Starts the Game scene by name through Application.LoadLevel.
 */
using UnityEngine;

public class LoadingScreen {

	public static void ShowLoadingScreen () {
		Application.LoadLevel ("Game");
	}
}
