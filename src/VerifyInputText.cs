/*
 * Strips banned words from the UIInput on the same GameObject, replacing its text with
 * BanConfManager's filtered version when the text changes or is submitted.
 */
using UnityEngine;

using Conf;

public class VerifyInputText : MonoBehaviour
{
  private UIInput txtInput;

  // Use this for initialization
  void Start()
  {
    txtInput = GetComponent<UIInput>();
  }

  private void OnInputChanged()
  {
    if (null == txtInput)
    {
      return;
    }

    string str = txtInput.text;
    str = BanConfManager.Instance.GetBanStringEx(str, false);
    txtInput.text = str;
  }

  private void OnSubmit(string input)
	{
		string str = input;
        str = BanConfManager.Instance.GetBanStringEx(str, false);
    txtInput.text = str;
  }
}
