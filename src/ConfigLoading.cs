/*
 * Hides loading dots in order as ManagerScene's load advances; e.g. progress 0.5 with eight dots
 * hides the first four.
 */
using UnityEngine;

public class ConfigLoading : MonoBehaviour
{
    // Dots of loading
    public GameObject[] progressObjs;
    private int amountPieces;
	
	// Update is called once per frame
	void Update () {
		if(ManagerScene.Instance.async != null)
        {
            this.amountPieces = Mathf.FloorToInt(ManagerScene.Instance.async.progress * progressObjs.Length);

            for (int i = 0; i < this.amountPieces; i ++)
            {
                this.progressObjs[i].SetActive(false);
            }
        }
	}
}
