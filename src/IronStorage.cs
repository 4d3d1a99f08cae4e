/*
 * An iron storage building whose behaviour all comes from ResourceGarage.
 */
using UnityEngine;
using Conf;

public class IronStorage : ResourceGarage {
    public IronStorage ()
    {
    }	
}
