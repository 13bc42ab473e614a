using UnityEngine;
using System;

/// <summary>
/// Bobs the object vertically around its starting height.
/// </summary>
public class FloatBehavior : MonoBehaviour
{
	private float originalY;
	public float floatStrength;
	// Use this for initialization
	void Start () {
		originalY = this.transform.position.y;
	}

	// Update is called once per frame
	void Update ()
	{
		// Offset swings between -floatStrength and +floatStrength with a period of about 6.28
		// seconds of game time.
		transform.position = new Vector3 (transform.position.x, originalY + ((float)Math.Sin (Time.time) * floatStrength), transform.position.z);
	}
}
