/*
 * Shows a message for two seconds, then hides; a new ShowToast stops the pending hide so each
 * message gets its full two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{

    public Text notificationMessage;

    public void ShowToast(string message)
    {
        notificationMessage.text = message;
        this.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(ShowToastCoroutine());
    }

    IEnumerator ShowToastCoroutine()
    {
        yield return new WaitForSeconds(2f);
        this.gameObject.SetActive(false);
    }

    public void Hide()
    {
        StopAllCoroutines();
        this.gameObject.SetActive(false);
    }
}
