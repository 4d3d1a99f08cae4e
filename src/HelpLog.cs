/*
 * Shows a scrollable help panel listing either general help cards or strategy cards, chosen by two
 * checkboxes. Display opens the panel, ticks the matching checkbox, builds that card set and then
 * hooks checkbox changes. Each later switch destroys the current cards and builds the other set.
 * Cards come from one prefab under one parent, are stacked downward and are tracked in a list so
 * they can be removed on switching or destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpLog : CocUIBase
{

    public enum HelpEnum
    {
        Desc,
        Strategy,
    }

    public GameObject HelpPrefab;

    public GameObject HelpParent;

    public UICheckboxEx ckHelp;
    public UICheckboxEx ckStrategy;

    /// <summary>
    /// Title and info arrays pair by index, and setDisplay loops over the info length, so each
    /// title array must be at least as long as its info array.
    /// </summary>
    private static string[] HelpTitle = new string[]{
        "HELP_TITLE01",
        "HELP_TITLE02",
        "HELP_TITLE03",
        "HELP_TITLE04",
        "HELP_TITLE05",
        "HELP_TITLE06",
        "HELP_TITLE07",
        "HELP_TITLE08",
        "HELP_TITLE09",
    };

    private static string[] HelpInfo = new string[]{
        "HELP_INOF01",
        "HELP_INOF02",
        "HELP_INOF03",
        "HELP_INOF04",
        "HELP_INOF05",
        "HELP_INOF06",
        "HELP_INOF07",
        "HELP_INOF08",
        "HELP_INOF09",
    };

    private static string[] StrategyTitle = new string[]{
    "STRATEGY_Title01",
    "STRATEGY_Title02",
    "STRATEGY_Title03",
    "STRATEGY_Title04",
    "STRATEGY_Title05",
    "STRATEGY_Title06",
    "STRATEGY_Title07",
    "STRATEGY_Title08",
    "STRATEGY_Title09",
    "STRATEGY_Title10",
    "STRATEGY_Title11",
    "STRATEGY_Title12",
    "STRATEGY_Title13",
    "STRATEGY_Title14",
    "STRATEGY_Title15",
    "STRATEGY_Title16",
    "STRATEGY_Title17",
};

    private static string[] StrategyInfo = new string[]{
    "STRATEGY_Info01",
    "STRATEGY_Info02",
    "STRATEGY_Info03",
    "STRATEGY_Info04",
    "STRATEGY_Info05",
    "STRATEGY_Info06",
    "STRATEGY_Info07",
    "STRATEGY_Info08",
    "STRATEGY_Info09",
    "STRATEGY_Info10",
    "STRATEGY_Info11",
    "STRATEGY_Info12",
    "STRATEGY_Info13",
    "STRATEGY_Info14",
    "STRATEGY_Info15",
    "STRATEGY_Info16",
    "STRATEGY_Info17",
};
    private int repositionCounter;

    private List<GameObject> goList = new List<GameObject>();

    void OnDestroy()
    {
        for (int i = 0; i < goList.Count; ++i)
            GameObject.Destroy(goList[i]);

        goList.Clear();

        detachEvents();
    }


    public void Display(HelpEnum type)
    {
        Open();

        // Any value other than Desc shows the strategy set.
        if (type == HelpEnum.Desc)
        {
            // The box is ticked before attachEvents, so when handlers are detached this does not
            // also fire onSwitchStateChanged and build the list twice.
            ckHelp.IsChecked = true;
            DisplayHelp();
        }
        else
        {
            ckStrategy.IsChecked = true;
            DisplayStrategy();
        }

        attachEvents();
    }

    private void DisplayHelp()
    {
        clearDisplay();
        setDisplay(HelpParent, HelpTitle, HelpInfo);


    }

    private void DisplayStrategy()
    {
        clearDisplay();
        setDisplay(HelpParent, StrategyTitle, StrategyInfo);

    }

    void OnClickClose()
    {
        Close();
        detachEvents();
    }

    void attachEvents()
    {

        // Only ckHelp is checked because both handlers are always set and cleared together, so a
        // repeated Display does not reassign them.
        if (ckHelp.onStateChanged != null)
            return;

        ckHelp.onStateChanged = onSwitchStateChanged;
        ckStrategy.onStateChanged = onSwitchStateChanged;

    }

    void detachEvents() 
    {
        ckHelp.onStateChanged = null;
        ckStrategy.onStateChanged = null;
    }

    void onSwitchStateChanged(UICheckboxEx ck)
    {
        // Changes that leave a box unticked are ignored, so only a box becoming ticked rebuilds
        // the list.
        if (!ck.IsChecked) return;

        if (ck == ckHelp)
        {
            DisplayHelp();
        }
        else if (ck == ckStrategy)
        {
            DisplayStrategy();
        }


    }

    private void clearDisplay()
    {
        // Destroy is deferred to the end of the frame, so old cards briefly coexist with new ones.
        for (int i = 0; i < goList.Count; ++i)
            GameObject.Destroy(goList[i]);

        goList.Clear();
    }

    private void setDisplay(GameObject root, string[] titles, string[] infos)
    {
        GameObject go = null;
        // The first card sits at y 210, and each next one sits lower by the previous card's height
        // plus 6. For example, heights of 100 and 80 place cards at 210 and 104.
        float posY = 210;
        for (int i = 0; i < infos.Length; i++)
        {
            go = Instantiate<GameObject>(HelpPrefab);
            go.transform.parent = root.transform;
            // Reparenting through transform.parent keeps world scale, so local scale is reset to
            // one.
            go.transform.localScale = Vector3.one;
            
			HelpCardUI cardUI = go.GetComponent<HelpCardUI>();
			cardUI.InitHelp(Conf.LangMappingKeys.GetString(titles[i]), Conf.LangMappingKeys.GetString(infos[i]));
			go.transform.localPosition = new Vector3(0, posY, -1);

            posY -= cardUI.Height + 6;

            goList.Add(go);
        }

        // This runs after all cards are placed so the panel's position is recalculated for the new
        // content.
        HelpParent.GetComponent<UIDraggablePanel>().ResetPosition();

    }



}
