/*
 * At start, assigns sprites to the game screen's children. The buttons take sprites from a shared
 * button sheet at offsets that step by four. The volume dial, its up and down buttons and its
 * pointer take dial sprites, and the version label shows the application version. The component
 * then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameUiSetup : MonoBehaviour
{
    void Start()
    {
      Transform theFields  = transform;
      Transform theDial  = theFields.Find("AudioVolumeDial");
      Transform thePointerBase  = theDial.Find("PointerBase");
      Sprite[] theButtons = GameSpriteProvider.GetButtons();
      Sprite[] theDialSprites = GameSpriteProvider.GetDial();
      // The last argument is the start offset into theButtons, so the three push buttons share the
      // same sprites from offset 0.
      UiSpriteUtil.SetupButtonS(theFields.Find("PushButton1"),theButtons,0);
      UiSpriteUtil.SetupButtonS(theFields.Find("PushButton2"),theButtons,0);
      UiSpriteUtil.SetupButtonS(theFields.Find("PushButton3"),theButtons,0);
      UiSpriteUtil.SetupButtonS(theFields.Find("StartButton"),theButtons,4);
      UiSpriteUtil.SetupButtonS(theFields.Find("StopButton"),theButtons,8);
      UiSpriteUtil.SetupButtonS(theFields.Find("QuitButton"),theButtons,12);
      UiSpriteUtil.SetupButtonS(theFields.Find("HelpButton"),theButtons,16);
      UiSpriteUtil.SetupButtonS(theFields.Find("WinSizeButton"),theButtons,20);
      theDial.GetComponent<Image>().sprite = theDialSprites[0];
      // The up and down buttons share dial sprite 1.
      theDial.Find("UpButton").GetComponent<Image>().sprite = theDialSprites[1];
      theDial.Find("DownButton").GetComponent<Image>().sprite = theDialSprites[1];
      thePointerBase.Find("Pointer").GetComponent<Image>().sprite = theDialSprites[2];
      theFields.Find("TitleInfo").Find("VersionInfo").GetComponent<Text>().text = "v" + Application.version;
      // Destroy(this) removes only this component; the GameObject and the sprites it set stay in
      // place.
      Destroy(this);
    }
}
