using UnityEngine;
using TMPro;
using Core;

/// <summary>
/// The menus around the board: the hops counter, the store and upgrades panels and the puzzle
/// menus.
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    [Header("Texts")]
    public TextMeshProUGUI HopsCount;
    public TextMeshProUGUI PurchaseNotify;

    public Sprite PuzzleOnlineUnlocked;

    [Header("Panels")]
    public GameObject PuzzleMenuOnline;
    public GameObject PuzzleMenuCreate;
    public GameObject UpgradesPanel;
    public GameObject InAppPurchasesPanel;

    /// <summary>
    /// The online slots of PuzzleMenuOnline, one shown per unlocked slot.
    /// </summary>
    public DefendSlot[] DefendSlots;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows "+N" or "-N" and makes the notice visible.
    /// </summary>
    public void NotifyHops(int hops, bool removed)
    {
        PurchaseNotify.text = (removed ? "-" : "+") + hops;
        var color = PurchaseNotify.color;
        color.a = 1f;
        PurchaseNotify.color = color;
    }

    public void UIInAppPurchasesShow()
    {
        InAppPurchasesPanel.SetActive(true);
    }

    public void UIUpgradesShow()
    {
        UpgradesPanel.SetActive(true);
    }

    /// <summary>
    /// Switching menus closes the store and upgrades panels.
    /// </summary>
    void ShowMenu(GameObject menu)
    {
        UpgradesPanel.SetActive(false);
        InAppPurchasesPanel.SetActive(false);
        PuzzleMenuCreate.SetActive(menu == PuzzleMenuCreate);
        PuzzleMenuOnline.SetActive(menu == PuzzleMenuOnline);
    }

    public void ReturnToMenuPuzzleSelectOnline()
    {
        ShowMenu(PuzzleMenuOnline);
        for (int i = 0; i < DefendSlots.Length; i++)
        {
            DefendSlots[i].gameObject.SetActive(i < GameManager.Profile.UnlockedOnlineSlots);
        }
    }

    public void MenuPuzzleSelectCreate()
    {
        ShowMenu(PuzzleMenuCreate);
    }

    public void MenuPuzzleCreateNew()
    {
        GameManager.BoardMode = BoardMode.Create;
        GameManager.Board = new Board(GameManager.Profile.UnlockedSize);
    }
}
