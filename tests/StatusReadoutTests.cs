/*
 * Checks that a StatusReadout places its GUIText label at its viewport point, hides it behind the
 * camera, shrinks its font with distance, and rebuilds or removes it on request.
 */
using UnityEngine;
using Xunit;

public class StatusReadoutTests {
	[Fact]
	public void ReadoutIsDrawnAtTheViewportPointShrinksWithDistanceAndIsRebuilt() {
		Host.Reset();
		new GameObject("Camera").AddComponent<Camera>();
		StatusReadout readout = new GameObject("Crate").AddComponent<StatusReadout>();
		readout.text = "Crate";
		readout.transform.position = new Vector3(0, 0, 10);
		StatusReadout other = new GameObject("Other").AddComponent<StatusReadout>();
		other.color = new Color(1, 0, 0, 1);
		Host.Frame();
		GUIText label = readout.textComp;
		Assert.Equal("Crate", label.text);
		// With the camera at the origin, a point 10 ahead maps to viewport (0.5, 0.5) with depth
		// 10 as z; the font is 13 there, 3 at 750 and 1 at 2000.
		Assert.Equal(new Vector3(0.5f, 0.5f, 10), label.transform.position);
		Assert.Equal(13, label.fontSize);
		// Each readout shows its own colour.
		Assert.Equal(readout.color, label.material.color);
		Assert.Equal(other.color, other.textComp.material.color);
		other.Destroy();

		// A point behind the camera is hidden until it is in front again.
		readout.transform.position = new Vector3(0, 0, -10);
		Host.Frame();
		Assert.False(label.enabled);
		readout.transform.position = new Vector3(0, 0, 750);
		Host.Frame();
		Assert.True(label.enabled);
		Assert.Equal(3, label.fontSize);
		readout.transform.position = new Vector3(0, 0, 2000);
		Host.Frame();
		Assert.Equal(1, label.fontSize);

		readout.text = "Moved";
		readout.setValues = true;
		Host.Frame();
		Assert.Equal("Moved", label.text);
		Assert.False(readout.setValues);

		readout.text = "Rebuilt";
		readout.Create();
		Host.Frame();
		// Create destroys the old label, which then compares false, and leaves a single GUIText
		// with the new text.
		Assert.False(label);
		Assert.Equal("Rebuilt", Assert.Single(Host.Find<GUIText>()).text);
		readout.Destroy();
		Host.Frame();
		Assert.Empty(Host.Find<GUIText>());
	}
}
