using UnityEngine;

/// <summary>
/// The multiplayer court: the same match, whose ball scores for a side with no buzzer beater.
/// </summary>
public class MPControls : Controls
{
    public void ScorePoint(int side)
    {
        ScorePoint(side, false);
    }
}
