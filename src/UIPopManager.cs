/*
 * Keeps the AUiPop components on its own GameObject mutually exclusive. In Start, each pop's
 * evtClosedMutexDialog is pointed at closeMutexDialogs, which closes every pop except the caller.
 * closeAllDialogs closes them all and needs Start to have built the list first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopManager : MonoBehaviour
{
  public static UIPopManager sInstance = null;

  /// <summary>
  /// The m UI pops.
  /// </summary>
  private List<AUiPop> mUiPops;

  // Use this for initialization
  void Awake()
  {
    sInstance = this;
  }

  // Use this for initialization
  void Start()
  {
    initPops();
  }

  /// <summary>
  /// Closes all dialogs.
  /// </summary>
  public void closeAllDialogs()
  {
    foreach (AUiPop ui in mUiPops)
    {
      ui.close();
    }
  }

  /// <summary>
  /// Inits the pops.
  /// </summary>
  private void initPops()
  {
    mUiPops = new List<AUiPop>();
    AUiPop[] execPops = GetComponents<AUiPop>();
    foreach (AUiPop ui in execPops)
    {
      // Plain assignment replaces any handler set on the pop earlier.
      ui.evtClosedMutexDialog = closeMutexDialogs;
      mUiPops.Add(ui);
    }
  }

  /// <summary>
  /// Closes the mutex dialogs.
  /// </summary>
  private void closeMutexDialogs(AUiPop ui)
  {
    foreach (AUiPop dg in mUiPops)
    {
      if (ui != dg)
      {
        dg.close();
      }
    }
  }
}
