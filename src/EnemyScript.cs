using UnityEngine;

/// <summary>
/// Empty component with no per-frame or trigger behaviour.
/// </summary>
public class EnemyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
	}
}
