/*
 * Works as a trigger line that reveals icons it touches: an unchosen icon entering the collider is
 * reset to full scale and opacity, then faded out over two seconds by a DOTween sequence. SetSize
 * and SetRigidbodySize set the visual and collider dimensions.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.UI;

public class ColliderLine : MonoBehaviour
{
    private string iconName = string.Empty;

    void Start()
    {
     
    }

    public void SetSize(float size)
    {
        // Width is fixed at 20 and length is size divided by 2.1; e.g. 420 gives 200.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(20, size / 2.1f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each entering collider must carry a PrefabIconImage; chosen icons keep their current
        // look.
        if (!other.GetComponent<PrefabIconImage>().IsChosen())
        {
            iconName = other.gameObject.name;
            other.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            var image = other.gameObject.GetComponent<Image>();
            var currentColor = image.color;
            currentColor.a = 1;
            image.color = currentColor;

            StartFadeAnimation(other.GetComponent<RectTransform>());
        }
    }

    private void StartFadeAnimation(RectTransform icon)
    {
        var mySequence = DOTween.Sequence();
        var fadeTween = icon.GetComponent<Image>().DOFade(0, 2f);

        mySequence.Append(fadeTween).
                    SetLoops(1);
    }

    public void SetRigidbodySize(int width, int height)
    {
        this.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    public void ClearLastAnimImageName() {
        this.iconName = string.Empty;
    }
}
