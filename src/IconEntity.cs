/// <summary>
/// Plain data for one icon: a sprite index and a colour index.
/// </summary>
public class IconEntity
{
    public int iconType;
    public int color;
}
