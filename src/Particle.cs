/*
 * Destroys its own object once its particle system has stopped playing.
 */
using UnityEngine;

public class Particle : MonoBehaviour {

	
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
	    if (gameObject.GetComponent<ParticleSystem>().isStopped)
	    {
	        Destroy(gameObject);
	    }
	}
}
