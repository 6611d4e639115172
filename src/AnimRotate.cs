using System;
using UnityEngine;
using DG.Tweening;
public class AnimRotate : MonoBehaviour
{

    private Action<bool> animationEnd;
    private int count;
    private float speed;
    private int direction;
    private bool isAnimStarted;

    void Start()
    {
        
    }

    public void SetupAnim(int animCount, float speedCount, int directionCount)
    {
        count = animCount;
        speed = speedCount;
        direction = directionCount;
    }

    public void StartAnim(Action<bool> animationEnd)
    {
        this.animationEnd = animationEnd;
        if (!isAnimStarted)
        {
            Debug.Log("StartAnim!!!");
            gameObject.SetActive(true);

            var mySequence = DOTween.Sequence();
            var tween1 = gameObject.transform.DORotate(new Vector3(0, 0, 360 * direction), speed, RotateMode.FastBeyond360)
                                              .SetEase(Ease.Linear);

            mySequence.Append(tween1).
                       SetLoops(count)
                       .OnComplete(AnimationEndCallback);
            isAnimStarted = true;
        }
        
    }

    private void AnimationEndCallback()
    {
        animationEnd(true);
        gameObject.SetActive(false);
        isAnimStarted = false;
    }
}
