using UnityEngine;

public class SoundManager : Singleton<SoundManager> {
    public AudioClip levelUp;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
// Space plays the level-up sound on any frame this object updates.
if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayLevelUpSound();
        }
	}

    public void PlayLevelUpSound()
    {
        // Plays at the main camera; throws if no camera carries the MainCamera tag.
        AudioSource.PlayClipAtPoint(levelUp,Camera.main.transform.position);
    }
}
