/*
 * A spot holding a plane or gift box as a child object, empty when it holds neither; its index is
 * its position in the manager's list, or -1 if it is absent.
 */
using UnityEngine;

public class ParkingPlace : MonoBehaviour
{
    public Plane GetPlane()
    {
        return GetComponentInChildren<Plane>();
    }

    public GiftBox GetBox()
    {
        return GetComponentInChildren<GiftBox>();
    }

    public bool IsEmpty()
    {
        return GetPlane() == null && GetBox() == null;
    }

    public int GetPlaceIndex()
    {
        return HomeController.instance.parkingManager.places.IndexOf(this);
    }
}
