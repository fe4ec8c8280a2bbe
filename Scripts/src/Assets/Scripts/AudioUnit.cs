using UnityEngine;

namespace Assets.Scripts
{
    public class AudioUnit : MonoBehaviour {

        public AudioClip AudioClip;
        // Use this for initialization
        void Start () {

        }
	
        // Update is called once per frame
        void Update () {

        }

        public void Click()
        {
            // Every click reuses the single AudioSource on the camera, so a new click cuts off
            // whatever clip was playing.
            AudioSource audio = GameObject.Find("Main Camera").GetComponent<AudioSource>();
            audio.clip = AudioClip;
            audio.Play();
        }
    }

}
