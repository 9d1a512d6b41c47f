/*
 * The start: does the host's part for the scripts of src/ on the stand-in engine. It builds level 0
 * (Level.cs), then reads lines from standard input, each a number of frames and the keys held
 * during them (Horizontal=1 Vertical=-0.5 Yaw=1 Fire1 Fire2 Strafe; R is pressed once; Buy clicks
 * the shop panel's buy button while the panel is shown), and prints the HUD after each line.
 */
using System.Globalization;
using UnityEngine;

public static class Play
{
	public static void Main ()
	{
		Engine.AddLevel (0, Level.Build);
		Engine.Load (0);
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Input.ResetInputAxes ();
			for (int i = 1; i < words.Length; i++) {
				string[] key = words[i].Split ('=');
				if (key[0] == "R")
					Input.PressKey (KeyCode.R);
				else if (key[0] == "Buy") {
					if (Level.shopPanel.activeSelf)
						Level.station.BuyGun ();
				} else
					Input.SetAxis (key[0], key.Length > 1 ? float.Parse (key[1], CultureInfo.InvariantCulture) : 1f);
			}
			Engine.Run (int.Parse (words[0]));
			System.Console.WriteLine (Hud ());
		}
	}

	// The HUD as a person sees it: score, lives or restart, game over, the health bar and the ship.
	static string Hud ()
	{
		HudController hud = GameObject.FindWithTag ("Hud").GetComponent<HudController> ();
		GameObject ship = GameObject.FindWithTag ("Player");
		return string.Format (CultureInfo.InvariantCulture, "HUD t={0:F2} | {1} | {2} | {3} | health {4:F0}{5} | {6}",
			Time.time, hud.scoreText.text, hud.restartText.text, hud.gameOverText.text, hud.healthSlider.value,
			hud.healthSliderImage.color.Equals (Color.red) ? " (red)" : "",
			ship == null ? "no ship" : "ship at " + ship.transform.position + (Level.shopPanel.activeSelf ? ", shop open" : ""));
	}
}
