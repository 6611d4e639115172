/*
 * Acts as a scene-wide event hub: gameplay and ability code call the On methods, which invoke
 * whichever Action a listener has assigned and do nothing when none is set. Instance points to the
 * component whose Awake ran last, so callers such as QuadrImageColliderLine must run after Awake.
 */
using System;
using UnityEngine;

public class GameScreenEvents : MonoBehaviour
{

    /// <summary>
    /// Public Action fields can hold several delegates via +=, while assigning with = discards
    /// earlier listeners.
    /// </summary>
    public Action OnAttemptFailAction;
    public Action<IconEntity> OnAttemptSuccessAction;
    public Action OnAnimEndPanelAction;
    public Action AdditionalFailAction;

    public Action OnRestartAbilityAction;
    public Action OnAdditionalFailAbilityAction;
    public Action OnShowItemlAbilityAction;

    private static GameScreenEvents _instance;

    public static GameScreenEvents Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake() {
        _instance = this;
    }

    public void OnAttemptFail()
    {
        // The null check keeps a raise without listeners from throwing NullReferenceException.
        if (OnAttemptFailAction != null)
        {
            OnAttemptFailAction();
        }
    }

    public void OnAttemptSuccess(IconEntity iconEntity)
    {
        if (OnAttemptSuccessAction != null)
        {
            OnAttemptSuccessAction(iconEntity);
        }
    }

    public void OnAnimationPanelEnd()
    {
        if (OnAnimEndPanelAction != null)
        {
            OnAnimEndPanelAction();
        }
    }

    public void OnAdditionalFail()
    {
        if (AdditionalFailAction != null)
        {
            Debug.Log("s1");
            AdditionalFailAction();
        }
    }

    public void OnRestartAbility()
    {
        if (OnRestartAbilityAction != null)
        {
            OnRestartAbilityAction();
        }
    }

    public void OnAdditionalFailAbility() {
        if (OnAdditionalFailAbilityAction != null)
        {
            OnAdditionalFailAbilityAction();
        }
    }

    public void OnShowItemlAbility() {
        if (OnShowItemlAbilityAction != null)
        {
            OnShowItemlAbilityAction();
        }
    }
}
