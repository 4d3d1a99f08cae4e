/*
 * Requests the server's list of allowed currency codes. encode adds the API name after the base
 * encoding, and Data maps the received JSON into a CodeData code list, building a new one on every
 * read.
 */
using System.Collections.Generic;

public class GetWhiteListCurrencyCodesEvent : NSSnsEvent
{
    private const string api_name = "api.getWhiteListCurrencyCodes";

    public override void encode()
    {
        base.encode();
        SetCustomData();
    }


    public override void decode()
    {
        base.decode();
    }

    private void SetCustomData()
    {
        addJsonData("api_name", api_name);
    }

    public class CodeData
    {
        public List<string> codes;
    }

    public CodeData Data
    {
        get
        {
            CodeData co = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<CodeData>(RecvData);
            return co;
        }
    }
}
