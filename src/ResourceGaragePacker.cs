/*
 * Pairs a building object with a resource type and a capacity limit.
 */
using UnityEngine;

class ResourceGaragePacker
{
    public WOEObject building;
    public int capacityMax;
    public Resource resource;

}
