/*
 * Shows its GameObject on Start only if the game settings contain the toggle named sType, and if
 * it stays visible inside a UIGrid, asks that grid to re-layout after one second.
 */
using UnityEngine;
using System.Collections;
using Conf;

public class ToggleController : MonoBehaviour
{
    public GameSettingAssets.ToggleConfig.TType type;
    public string sType = string.Empty;

    void Start()
    {
        GameSettingsConfManager settings = BaseConf<GameSettingsConfManager>.Instance;
        gameObject.SetActive(settings.HasToggle(sType));
        CheckReposition();
    }

    void CheckReposition()
    {
        // Hidden items are skipped, and Unity cannot start a coroutine on an inactive GameObject.
        if (!gameObject.activeSelf || null == transform.parent)
        {
            return;
        }

        UIGrid grid = transform.parent.GetComponent<UIGrid>();
        if (null != grid)
        {
            StartCoroutine(RepositionGrids(grid, 1.0f));
        }
    }

    IEnumerator RepositionGrids(UIGrid gd, float delay)
    {
        yield return new WaitForSeconds(delay);
        gd.Reposition();
    }
}
