// Stand-in for the analytics plug-in: no service is reached; a session stop is only printed.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StopSession()
    {
        Console.WriteLine("analytics session stopped");
    }
}
