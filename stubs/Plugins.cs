// Stand-ins for the plug-ins the scripts use: the ad and analytics services (plain: they print what
// they are asked), the JSON reader (System.Text.Json reads), and the types of the input, touch, game
// analytics and mobile-ads plug-ins that the scripts only name.
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId;
            Debug.Log("Ads initialised: " + appId + (testMode ? " (test mode)" : ""));
        }

        public static bool isReady(string zoneId) { return !string.IsNullOrEmpty(gameId); }

        public static void Show(string zoneId, object options) { Debug.Log("Ad shown: " + zoneId); }
    }
}

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId) { Debug.Log("Analytics started: " + appId); }
    }
}

namespace GameAnalyticsSDK
{
    class Placeholder
    {
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string str)
    {
        try { element = JsonDocument.Parse(str).RootElement; }
        catch (JsonException) { }
    }

    JSONObject(JsonElement element) { this.element = element; }

    // Null when the field is absent.
    public JSONObject GetField(string name)
    {
        JsonElement field;
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field) ? new JSONObject(field) : null;
    }

    public JSONObject this[string name] { get { return GetField(name); } }

    public int Count { get { return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0; } }

    public float n { get { return element.ValueKind == JsonValueKind.Number ? element.GetSingle() : 0; } }

    public string str { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; } }
}

public class FPSInputController : MonoBehaviour
{
}

public class Gesture
{
}
