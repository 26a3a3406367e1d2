/*
 * Plays one clip on its own AudioSource and manages its lifetime: a one-shot clip hands itself to
 * AudioManager for termination, a repeating one loops or replays on a timer. Play records the time
 * used for fade-in, and Stop switches Update to fade-out.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioControl : MonoBehaviour {
	public bool repeatable = false;
	public float repeatInterval = 0;
	public bool fadeEffect = false;
	public AnimationCurve fadeIn = null;
	public AnimationCurve fadeOut = null;
	
	AudioSource _source = null;
	float _startTime = 0;
	float _stopTime = 0;
	
	void Awake() {
		_source = audio;
	}
	
	// Use this for initialization
	void Start () {
		if(_source.clip != null) {
			if(!repeatable) {
				// Start runs after AudioManager has already called Play, so the pending delay is
				// added: a 2 s clip played with a 1 s delay terminates about 3.5 s later.
				Invoke("Terminate", _source.clip.length + 0.5f + Mathf.Max(0f, _startTime - Time.realtimeSinceStartup));
			} else {
				if(repeatInterval == 0) {
					_source.loop = true;
				} else {
					InvokeRepeating("Play", _source.clip.length + repeatInterval, _source.clip.length + repeatInterval);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeEffect) {
			if(_startTime != 0) {
				_source.volume = fadeIn.Evaluate(Time.realtimeSinceStartup - _startTime);
			} else if(_stopTime != 0) {
				_source.volume = fadeOut.Evaluate(Time.realtimeSinceStartup - _stopTime);
			}
		}
	}
	
	public AudioSource Source { get {return _source;} }
	
	public void Play(float delay) {
		CancelInvoke();
		if(delay == 0) {
			_source.Play ();
		} else {
			_source.Stop ();
			Invoke ("Play", delay);
		}
		_startTime = Time.realtimeSinceStartup + delay;
	}
	
	public void Stop() {
		// Destruction waits for the last fade-out key so the fade can finish.
		float delay = fadeEffect ? (fadeOut.length != 0 ? fadeOut[fadeOut.length - 1].time : 0) : 0;
		Destroy (gameObject, delay);
		_startTime = 0;
		_stopTime = Time.realtimeSinceStartup;
	}
	
	void Play() {
		_source.Play ();
	}
	
	void Terminate() {
		AudioManager.Instance.Terminate (this);
	}
}
