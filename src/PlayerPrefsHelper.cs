/*
 * Writes the config_setup key once, and later calls find it and do nothing.
 */
using UnityEngine;

public class PlayerPrefsHelper
{
    public static string CONFIG_KEY = "config_setup";

    public static void SetupConfig()
    {
        if (!PlayerPrefs.HasKey(CONFIG_KEY))
        {
            PlayerPrefs.SetInt(CONFIG_KEY, 1);
            PlayerPrefs.Save();
            Debug.Log("SetupConfig: config set up");
        }
    }
}
