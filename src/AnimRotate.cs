/*
 * Spins this object a full turn around Z a configured number of times, then reports completion and
 * hides itself. SetupAnim must run before StartAnim, since the tween reads count, speed and
 * direction when it is built; isAnimStarted blocks a second sequence until AnimationEndCallback
 * clears it.
 */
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

    public void SetupAnim(int animCount, float animSpeed, int animDirection)
    {
        count = animCount;
        speed = animSpeed;
        direction = animDirection;
    }

    public void StartAnim(Action<bool> animationEnd)
    {
        // Stored before the guard, so a call during a running spin replaces the callback that the
        // running sequence will invoke.
        this.animationEnd = animationEnd;
        if (!isAnimStarted)
        {
            Debug.Log("StartAnim!!!");
            gameObject.SetActive(true);

            var mySequence = DOTween.Sequence();
            var rotateTween = gameObject.transform.DORotate(new Vector3(0, 0, 360 * direction), speed, RotateMode.FastBeyond360)
                                              .SetEase(Ease.Linear);

            mySequence.Append(rotateTween).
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
