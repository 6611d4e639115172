/*
 * Collects chosen values in pairs and shows WIN on the text when both match, LOSE otherwise, then
 * starts a new pair; Instance exposes the last awakened component.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChoosedPool : MonoBehaviour
{
    public Text text;
    private List<string> choosedList;
    private static ChoosedPool _instance;

    public static ChoosedPool Instance {
        get {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        choosedList = new List<string>();
    }

    public void addChoosedValue(string choosedValue)
    {
        this.choosedList.Add(choosedValue);
        if (choosedList.Count >= 2) {

            // Any value differing from the first means a mismatch; e.g. "a","a" gives WIN and
            // "a","b" gives LOSE.
            if (choosedList.Any(o => o != choosedList[0])) {
                text.text = "LOSE";
            } else {
                text.text = "WIN";
            }
            choosedList.Clear();
        }
    }
}
