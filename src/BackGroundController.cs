/*
 * Applies a two-color gradient to a UI background by converting the hex strings in a
 * BgGradientColor and writing them into a UIGradient component.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundController : MonoBehaviour
{

    public Image backgroundImage;
    public UIGradient uiGradient;

    void Start()
    {

    }

    public void CreateGradientBackground(BgGradientColor gradientColor)
    {
        Debug.Log("color: " + gradientColor.fromColor);
        Color colorFrom = ColorHelper.HexToColor(gradientColor.fromColor);
        Color colorTo = ColorHelper.HexToColor(gradientColor.toColor);

        uiGradient.m_color1 = colorFrom;
        uiGradient.m_color2 = colorTo;

        // Toggling the image off and on makes the Graphic rebuild with the new gradient colors.
        backgroundImage.enabled = false;
        backgroundImage.enabled = true;
    }

    public void SetPaintedImage(string id)
    {
    }

    public void SetGradientImage(string id)
    {
    }
}
