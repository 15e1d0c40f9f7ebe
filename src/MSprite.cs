/// <summary>
/// A plain sprite of the GUI.
/// </summary>
public class MSprite : MUIComponent {
}
