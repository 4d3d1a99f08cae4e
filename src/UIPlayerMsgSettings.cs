/*
 * Shows a player's chat profile popup: the name label tinted with a predefined colour, four horn
 * counts, and a colour picker that only VIP players can open. openWithPlayerData toggles the
 * popup, and when it opens, refreshUI fills it from a PlayerMsgData snapshot. Start tints the
 * colour boxes once from predefinedNameColors. A click on a box reports its array index through
 * evtColorChanged and does not recolour the name here.
 */
using System;
using UnityEngine;

public class UIPlayerMsgSettings : AUiPop
{
  /// <summary>
  /// Set in Awake to the most recently awakened instance and never cleared here.
  /// </summary>
  public static UIPlayerMsgSettings sInstance = null;

  /// <summary>
  /// Broadcast of color changed event.
  /// </summary>
  public Action<int> evtColorChanged;

  /// <summary>
  /// The color setting area.
  /// </summary>
  public GameObject rootColorSetting;

  /// <summary>
  /// The name player of the txt.
  /// </summary>
  public UILabel txtPlayerName;

  /// <summary>
  /// The change color button.
  /// </summary>
  public UIButton btnChangedColor;

  /// <summary>
  /// The common bugles.
  /// </summary>
  public UILabel txtCommonBugles;

  /// <summary>
  /// The empire bugles.
  /// </summary>
  public UILabel txtEmpireBugles;

  /// <summary>
  /// The colorful bugles.
  /// </summary>
  public UILabel txtColorfulBugles;
  /// <summary>
  /// The dynamic bugles show.
  /// </summary>
  public UILabel txtDynamicBugles;

  /// <summary>
  /// The color boxes.
  /// </summary>
  public UISprite[] colorBoxes;

  // Use this for initialization
  void Awake()
  {
    sInstance = this;
  }

  // Use this for initialization
  void Start()
  {
    initColorBoxes();
  }

  // Update is called once per frame
  void Update()
  {

  }

  /// <summary>
  /// Close this window.
  /// </summary>
  public override void close()
  {
    // The colour panel is hidden first so that the next open never shows a picker left open from
    // before.
    setColorDialog(false);
    setVisible(false);
  }

  private void onClosePlayerDialog()
  {
    close();
  }

  /// <summary>
  /// Turns on/off color panel.
  /// </summary>
  /// <param name="visible">If set to <c>true</c> visible.</param>
  private void setColorDialog(bool visible)
  {
    rootColorSetting.SetActive(visible);
  }

  private void onOpenColorClick()
  {
    setColorDialog(true);
  }

  private void onColorBoxClick(GameObject go)
  {
    int idx = 0;
    idx = getSelectedColorId(go);
    // With no listener the choice is dropped but the panel still closes; the name label changes
    // colour only when refreshUI runs again.
    if (null != evtColorChanged)
    {
      evtColorChanged(idx);
    }
    setColorDialog(false);
  }

  /// <summary>
  /// OK Button click event response function.
  /// </summary>
  private void onColorBack()
  {
    setColorDialog(false);
  }

  private void initColorBoxes()
  {
    int i = 0;
    Color[] colors = GlobalMessageHelper.Instance.GlobalMessageDefs.predefinedNameColors;
    // The loop stops at the shorter array: with 8 boxes and 6 colours, boxes 6 and 7 keep the
    // colour they had in the scene.
    for (i = 0; i < colorBoxes.Length && i < colors.Length; i++)
    {
      colorBoxes[i].color = colors[i];
    }
  }

  private int getSelectedColorId(GameObject go)
  {
    int i = 0;
    for (i = 0; i < colorBoxes.Length; i++)
    {
      if (go == colorBoxes[i].gameObject)
      {
        return i;
      }
    }
    // When go matches no box, the loop ends with i equal to colorBoxes.Length, and that value is
    // returned.
    return i;
  }

  /// <summary>
  /// Opens the with player data.
  /// </summary>
  /// <param name="data">Data.</param>
  public void openWithPlayerData(UIGlobalMsgProxy.PlayerMsgData data)
  {
    // Acts as a toggle: a call while the popup is visible closes it and ignores data.
    if (IsVisible)
    {
      close();
    }
    else
    {
		open();
		refreshUI(data);
    }
  }

  public void refreshUI(UIGlobalMsgProxy.PlayerMsgData data)
  {
    // Only a VIP level above 0 enables the colour button; 0 or below disables it.
    if (data.mPlayerVip > 0)
    {
      btnChangedColor.isEnabled = true;
    }
    else
    {
      btnChangedColor.isEnabled = false;
    }

    string formatText = Conf.LangMappingKeys.IET_LEFT_MESSAGE;
    setPlayerColor(data.mPlayerColor);
    txtCommonBugles.text = string.Format(formatText, data.mCommonBugles);
    txtEmpireBugles.text = string.Format(formatText, data.mEmpireBugles);
    txtColorfulBugles.text = string.Format(formatText, data.mColorfulBugles);
    txtDynamicBugles.text = string.Format(formatText, data.mDynamicBugles);
  }

  private void setPlayerColor(int idx)
  {
    Color[] colors = GlobalMessageHelper.Instance.GlobalMessageDefs.predefinedNameColors;
    // Indexes past the palette fall back to colour 0; for example, index 9 with a 6-colour palette
    // shows colour 0.
    if (idx >= colors.Length)
    {
      idx = 0;
    }
    txtPlayerName.color = colors[idx];
  }
}
