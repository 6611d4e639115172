using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public Text fpsText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // From the last frame alone, not averaged: 0.016 s gives 62.5.
        double fps = 1.0 / Time.deltaTime;
        fpsText.text = "FPS: " + fps;
    }
}
