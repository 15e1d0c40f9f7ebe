using UnityEngine;

// Може да се прикачи на sprite или gameobject

public class ProgressScript : MonoBehaviour {

    public Texture2D Texture;
    public SpriteRenderer ProgressBack;
    public SpriteRenderer ProgressBar;
    private Sprite _bar;

    /// <summary>
    /// progress is a fraction of the full bar, so 0.5 gives half of maxWidth.
    /// </summary>
    public virtual void SetProgress(float progress) {
        float maxWidth = ProgressBack.sprite.rect.width / 1.605f; 
        float maxHeight = ProgressBack.sprite.rect.height / 4.111f;
        float width = maxWidth * progress;

        Rect pos = new Rect(0, 0, (int)width, (int)maxHeight);
        // Under one pixel the bar is hidden, since a sprite can't be zero wide.
        ProgressBar.enabled = pos.width >= 1;
        if (!ProgressBar.enabled)
            return;
        // The sprite made by the last call is destroyed, so only one is kept.
        Destroy(_bar);
        // The pivot sits half of maxWidth from the left edge, so the bar keeps its left edge as
        // its width changes.
        ProgressBar.sprite = _bar = Sprite.Create(Texture, pos,
            new Vector2(0.5f * maxWidth / pos.width, 0.5f));
    }  
}
