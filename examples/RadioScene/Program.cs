// Does Unity's part: builds the radio's scene, steps it for each line of sticks and prints its state.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Runs the radio's scripts without the engine. The constructor wires the controller to its knobs,
// three sine-tone stations and a noise clip, then sends Awake and Start. Each input line holds the
// left stick's x and y, then the right stick's. step writes them to Input's axes, sends
// FixedUpdate then Update, and returns the channel, clock, audio and spectrum-peak state as one
// line. Invariant culture keeps '.' as the decimal point in parsing and printing.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
RadioScene scene = new RadioScene();
string input;
while ((input = Console.ReadLine()) != null) {
	float[] s = input.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
	Console.WriteLine(scene.step(s[0], s[1], s[2], s[3]));
}

public class RadioScene {
	public const int rate = 2560; //samples per second: a spectrum bin is 5 Hz
	public GameObject radio = new GameObject("Radio");
	public Radiocontroller c;
	public AudioSource speaker, noicer;
	public LineRenderer line;

	public RadioScene() {
		// The stub registers every AudioSource in a static list that GetSpectrumData mixes.
		// Clearing it drops the sources of an earlier scene, such as the one each test's new
		// instance leaves behind.
		AudioSource.all.Clear(); //a new scene
		speaker = radio.AddComponent<AudioSource>();
		line = radio.AddComponent<LineRenderer>();
		line.positionCount = 205;
		c = radio.AddComponent<Radiocontroller>();
		radio.AddComponent<AudioSourceGetSpectrumDataExample>();
		c.timeKnob = new GameObject("TimeKnob");
		c.channelKnob = new GameObject("ChannelKnob");
		c.minHand = new GameObject("MinHand");
		c.hourHand = new GameObject("HourHand");
		c.channelSlider = new GameObject("ChannelSlider");
		// Must be set before clip is first called, because every clip holds (120 + 1) × 2560 =
		// 309760 samples, which is 121 seconds.
		c.upperTimeLimit = 120;
		// A fixed seed, so the static and every printed line repeat from run to run.
		Random random = new Random(1);
		c.noicer = noicer = new GameObject("Static").AddComponent<AudioSource>();
		noicer.clip = clip("static", i => random.NextSingle() * 2 - 1);
		c.channels = new[] { tone("KLAN 91.5", 200), tone("KRTC 99.1", 400), tone("KBRD 104.3", 600) };
		c.channelLocations = new[] { 91.5f, 99.1f, 104.3f };
		c.channelBuffers = new[] { 1f, 1f, 1.5f };
		c.overflowBuffer = Mathf.PI;
		c.dropBuffer = 0.5f;
		c.scrollScaleTime = 10;
		c.scrollScaleChannel = 1;
		c.sliderMoveScale = 0.01f;
		c.channelLowerLimit = 88;
		c.channelUpperLimit = 108;
		c.sliderUpperLimit = 0.18f;
		c.channel = 90;
		radio.SendMessage("Awake");
		radio.SendMessage("Start");
	}

	public string step(float lX, float lY, float rX, float rY) {
		Input.axes["HorizontalL"] = lX;
		Input.axes["VerticalL"] = lY;
		Input.axes["HorizontalR"] = rX;
		Input.axes["VerticalR"] = rY;
		radio.SendMessage("FixedUpdate");
		radio.SendMessage("Update");
		int p = peak();
		// Point p is read as bin p + 1 of a 512-sample transform, with bins 5 Hz apart: p = 79
		// prints 80 × 2560 / 512 = 400 Hz.
		return $"channel {c.channel:F2} knob {angle(c.channelKnob):F0} slider {c.channelSlider.transform.position.z:F3}"
			+ $" | clock {angle(c.minHand):F1} {angle(c.hourHand):F2} knob {angle(c.timeKnob):F0}"
			+ $" | {speaker.clip.name} {(speaker.isPlaying ? "plays" : "paused")} at {speaker.time:F2} vol {speaker.volume:F2}"
			+ $" | static {noicer.volume:F2} {(noicer.isPlaying ? "plays" : "paused")} | peak {(p + 1) * rate / 512} Hz at {line.GetPosition(p).y:F3}";
	}

	// the line's highest point
	public int peak() { return Enumerable.Range(0, line.positionCount).MaxBy(i => line.GetPosition(i).y); }

	public static float angle(GameObject o) { return o.transform.rotation.eulerAngles.x; }

	AudioClip tone(string name, double hz) { return clip(name, i => (float)Math.Sin(2 * Math.PI * hz * i / rate)); }

	AudioClip clip(string name, Func<int, float> wave) {
		int length = ((int)c.upperTimeLimit + 1) * rate;
		AudioClip clip = AudioClip.Create(name, length, 1, rate, false);
		clip.SetData(Enumerable.Range(0, length).Select(wave).ToArray(), 0);
		return clip;
	}
}
