/*
 * Holds the PVP kill-streak count behind a static Instance set in Awake and cleared in OnDestroy,
 * so callers must check it for null once the object is gone.
 */
using UnityEngine;

/// <summary>The PVP kill-streak counter and its notice.</summary>
public class UIStreakControl : MonoBehaviour
{
    public static UIStreakControl Instance;

    public UILabel streakLabel;
    public UILabel notifyLabel;

    private int _streak;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public int Streak
    {
        get { return _streak; }
        // Setting the count also rewrites streakLabel, so the label shows the last value set.
        set
        {
            _streak = value;
            streakLabel.text = value.ToString();
        }
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void StreakNotify(string notify)
    {
        notifyLabel.text = notify;
    }
}
