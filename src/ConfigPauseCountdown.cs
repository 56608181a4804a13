/*
 * Counts down 3, 2, 1 on a label after StartCountdown, then resumes the game through
 * GameManager.Resume.
 */
using UnityEngine;

public class ConfigPauseCountdown : MonoBehaviour
{
    // Constants
    public const int COUNTDOWN_START = 3;

	// Variables
	private float count;
	private float timeStart;
	private bool isCounting = false;

	// Text mesh
	public UILabel textMesh;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (this.isCounting)
		{
			// Real time since startup is unaffected by Time.timeScale, so this runs while paused;
			// after 3 full seconds count reaches 0, which is shown before resuming.
			this.count = COUNTDOWN_START - Mathf.FloorToInt(Time.realtimeSinceStartup - this.timeStart);
			this.textMesh.text = this.count.ToString();

			if (this.count < 1)
			{
				this.isCounting = false;
				GameManager.Resume();
			}
		}
	}

	public void StartCountdown()
	{
		Debug.Log ("START COUNTDOWN");
		this.timeStart = Time.realtimeSinceStartup;
		this.isCounting = true;
	}
}
