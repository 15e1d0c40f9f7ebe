/// <summary>
/// A text of the GUI, shown by the tk2dTextMesh on its object.
/// </summary>
public class MLabel : MUIComponent {
	public string text {
		get { return GetComponent<tk2dTextMesh>().text; }
		set { GetComponent<tk2dTextMesh>().text = value; }
	}
}
