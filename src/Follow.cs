using UnityEngine;

public class Follow : MonoBehaviour {
	
	public Transform target;
	public float distanciaX;

	// Update is called once per frame
	void Update () {
	
		// Following starts only once the target's local x is positive, and then stays distanciaX
		// ahead of it.
		if(target.localPosition.x > 0){
			transform.position = new Vector3(target.position.x + distanciaX,transform.position.y,transform.position.z);
		}
	}
}
