/*
 * Component that holds one integer ID for its object, which stays -1 until SetID assigns it.
 */
using UnityEngine;

[System.Serializable]
public class ObjectID : MonoBehaviour {
	public int ID = -1;

	public void SetID(int id)
	{
		ID = id;
	}

	public int GetID()
	{
		return ID;
	}
}
