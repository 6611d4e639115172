// Stand-in for UIGradient, a third-party UI effect: it holds the gradient's two colours; drawing it is the renderer's.
using UnityEngine;

public class UIGradient : Behaviour
{
    public Color m_color1 = new Color(1, 1, 1, 1);
    public Color m_color2 = new Color(1, 1, 1, 1);
}
