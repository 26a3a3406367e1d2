/*
 * Drives the bar shown over a character. It reads the labels through the CharacterBarManager on
 * CharacterBar and pushes HP onto the hpBar slider. The name setter fills the plain name label and
 * the PVP own-name label together. Callers should set MaxHP before CurHP, because only the CurHP
 * setter moves the slider.
 */
using UnityEngine;

/// <summary>The head-up display over a character: its name bar (CharacterBarManager), HP and MP bars, the PVP names.</summary>
public class CharacterBarHUD : MonoBehaviour
{
    public GameObject CharacterBar;
    public UISlider hpBar;
    public UISlider mpBar;

    private int _curHP;

    /// <summary>
    /// Each call looks the component up again, so CharacterBar must carry a CharacterBarManager.
    /// </summary>
    CharacterBarManager Bar()
    {
        return CharacterBar.GetComponent<CharacterBarManager>();
    }

    public string Name
    {
        get { return Bar().NameLabel.text; }
        set
        {
            Bar().NameLabel.text = value;
            // The PVP own-name label mirrors the plain name, so both show the same text.
            Bar().PvpMeNameLabel.text = value;
        }
    }

    public string CpName
    {
        get { return Bar().PvpCpNameLabel.text; }
        set { Bar().PvpCpNameLabel.text = value; }
    }

    public int MaxHP { get; set; }

    public int CurHP
    {
        get { return _curHP; }
        set
        {
            _curHP = value;
            // For example, MaxHP 200 and CurHP 50 give 0.25. A MaxHP of 0 gives 0 instead of
            // dividing by zero.
            hpBar.sliderValue = MaxHP > 0 ? (float)value / MaxHP : 0f;
        }
    }

    public void Initalize()
    {
        // Reparenting makes the bar follow this character's transform.
        CharacterBar.transform.parent = transform;
    }

    public void ShowBar(bool show)
    {
        CharacterBar.SetActive(show);
    }

    public void ShowHP(bool show)
    {
        hpBar.gameObject.SetActive(show);
    }

    public void ShowMP(bool show)
    {
        mpBar.gameObject.SetActive(show);
    }

    public void ShowName(bool show)
    {
        Bar().NameLabel.gameObject.SetActive(show);
    }

    public void ShowPvpBar(bool show)
    {
        Bar().PvpMeNameLabel.gameObject.SetActive(show);
        Bar().PvpCpNameLabel.gameObject.SetActive(show);
    }
}
