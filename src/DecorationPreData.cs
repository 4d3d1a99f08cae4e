/*
 * Holds one serialized entry per decoration: four named pieces, 23 flags and 26 letters. It
 * exposes them through a dictionary keyed by object ID. The dictionary is built lazily on first
 * access to DecorationDict or GetData, so lookups work after the asset loads without the map
 * itself being saved. refresh forces that build, lets each entry refresh itself and then stamps
 * every entry's id from its key. The field-to-ID pairing in refresh and in InitDictionary must
 * therefore stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorationPreData : ScriptableObject
{
	// Warning:!! Do not modified the keys Name unless you modified the view logic about 
	// ResourceFarmStatePanel...you con't unless you konw all of these
	public DecorationBasePreData diaoSu;
	public DecorationBasePreData kaiXuanMen;
	public DecorationBasePreData penQuan;
	public DecorationBasePreData romaZhu;
	public DecorationBasePreData flag01;
	public DecorationBasePreData flag02;
	public DecorationBasePreData flag03;
	public DecorationBasePreData flag04;
	public DecorationBasePreData flag05;
	public DecorationBasePreData flag06;
	public DecorationBasePreData flag07;
	public DecorationBasePreData flag08;
	public DecorationBasePreData flag09;
	public DecorationBasePreData flag10;
	public DecorationBasePreData flag11;
	public DecorationBasePreData flag12;
	public DecorationBasePreData flag13;
	public DecorationBasePreData flag14;
	public DecorationBasePreData flag15;
	public DecorationBasePreData flag16;
	public DecorationBasePreData flag17;
	public DecorationBasePreData flag18;
	public DecorationBasePreData flag19;
	public DecorationBasePreData flag20;
	public DecorationBasePreData flag21;
	public DecorationBasePreData flag22;
	public DecorationBasePreData flag23;
	public int letterTotalCount;
	public DecorationBasePreData letterA;
	public DecorationBasePreData letterB;
	public DecorationBasePreData letterC;
	public DecorationBasePreData letterD;
	public DecorationBasePreData letterE;
	public DecorationBasePreData letterF;
	public DecorationBasePreData letterG;
	public DecorationBasePreData letterH;
	public DecorationBasePreData letterI;
	public DecorationBasePreData letterJ;
	public DecorationBasePreData letterK;
	public DecorationBasePreData letterL;
	public DecorationBasePreData letterM;
	public DecorationBasePreData letterN;
	public DecorationBasePreData letterO;
	public DecorationBasePreData letterP;
	public DecorationBasePreData letterQ;
	public DecorationBasePreData letterR;
	public DecorationBasePreData letterS;
	public DecorationBasePreData letterT;
	public DecorationBasePreData letterU;
	public DecorationBasePreData letterV;
	public DecorationBasePreData letterW;
	public DecorationBasePreData letterX;
	public DecorationBasePreData letterY;
	public DecorationBasePreData letterZ;
	
	/// <summary>
	/// Private and not marked for serialization, so Unity does not save it; it is null after each
	/// load until InitDictionary fills it on first use.
	/// </summary>
	private SerializableDictionary<WOEObjectID, DecorationBasePreData> mDict;

	/// <summary>
	/// The getter always calls InitDictionary first, so callers never receive a null map. The
	/// returned object is the live cache itself, so adding or removing keys through it changes what
	/// GetData sees afterwards.
	/// </summary>
	public SerializableDictionary<WOEObjectID, DecorationBasePreData> DecorationDict {
		get {
			InitDictionary ();
			return mDict;
		}
	}

	/// <summary>
	/// Looks up one decoration by ID; for example, GetData(DID_FLAG05) returns flag05, while any ID
	/// not among the 53 registered here, such as a natural object ID, returns null.
	/// </summary>
	public DecorationBasePreData GetData (WOEObjectID objectID)
	{
		// Reading the property is what triggers the lazy build; assigning it to the base
		// Dictionary type works because SerializableDictionary derives from Dictionary.
		Dictionary<WOEObjectID, DecorationBasePreData> di = DecorationDict;
		// The ContainsKey check avoids the KeyNotFoundException the indexer would throw for an
		// unknown ID.
		if (!di.ContainsKey (objectID)) 
		{
			return null;
		}
		return di [objectID];
	}

	// Call by code ONLY!!! The code about serialize config data
	// called by CocDataTools.cs, refresh function.
	public void refresh ()
	{
		// initAdtional need init m_dict.
		GetData (WOEObjectID.DID_DiaoSu);
		// Each entry's own refresh runs first, before any id is overwritten below.
		foreach (KeyValuePair<WOEObjectID, DecorationBasePreData> val in mDict) {
			val.Value.refresh ();
		}
		// Each id is set to the enum member's GetHashCode result, so the entry carries its own
		// key. These pairs must match InitDictionary, or an entry would report an ID different
		// from the key it is stored under.
		diaoSu.id = WOEObjectID.DID_DiaoSu.GetHashCode ();
		kaiXuanMen.id = WOEObjectID.DID_KaiXuanMen.GetHashCode ();
		penQuan.id = WOEObjectID.DID_PenQuan.GetHashCode ();
		romaZhu.id = WOEObjectID.DID_RomaZhu.GetHashCode ();
		flag01.id = WOEObjectID.DID_FLAG01.GetHashCode ();
		flag02.id = WOEObjectID.DID_FLAG02.GetHashCode ();
		flag03.id = WOEObjectID.DID_FLAG03.GetHashCode ();
		flag04.id = WOEObjectID.DID_FLAG04.GetHashCode ();
		flag05.id = WOEObjectID.DID_FLAG05.GetHashCode ();
		flag06.id = WOEObjectID.DID_FLAG06.GetHashCode ();
		flag07.id = WOEObjectID.DID_FLAG07.GetHashCode ();
		flag08.id = WOEObjectID.DID_FLAG08.GetHashCode ();
		flag09.id = WOEObjectID.DID_FLAG09.GetHashCode ();
		flag10.id = WOEObjectID.DID_FLAG10.GetHashCode ();
		flag11.id = WOEObjectID.DID_FLAG11.GetHashCode ();
		flag12.id = WOEObjectID.DID_FLAG12.GetHashCode ();
		flag13.id = WOEObjectID.DID_FLAG13.GetHashCode ();
		flag14.id = WOEObjectID.DID_FLAG14.GetHashCode ();
		flag15.id = WOEObjectID.DID_FLAG15.GetHashCode ();
		flag16.id = WOEObjectID.DID_FLAG16.GetHashCode ();
		flag17.id = WOEObjectID.DID_FLAG17.GetHashCode ();
		flag18.id = WOEObjectID.DID_FLAG18.GetHashCode ();
		flag19.id = WOEObjectID.DID_FLAG19.GetHashCode ();
		flag20.id = WOEObjectID.DID_FLAG20.GetHashCode ();
		flag21.id = WOEObjectID.DID_FLAG21.GetHashCode ();
		flag22.id = WOEObjectID.DID_FLAG22.GetHashCode ();
		flag23.id = WOEObjectID.DID_FLAG23.GetHashCode ();
		letterA.id = WOEObjectID.DID_CopperLetterA.GetHashCode ();
		letterB.id = WOEObjectID.DID_CopperLetterB.GetHashCode ();
		letterC.id = WOEObjectID.DID_CopperLetterC.GetHashCode ();
		letterD.id = WOEObjectID.DID_CopperLetterD.GetHashCode ();
		letterE.id = WOEObjectID.DID_CopperLetterE.GetHashCode ();
		letterF.id = WOEObjectID.DID_CopperLetterF.GetHashCode ();
		letterG.id = WOEObjectID.DID_CopperLetterG.GetHashCode ();
		letterH.id = WOEObjectID.DID_CopperLetterH.GetHashCode ();
		letterI.id = WOEObjectID.DID_CopperLetterI.GetHashCode ();
		letterJ.id = WOEObjectID.DID_CopperLetterJ.GetHashCode ();
		letterK.id = WOEObjectID.DID_CopperLetterK.GetHashCode ();
		letterL.id = WOEObjectID.DID_CopperLetterL.GetHashCode ();
		letterM.id = WOEObjectID.DID_CopperLetterM.GetHashCode ();
		letterN.id = WOEObjectID.DID_CopperLetterN.GetHashCode ();
		letterO.id = WOEObjectID.DID_CopperLetterO.GetHashCode ();
		letterP.id = WOEObjectID.DID_CopperLetterP.GetHashCode ();
		letterQ.id = WOEObjectID.DID_CopperLetterQ.GetHashCode ();
		letterR.id = WOEObjectID.DID_CopperLetterR.GetHashCode ();
		letterS.id = WOEObjectID.DID_CopperLetterS.GetHashCode ();
		letterT.id = WOEObjectID.DID_CopperLetterT.GetHashCode ();
		letterU.id = WOEObjectID.DID_CopperLetterU.GetHashCode ();
		letterV.id = WOEObjectID.DID_CopperLetterV.GetHashCode ();
		letterW.id = WOEObjectID.DID_CopperLetterW.GetHashCode ();
		letterX.id = WOEObjectID.DID_CopperLetterX.GetHashCode ();
		letterY.id = WOEObjectID.DID_CopperLetterY.GetHashCode ();
		letterZ.id = WOEObjectID.DID_CopperLetterZ.GetHashCode ();
	}
	
	/// <summary>
	/// Builds the cache once; later calls see a non-null mDict and return at once. Add throws on a
	/// repeated key, so each WOEObjectID may appear only once in this list.
	/// </summary>
	private void InitDictionary ()
	{
		if (null == mDict) {
			// Built as a SerializableDictionary so DecorationDict can return that type. A new
			// decoration needs a field, an Add line here and an id line in refresh.
			mDict = new SerializableDictionary<WOEObjectID, DecorationBasePreData>();
			mDict.Add (WOEObjectID.DID_DiaoSu, diaoSu);
			mDict.Add (WOEObjectID.DID_KaiXuanMen, kaiXuanMen);
			mDict.Add (WOEObjectID.DID_PenQuan, penQuan);
			mDict.Add (WOEObjectID.DID_RomaZhu, romaZhu);
			mDict.Add (WOEObjectID.DID_FLAG01, flag01);
			mDict.Add (WOEObjectID.DID_FLAG02, flag02);
			mDict.Add (WOEObjectID.DID_FLAG03, flag03);
			mDict.Add (WOEObjectID.DID_FLAG04, flag04);
			mDict.Add (WOEObjectID.DID_FLAG05, flag05);
			mDict.Add (WOEObjectID.DID_FLAG06, flag06);
			mDict.Add (WOEObjectID.DID_FLAG07, flag07);
			mDict.Add (WOEObjectID.DID_FLAG08, flag08);
			mDict.Add (WOEObjectID.DID_FLAG09, flag09);
			mDict.Add (WOEObjectID.DID_FLAG10, flag10);
			mDict.Add (WOEObjectID.DID_FLAG11, flag11);
			mDict.Add (WOEObjectID.DID_FLAG12, flag12);
			mDict.Add (WOEObjectID.DID_FLAG13, flag13);
			mDict.Add (WOEObjectID.DID_FLAG14, flag14);
			mDict.Add (WOEObjectID.DID_FLAG15, flag15);
			mDict.Add (WOEObjectID.DID_FLAG16, flag16);
			mDict.Add (WOEObjectID.DID_FLAG17, flag17);
			mDict.Add (WOEObjectID.DID_FLAG18, flag18);
			mDict.Add (WOEObjectID.DID_FLAG19, flag19);
			mDict.Add (WOEObjectID.DID_FLAG20, flag20);
			mDict.Add (WOEObjectID.DID_FLAG21, flag21);
			mDict.Add (WOEObjectID.DID_FLAG22, flag22);
			mDict.Add (WOEObjectID.DID_FLAG23, flag23);
			mDict.Add (WOEObjectID.DID_CopperLetterA, letterA);
			mDict.Add (WOEObjectID.DID_CopperLetterB, letterB);
			mDict.Add (WOEObjectID.DID_CopperLetterC, letterC);
			mDict.Add (WOEObjectID.DID_CopperLetterD, letterD);
			mDict.Add (WOEObjectID.DID_CopperLetterE, letterE);			
			mDict.Add (WOEObjectID.DID_CopperLetterF, letterF);
			mDict.Add (WOEObjectID.DID_CopperLetterG, letterG);
			mDict.Add (WOEObjectID.DID_CopperLetterH, letterH);
			mDict.Add (WOEObjectID.DID_CopperLetterI, letterI);
			mDict.Add (WOEObjectID.DID_CopperLetterJ, letterJ);
			mDict.Add (WOEObjectID.DID_CopperLetterK, letterK);
			mDict.Add (WOEObjectID.DID_CopperLetterL, letterL);
			mDict.Add (WOEObjectID.DID_CopperLetterM, letterM);
			mDict.Add (WOEObjectID.DID_CopperLetterN, letterN);
			mDict.Add (WOEObjectID.DID_CopperLetterO, letterO);			
			mDict.Add (WOEObjectID.DID_CopperLetterP, letterP);
			mDict.Add (WOEObjectID.DID_CopperLetterQ, letterQ);
			mDict.Add (WOEObjectID.DID_CopperLetterR, letterR);
			mDict.Add (WOEObjectID.DID_CopperLetterS, letterS);
			mDict.Add (WOEObjectID.DID_CopperLetterT, letterT);
			mDict.Add (WOEObjectID.DID_CopperLetterU, letterU);
			mDict.Add (WOEObjectID.DID_CopperLetterV, letterV);
			mDict.Add (WOEObjectID.DID_CopperLetterW, letterW);
			mDict.Add (WOEObjectID.DID_CopperLetterX, letterX);
			mDict.Add (WOEObjectID.DID_CopperLetterY, letterY);
			mDict.Add (WOEObjectID.DID_CopperLetterZ, letterZ);
		}
	}
}
