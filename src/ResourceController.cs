/*
 * Keeps the icon sprites and a fixed list of five hex colours, reached through a static Instance
 * that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceController : MonoBehaviour
{
    public List<Sprite> sprites;
    private List<string> iconColorList = new List<string> { "#E53935", "#1E88E5", "#43A047", "#FDD835", "#8E24AA" };
    private static ResourceController _instance;

    public static ResourceController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // The last object to wake owns Instance, which is null before any Awake.
        _instance = this;
    }

    public List<Sprite> GetSprites()
    {
        return sprites;
    }

    public List<string> GetIconColorList()
    {
        return iconColorList;
    }
}
