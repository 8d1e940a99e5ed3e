// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAProfile, TDGAMission): nothing
// is sent; the calls the game makes are logged through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static void BackgroundSessionEnabled()
    {
    }

    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingDataGA.OnEnd");
    }

    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static void OnEvent(string eventId, Dictionary<string, object> eventData)
    {
        var parts = new List<string>();
        if (eventData != null)
            foreach (var pair in eventData)
                parts.Add(pair.Key + "=" + pair.Value);
        Debug.Log("TalkingDataGA.OnEvent " + eventId + " " + string.Join(", ", parts));
    }

    // Called every frame by the game: there is no push service, so they do nothing.
    public static void SetDeviceToken()
    {
    }

    public static void HandlePushMessage()
    {
    }
}

public class TDGAProfile
{
    public static TDGAProfile SetProfile(string profileId)
    {
        Debug.Log("TDGAProfile.SetProfile " + profileId);
        return new TDGAProfile();
    }

    public void SetLevel(int level)
    {
        Debug.Log("TDGAProfile.SetLevel " + level);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("TDGAMission.OnBegin " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("TDGAMission.OnCompleted " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("TDGAMission.OnFailed " + missionId + " " + cause);
    }
}
