/*
 * Shows the highest plane level found by scanning every parking place's plane, flying or not; it
 * shows 0 when no place holds a plane.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerDialog : MonoBehaviour
{
    public Text levelText;

    public void ShowDialog()
    {
        int highest = 0;
        foreach (ParkingPlace place in HomeController.instance.parkingManager.places)
        {
            Plane plane = place.GetPlane();
            if (plane != null && plane.level > highest)
                highest = plane.level;
        }
        levelText.text = highest.ToString();
    }
}
