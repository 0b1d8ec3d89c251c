/*
 * Base for settings panels. On Start it finds the scene's ModelController and runs the subclass's
 * InitPanel. It then wires the ConfirmBtn and CancelBtn children, so either button commits or
 * discards the model changes and hides the panel.
 */
using UnityEngine;

public abstract class AbstractPanelController : MonoBehaviour
{
    protected ModelController modelController;

    private void Start()
    {
        modelController = FindObjectOfType<ModelController>();
        InitPanel();

        transform.FindChild("ConfirmBtn").GetComponent<MButton>().onClick += new MButton.Func(ConfirmBtnClick);
        transform.FindChild("CancelBtn").GetComponent<MButton>().onClick += new MButton.Func(CancelBtnClick);
    }

    protected abstract void InitPanel();

    protected void ConfirmBtnClick(MButton button)
    {
        modelController.SaveChenges();
        gameObject.SetActive(false);
    }
    protected void CancelBtnClick(MButton button)
    {
        modelController.CancelChanges();
        gameObject.SetActive(false);
    }
}
