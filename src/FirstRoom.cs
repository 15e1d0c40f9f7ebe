/// <summary>
/// The office of the RoomA scenes, as FirstRoomB is of the RoomB scenes: a creep that reaches it
/// through an open door scares the player.
/// </summary>
public class FirstRoom : RoomA {
	public bool IsLeftClosed { get; set; }
	public bool IsRightClosed { get; set; }

	// The office holds no creep of its own, so none of RoomA's positions are set up.
	protected override void Start() {
		RoomIndex = 0;
	}

	public override void CreepEnter(int index) {
		// Rooms 1 and 2 lead to the left door, room 9 to the right one.
		bool open = (index == 1 || index == 2) ? !IsLeftClosed : index == 9 && !IsRightClosed;
		if (open)
			UiManager.Instance.ShowScreamer();
	}
}
