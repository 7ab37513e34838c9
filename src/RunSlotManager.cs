/*
 * Run slots hold the planes that took off, filling the lowest free slot, up to the configured
 * count. Earnings per second add each occupied slot's rate by level, so a level 2 plane adds 3,
 * and InitSlots must run before either is used.
 */
using UnityEngine;

public class RunSlotManager : MonoBehaviour
{
    public Plane[] slots;

    public float EarningPerSec
    {
        get
        {
            float earning = 0;
            foreach (Plane plane in slots)
            {
                if (plane != null)
                    earning += ConfigController.Config.earningPerSec[plane.level - 1];
            }
            return earning;
        }
    }

    public void InitSlots()
    {
        slots = new Plane[ConfigController.Config.runSlots];
    }

    // Puts the plane into a free slot; false when none is free.
    public bool TakeOff(Plane plane)
    {
        int free = System.Array.IndexOf(slots, null);
        if (free < 0)
            return false;
        slots[free] = plane;
        return true;
    }
}
