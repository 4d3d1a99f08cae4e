/*
 * Spins the object about its local z axis at m_Speed degrees per second.
 */
using UnityEngine;
public class UISRotate : MonoBehaviour
{
	public float m_Speed; //旋转的速度
	private Transform m_Transform;
	
	
	public void Start()
	{
		
	m_Transform = transform;
	
	}
	

public void Update()
{

// smoothDeltaTime evens out spikes in frame time.
m_Transform.Rotate(0f, 0f, m_Speed * Time.smoothDeltaTime);

}

}
