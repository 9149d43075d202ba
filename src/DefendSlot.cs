/*
 * Holds references to one defend slot's UI: result texts, stats panel, slot and add buttons; Start
 * and Update are empty.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DefendSlot : MonoBehaviour
{
    public TextMeshProUGUI Defended;
    public TextMeshProUGUI Miss;
    public GameObject StatsPanel;
    public Button SlotIcon;
    public Button AddSlot;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
