/*
 * Sweeps this object horizontally from the panel center out and back a set number of times, then
 * hides it and raises GameScreenEvents.OnAnimationPanelEnd. InitLine must supply loop count, leg
 * duration and panel width before StartAnim.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class QuadrImageColliderLine : MonoBehaviour
{
    private int count;
    private float speed;
    private int direction;
    private int widthOfPanel;
    private bool IsEnable = false;

    void Start()
    {
        
    }

    void OnEnable()
    {
    }

    public void InitLine(int count, float speed, int direction, int widthOfPanel)
    {
        this.count = count;
        this.speed = speed;
        this.direction = direction;
        this.widthOfPanel = widthOfPanel;
    }

    void OnDisable()
    {
        
    }

    public void StartAnim()
    {
        if (this.gameObject.activeSelf)
        {
            Debug.Log("Is active");
            BeginAnimation();
        }
        else
        {
            Debug.Log("Not active");
            this.gameObject.SetActive(true);
            // Activated first because an inactive object cannot run coroutines; the sweep then
            // starts 0.05 seconds later.
            StartCoroutine(DelayAnim());
        }
    }

    IEnumerator DelayAnim()
    {
        yield return new WaitForSeconds(0.05f);
        BeginAnimation();
    }

    private bool isAnimationStarted = false;
    private void BeginAnimation()
    {
        // Blocks a second sequence while one runs; AnimationEndCallback clears the flag.
        if (isAnimationStarted)
        {
            return;
        }
        this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        isAnimationStarted = true;
        var mySequence = DOTween.Sequence();
        // Targets half the panel width by integer division, e.g. 801 gives 400; with Yoyo loops
        // odd passes go out and even passes return, so count 2 ends at center.
        mySequence.Insert(0f, gameObject.transform.DOLocalMoveX(widthOfPanel / 2, speed));
        mySequence.SetLoops(count, LoopType.Yoyo).OnComplete(AnimationEndCallback);
    }

    private void AnimationEndCallback()
    {
        isAnimationStarted = false;
        Debug.Log("AnimationEnd!");
        gameObject.SetActive(false);
        GameScreenEvents.Instance.OnAnimationPanelEnd();
    }
}
