using UnityEngine;

public class SoundsArray : MonoBehaviour {
	
	//Array of sounds
	[SerializeField]
	private AudioClip[] _sounds;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// i must be a valid index into _sounds; nothing plays while sound is disabled.
	/// </summary>
	public void PlaySound(int i)
    {
        if(GameModel._isSoundEnabled)
        {
	       	audio.clip = _sounds[i];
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
