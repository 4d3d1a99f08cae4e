/*
 * Builds a union-creation request from a name, slogan, banner id and requirement id, with force
 * sent as the string 0. It then reads the reply's ret field as a boolean to report success; encode
 * and decode only defer to the base event.
 */
using System;
using System.Collections;
using UnityEngine;

public class CreateUnionEvent : NSSnsEvent
{
    string Description;
	int BannerId; 
    int RequirementId;
    private string                      api_name = "union.createUnion";
    
    public CreateUnionEvent() { 

    }

    public override void encode() {
        base.encode();
    }


    public override void decode() {
        base.decode();
    }

    public void setData(string unionName, string description, int bannerId, int requirementId)
    {
        Description = description;
        BannerId = bannerId;
        RequirementId = requirementId;
        //+ para_base
        addJsonData("force", "0");
        addJsonData("api_name", api_name);
        addJsonData("name", unionName);
        addJsonData("flag", BannerId);
        addJsonData("slogan", Description);
        addJsonData("restriction", RequirementId);
        //- para_base
    }


    public void getData() {

    }

    public Hashtable GetReveivedData()
    {
        return RecvData;
    }

    public bool IsCreated
    {
        get
        {
            bool IsCreated = false;
            // A numeric ret of 0 gives false and any other number gives true; a missing key yields
            // null, which converts to false.
            IsCreated = Convert.ToBoolean(RecvData["ret"]);

           return IsCreated;
        }
    }
}
