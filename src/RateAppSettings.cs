/*
 * Holds rate-the-app settings that Newtonsoft.Json maps to and from JSON, using JsonProperty names
 * such as trigger_req and trigger_on for these fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public struct RateAppSettings
{
    [JsonProperty("trigger_req")] public Dictionary<string, int> requirements;
    [JsonProperty("request_occasion")] public string requestOccasion;
    [JsonProperty("sequence")] public string sequence;
    [JsonProperty("completed")] public bool hasCompletedSequence;
    [JsonProperty("trigger")] public bool canTriggerRateApp;
    [JsonProperty("trigger_on")] public List<string> rateAppTriggerLocation;
}
