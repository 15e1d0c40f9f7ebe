/*
 * A room that may spawn a creep into itself on its own timer, with a chance taken from UiManager.
 * It retries each period until one spawns and then waits until that creep exits.
 */
using UnityEngine;

public class LastRoomB : RoomB
{
    private bool _isSpawned;
    private float _spawnTime = 30f;
    private float _spawnChance;
    private float _currentTime;

    protected override void Start()
    {
        base.Start();

        // The period is 30s scaled by 0.5–1.2, which gives 15 to 36 seconds.
        _spawnTime = _spawnTime*Random.Range(0.5f, 1.2f);
        _spawnChance = UiManager.Instance.SpawnChance;

        _isSpawned = false;
        _currentTime = _spawnTime;
    }

    protected override void Update()
    {
        base.Update();

        // No spawn is tried while a creep is present; CreepExit clears the flag through ResetRoom.
        if (_isSpawned)
        {
            return;
        }

        _currentTime -= Time.deltaTime;

        if (_currentTime <= 0)
        {
            _currentTime = _spawnTime;
            TrySpawn();
        }
    }

    private void TrySpawn()
    {
        // rand is 0–99. A chance of 0.3 passes for 0–29, which is 30 of 100 values, and a chance
        // of 0 never passes.
        int rand = Random.Range(0, 100);
        Debug.Log(rand);
        if (rand < (_spawnChance * 100))
        {
            _isSpawned = true;
            CreepEnter(0);
        }
    }

    public void ResetRoom()
    {
        _isSpawned = false;
    }

    protected override void CreepExit()
    {
        base.CreepExit();
        ResetRoom();
    }
}
