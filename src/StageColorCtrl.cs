/*
 * Tints three water materials from palettes indexed by the saved StageLv. SetColorGo applies the
 * current entry at once, and ColorSet records a start time and the next index. While
 * GlobalData.IsChangeColor is set, Update blends toward that next entry and clears the flag when
 * done. Indices wrap on Water_Color's length, so the other two arrays need at least as many
 * entries.
 */
using UnityEngine;

public class StageColorCtrl : Singleton<StageColorCtrl>
{
    public Material WaterF_M;
    public Material Water_M;
    public Material WaterB_M;

    public Color[] WaterF_Color;
    public Color[] Water_Color;
    public Color[] WaterB_Color;

    float CompleteTime = 0f;
    public float ChangeSpeed;

    float StartTime = 0;
    int StageLv;
    int StartLv;
    int NextLv;

    void Start()
    {
        SetColorGo();
    }
    public void SetColorGo()
    {
        GlobalData.IsChangeColor = false; StageLv = PlayerPrefs.GetInt("StageLv");
        // Example: StageLv 7 with 5 colours gives index 2.
        StartLv = StageLv % Water_Color.Length;
        WaterF_M.color = WaterF_Color[StartLv];
        Water_M.color = Water_Color[StartLv];
        WaterB_M.color = WaterB_Color[StartLv];
    }

    void Update()
    {
        if (GlobalData.IsChangeColor)
        {
            // ChangeSpeed is the inverse of the blend time: at 0.5 the blend reaches 1 after 2
            // seconds, where it is clamped so the last frame lands exactly on the target colour.
            CompleteTime = (Time.time - StartTime) * ChangeSpeed;
            if (CompleteTime >= 1f) { CompleteTime = 1f; GlobalData.IsChangeColor = false; }
            WaterF_M.color = Color.Lerp(WaterF_Color[StartLv], WaterF_Color[NextLv], CompleteTime);
            Water_M.color = Color.Lerp(Water_Color[StartLv], Water_Color[NextLv], CompleteTime);
            WaterB_M.color = Color.Lerp(WaterB_Color[StartLv], WaterB_Color[NextLv], CompleteTime);
        }
    }
    public void ColorSet()
    {
        StartTime = Time.time; StageLv = PlayerPrefs.GetInt("StageLv");
        StartLv = StageLv % Water_Color.Length;
        NextLv = StartLv + 1;
        // With 5 colours, index 4 wraps to a next index of 0.
        if (NextLv >= Water_Color.Length) { NextLv = 0; }
    }
   
}
