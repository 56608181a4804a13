using UnityEngine;

public class ManagerAudio : MonoBehaviour
{
	public static ManagerAudio Instance { get; private set; }

	private const string KEY_MUTE = "mute";

	/// <summary>
	/// Each value indexes soundEffects, so the clips are set on the component in this order.
	/// </summary>
	public enum SoundEffectType
	{
		BikeMotorLoop,
		Click,
		ClickPlay,
		HitCone,
		HitGarbage1,
		HitHole,
		HitStone,
		HitTire,
		NewRecord,
		Points1,
		Points2,
		Skater,
		SkaterAlert
	}

	/// <summary>
	/// Each value indexes musics.
	/// </summary>
	public enum MusicType
	{
		Game
	}

	public AudioClip[] soundEffects;
	public AudioClip[] musics;

	private AudioSource sourceEffects;
	private AudioSource sourceMotor;
	private AudioSource sourceMusic;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);

		sourceEffects = gameObject.AddComponent<AudioSource>();
		sourceMotor = gameObject.AddComponent<AudioSource>();
		sourceMotor.loop = true;
		sourceMusic = gameObject.AddComponent<AudioSource>();
		sourceMusic.loop = true;

		ApplyMute(GetMute());
	}

	/// <summary>
	/// A muted source plays silently, so the motor loop is heard once sound is back on.
	/// </summary>
	public void PlaySound(SoundEffectType type)
	{
		AudioClip clip = soundEffects[(int)type];

		// The motor loops on its own source, so it can be paused while other effects go on.
		if (type == SoundEffectType.BikeMotorLoop)
		{
			sourceMotor.clip = clip;
			sourceMotor.Play();
		}
		else
		{
			sourceEffects.PlayOneShot(clip);
		}
	}

	public void PlayMusic(MusicType type)
	{
		AudioClip clip = musics[(int)type];

		// The same music already playing goes on instead of starting over.
		if (sourceMusic.clip == clip && sourceMusic.isPlaying)
			return;

		sourceMusic.clip = clip;
		sourceMusic.Play();
	}

	public bool GetMute()
	{
		return PlayerPrefs.GetInt(KEY_MUTE) == 1;
	}

	public void SetMute(bool mute)
	{
		PlayerPrefs.SetInt(KEY_MUTE, mute ? 1 : 0);
		PlayerPrefs.Save();
		ApplyMute(mute);
	}

	/// <summary>
	/// True pauses the motor loop, false resumes it where it was.
	/// </summary>
	public void PauseResumeMotorSound(bool pause)
	{
		if (pause)
			sourceMotor.Pause();
		else if (sourceMotor.clip != null)
			sourceMotor.Play();
	}

	private void ApplyMute(bool mute)
	{
		sourceEffects.mute = mute;
		sourceMotor.mute = mute;
		sourceMusic.mute = mute;
	}
}
