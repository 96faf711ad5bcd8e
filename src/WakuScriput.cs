using UnityEngine;

public class WakuScriput : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	// Removes itself on the first frame that onActiveFlg is false.
	if(GlobalParam.onActiveFlg == false){
		Destroy (gameObject);
		}
	}
}
