/*
 * Owns the row of parking places: SpawnPlaces clones the prefab once per configured place under
 * this object, and lookups scan the list in order, so GetEmptyPlace returns the lowest empty
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParkingManager : MonoBehaviour
{
    public ParkingPlace placePrefab;
    public List<ParkingPlace> places = new List<ParkingPlace>();

    public void SpawnPlaces()
    {
        for (int i = 0; i < ConfigController.Config.parkingPlaces; i++)
        {
            ParkingPlace place = Instantiate(placePrefab, Vector3.zero, Quaternion.identity);
            place.transform.SetParent(transform);
            places.Add(place);
        }
    }

    public ParkingPlace GetEmptyPlace()
    {
        foreach (ParkingPlace place in places)
        {
            if (place.IsEmpty())
                return place;
        }
        return null;
    }

    public ParkingPlace GetPlace(int index)
    {
        // An index outside the list gives null instead of throwing.
        return index >= 0 && index < places.Count ? places[index] : null;
    }

    public void OpenGiftBoxes()
    {
        foreach (ParkingPlace place in places)
        {
            GiftBox box = place.GetBox();
            if (box != null)
                box.Open();
        }
    }
}
