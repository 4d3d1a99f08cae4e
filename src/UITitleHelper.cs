/*
 * Shows or hides a title object depending on the distribution site: it is hidden on three sites
 * and shown on all others. On three other sites, when isNativeSize is set, this object's position
 * and scale are set to the inspector values at once and again half a second later.
 */
using UnityEngine;
using System.Collections;

public class UITitleHelper : MonoBehaviour 
{
	public GameObject goTitle;
	public bool isNativeSize = false;
	public Vector3 texturePos = Vector3.zero;
	public Vector3 textureSize = Vector3.one;

	void Start() {
		PlatformConfig.SITE_ID siteid = AssetsHelper.Instance.SvConfig.platformCf.site_id;
		if(null == goTitle) {
			// Without an assigned title, this object is the one that gets toggled.
			goTitle = this.gameObject;
		}

		ReinitTitle();

		if(siteid == PlatformConfig.SITE_ID.OK_GAME || siteid == PlatformConfig.SITE_ID.VK_GAME || siteid == PlatformConfig.SITE_ID.MA_GAME) {
			if(isNativeSize) {
				ResetSize();
				StartCoroutine(SetNativeSize());
			}
			
		}
	}

	void ReinitTitle() {
		PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
		if(siteId == PlatformConfig.SITE_ID.PPS
			|| siteId == PlatformConfig.SITE_ID.CITY_UNION
			|| siteId == PlatformConfig.SITE_ID.JALVOLIA)
		{
			goTitle.SetActive(false);
		}
		else
		{
			goTitle.SetActive(true);
		}
	}

	private IEnumerator SetNativeSize()
	{
		yield return new WaitForSeconds( 0.5f );

		ResetSize();
	}

	private void ResetSize()
	{
		// Position and scale are applied to this object, even when goTitle is a different object.
		this.transform.localPosition = texturePos;
		this.transform.localScale = textureSize;
	}
}
