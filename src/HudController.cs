/*
 * Keeps the HUD text and health bar in line with game state through setters that other scripts
 * call. Start clears three labels and saves the bar's fill color for SetHealth to restore. The
 * lives count and the restart prompt share one label, and "Killed" and the game-over text share
 * another, so the latest call wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour {

	public Text scoreText;
	public Text restartText;
	public Text gameOverText;
	public Text healthText;
	public Slider healthSlider;
	public Image healthSliderImage;
	Color originalSliderColor;


	// Use this for initialization
	void Start () {
		restartText.text = string.Empty;
		gameOverText.text = string.Empty;
		healthText.text = string.Empty;
		originalSliderColor = healthSliderImage.color;
	}
	
	void Restart () {
		Start();
	}

	public void SetScore(int score) {
		scoreText.text = "Score: " + score;
	}

	public void ShowGameOverMessage() {
		gameOverText.text = "Game Over!";
	}

	public void SetGameOver(string message) {
		gameOverText.text = message;
	}

	public void ShowRestartMessage() {
		restartText.text = "Press 'R' to Restart";
	}

	public void SetRestart(string message) {
		restartText.text = message;
	}
		
	public void ShowKilled() {
		gameOverText.text = "Killed";
	}

	public void HideKilled() {
		gameOverText.text = string.Empty;
	}

	public void SetLivesRemaining(int lives) {
		restartText.text = "Lives: " + lives;
	}
	public void SetHealth(float health) {
		healthSlider.value = health;
		// At 40 or below the fill turns red; at 40.5 it returns to the saved color.
		if (health <= 40f) {
			healthSliderImage.color = Color.red;
		} else {
			healthSliderImage.color = originalSliderColor;
		}
	}
}
