/*
 * Shows the buy-button guide after a delay unless it is marked done; hiding it also marks it done
 * for good.
 */
using UnityEngine;

public class GuideManager : MonoBehaviour
{
    // Points at the buy button.
    public GameObject guide;

    public void UpdateAfter(float delay)
    {
        Timer.Schedule(this, delay, delegate() {
            if (!Utils.IsGuideDone())
                guide.SetActive(true);
        });
    }

    public void HideGuides()
    {
        guide.SetActive(false);
        Utils.SetGuideDone();
    }
}
