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
        var deltaTime = Time.deltaTime;
        double fps = 1.0 / deltaTime;
        fpsText.text = "FPS: " + fps;
    }
}
