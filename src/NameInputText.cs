/*
 * Filters a UIInput on the same object through BanString.removeCharacter, both on each change and
 * on submit, and writes the filtered text back into the field.
 */
using UnityEngine;

/// <summary>
/// 命名输入框
/// </summary>
public class NameInputText : MonoBehaviour {

    /// <summary>
    /// Set in Start. OnInputChanged returns early until it exists.
    /// </summary>
    private UIInput txtInput;                   // 输入框文本
	// Use this for initialization
	void Start () {
        txtInput = GetComponent<UIInput>();
	}


    /// <summary>
    /// 文字改变
    /// </summary>
    void OnInputChanged()
    {
        if (null == txtInput)
        {
            return;
        }
        string strInput = txtInput.text;
        strInput = BanString.Instance.removeCharacter(strInput);
        txtInput.text = strInput;
    }

    /// <summary>
    /// 提交文字
    /// </summary>
    void OnSubmit(string input)
    {
        // Filters the submitted string passed in, not the field's current text.
        string strInput = input;
        strInput = BanString.Instance.removeCharacter(strInput);
        txtInput.text = strInput;
    }
}
