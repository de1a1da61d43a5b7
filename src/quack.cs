using UnityEngine;

public class quack : MonoBehaviour {
    // Creating a variable for an audio file.
    public AudioClip quackClip;
    private AudioSource audioSource;
    public int quackChance = 1;
    public int quackChanceIn = 1000;

    #region Unity functions
	// Use this for initialization
	void Start () 
	{
        // Getting the audio to play.
        audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame.
	void Update () 
	{
        // The int overload excludes the maximum, giving 0 to 999.
        int random = UnityEngine.Random.Range(0, quackChanceIn);

        // Two values, 0 and 1, match, so the default is 2 in 1000 per frame. How often it quacks
        // depends on frame rate.
        if (random <= quackChance)
        {
            playQuack();
        }
	}
    #endregion

    // Creating a void to play the audio file.
    private void playQuack()
    {
        // Playing the audio file.
        audioSource.PlayOneShot(quackClip, 0.7f);
    }

}
