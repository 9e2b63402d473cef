/*
 * Manager built with ResType.eRT_JsionData whose factory creates TxtDataResource objects from each
 * ResInfo.
 */
using UnityEngine;

public class TxtDataResourceManager : ResourceManager
{
    public TxtDataResourceManager() : base(ResType.eRT_JsionData)
    {
    }

    protected override Resource CreateResource(ResInfo resInfo)
    {
        return new TxtDataResource(ref resInfo);
    }
}
