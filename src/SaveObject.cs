/*
 * Root of a save: the lists of saved planes and gift boxes as JSON holds them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveObject
{
    public List<PlaneObject> listPlanes = new List<PlaneObject>();
    public List<BoxObject> listBoxes = new List<BoxObject>();
}
