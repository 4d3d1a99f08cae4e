/*
 * Shows a health bar only briefly: SetValue scales the cover to a percentage, 40 giving 0.4 width,
 * and shows the bar, and Update hides it after two seconds without a new value.
 */
using UnityEngine;
public class HpBar : MonoBehaviour
{
	public tk2dSprite HP_Cover;
	float dissaperTime;
	
	public HpBar() {
	}
	
	public void Start()
	{
        gameObject.SetActive(false);
	}
	
	public void SetValue(float persent)
	{
		HP_Cover.scale = new Vector3(persent / 100.0f, 1, 1);
		if (!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
		dissaperTime = 0f;
	}
	
	void Update()
	{
		if (gameObject.activeInHierarchy)
		{
			dissaperTime += Time.deltaTime;
			if (dissaperTime > 2f)
			{
                gameObject.SetActive(false);
			}
		}
	}
}
