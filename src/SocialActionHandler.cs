/*
 * Carries out the action attached to a GetSocial notification. Built-in open types go back to the
 * SDK, the custom type is routed by its CustomType data value to a registered handler, and other
 * types only log a warning. The single registered handler, for RewardAdCoin, shows the ad-coin
 * reward popup once per source id, with an amount and description read from the action data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using GetSocialSdk.Core;
using UnityEngine;

public class SocialActionHandler : MonoBehaviour
{
    /// <summary>
    /// Handler method for actions with type "custom" define by CustomTypeField
    /// </summary>
    public delegate bool CustomActionHandler(GetSocialAction getSocialAction, string sourceId);

    private const string CustomTypeField = "CustomType";    //key for parse CustomType field from getSocialAction
    private const string CustomAmountField = "Amount"; 
    private const string CustomDescriptionField = "Description"; 

    /// <summary>
    /// This is keyed by the CustomType value; a duplicate key in this initializer throws when the
    /// class is first used.
    /// </summary>
    private static Dictionary<string, CustomActionHandler> customActionHandlers = new Dictionary<string, CustomActionHandler>()
    {
        #region Define handlers for custom types here
        { "RewardAdCoin", Handle_RewardAdCoin },
        #endregion
    };

    [Header("Test")]
    [SerializeField]
    private string test_String = "34";

    /// <summary>
    /// Key for GetSocialAction
    /// Native
    /// - i.e {"key": "value"}
    /// Custom
    /// - i.e{"key": "CustomType", "value": "CashgiftPopup"}
    /// - i.e{"key": "amount", "value": "10"}
    /// </summary>
    public static void Handle(Notification notification)
    {
        // The notification id is the source id, so a reward notification pays out once however
        // often it is tapped.
        Handle(notification.NotificationAction, notification.Id);
    }

    /// <summary>
    /// Key for GetSocialAction
    /// Native
    /// - i.e {"key": "value"}
    /// Custom
    /// - i.e{"key": "CustomType", "value": "CashgiftPopup"}
    /// - i.e{"key": "amount", "value": "10"}
    /// </summary>
    public static void Handle(GetSocialAction getSocialAction, string sourceId)
    {
        switch (getSocialAction.Type)
        {
            case "open_activity":
            case "open_invites":
            case "open_profile":
            case "open_url":
                GetSocial.ProcessAction(getSocialAction);
                break;
            case "custom":
                // The handler's success result is not used here.
                HandleCustomAction(getSocialAction, sourceId);
                break;
            default:
                Debug.LogWarningFormat("Unhandled action type: {0}", getSocialAction.Type);
                break;
        }
    }

    private static bool HandleCustomAction(GetSocialAction getSocialAction, string sourceId)
    {
        // Returns false when the action has no CustomType value or no handler is registered for
        // it.
        if (!getSocialAction.Data.TryGetValue(CustomTypeField, out string customActionType))
            return false;

        if (!customActionHandlers.TryGetValue(customActionType, out CustomActionHandler customActionHandler))
            return false;

        return customActionHandler(getSocialAction, sourceId);
    }

    /// <summary>
    /// Convert a string to a type
    /// </summary>
    public static T Parse<T>(string inValue)
    {
        var converter = TypeDescriptor.GetConverter(typeof(T));
        // The invariant culture keeps parsing independent of the device locale; text the converter
        // cannot read throws, and GetValue catches it.
        return (T)converter.ConvertFromString(null, CultureInfo.InvariantCulture, inValue);
    }

    /// <summary>
    /// Falls back to defaultValue for a missing key or unparsable text, so Amount "abc" gives 0.
    /// </summary>
    private static T GetValue<T>(GetSocialAction getSocialAction, string key, T defaultValue = default)
    {
        if (getSocialAction.Data.TryGetValue(key, out string value))
        {
            try
            {
                return Parse<T>(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
        else
        {
            return defaultValue;
        }
    }

    private static bool Handle_RewardAdCoin(GetSocialAction getSocialAction, string sourceId)
    {
        // Consuming comes first, so a source already used shows nothing and returns false; a null
        // or empty source id always passes.
        if (!ConsumableActionsManager.TryConsumeSourse(sourceId))
            return false;

        int amount = GetValue<int>(getSocialAction, CustomAmountField, 0);
        string description = GetValue<string>(getSocialAction, CustomDescriptionField, "");
        Entry.Instance.rewardAdCoinPopup.Show(amount, description, null);

        return true;
    }
}
