/*
 * Shows an icon's state only through the alpha of its Image. SetImageColor only stores the colour,
 * and each later change writes it back with alpha 1 when chosen, 0.5 as a hint or 0 when hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabIconImage : MonoBehaviour
{
    private IconEntity iconEntity;
    private Color imageColor;
    private bool isChosen;

    public void Init(IconEntity iconEntity)
    {
        this.iconEntity = iconEntity;
        isChosen = false;
    }

    public void SetImageColor(Color color)
    {
        imageColor = color;
    }

    public bool IsChosen()
    {
        return isChosen;
    }

    public void VisualizeClick(bool chosen)
    {
        isChosen = chosen;
        SetAlpha(chosen ? 1f : 0f);
    }

    public void ShowHint()
    {
        // Hints never touch a chosen icon, so it keeps alpha 1.
        if (!isChosen)
        {
            SetAlpha(0.5f);
        }
    }

    public void HideHint()
    {
        if (!isChosen)
        {
            SetAlpha(0f);
        }
    }

    private void SetAlpha(float alpha)
    {
        var color = imageColor;
        color.a = alpha;
        GetComponent<Image>().color = color;
    }
}
