/*
 * At Awake, assigns dialog sprites to the window-size panel: the plane, the frame, the title
 * label, the close button and the toggles under the frame. It then removes only this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class WinSizeSetup : MonoBehaviour
{
    void Awake()
    {
        Transform thePanel = transform.Find("WinSizePanel");
        Transform theFrame = thePanel.Find("WinSizeFrame");
        Sprite[] theButtons = DialogSpriteProvider.GetUiButtons();
        thePanel.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();
        theFrame.GetComponent<Image>().sprite = DialogSpriteProvider.GetFrame();
        theFrame.Find("WinSizeTitle").GetComponent<Image>().sprite = DialogSpriteProvider.GetWinSizeLabel();
        // The close button uses the first group, offset 0, of the shared dialog button sheet.
        UiSpriteUtil.SetupButtonS(theFrame.Find("CloseButton"), theButtons, 0);
        UiSpriteUtil.SetupTogglesT(theFrame, DialogSpriteProvider.GetUiToggle());
        Destroy(this);
    }

}
