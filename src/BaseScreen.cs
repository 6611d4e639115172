/*
 * A base for screens whose show and hide only log the GameObject's name.
 */
using UnityEngine;

public class BaseScreen : MonoBehaviour
{
    public virtual void OnStartScreen(Bundle bundle)
    {
        Debug.Log("OnStartScreen: " + gameObject.name);
    }

    public virtual void OnHideScreen()
    {
        Debug.Log("OnHideScreen: " + gameObject.name);
    }
}
