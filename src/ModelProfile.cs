/*
 * Stores the car's main colour and wheel type in PlayerPrefs, writing defaults of gray and 0 the
 * first time either is read, and calling save after every write. Colours are stored as "r:g:b:a"
 * text.
 */
using System;
using UnityEngine;

public class ModelProfile : BaseProfile
{
	public int maxLevels = 20;

	public Color ModelMainColor{
		get{ 
			if (!PlayerPrefs.HasKey ("ModelMainColor")) {
				PlayerPrefs.SetString ("ModelMainColor", SerializeColor(Color.gray));
				save ();
			}
			return  UnSerializeColor(PlayerPrefs.GetString ("ModelMainColor"));
		}
		set {
			PlayerPrefs.SetString ("ModelMainColor", SerializeColor(value));
			save ();
		}
	}

	public int ModelWheelType{
		get{ 
			if (!PlayerPrefs.HasKey ("ModelWheelType")) {
				PlayerPrefs.SetInt ("ModelWheelType", 0);
				save ();
			}
			return PlayerPrefs.GetInt ("ModelWheelType");
		}
		set{ 
			PlayerPrefs.SetInt ("ModelWheelType", value);
			save ();
		}
	}
		
	/// <summary>
	/// Splits on ':' and throws unless there are exactly four parts; each part goes through
	/// float.Parse, so "0.5:0.5:0.5:1" yields mid gray.
	/// </summary>
	static Color UnSerializeColor(string colorString){
		string[] colorArray = colorString.Split (new char[]{ ':' });
		Color color = new Color ();
		if (colorArray == null || colorArray.Length != 4) {
			throw new Exception ("Unserialization error");
		}
		color.r = float.Parse (colorArray [0]);
		color.g = float.Parse (colorArray [1]);
		color.b = float.Parse (colorArray [2]);
		color.a = float.Parse (colorArray [3]);
		return color;
	}

	static string SerializeColor(Color color){
		return color.r + ":" + color.g + ":" + color.b + ":" + color.a;
	}

}
