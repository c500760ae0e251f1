/*
 * Keeps the attached AudioSource's volume equal to the global ambiance volume every frame, and
 * looks the component up again each frame until one is found.
 */
using UnityEngine;

public class Battleship1 : MonoBehaviour
{
    AudioSource shipAudioAmbiance;

    public Battleship1()
    {
    }

    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        shipAudioAmbiance = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (shipAudioAmbiance != null)
        {
            shipAudioAmbiance.volume = Globals.GlobalVariables.ambianceVolume;
        }
        else
        {
            shipAudioAmbiance = GetComponent<AudioSource>();
        }
    }
}
