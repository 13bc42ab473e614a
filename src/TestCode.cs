/*
 * Shows the RateManager rating prompt at start and from ResetRate.
 */
using UnityEngine;

public class TestCode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ObraNor.RateManager.Instance.Show();
	}

	public void ResetRate()
	{
		ObraNor.RateManager.Instance.Show();
	}
}
