// Stand-in for the phone's share sheet: it logs what it is handed.
using UnityEngine;

public static class Share
{
    public static void CallShare(string title, string subject, string text) => Engine.Log($"Share \"{title}\" \"{subject}\" \"{text}\"");
}
