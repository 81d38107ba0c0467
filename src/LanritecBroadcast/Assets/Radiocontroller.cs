using UnityEngine;

public class Radiocontroller : MonoBehaviour {
	public GameObject timeKnob;
	public GameObject channelKnob;
	public GameObject minHand;
	public GameObject hourHand;
	public GameObject channelSlider;
	private Vector3 sliderorigin;
	public AudioClip[] channels; //the channels the radio can tune
	public float[] channelLocations; //the center of the radio channels
	public float[] channelBuffers; //the half-sidth of the channels
	public AudioSource noicer; //white noise so the music can fade in and out
	
	public float scrollbuffer;
	public float overflowBuffer;
	public float dropBuffer;

	public float scrollScaleTime;
	public float scrollScaleChannel;
	public float sliderMoveScale;

	public float channelLowerLimit;
	public float channelUpperLimit;

	public float sliderUpperLimit;
	public float upperTimeLimit; //the final cutscene start point

	private float lX; //X potition of the joystick on the left controller
	private float lY; //Y position of the joystick on the left controller

	private float rX; //X position of the joystick on the right controller
	private float rY; //Y position of the joystick on the right controller

	private float rotL; //left joystick angle from center
	private float rotR; //right joystick angle from center
	private AudioSource speaker; //the sound emitter

	private float timeModifier = 0; //the amount of time the radio is scrubbing through
	private float time = 0; //the current time of day

	public float channel; //the channel the radio is currently tuned to
	private bool playing = false; //whether a radio channel is playing

	// Use this for initialization
	void Start () {
		speaker = gameObject.GetComponent<AudioSource>();
		speaker.clip = channels[0];
		speaker.Play();
		speaker.Pause(); //preloads the ram for much faster playback later
		sliderorigin = channelSlider.transform.position;
	}

	void FixedUpdate () {
		// Get the joystick position
		lX = Input.GetAxis("HorizontalL");
		lY = Input.GetAxis("VerticalL");

		rX = Input.GetAxis("HorizontalR");
		rY = Input.GetAxis("VerticalR");

		Vector2 rmag = new Vector2(rX, rY);
		Vector2 lmag = new Vector2(lX, lY);

		// These locals shadow the fields, which keep last frame's angles until after both scroll
		// calls.
		float rotL = Mathf.Atan2(lY, lX); //the angle at which a joystick is set
		float rotR = Mathf.Atan2(rY, rX);

		if (rmag.magnitude >= dropBuffer) { //if the controller is not where it started, change time
			scrollTime(rotR);
		}

		if (lmag.magnitude >= dropBuffer) { //if the controller is not where it started, change channel
			scrollChannel(rotL);
		}

		// Slider offset is measured from 88, and only the upper end is limited.
		channelSlider.transform.position = sliderorigin + new Vector3(0, 0, (channel - 88)*sliderMoveScale);

		if (channelSlider.transform.position.z - sliderorigin.z > sliderUpperLimit) {
			channelSlider.transform.position = sliderorigin + new Vector3(0, 0, sliderUpperLimit);
		}
		
		// Must run after scrollTime and scrollChannel, which measure the turn against the previous
		// frame's angle.
		this.rotR = rotR;
		this.rotL = rotL;
		time += Time.deltaTime; //increase time!
		if (time + timeModifier > upperTimeLimit) { //if the time is scrubbed beyond the cutscene, stop at the cutscene start time
			// Holds time plus timeModifier at exactly upperTimeLimit.
			timeModifier = upperTimeLimit - time;
			stopChannel();
			noicer.Pause();
		}
		else if(!noicer.isPlaying){
			noicer.Play ();
			checkChannels();
		}
		else {
			checkChannels ();
		}
		
		// The minute hand turns 6 degrees per unit of time and the hour hand 0.5, so 60 units is
		// one minute-hand turn.
		minHand.transform.rotation = Quaternion.Euler((time + timeModifier)*6 - 90, 0, 0);
		hourHand.transform.rotation = Quaternion.Euler((time + timeModifier)/2 - 90, 0, 0); //set time
	}

	void scrollChannel(float newrot) {
		channelKnob.transform.rotation = Quaternion.Euler(newrot*180/Mathf.PI + 90, 0, 0); //spin channel knob
		// Atan2 jumps between -π and π, so a larger jump is treated as crossing that seam; e.g.
		// last 3.1, new -3.1 becomes 3.18, a 0.08 turn.
		if (newrot < rotL - overflowBuffer) {
			newrot = newrot + 2 * Mathf.PI; //this is some simple math which allows the knob to be turned arbitrarily without flipping from 0-360 or left-right
		}
		else if (newrot > rotL + overflowBuffer) {
			newrot = newrot - 2 * Mathf.PI; //see previous comment
		}
		channel = channel - (rotL - newrot) * scrollScaleChannel; //change channel from last controller position using a constant scale
		if (channel > channelUpperLimit) {
			channel = channelUpperLimit; //clamp to global VHF radio band limits
		}
		if (channel < channelLowerLimit) {
			channel = channelLowerLimit;
		}
	}

	void scrollTime(float newrot) {
		timeKnob.transform.rotation = Quaternion.Euler(newrot*180/Mathf.PI + 90, 0, 0); //see prior function comment
		if (newrot < rotR - overflowBuffer) {
			newrot = newrot + 2 * Mathf.PI;
		}
		else if (newrot > rotR + overflowBuffer) {
			newrot = newrot - 2 * Mathf.PI;
		}
		timeModifier = timeModifier - (rotR - newrot) * scrollScaleTime; // see prior
		// Keeps the shown time from going below zero.
		if (time + timeModifier < 0) {
			timeModifier = - time; //this prevents time from being reversed *too* much
		}
		if (newrot != rotR && time + timeModifier <= upperTimeLimit) { //prevent a resource overload and time jump seen before
			speaker.time = time + timeModifier; //jump time
		}
	}

	void checkChannels() {
		bool onChannel = false;
		for (int i = 0; i < channels.Length; i++) { //check channel over all channels (to see if you've landed on one)
			// Bounds are strict, so a channel at exactly its edge is off. channelLocations and
			// channelBuffers need at least as many entries as channels.
			if (channel > channelLocations[i] - channelBuffers[i] && channel < channelLocations[i] + channelBuffers[i]) {
				onChannel = true; //found a channel
				// Linear crossfade: location 100, buffer 0.5, channel 100.25 gives speaker 0.5 and
				// noise 0.5.
				speaker.volume = 1 - Mathf.Abs((channel - channelLocations[i])/channelBuffers[i]); //increase and fade volume on approach
				noicer.volume = 1 - speaker.volume;
				if (!playing) { //prevent constant replaying
					playChannel(i);
				}
			}
		}
		if (!onChannel) { //if there are no music channels selected, stop music
			stopChannel();
		}
	}

	void playChannel(int channelIn) {
		playing = true;
		speaker.clip = channels[channelIn]; //load the correct channel for the found channel
		// Every channel starts at the scrubbed time, so all stations share one timeline.
		speaker.time = time + timeModifier; //sync time
		speaker.Play();
	}

	void stopChannel() {
		playing = false;
		speaker.Pause(); //stop music
		noicer.volume = 1;
	}
}
