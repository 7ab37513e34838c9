using UnityEngine;

public class Plane : MonoBehaviour
{
    public int level;
    public bool flying;
    public ParkingPlace parkingPlace;

    public void StartFlyInSecond(float delay)
    {
        // The plane stays the child of its parking place while it flies, so SaveGame still finds it.
        Timer.Schedule(this, delay, delegate() {
            flying = HomeController.instance.slotManager.TakeOff(this);
        });
    }
}
