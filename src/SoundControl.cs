using UnityEngine;

/// <summary>
/// The menu's music and sound switches, saved as 1 (on) or 0 (off). Unset means on.
/// </summary>
public static class SoundControl
{
    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }
}
