using UnityEngine;

/// <summary>
/// The online services on the GameMaster object.
/// </summary>
public class OnlineMaster : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;

    void Awake()
    {
        googleAnalytics = GetComponent<GoogleAnalyticsV3>();
    }
}
