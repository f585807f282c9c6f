/*
 * Exposes UCStats.TrackContent and UCStats.PurchaseCoin as static read-only properties on a
 * UniCloud subclass, read again on every access.
 */
using UnityEngine;

using com.unalis.unicloud.unitysdk;

public class GamePortal : UniCloud
{
    public static UCTrackContent constantTrackingContent
    {
        get
        {
            return UCStats.TrackContent;
        }
    }

    public static UCTrackContent.PurchaseCoin constantPC
    {
        get
        {
            return UCStats.PurchaseCoin;
        }
    }
}
