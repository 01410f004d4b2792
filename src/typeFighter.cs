/*
 * Makes the object bob up and down and sway gently around its starting local pose, with a random
 * start phase so copies move out of step.
 */
using UnityEngine;

public class typeFighter : MonoBehaviour
{
	bool active = true;
	
	float totalTime;
	float sigma;

	Vector3 firstPos;
	Vector3 pos;
	Quaternion firstRot;
	
	Transform myTransform;
	
	// Use this for initialization
	void Start () 
	{
		
		myTransform = transform;
		firstPos = myTransform.localPosition;
		firstRot = myTransform.localRotation;
		
		totalTime = Random.Range(0,Mathf.PI*2.0f);
		sigma = Random.Range(0,Mathf.PI*2.0f);
		
		this.enabled = active;
		
		Util.switchCompornents(this.gameObject, active);
		Util.switchAnimations(this.gameObject, active);
	}

	// Update is called once per frame
	void Update () 
	{
		pos = firstPos;
		// Offset swings between -10 and +10 local units around firstPos.
		pos.y += Mathf.Sin(totalTime)*10.0f;
		transform.localPosition = pos;
		
		// Resetting to firstRot each frame keeps the small tilts from adding up over frames.
		myTransform.localRotation = firstRot;
		myTransform.RotateAroundLocal(Vector3.right, Mathf.Sin(totalTime+Mathf.PI/2.0f)/32.0f);
		myTransform.RotateAroundLocal(Vector3.up, Mathf.Sin(totalTime+sigma+Mathf.PI/2.0f)/48.0f);
		
		// The phase advances 3 per second, so one bob cycle takes 2π/3 ≈ 2.1 seconds.
		totalTime += Time.deltaTime*3.0f;
	}
}
