/*
 * Moves this object's renderer to the "Background" sorting layer at start.
 */
using UnityEngine;

public class ToBack : MonoBehaviour {
	
	void Start () {
        GetComponent<Renderer>().sortingLayerName = "Background";
	}

	void Update () {
	}
}
