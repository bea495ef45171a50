// Stand-in for the analytics plug-in: no service is reached; a session start is only printed.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Console.WriteLine("analytics session started");
    }
}
