using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour 
{
	//Graphical User Interface Skin.
	public GUISkin guiskin;
	//Main management.
	private Manager manager;
	//Important display text.
	internal GUIText informationText;
	// Smaller display of text.
	internal GUIText gameText;
	//Texture to display in a large notification display.
	private Texture2D imageNotificationTexture;
	public Texture2D[] imageNotificationTextures = new Texture2D[13];
	//Color of display.
	private Color inColor;
	//Speed of display notification fading.
	private float moveVelocity;
	//When to fade notification.
	private bool lerpImage;
	//When to display notification.
	private bool drawImageNotification;
	//Maintain teams for logging time statistics and notifications.
	private float lastTeam;
	//For match length logging.
	private float matchLength;
	//For Blue Team logging.
	private float blueTurnTime;
	//For Red Team logging.
	private float redTurnTime;
	//For Blue Team notification information display.
	private List<float> blueAverageList = new List<float>();
	//For Red Team notification information display.
	private List<float> redAverageList = new List<float>();
	private float blueAverage;
	private float redAverage;
	//Menu for team selection, hosting, and connecting.
	internal bool showMenuGUI = true;
	//Interactable windows for Blue statistic and turn logging.
	private Vector2 blueScrollPosition = Vector2.zero;
	//Interactable windows for Red statistic and turn logging.
	private Vector2 redScrollPosition = Vector2.zero;
	//For move logging during gameplay.
	internal List<string> blueMoves = new List<string>();
	internal List<string> redMoves = new List<string>();
	//All other sections of the graphical user interface.
	internal bool showGameGUI;
	internal bool showEndGameGUI;
	private bool showHelpGUI;
	private bool connect;
	private bool host;
	//IP for client connection.
	private string hostIP = "192.168.1.3";

	//Set initial manager and graphical settings.
	private void Start()
	{
		// Each tag must exist in the scene; a missing one returns null and the following access
		// throws.
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Manager>();
		informationText = GameObject.FindGameObjectWithTag("InformationText").guiText;
		informationText.text = "Orpheus Order\nSPuzzle";
		gameText = GameObject.FindGameObjectWithTag("GameText").guiText;
	}

	//The following are the different graphical user interface sections and their contents.
	private void OnGUI()
	{
		GUI.skin = guiskin;
		if(showMenuGUI)
		{
			// The main buttons hide while the connect, host or help screen is open.
			if(!host && !connect && !showHelpGUI)
			{
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 - 10, 244, 58), "Host"))
				{
					host = true;
					manager.SendMessage("Host");
				}
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 52, 244, 58), "Connect"))
				{
					connect = true;
				}
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 124, 244, 58), "Help"))
				{
					showHelpGUI = true;
					informationText.text = "Help and Tutorial";
				}
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 186, 244, 58), "Quit"))
				{
					Application.Quit();				
				}
			}
			if(connect == true)
			{
				hostIP = GUI.TextField(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 50, 244, 20), hostIP);
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 90, 244, 58), "Connect"))
				{
					// Trim drops spaces typed around the address.
					manager.SendMessage("Connect", hostIP.Trim());
				}
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 152, 244, 58), "Back"))
				{
					connect = false;
					informationText.text = "Orpheus Order\nSPuzzle";
				}
			}
			if(host == true)
			{
				if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 152, 244, 58), "Back"))
				{
					host = false;
					manager.SendMessage("Host");
					informationText.text = "Orpheus Order\nSPuzzle";
				}
			}
		}
		if(showGameGUI)
		{
			GUI.Window(1, new Rect(10, 10, 200, 600), BlueStatisticsWindow, "Blue Statistics");
			GUI.Window(2, new Rect(815, 10, 200, 600), RedStatisticsWindow, "Red Statistics");
			if(drawImageNotification)
			{
				GUI.Window(0, new Rect(Screen.width / 2 - 385, Screen.height / 2 - 256 / 2 , 768, 256), ImageNotificationWindow, string.Empty);
			}
		}
		if(showEndGameGUI)
		{
			// Returning to the menu clears the board, counters, averages and logs so the next
			// match starts from zero.
			if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 29, 244, 58), "Menu"))
			{
				host = false;
				connect = false;
				// Destroy takes effect at the end of the frame, so these objects are still found
				// until then.
				Destroy (GameObject.FindGameObjectWithTag("Grid"));
				GameObject[] movableObjects = GameObject.FindGameObjectsWithTag("Movable");
				foreach (GameObject movable in movableObjects)
				{
					Destroy(movable);
				}
				showEndGameGUI = false;
				gameText.text = string.Empty;
				showGameGUI = false;
				blueAverage = 0;
				blueAverageList.Clear();
				blueMoves.Clear();
				blueTurnTime = 0;
				manager.blueTotalMoves = 0;
				manager.blueTotalSlides = 0;
				manager.blueTotalSkips = 0;
				redAverage = 0;
				redAverageList.Clear();
				redMoves.Clear();
				redTurnTime = 0;
				manager.redTotalMoves = 0;
				manager.redTotalSlides = 0;
				manager.redTotalSkips = 0;
				matchLength = 0;
				lastTeam = 0;
				GameObject.FindGameObjectWithTag("BackgroundCamera").camera.backgroundColor = Color.white;
				informationText.text = "Orpheus Order\nSPuzzle";
				showMenuGUI = true;
			}
			if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 110, 244, 58), "Quit"))
			{
				Application.Quit();
			}
		}
		if(showHelpGUI)
		{
			GUI.Label(new Rect(Screen.width / 2 - 400, Screen.height / 2 - 200, 800, 235), "Orpheus Order SPuzzle is a competitive puzzle game where players race to be the first to\nend their turn on the middle tile.\n\nUse WASD or the Arrow Keys to navigate the game board.\n\nDuring your turn you can move to as many adjacent tiles as you want. If you move to an unoccupied space, your tile will slide in the same direction until it hits another tile or the end of the game board. Your turn will end when this happens.\n\nAt any point during your turn you can use the Spacebar to skip your turn.");
			if(GUI.Button(new Rect(Screen.width / 2 - 122, Screen.height / 2 + 152, 244, 58), "Back"))
			{
				showHelpGUI = false;
				informationText.text = "Orpheus Order\nSPuzzle";
			}
		}
	}

	//For Blue Team statistics and turn logging.
	private void BlueStatisticsWindow(int windowID)
	{
		// Sent to the back so the notification window can draw over it.
		GUI.BringWindowToBack(windowID);
		GUI.Label(new Rect(10, 20, 140, 40), "Total Moves: " + manager.blueTotalMoves);
		GUI.Label(new Rect(10, 60, 140, 40), "Total Slides: " + manager.blueTotalSlides);
		GUI.Label(new Rect(10, 100, 140, 40), "Total Skips: " + manager.blueTotalSkips);
		// Example: 7.5 seconds shows as "007.50". The average turn below is shown unformatted.
		GUI.Label(new Rect(10, 140, 200, 40), "Match Length: " + string.Format("{0:000.00}", matchLength));
		GUI.Label(new Rect(10, 180, 200, 40), "Current Turn: " + string.Format("{0:000.00}", blueTurnTime));
		GUI.Label(new Rect(10, 220, 200, 40), "Average Turn: " + blueAverage);
			
		GUILayout.BeginVertical();
			// The labels above are placed absolutely and take no layout space, so this gap keeps
			// the scroll view below them.
			GUILayout.Space(270);	
			blueScrollPosition = GUILayout.BeginScrollView(blueScrollPosition, GUILayout.Width(185), GUILayout.Height(300));
			foreach(string move in blueMoves)
			{
				GUILayout.Label(move);		
			}
			GUILayout.EndScrollView();
		GUILayout.EndVertical();
	}
	
	//For Red Team statistics and turn logging.
	private void RedStatisticsWindow(int windowID)
	{
		GUI.BringWindowToBack(windowID);
		GUI.Label(new Rect(10, 20, 120, 40), "Total Moves: " + manager.redTotalMoves);
		GUI.Label(new Rect(10, 60, 120, 40), "Total Slides: " + manager.redTotalSlides);
		GUI.Label(new Rect(10, 100, 120, 40), "Total Skips: " + manager.redTotalSkips);
		GUI.Label(new Rect(10, 140, 170, 40), "Match Length: " + string.Format("{0:000.00}", matchLength));
		GUI.Label(new Rect(10, 180, 170, 40), "Current Turn: " + string.Format("{0:000.00}", redTurnTime));
		GUI.Label(new Rect(10, 220, 170, 40), "Average Turn: " + redAverage);
			
		GUILayout.BeginVertical();
			GUILayout.Space(270);	
			redScrollPosition = GUILayout.BeginScrollView(redScrollPosition, GUILayout.Width(185), GUILayout.Height(300));
			foreach(string move in redMoves)
			{
				GUILayout.Label(move);		
			}
			GUILayout.EndScrollView();
		GUILayout.EndVertical();
	}
	
	//For the image notification display section.
	private void ImageNotificationWindow(int windowID)
	{
		// Keeps the notification above the statistics windows, which push themselves to the back.
		GUI.FocusWindow(windowID);
		GUI.color = inColor;
		GUI.DrawTexture(new Rect(0, 0, 768, 256), imageNotificationTexture, ScaleMode.ScaleToFit);
		// GUI.color is shared state; restoring it keeps later controls from being tinted.
		GUI.color = Color.white;
	}
	
	//Show the image notification display, then start fading it after a wait period.
	private IEnumerator DisplayImageNotification(int notificationNumber)
	{
		drawImageNotification = true;
		// A banner that comes while the one before it fades ends that fade, so it is held for its own second.
		lerpImage = false;
		moveVelocity = 0;
		inColor = new Color(1, 1, 1, 1);
		// Manager shows notifications 0 to 12, each with its own slot in imageNotificationTextures.
		imageNotificationTexture = imageNotificationTextures[notificationNumber];
		// The banner stays fully opaque for one second before Update starts fading it.
		yield return new WaitForSeconds(1);
		lerpImage = true;
	}
	
	//The game logic during the main while loop of the game.
	private void Update()
	{
		if(lerpImage)
		{
			// Smooth time 0.1 and a maximum speed of 2 alpha per second, so the fade from 1 takes
			// at least half a second.
			float newAlpha = Mathf.SmoothDamp(inColor.a, 0, ref moveVelocity, 0.1f,2); 
			// The banner turns grey while fading, not only transparent.
			inColor = new Color(0.5f, 0.5f, 0.5f, newAlpha);
			// SmoothDamp only approaches 0, so alpha is cut to 0 below this threshold to end the
			// fade.
			if(inColor.a < 0.05f)
			{
				// Cleared so the next fade starts from rest instead of carrying the old speed.
				moveVelocity = 0;
				lerpImage = false;
				inColor = new Color(0.5f, 0.5f, 0.5f, 0);
				imageNotificationTexture = null;
				drawImageNotification = false;
			}
		}
		//Maintain attributes during gameplay.
		if(showGameGUI && !showEndGameGUI)
		{
			//Record match length.
			matchLength += Time.deltaTime;
				//Record current turn.
                if (manager.teamToMove == 0)
                {
                    // Turn time only accumulates while a match is shown and not over, so the end
                    // screen freezes the values.
                    blueTurnTime += Time.deltaTime;
                }
                else
                {
                    redTurnTime += Time.deltaTime;
                }
			// A change of teamToMove marks the end of the previous team's turn; lastTeam still
			// holds that team, so its turn time is the one banked and reset.
			if(lastTeam != manager.teamToMove)
			{
				//Record end of turn to reset current turn and calculate average turn.
				if(lastTeam == 0)
				{
					blueAverageList.Add(blueTurnTime);
					blueTurnTime = 0;
					float totalTurnTime = 0;
					foreach(float turnTime in blueAverageList)
					{
						totalTurnTime += turnTime;
					}
					// Count is at least 1 here because the turn was just added. Example: turns of
					// 4.0 and 6.0 seconds give an average of 5.0.
					blueAverage = totalTurnTime / blueAverageList.Count;
				}
				else if(lastTeam == 1)
				{
					redAverageList.Add(redTurnTime);
					redTurnTime = 0;
					float totalTurnTime = 0;
					foreach(float turnTime in redAverageList)
					{
						totalTurnTime += turnTime;
					}
					redAverage = totalTurnTime / redAverageList.Count;
				}
				// Updated only after averaging, so each turn change is counted once.
				lastTeam = manager.teamToMove;
			}
		}
	}
}
