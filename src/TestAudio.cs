/*
 * Plays the "music" clip on this object's SourceAudio and reapplies the saved "VolumeMusice" value
 * every frame, so volume changes apply at once.
 */
using UnityEngine;

public class TestAudio : MonoBehaviour
{
    public  Plugins.Audio.Core.SourceAudio _source;
    void Start()
    {
        _source = gameObject.GetComponent<Plugins.Audio.Core.SourceAudio>();
        _source.Play("music");
    }
    public void Update()
    {
        _source.Volume = PlayerPrefs.GetFloat("VolumeMusice");
    }
}
