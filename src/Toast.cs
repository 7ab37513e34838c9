/*
 * Shows a message label and hides it after the given seconds; Awake publishes the shared instance,
 * and each call schedules its own hide on this toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public Text messageText;

    public static Toast instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowMessage(string message, float seconds)
    {
        messageText.text = message;
        messageText.gameObject.SetActive(true);
        Timer.Schedule(this, seconds, delegate() {
            messageText.gameObject.SetActive(false);
        });
    }
}
