/*
 * Shows help pages in a panel. MovePage swaps the displayed sprite, disables the chosen page's
 * button and re-enables the previous one, so the current page's button can't be pressed. OpenHelp
 * shows page 0 the first time it runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class HelpManager : MonoBehaviour
{
    public GameObject itsPanel;
    public UiButtonSwitcher[] itsPageButton  = new UiButtonSwitcher[4];
    public Image itsHelpDisplay;

    private Sprite[] itsHelpContents;
    /// <summary>
    /// -1 means no page has been shown yet, and OpenHelp checks for it to pick page 0.
    /// </summary>
    private int itsCurrentPage  = -1;

    void Awake()
    {
        // The provider returns its static array object itself, so sprites it fills in later still
        // show up here.
        itsHelpContents = HelpSpriteProvider.GetHelpContents();
    }

    public void MovePage(int thePage)
    {
        if (thePage != itsCurrentPage)
        {
            if (0 <= itsCurrentPage)
            {
                itsPageButton[itsCurrentPage].SetInteractable(true);
            }
            // thePage indexes both itsHelpContents and itsPageButton, so it must be valid for
            // both.
            itsHelpDisplay.sprite = itsHelpContents[thePage];
            itsCurrentPage = thePage;
            itsPageButton[itsCurrentPage].SetInteractable(false);
        }
    }

    public void OpenHelp()
    {
        if (itsCurrentPage < 0)
        {
            MovePage(0);
        }
        itsPanel.SetActive(true);
    }

    public void CloseHelp()
    {
        itsPanel.SetActive(false);
    }


}
