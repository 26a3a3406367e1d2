using UnityEngine;

/// <summary>The dungeon's countdown ("CountDownUI"): counts the seconds the server set down to zero.</summary>
public class CountDownView : MonoBehaviour
{
    static float _endTime;

    public UILabel timeLabel;

    public static void SetCountDownTime(uint seconds, int type)
    {
        _endTime = Time.realtimeSinceStartup + seconds;
    }

    void Update()
    {
        int left = Mathf.Max(0, Mathf.CeilToInt(_endTime - Time.realtimeSinceStartup));
        timeLabel.text = left.ToString();
    }
}
