/*
 * Refilters the UILabel on the same GameObject once per accumulated second of Time.fixedDeltaTime,
 * so text that other code puts on the label is cleaned shortly after.
 */
using UnityEngine;

using Conf;

public class VerifyInputText2 : MonoBehaviour
{
  private UILabel txtInput;
  private float timeCount = 0f;

  // Use this for initialization
  void Start()
  {
    txtInput = GetComponent<UILabel>();
  }

  private void Update()
  {
    if (null == txtInput)
    {
      return;
    }

    timeCount += Time.fixedDeltaTime;
    if (timeCount >= 1f)
    {
      // Subtracting keeps the remainder; with a fixedDeltaTime of 0.02, the filter runs about
      // every 50th frame.
      timeCount -= 1f;

      string str = txtInput.text;
      str = BanConfManager.Instance.GetBanStringEx(str, false);
      txtInput.text = str;
    }
  }
}
