/*
 * Shows progress as a number of enabled sprite parts.
 */
using UnityEngine;

public class ProgressScriptB : ProgressScript
{
    public SpriteRenderer[] ProgressParts;
    private int _partsCount;

    void Awake()
    {
        _partsCount = ProgressParts.Length;
    }

    public override void SetProgress(float progress)
    {
        // Five parts at 0.5 give RoundToInt(2.5) = 2, because halves round to even, so only the
        // first two parts show.
        int steps = Mathf.RoundToInt(progress*_partsCount);

        foreach (var progressPart in ProgressParts)
        {
            progressPart.enabled = false;
        }

        for (int i = 0; i < steps; i++)
        {
            ProgressParts[i].enabled = true;
        }
    }
}
