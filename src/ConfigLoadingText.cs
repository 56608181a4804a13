/*
 * Animates loading dots: every half second one more dot is shown, and once all are shown the next
 * tick hides them all and starts again.
 */
using UnityEngine;

public class ConfigLoadingText : MonoBehaviour {

    public GameObject[] dots;
    private int counter;

	// Use this for initialization
	void Start () {
        this.DisableDots();
        this.counter = 0;

        this.InvokeRepeating("NextDot", 0.5f, 0.5f);
	}

    private void NextDot()
    {
        // With three dots the cycle takes four ticks: one, two, three dots, then none.
        if (this.counter == dots.Length)
        {
            foreach (GameObject x in this.dots)
                x.SetActive(false);

            this.counter = 0;
            return;
        }
        
        this.dots[this.counter].SetActive(true);
        this.counter++;
    }

    public void CancelInvokeDot()
    {
        this.CancelInvoke("NextDot");
        this.DisableDots();
    }

    private void DisableDots()
    {
        foreach (GameObject x in this.dots)
            x.SetActive(false);
    }
}
