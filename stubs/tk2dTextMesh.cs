// Replaces 2D Toolkit's text mesh: it holds the text it shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
