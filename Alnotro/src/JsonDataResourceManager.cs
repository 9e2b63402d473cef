/*
 * Manager built with ResType.eRT_JsionData whose factory creates JsonDataResource objects from
 * each ResInfo.
 */
using UnityEngine;

public class JsonDataResourceManager : ResourceManager
{
    public JsonDataResourceManager():base(ResType.eRT_JsionData)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new JsonDataResource(ref resInfo);
    }
}
