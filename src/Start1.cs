/*
 * Activates child 0 of child a under this object's child 2.
 */
using UnityEngine;

public class Start1 : MonoBehaviour {

	public void SetAc(int a)
	{
		gameObject.transform.GetChild(2).transform.GetChild(a).transform.GetChild(0).gameObject.SetActive(true);
	}

}
