/*
 * Opens and closes the window-size dialog, enabling the ScreenSizeSelectorTg on the same
 * GameObject only while its panel is shown.
 */
using UnityEngine;
public class WinSizeManager : MonoBehaviour
{
    public GameObject itsPanel;
    public void OpenDialog()
    {
        itsSelector.SetOperationAvail(true);
        itsPanel.SetActive(true);
    }
    public void CloseDialog()
    {
        itsSelector.SetOperationAvail(false);
        itsPanel.SetActive(false);
    }
    //-----------------------
    private ScreenSizeSelectorTg itsSelector;
    //-----------------------
    void Awake()
    {
        itsSelector = GetComponent<ScreenSizeSelectorTg>();
    }



}
