using UnityEngine;

public class SetFalse : MonoBehaviour {

	/// <summary>
	/// Deactivates this object, for use as a button or animation callback.
	/// </summary>
	public void setfalse(){
		gameObject.SetActive (false);
	}
}
