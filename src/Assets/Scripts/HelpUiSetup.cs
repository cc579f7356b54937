/*
 * At Awake, assigns dialog sprites to the help panel. The close button and the four page buttons
 * take successive groups from a shared button sheet, both page lines share one line sprite, and
 * the panel gets the plane sprite. The component then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
//---------------------------------------
public class HelpUiSetup : MonoBehaviour
{

    void Awake()
    {
        Transform thePanel = transform.Find("HelpPanel");
        Sprite[] theButtons = DialogSpriteProvider.GetUiButtons();
        Sprite theLineSprite = DialogSpriteProvider.GetLine();
        Sprite theFieldSprite = DialogSpriteProvider.GetPlane();
        //---------------------------
        UiSpriteUtil.SetupButtonS(thePanel.Find("CloseButton"), theButtons, 0);
        UiSpriteUtil.SetupButtonS(thePanel.Find("PageButton1"), theButtons, 4);
        UiSpriteUtil.SetupButtonS(thePanel.Find("PageButton2"), theButtons, 8);
        UiSpriteUtil.SetupButtonS(thePanel.Find("PageButton3"), theButtons, 12);
        UiSpriteUtil.SetupButtonS(thePanel.Find("PageButton4"), theButtons, 16);
        //---------------------------
        thePanel.Find("PageLineL").GetComponent<Image>().sprite = theLineSprite;
        thePanel.Find("PageLineR").GetComponent<Image>().sprite = theLineSprite;
        thePanel.GetComponent<Image>().sprite = theFieldSprite;
        // Only this setup component is removed; the panel and its sprites remain.
        Destroy(this);
    }
}
