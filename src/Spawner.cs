/*
 * Spawns Fox and Hop travellers from the object pool at this object's position, facing Direction.
 * Two independent coroutines run from OnEnable until OnDisable. On each pass, each one checks the
 * game state, its own spawn flag, whether the animation bundle has loaded, the board mode and the
 * limit for its type before spawning, then waits its rate in seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class Spawner : MonoBehaviour
{
    public bool SpawningHop;
    public bool SpawningFox;
    public float RateSpawningHop;
    public float RateSpawningFox;
    public Direction Direction;

    void OnEnable()
    {
        // Enabling resets the flags and rates, overwriting values set in the Inspector: foxes
        // every 8 seconds, and hops not spawned, although the hop loop still ticks every second.
        SpawningHop = false;
        SpawningFox = true;
        RateSpawningHop = 1f;
        RateSpawningFox = 8f;

        // Stopping first ensures only one pair of loops runs, even if coroutines are still active
        // when this runs.
        StopAllCoroutines();

        StartCoroutine(SpawnHop());
        StartCoroutine(SpawnFox());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator SpawnFox()
    {
        while (true)
        {
            if (GameManager.GameState == GameState.Play && SpawningFox && AnimationInstancing.AnimationManager.GetInstance().BundleLoaded)
            {
                if (GameManager.BoardMode == BoardMode.Play || GameManager.BoardMode == BoardMode.Test)
                {
                    // A negative limit means no limit and a limit of 0 spawns nothing. Otherwise
                    // spawning stops at the limit: with FoxLimit 3 and FoxCount 3, no fox is made.
                    if (Fox.FoxLimit < 0 || (Fox.FoxLimit > 0 && Fox.FoxCount < Fox.FoxLimit))
                    {
                        GameObject traveller = ObjectPool.Instance.SpawnFromPool("Fox", transform.position, Vector3.zero);
                        traveller.GetComponent<Traveller>().ForceDirection(Direction);
                    }
                }
            }

            // The wait happens on every pass, even when nothing spawned, so a spawn can come up to
            // one interval after the conditions turn true. The rate is read again on each pass, so
            // a change takes effect after the current wait.
            yield return new WaitForSeconds(RateSpawningFox);
        }

    }

    IEnumerator SpawnHop()
    {
        while (true)
        {
            if (GameManager.GameState == GameState.Play && SpawningHop && AnimationInstancing.AnimationManager.GetInstance().BundleLoaded)
            {
                if (GameManager.BoardMode == BoardMode.Play || GameManager.BoardMode == BoardMode.Test)
                {
                    if (Hop.HopLimit < 0 || (Hop.HopLimit > 0 && Hop.HopCount < Hop.HopLimit))
                    {
                        GameObject traveller = ObjectPool.Instance.SpawnFromPool("Hop", transform.position, Vector3.zero);
                        traveller.GetComponent<Traveller>().ForceDirection(Direction);
                    }
                }
            }

            yield return new WaitForSeconds(RateSpawningHop);
        }
    }

    public void SetDirection(Direction direction)
    {
        Direction = direction;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
