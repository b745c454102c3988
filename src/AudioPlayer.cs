using UnityEngine;

public class AudioPlayer : MonoBehaviour {
	
	//SoundWavList
	[SerializeField]
	private AudioClip _Sound;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Does nothing while sound is disabled; the clip is reassigned on every call before playing.
	/// </summary>
	public void PlaySound()
	{
		if(GameModel._isSoundEnabled)
		{
			audio.clip = _Sound;
			audio.Play();
		}
	}
	public bool IsAudioPlaying
	{
		get
		{
			return audio.isPlaying;
		}
	}
	public void StopSound()
	{
		audio.Stop();
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
}
