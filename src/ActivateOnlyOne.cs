/*
 * Clicking the attached MButton deactivates every child under enableObject's parent, including
 * enableObject itself, then reactivates enableObject so it alone stays visible.
 */
using UnityEngine;

public class ActivateOnlyOne : MonoBehaviour {

    public GameObject enableObject;
    // Use this for initialization
    void Start()
    {
        MButton btn = GetComponent<MButton>();
        btn.onClick += new MButton.Func(OnClick);
    }
    void OnClick(MButton target)
    {
        for (int i = 0; i < enableObject.transform.parent.childCount; i++)
        {
            enableObject.transform.parent.GetChild(i).gameObject.SetActive(false);
        }
        enableObject.SetActive(true);

    }
}
