/*
 * Checks the radio's behaviour through RadioScene. xUnit builds a new instance, and so a new
 * scene, for each test, which feeds stick values with step and asserts on the channel, knobs,
 * slider, clock hands, both audio sources and the line's peak.
 */
using System;
using UnityEngine;
using Xunit;
using static RadioScene;

// the radio's jobs, through the example's scene
public class RadioTests {
	RadioScene scene = new RadioScene();

	[Fact]
	public void leftStickTunesTheChannel() {
		Radiocontroller c = scene.c;
		scene.step(1, 0, 0, 0);
		scene.step(0, 1, 0, 0); //a quarter turn counter-clockwise
		// A quarter turn of the stick adds π/2 to the channel with scrollScaleChannel 1, so 90
		// becomes about 91.571.
		Assert.Equal(90 + Mathf.PI / 2, c.channel, 1e-3);
		Assert.Equal(180, angle(c.channelKnob), 1e-3);
		Assert.Equal((c.channel - 88) * 0.01f, c.channelSlider.transform.position.z, 1e-3);
		scene.step(0.3f, 0.3f, 0, 0); //inside dropBuffer, at 45°
		Assert.Equal(90 + Mathf.PI / 2, c.channel, 1e-3);
		// The step at i = 2 must also add π/4, so the test expects the 45° of the dropped step to
		// become the reference angle. From 91.571 the channel passes 108 after about 21 steps and
		// stays clamped there.
		for (int i = 2; i < 40; i++) { //on in 45° steps, across the ±180° seam, up to the limit
			float before = c.channel;
			scene.step(MathF.Cos(i * Mathf.PI / 4), MathF.Sin(i * Mathf.PI / 4), 0, 0);
			Assert.Equal(Math.Min(before + Mathf.PI / 4, 108), c.channel, 1e-3);
		}
		// 108 − 88 would give 0.2, so the slider is held at sliderUpperLimit.
		Assert.Equal(0.18f, c.channelSlider.transform.position.z, 1e-3);
	}

	[Fact]
	public void rightStickScrubsTheTime() {
		scene.step(0, 0, 1, 0);
		scene.step(0, 0, 0, 1); //a quarter turn: 10 × π/2 later
		// The hands expect two fixed steps of 0.02 on top of 5π, while speaker.time expects only
		// one.
		Assert.Equal((0.04f + 5 * Mathf.PI) * 6 - 90, angle(scene.c.minHand), 1e-3);
		Assert.Equal((0.04f + 5 * Mathf.PI) / 2 - 90, angle(scene.c.hourHand), 1e-3);
		Assert.Equal(0.02f + 5 * Mathf.PI, scene.speaker.time, 1e-3);
		scene.step(0, 0, 1, 0);
		scene.step(0, 0, 0, -1); //back before the start
		Assert.Equal(0, scene.speaker.time);
	}

	[Fact]
	public void aStationPlaysNearItsCentreAgainstTheStatic() {
		scene.c.channel = 99.1f;
		scene.step(0, 0, 0, 0);
		Assert.Same(scene.c.channels[1], scene.speaker.clip);
		Assert.True(scene.speaker.isPlaying);
		Assert.Equal(1, scene.speaker.volume, 1e-3);
		Assert.Equal(0, scene.noicer.volume, 1e-3);
		scene.c.channel = 99.6f; //halfway into its half-width
		scene.step(0, 0, 0, 0);
		Assert.Equal(0.5, scene.speaker.volume, 1e-3);
		Assert.Equal(0.5, scene.noicer.volume, 1e-3);
		scene.c.channel = 95;
		scene.step(0, 0, 0, 0);
		Assert.False(scene.speaker.isPlaying);
		Assert.Equal(1, scene.noicer.volume);
	}

	[Fact]
	public void theCutsceneStopsEverything() {
		scene.c.channel = 91.5f;
		scene.step(0, 0, 1, 0);
		for (int i = 1; i <= 8; i++) { //two turns: 10 × 4π, past the limit of 120
			Assert.True(scene.speaker.isPlaying);
			scene.step(0, 0, MathF.Cos(i * Mathf.PI / 2), MathF.Sin(i * Mathf.PI / 2));
		}
		// 4π × 10 ≈ 125.7 passes 120, so the minute hand stops at 120.
		Assert.Equal(120 * 6 - 90, angle(scene.c.minHand), 1e-3);
		Assert.False(scene.speaker.isPlaying);
		Assert.False(scene.noicer.isPlaying);
	}

	[Fact]
	public void theLinePeaksAtTheStationsTone() {
		scene.c.channel = 99.6f; //half the station, half the static
		scene.step(0, 0, 0, 0);
		Assert.Equal(400, (scene.peak() + 1) * rate / 512);
		for (int i = 0; i < 205; i++) {
			Assert.InRange(scene.line.GetPosition(i).y, 1.9f, 2.0941f);
		}
	}
}
