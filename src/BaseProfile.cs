using UnityEngine;

/// <summary>
/// Stores the player's settings in PlayerPrefs; each getter writes and saves a default on first read.
/// </summary>
public class BaseProfile
{
	public Controls controls{
		get{
			if (!PlayerPrefs.HasKey ("Controls")) {
				PlayerPrefs.SetInt ("Controls", (int)Controls.UNDEFINED);
				save ();
			}
			return (Controls)PlayerPrefs.GetInt ("Controls");
		}
		set{
			PlayerPrefs.SetInt ("Controls", (int)value);
			save ();
		}
	}

	public void save (){
		PlayerPrefs.Save ();
	}

	public enum Controls {
		UNDEFINED,
		ACCELEROMETR,
		SLIDE,
		ROTATE
	}

}
