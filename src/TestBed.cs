using UnityEngine;

namespace RALNEZO
{
public class TestBed : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
        
	}
    /// <summary>
    /// Calls an empty method every physics step, so it changes nothing.
    /// </summary>
    void FixedUpdate()
    {
        FollowPlayer();
    }
    void FollowPlayer()
    {
    }
}
}
