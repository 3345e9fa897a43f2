/*
 * Records the default microphone into a 10-second looping 44.1 kHz clip on a muted AudioSource.
 * Each frame it sets Loudness to Sensitivity times the mean absolute amplitude of the latest 256
 * output samples.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour {

	public float Loudness { get { return _Loudness; } }
	public float NormalizedLoudness { get { return Sensitivity != 0 ? _Loudness / Sensitivity : 0f; } }
	public float Sensitivity = 100;

	private float _Loudness;

	IEnumerator Start() {
		audio.clip = Microphone.Start(null, true, 10, 44100) ;
		audio.loop = true ;
		audio.mute = true ;		
		// Playback waits until the device has written at least one sample.
		while (!(Microphone.GetPosition(null) > 0)){ yield return null; }
		audio.Play() ;
	}
	void Update () {
		_Loudness = Sensitivity * GetAveragedVolume();
	}

	float GetAveragedVolume(){ 
		float [] data = new float[256]; 
		float a = 0; 
		audio.GetOutputData(data,0);
		foreach(float s in data) { 
			a += Mathf.Abs(s); 
		} 
		return a/256f; 
	} 
}
