/*
 * Moves a creep through a room's position sprites on a timer, then hands it to the next room.
 * While a creep is shown, each MoveDelay seconds it steps one position. After the last position it
 * leaves and NextRoom.CreepEnter takes over.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class RoomA : Room {

    public Sprite[] Positions;
    public int RoomIndex;
    public Room NextRoom;

    protected float MoveDelay = 8f;
    protected int CreepPositionIndex;

    public SpriteRenderer Creep;
    float _moveTimer;
    int _creepPositionsCount;

    protected virtual void Start() {
        _creepPositionsCount = Positions.Length;
        // The first move comes after 4 to 11.2 seconds, varying per room.
        _moveTimer = MoveDelay * Random.Range(0.5f, 1.4f);
    }

	protected virtual void Update () {
        if (Creep.sprite) {
            _moveTimer -= Time.deltaTime;
            if (_moveTimer <= 0) {
                _moveTimer = MoveDelay;
                MoveCreep();
            }
        }
	}

    void MoveCreep() {
        CreepPositionIndex++;
        if (CreepPositionIndex >= _creepPositionsCount) {
            CreepExit();
        }
        else {
            Creep.sprite = Positions[CreepPositionIndex];

            // Последен
            if (CreepPositionIndex == _creepPositionsCount - 1) {
                UiManager.Instance.CreepySnd.play();
            }
        }
    }

    protected override void CreepExit() {
        _moveTimer = MoveDelay;
        CreepPositionIndex = 0;
        Creep.sprite = null;
        NextRoom.CreepEnter(RoomIndex);
    }

    public override void CreepEnter(int index) {
        // A room already holding a creep ignores the new one, which is lost.
        if (Creep.sprite) {
            // Сега има някой вече в стаята
            return;
        }
        CreepPositionIndex = 0;
        Creep.sprite = Positions[CreepPositionIndex];
    }
}
