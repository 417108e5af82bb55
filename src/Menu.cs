/*
 * Runs the start menu and the in-game menu. Update plays the intro fades and then destroys the
 * black cover. The select methods switch between the male and female preview, object and profile
 * icon. NewGame asks for confirmation, and StartNewGame or ContinueGame removes the menu objects,
 * switches to the main camera and re-runs Awake on the player components. In play, OpenMenu and
 * OpenMap take the canOpenPanels lock and share optionsPanel as their container, and CloseMenu
 * releases the lock. Every button plays menuSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	private PlayerSystem playerSystem;
	private PlayerInventory playerInventory;
	public GameObject malePlayer, femalePlayer, startMenuPanel, menuPanel, confirmPanel, linksPanel, menuCamera, mainCamera, optionsPanel, menuOptionPanel, suicidePanel, mapPanel;
	public Image playerProfileIcon;
	public Sprite maleIcon, femaleIcon;
	/// <summary>
	/// Holds "Male" or "Female", written only by MaleSelect and FemaleSelect.
	/// </summary>
	public string selectedPlayer = "Male";
	public GameObject maleObject, femaleObject;
	public GameObject blackBackground;
	public Image lanbevioBackground, gameBackground;
	/// <summary>
	/// Starts one second above the first fade window, so the images hold unchanged for that first
	/// second.
	/// </summary>
	private float backgroundTimer = 11;

	void Awake () {
		playerSystem = GetComponent<PlayerSystem> ();
		playerInventory = GetComponent<PlayerInventory> ();
	}

	/// <summary>
	/// Intro timeline as the timer counts down. From 10 to 8 s lanbevioBackground fades to white,
	/// from 7 to 5 s to black. From 5 to 3 s gameBackground is shown and fades to white, then from
	/// 2 to 0 s to black. Between windows the colours hold. Lerp at rate 4 per second approaches
	/// the target rather than reaching it exactly. Once the timer runs out, blackBackground is
	/// destroyed.
	/// </summary>
	void Update () {
		if (backgroundTimer >= 0 && blackBackground != null) {
			backgroundTimer -= Time.deltaTime;
			if (backgroundTimer > 8 && backgroundTimer < 10) {
				lanbevioBackground.color = Color.Lerp (lanbevioBackground.color, Color.white, 4 * Time.deltaTime);
			} else if (backgroundTimer > 5 && backgroundTimer < 7) {
				lanbevioBackground.color = Color.Lerp (lanbevioBackground.color, Color.black, 4 * Time.deltaTime);
			} else if (backgroundTimer > 3 && backgroundTimer < 5) {
				// The game background is switched on inside this window, so it stays hidden during
				// the first two fades.
				gameBackground.gameObject.SetActive (true);
				gameBackground.color = Color.Lerp (gameBackground.color, Color.white, 4 * Time.deltaTime);
			} else if (backgroundTimer > 0 && backgroundTimer < 2) {
				gameBackground.color = Color.Lerp (gameBackground.color, Color.black, 4 * Time.deltaTime);
			}
		} else
			Destroy (blackBackground);
	}

	/// <summary>
	/// Swaps both the preview model and the object along with the profile icon, so the two sets
	/// never show together.
	/// </summary>
	public void MaleSelect () {
		femalePlayer.SetActive (false);
		malePlayer.SetActive (true);
		femaleObject.SetActive(false);
		maleObject.SetActive(true);
		playerProfileIcon.sprite = maleIcon;
		selectedPlayer = "Male";
		playerInventory.menuSound.Play();
	}

	public void FemaleSelect () {
		malePlayer.SetActive (false);
		femalePlayer.SetActive (true);
		maleObject.SetActive(false);
		femaleObject.SetActive(true);
		playerProfileIcon.sprite = femaleIcon;
		selectedPlayer = "Female";
		playerInventory.menuSound.Play();
	}

	public void ExitGame () {
		playerInventory.menuSound.Play();
		Application.Quit ();
	}

	/// <summary>
	/// Only opens the confirmation panel; StartNewGame does the actual start.
	/// </summary>
	public void NewGame () {
		menuPanel.SetActive (false);
		confirmPanel.SetActive (true);
		playerInventory.menuSound.Play();
	}

	/// <summary>
	/// Same as ContinueGame apart from the teleport to "Town1", which is started before the camera
	/// switch.
	/// </summary>
	public void StartNewGame () {
		Destroy (malePlayer);
		Destroy (femalePlayer);
		Destroy (startMenuPanel);
		GetComponent<PlayerUse>().StartTeleporting("Town1");
		mainCamera.SetActive (true);
		Destroy (menuCamera);
		GetComponent<PlayerSystem>().controllerPanel.SetActive (true);
		// Calls Awake directly on PlayerInventory and PlayerMovement so their setup runs again
		// once the menu is gone.
		GetComponent<PlayerInventory>().Awake();
		GetComponent<PlayerMovement>().Awake();
		playerInventory.menuSound.Play();
	}

	public void ContinueGame () {
		Destroy (malePlayer);
		Destroy (femalePlayer);
		Destroy (startMenuPanel);
		mainCamera.SetActive (true);
		Destroy (menuCamera);
		GetComponent<PlayerSystem>().controllerPanel.SetActive (true);
		GetComponent<PlayerInventory>().Awake();
		GetComponent<PlayerMovement>().Awake();
		playerInventory.menuSound.Play();
	}

	/// <summary>
	/// Hides both the confirmation and links panels, so it serves as the return from either one.
	/// </summary>
	public void Back () {
		confirmPanel.SetActive (false);
		linksPanel.SetActive (false);
		menuPanel.SetActive (true);
		playerInventory.menuSound.Play();
	}

	public void LinksPanel () {
		menuPanel.SetActive (false);
		linksPanel.SetActive (true);
		playerInventory.menuSound.Play();
	}

	/// <summary>
	/// Hides the suicide and map views so optionsPanel opens on the menu options view.
	/// </summary>
	public void OpenMenu () {
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			playerSystem.controllerPanel.SetActive (false);
			suicidePanel.SetActive (false);
			mapPanel.SetActive (false);
			menuOptionPanel.SetActive (true);
			optionsPanel.SetActive (true);
		playerInventory.menuSound.Play ();
		}
	}

	public void CloseMenu () {
		// Releases the lock without checking which view is open, and closes the shared
		// optionsPanel, so it also closes the map.
		playerInventory.canOpenPanels = true;
		optionsPanel.SetActive (false);
		playerSystem.controllerPanel.SetActive (true);
		playerInventory.menuSound.Play ();
	}

	/// <summary>
	/// Swaps views inside optionsPanel without touching the canOpenPanels lock.
	/// </summary>
	public void OpenSuicide () {
		menuOptionPanel.SetActive (false);
		suicidePanel.SetActive (true);
		playerInventory.menuSound.Play ();
	}

	public void CloseSuicide () {
		suicidePanel.SetActive (false);
		menuOptionPanel.SetActive (true);
		playerInventory.menuSound.Play ();
	}

	/// <summary>
	/// Uses the same optionsPanel container as OpenMenu but shows the map view instead of the menu
	/// options.
	/// </summary>
	public void OpenMap () {
		if (playerInventory.canOpenPanels == true) {
			playerInventory.joystick.dragging = false;
			playerInventory.canOpenPanels = false;
			playerSystem.controllerPanel.SetActive (false);
			suicidePanel.SetActive (false);
			menuOptionPanel.SetActive (false);
			mapPanel.SetActive (true);
			optionsPanel.SetActive (true);
		playerInventory.menuSound.Play ();
		}
	}

	/// <summary>
	/// Each external-link button plays the menu sound first, then opens its page with
	/// Application.OpenURL.
	/// </summary>
	public void Website () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("http://examplestudio.example");
	}

	public void Youtube () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("https://www.youtube.com/c/ExampleStudio");
	}

	public void Instagram () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("https://www.instagram.com/examplestudio/");
	}

	public void Twitter () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("https://twitter.com/examplestudio");
	}

	public void Facebook () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("https://web.facebook.com/examplestudio/");
	}

	public void DeviantArt () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("http://examplestudio.deviantart.com/");
	}

	public void Donate () {
		playerInventory.menuSound.Play();
		Application.OpenURL ("https://www.paypal.me/examplestudio");
	}
}
