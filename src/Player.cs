using UnityEngine;

public class Player : MonoBehaviour {
	
	[SerializeField]
	private AudioClip _Sound;

	// Use this for initialization
	void Start () {

		// Kept across scene loads so background music continues between menus and lessons.
		DontDestroyOnLoad(gameObject);
	}

    public void PlaySound()
    {
        if(GameModel._isSoundEnabled)
        {
            audio.clip = _Sound;
            audio.Play();
        }
    }
	/// <summary>
	/// Used by ClassChooser to avoid restarting music that is already playing.
	/// </summary>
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
    void Update()
    {

    }
}
