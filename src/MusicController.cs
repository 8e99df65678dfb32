/*
 * Plays background music through an Animator, with each track named by a trigger. When layer 0
 * reaches the song_over state, MixTrack fires a new trigger picked at random.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
    Animator animator;
    string[] bg_music;
    string lastTrack;
    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();

        bg_music = new string[5];
        bg_music[0] = "bg1";
        bg_music[1] = "bg2";
        bg_music[2] = "bg3";
        bg_music[3] = "bg4";
        bg_music[4] = "bg5";
        MixTrack();

    }
	
	// Update is called once per frame
	void Update () {

        if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("song_over"))
        {
            MixTrack();
        }

    }

    public void MixTrack(){
        RandomTrack();
        animator.SetTrigger(lastTrack);
    }

    void RandomTrack(){
        int dice;
        do
        {
            // Rounding Range(-0.5, 4.5) gives an index from 0 to 4. The loop rolls again while the
            // pick equals lastTrack, so the same track is not chosen twice in a row.
            dice = Mathf.RoundToInt(Random.Range(-0.5f, (bg_music.Length - 0.5f)));
        }while (bg_music[dice] == lastTrack);
        lastTrack = bg_music[dice];

    }






}
