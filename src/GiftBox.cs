/*
 * A parked box for one plane index: Open destroys the box and spawns that plane on the same place
 * through HomeController, either at once or one second after StartAutoOpen.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    public int planeIndex;
    public ParkingPlace parkPlace;

    public void SetUpBox(int planeIndex, ParkingPlace parkPlace)
    {
        this.planeIndex = planeIndex;
        this.parkPlace = parkPlace;
    }

    public void Open()
    {
        Destroy(gameObject);
        HomeController.instance.SpawnAPlane(planeIndex, parkPlace, true);
    }

    public void StartAutoOpen()
    {
        Timer.Schedule(this, 1f, Open);
    }
}
