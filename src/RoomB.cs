/*
 * Hosts one creep at a time and steps it along Positions on a timer. Each Vector3 holds the local
 * x and y, with a uniform scale in z. After the last position, CreepExit destroys the creep and
 * calls NextRoom.CreepEnter with this room's index.
 */
using UnityEngine;

public class RoomB : Room
{
    public Vector3[] Positions;

    public int RoomIndex;
    public Room NextRoom;

    public Object[] CreepPrefabs;
    protected int CreepPositionIndex;
    protected GameObject Creep;
    protected int CurrentCreepIndex;

    protected float MoveDelay = 20f;
    private float _moveTimer;
    private int _creepPositionsCount;
    
    protected virtual void Start()
    {
        _creepPositionsCount = Positions.Length;
        // The first move waits 20s scaled by 0.5–1.4, which is 10 to 28 seconds; later moves wait
        // exactly MoveDelay.
        _moveTimer = MoveDelay*Random.Range(0.5f, 1.4f);
    }

    protected virtual void Update()
    {
        if (Creep)
        {
            _moveTimer -= Time.deltaTime;
            if (_moveTimer <= 0)
            {
                _moveTimer = MoveDelay;
                MoveCreep();
            }
        }
    }

    private void MoveCreep()
    {
        CreepPositionIndex++;
        // With 3 positions the moves go to index 1 and then 2, and the third move reaches 3 and
        // exits.
        if (CreepPositionIndex >= _creepPositionsCount)
        {
            CreepExit();
            return;
        }

        Creep.transform.localPosition = new Vector3(Positions[CreepPositionIndex].x, Positions[CreepPositionIndex].y, 0);
        Creep.transform.localScale = new Vector3(Positions[CreepPositionIndex].z, Positions[CreepPositionIndex].z, 1);
        
        // Reaching the last position enables the creep's child Animator and plays the creepy
        // sound.
        if (CreepPositionIndex == _creepPositionsCount - 1)
        {
            Creep.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            UiManager.Instance.CreepySnd.play();
        }
    }

    protected override void CreepExit()
    {
        _moveTimer = MoveDelay;
        CreepPositionIndex = 0;
        Destroy(Creep);
        NextRoom.CreepEnter(RoomIndex);
    }

    public override void CreepEnter(int index)
    {
        // A creep entering a room that already holds one is ignored.
        if (Creep)
        {
            return;
        }

        CurrentCreepIndex = 0;

        CreepPositionIndex = 0;

        // The first prefab is always used, because CurrentCreepIndex is set to 0 just above.
        Creep = Instantiate(CreepPrefabs[CurrentCreepIndex]) as GameObject;
        Creep.transform.parent = transform;
        Creep.transform.localScale = new Vector3(1,1,1);
        Creep.transform.localPosition = new Vector3(Positions[CreepPositionIndex].x, Positions[CreepPositionIndex].y, 0);
        Creep.transform.localScale *= Positions[CreepPositionIndex].z;
    }
}
