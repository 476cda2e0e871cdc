/*
 * Activates each child object once its own delay has passed since the effect started, then turns
 * on the ParticleRecycler after all children have started. _Init hides every child and resets the
 * clock and the counter, and the recycler stays off until the count is reached.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleRecycler))]
public class DelayShower : MoveEffect
{
    [System.Serializable]
    public class Delayer
    {
        public GameObject go;
        public float delay = 0.5f;
    }
    
    public List<Delayer> delayers;

    private int _startCount;
    private float _time;

    private ParticleRecycler _recycler;
    
    void Awake()
    {
        _recycler = GetComponent<ParticleRecycler>();
        _recycler.enabled = false;
    }
    protected override void _Init()
    {
        _time = 0f;
        _startCount = 0;
        _recycler.enabled = false;
        delayers.ForEach(d => {
            d.go.SetActive(false);
        });
    }
    protected override void _OnUpdate()
    {
        _time += Time.deltaTime;
        if(_startCount < delayers.Count)
        {
            delayers.ForEach(d => { 
                // Only children that are still inactive get activated and counted, so the recycler
                // turns on only after this loop has activated each child itself.
                if(_time > d.delay && d.go.activeSelf == false)
                {
                    d.go.SetActive(true);
                    _startCount++;
                }
            });
        }
        else if (!_recycler.enabled)
        {
            _recycler.enabled = true;
        }
    }
}
