/// <summary>
/// Two hex colour strings that a gradient background runs between.
/// </summary>
public class BgGradientColor
{
    public string fromColor;
    public string toColor;
}
