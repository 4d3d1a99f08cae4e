/*
 * Turns a string dictionary into a flat JSON object for the proxy subclass.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

using System.Text;

public class VkGameBaseAPI : MonoBehaviour {

    String StringDictionaryToJSON(Dictionary<String,String> parameters)
	{
		StringBuilder ResultStr = new StringBuilder();  
		ResultStr.Append("{");

		foreach (KeyValuePair<String, String> kvp in parameters)
		{
			ResultStr.Append("\"").Append(kvp.Key).Append("\":\"").Append(kvp.Value).Append("\",");
		}
		
		if (parameters.Count == 0)
		{
			ResultStr.Append("}");
		}
		else
		{
			// Swaps the trailing comma for the closing brace, so the entry a→1 gives {"a":"1"}.
			ResultStr.Replace(",", "}", ResultStr.Length - 1, 1);
		}

        return ResultStr.ToString();

	}
}
