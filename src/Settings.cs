/*
 * Toggles the profile's BGM and SFX settings from UI buttons and plays a sound as feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    [Header("Instances")]
    public Button ButtonBGM;
    public Button ButtonSFX;

    public void ToggleBGM()
    {
        // BGM is read as an int: 0 turns it on and 1 turns it off. Any other value is left
        // unchanged, but the select sound still plays.
        if (GameManager.Profile.BGM == 0)
        {
            GameManager.Profile.SetBGM(true);
        }
        else if (GameManager.Profile.BGM == 1)
        {
            GameManager.Profile.SetBGM(false);
        }
        AudioManager.Instance.PlaySFX(SFX.Select);
    }

    public void ToggleSFX()
    {
        // Follows the same 0 and 1 scheme as ToggleBGM, but plays the Goal sound instead of
        // Select.
        if (GameManager.Profile.SFX == 0)
        {
            GameManager.Profile.SetSFX(true);
        }
        else if (GameManager.Profile.SFX == 1)
        {
            GameManager.Profile.SetSFX(false);
        }
        AudioManager.Instance.PlaySFX(SFX.Goal);
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
