using System.Collections.Generic;

/// <summary>
/// Carries named values of any type between screens, as passed by ScreenController to
/// OnStartScreen; each getter casts the stored object to the requested type.
/// </summary>
public class Bundle
{
    Dictionary<string, object> bundles;

    public Bundle()
    {
        bundles = new Dictionary<string, object>();
    }

    public Bundle(string key, object value)
    {
        bundles = new Dictionary<string, object>();
        bundles.Add(key, value);
    }

    public void AddKey(string key, object value)
    {
        // Dictionary.Add throws ArgumentException on a key already present, so each key can be
        // added once.
        bundles.Add(key, value);
    }

    public bool GetValueBool(string key)
    {
        return (bool)bundles[key];
    }

    public int GetValueInt(string key)
    {
        // Unboxing needs the exact stored type, and a missing key throws KeyNotFoundException;
        // check IsContainKey first for optional keys.
        return (int)bundles[key];
    }

    public string GetValueStr(string key)
    {
        return (string)bundles[key];
    }

    public float GetValueFloat(string key)
    {
        return (float)bundles[key];
    }

    public object GetValueObject(string key) {
        return bundles[key];
    }

    public bool IsContainKey(string key)
    {
        return bundles.ContainsKey(key);
    }
}
