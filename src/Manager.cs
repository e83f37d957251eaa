/*
 * Runs a two-player board game on a 7 by 7 grid, either against a networked opponent over Unity's
 * legacy networking or alone in single-player mode. Host or Connect starts a session. Once a
 * client joins, the host picks the teams at random and both ends run SetupGame, which builds the
 * tiles and twelve cylinders and fills the squares and movementGrid arrays that every later move
 * reads and writes. Update turns the local player's key presses into steps, slides and skips,
 * applies them to the local board and sends a matching RPC. UpdateMove, UpdateSlideToEdge,
 * UpdateSlide and UpdateSkip replay the opponent's actions through opponentPlace. A step keeps the
 * turn, a slide or skip hands it to the other team, and a slide that stops on the centre cell
 * (3,3) ends the game.
 */
using UnityEngine;

public class Manager : MonoBehaviour 
{
	/// <summary>
	/// Fetched in Start from the same GameObject and used for the info text, the menu and game
	/// flags, both move logs and the notifications.
	/// </summary>
	private GUIManager guimanager = null;
	/// <summary>
	/// Fetched in Start; its flag and its repeating LoadingImages call are the only parts driven
	/// from here, while waiting to host or connect.
	/// </summary>
	private LoadingImage loadingImage = null;
	/// <summary>
	/// When true, Host skips networking, Update sends no RPCs, and the end of Update gives the turn
	/// back to blue after every frame of the local turn.
	/// </summary>
	public bool singlePlayer = false;
	/// <summary>
	/// Update reads input only while this is true; SetupGame sets it, and the local win clears it.
	/// </summary>
	private bool playing = false;	
	
	/// <summary>
	/// True where a cylinder stands, indexed [x, y] with y being the world z coordinate. Slides
	/// stop in front of any true cell, so this must change together with movementGrid whenever a
	/// cylinder moves.
	/// </summary>
	private bool [,] squares;
	/// <summary>
	/// The cylinder GameObject on each cell, indexed like squares, or null on an empty cell. Steps
	/// repaint the objects here, and slides move the reference to the new cell and null the old
	/// one.
	/// </summary>
	private GameObject[,] movementGrid; 
	internal int team;
	/// <summary>
	/// Update reads input only while this equals team; -1 never matches a team, so it also freezes
	/// input after a win.
	/// </summary>
	internal int teamToMove = 0;
	/* team: 
	 * 	blue = 0 
	 * 	red = 1 
	 * teamToMove: 
	 * 	blue = 0 
	 * 	red = 1 
	 * 	win = -1
	 */

	GameObject parent;
	/// <summary>
	/// Cell of the cylinder the local player controls. It starts at the team's corner, (0,0) for
	/// blue and (6,6) for red, and only Update changes it.
	/// </summary>
	private Vector2 currentPlace = new Vector2();	
	/// <summary>
	/// Cell of the cylinder the opponent controls. Only the RPC handlers change it, and local steps
	/// read it so the player never steps onto the opponent's cylinder.
	/// </summary>
	private Vector2 opponentPlace = new Vector2();
	/// <summary>
	/// TotalMoves counts every step and slide, TotalSlides only slides, and TotalSkips only skips.
	/// Update raises the local team's counters, and the RPC handlers raise the other team's.
	/// </summary>
	internal int blueTotalSlides;
	internal int blueTotalMoves;
	internal int blueTotalSkips;
	internal int redTotalSlides;
	internal int redTotalMoves;
	internal int redTotalSkips;
	
	/// <summary>
	/// A cylinder's owner is shown only by which of these textures it carries; neutral cylinders
	/// carry the first.
	/// </summary>
	public Texture2D moveObjectNeutralTexture;
	public Texture2D moveObjectBlueTexture;
	public Texture2D moveObjectRedTexture;
	/// <summary>
	/// Set in SetupGame from team to the blue or red texture, so moves can paint "mine" and
	/// "theirs" without checking team again.
	/// </summary>
	private Texture2D moveObjectTeamTexture;
	private Texture2D moveObjectOpponentTeamTexture;
	public Texture2D gridTexture;
	public Texture2D goalTexture;


	/// <summary>
	/// Host, Connect and the network callbacks all use these two components, so they rely on Start
	/// having run first.
	/// </summary>
	private void Start()
	{
		loadingImage = gameObject.GetComponent<LoadingImage>();
		guimanager = gameObject.GetComponent<GUIManager>();
	}


	/* Hosting Game */
	private void Host()
	{
		// In networked play the teams are not known yet; OnPlayerConnected assigns them once a
		// client joins.
		if(!singlePlayer)
		{
			// Opens a server for one connection on port 25565 without NAT punchthrough.
			Network.InitializeServer(1,25565,false );	
			guimanager.informationText.text = "Waiting for\nConnections";
			loadingImage.showLoadingImages = true;
			// Calls LoadingImages on the LoadingImage component every 0.25 seconds, starting after
			// 0.25 seconds; later code only clears the flag and never cancels this call.
			loadingImage.InvokeRepeating("LoadingImages", 0.25F, 0.25F);
		}
		else
		{
			// Single-player always plays blue and starts at once, with no connection step.
			team = 0;
			SetupGame(team);
			guimanager.showMenuGUI = false;
			playing = true;
		}
	}	
	
	
	/// <summary>
	/// Unity calls this on the host when a client joins. Random.Range with int bounds excludes the
	/// upper one, so it returns 0 or 1 and each side has an even chance of blue.
	/// </summary>
	private void OnPlayerConnected(NetworkPlayer player)
	{
		guimanager.informationText.text = "Loading";
		guimanager.showMenuGUI = false;
		loadingImage.showLoadingImages = false;
		if (Random.Range(0,2) == 0)
		{
			team = 0;
			// RPCMode.Others reaches only the client, which gets the opposite team, so the two
			// ends never play the same colour.
			networkView.RPC ("SetupGame", RPCMode.Others, 1);
		}
		else
		{
			team = 1;
			networkView.RPC ("SetupGame", RPCMode.Others, 0);
		}
		// The host builds its own board after sending the RPC, so both ends run the same SetupGame
		// with opposite teams.
		SetupGame(team);
		playing = true;	
	}	
	
	
	
	/* Connecting to server */
	private void Connect(string hostIP)
	{
		// Client side: the outcome arrives later through OnConnectedToServer or OnFailedToConnect.
		guimanager.informationText.text = "Attempting\nConnection";
		loadingImage.showLoadingImages = true;
		loadingImage.InvokeRepeating("LoadingImages", 0.25F, 0.25F);
		NetworkConnectionError error;
		// The returned code reports only errors known at once; NoError means only that the attempt
		// has started.
		error = Network.Connect(hostIP, 25565);
		// The menu is hidden before the error check, so an immediate error leaves only the message
		// on screen and the menu stays hidden.
		guimanager.showMenuGUI = false;

		if(error != NetworkConnectionError.NoError)
		{
			guimanager.informationText.text = "\nAn error occured\nPlease restart";
			loadingImage.showLoadingImages = false;	
		}
	}

	
	
	/// <summary>
	/// The client now waits for the host's SetupGame RPC, which starts its game.
	/// </summary>
	private void OnConnectedToServer()
	{
		guimanager.informationText.text = "Loading";
	}
	
	
	
	private void OnFailedToConnect(NetworkConnectionError error) 
	{
		// Brings the menu back so the player can try again.
		guimanager.showMenuGUI = true;
		guimanager.informationText.text = "Connection\nFailed";
		loadingImage.showLoadingImages = false;
	}	
	
	
	
	
	/* Allocating Game Data and setting up the game interface */
	[RPC]
	private void SetupGame(int faction)
	{
		// faction comes either from the host's RPC or from a local call, and decides which corner
		// each side controls and which texture means "mine".
		team = faction;

		if(faction == 0) 
		{
			moveObjectTeamTexture = moveObjectBlueTexture;
			moveObjectOpponentTeamTexture = moveObjectRedTexture;
		}
		else
		{
			moveObjectTeamTexture = moveObjectRedTexture;
			moveObjectOpponentTeamTexture = moveObjectBlueTexture;
		}
		//Set up square Grid
		squares = new bool[7,7];
		// Both arrays are allocated fresh on each call, and all tiles hang under a new parent
		// named and tagged "Grid".
		movementGrid = new GameObject[7,7];
		parent = new GameObject("Grid");
		parent.tag = "Grid";
		parent.transform.position = new Vector3(0,0,0);
		// i counts cells row by row, so i = y * 7 + x. The centre still advances i, so no tile is
		// named "Tile24", and cell (2,1) becomes "Tile9".
		int i = 0;
		for(int y = 0; y < 7; y++)
		{
			for(int x = 0; x < 7; x++)
			{			
				GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
				// A thin cube at world (x, 0, y): the array's second index maps to world z on
				// every object placed here.
				g.transform.localScale = new Vector3(0.1f, 1f, 0.1f);
				g.transform.position = new Vector3(x, 0, y);
				// The centre cell (3,3) is the goal; a slide that stops there wins.
				if(x == 3 && y == 3)
				{
					g.renderer.material.mainTexture = goalTexture;
					g.name = "Goal";
				}
				else
				{
					g.renderer.material.mainTexture = gridTexture;
					g.name = "Tile" + i;
				}
				g.transform.parent = parent.transform;
				i++;
			}
		}

		// Twelve cylinders go on fixed border cells at height -0.44. Both ends build the same
		// layout, so a direction or amount sent by RPC means the same cells on each side. Each
		// cylinder is recorded in movementGrid and marked in squares.
		GameObject movable;
		//blue center
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectBlueTexture;
		movable.transform.position = new Vector3(0,-0.44f,0);
		movable.tag = "Movable";
		movable.name = "Movable 0";	
		// Only the corner matching team sets currentPlace and opponentPlace; the red block further
		// down handles team 1.
		if(team == 0)
		{
			//Blue starting Corner (their forward)
			currentPlace = new Vector2(0,0);
			opponentPlace = new Vector2(6,6);
		}
		// Corner (0,0) holds the blue cylinder, and (6,6) below holds the red one; the other ten
		// start neutral.
		movementGrid[0,0] = movable;
		squares[0,0] = true;


		//neutral 1
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(1,-0.44f,0);
		movable.tag = "Movable";
		movable.name = "Movable 1";
		movementGrid[1,0] = movable;

		squares[1,0] = true;


		//neutral 2
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(5,-0.44f,0);
		movable.tag = "Movable";
		movable.name = "Movable 2";
		movementGrid[5,0] = movable;

		squares[5,0] = true;


		//neutral 3
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(6,-0.44f,0);
		movable.tag = "Movable";
		movable.name = "Movable 3";
		movementGrid[6,0] = movable;

		squares[6,0] = true;


		//neutral 4
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(6,-0.44f,1);
		movable.tag = "Movable";
		movable.name = "Movable 4";
		movementGrid[6,1] = movable;
	
		squares[6,1] = true;


		//neutral 5
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(6,-0.44f,5);
		movable.tag = "Movable";
		movable.name = "Movable 5";
		movementGrid[6,5] = movable;
		
		squares[6,5] = true;


		//red center
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectRedTexture;
		movable.transform.position = new Vector3(6,-0.44f,6);
		movable.tag = "Movable";
		movable.name = "Movable 6";
		if(team == 1)
		{
			//Red starting Corner (their forward)
			currentPlace = new Vector2(6,6);
			opponentPlace = new Vector2(0,0);
		}
		movementGrid[6,6] = movable;

		squares[6,6] = true;
		

		//neutral 6
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(5,-0.44f,6);
		movable.tag = "Movable";
		movable.name = "Movable 7";
		movementGrid[5,6] = movable;	
	
		squares[5,6] = true;
			

		//neutral 7
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(1,-0.44f,6);
		movable.tag = "Movable";
		movable.name = "Movable 8";
		movementGrid[1,6] = movable;
	
		squares[1,6] = true;
		

		//neutral 8
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(0,-0.44f,6);
		movable.tag = "Movable";
		movable.name = "Movable 9";	
		movementGrid[0,6] = movable;

		squares[0,6] = true;
		

		//neutral 9
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(0,-0.44f,5);
		movable.tag = "Movable";
		movable.name = "Movable 10";	
		movementGrid[0,5] = movable;

		squares[0,5] = true;
		

		//neutral 10
		movable = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		movable.renderer.material.mainTexture = moveObjectNeutralTexture;
		movable.transform.position = new Vector3(0,-0.44f,1);
		movable.tag = "Movable";
		movable.name = "Movable 11";
		movementGrid[0,1] = movable;
		
		squares[0,1] = true;
		
		/* Game is now Set up to visually display and allow the user to start. */
		loadingImage.showLoadingImages = false;
		// Shared by both teams because blue always moves first.
		guimanager.informationText.text = string.Empty;
		guimanager.showGameGUI = true;
		guimanager.gameText.text = "Blue to Move";
		// The local team picks the background colour and the notification shown; both move logs
		// get the same opening line either way.
		if(team == 0)
		{
			guimanager.blueMoves.Add("Let's Play Up!");
			guimanager.redMoves.Add("Let's Play Up!");
			guimanager.StartCoroutine("DisplayImageNotification", 2);
			GameObject.FindGameObjectWithTag("BackgroundCamera").camera.backgroundColor = Color.blue;
		}
		else
		{
			guimanager.redMoves.Add("Let's Play Up!");
			guimanager.blueMoves.Add("Let's Play Up!");
			guimanager.StartCoroutine("DisplayImageNotification", 8);
			GameObject.FindGameObjectWithTag("BackgroundCamera").camera.backgroundColor = Color.red;
		}
		// Reset to blue so every setup starts a fresh turn order.
		teamToMove = 0;		
		playing = true;
	}
	
	
	
	private bool IsOnBoard(Vector2 place)
	{
		// True only for cells 0 to 6 on both axes; the RPC handlers use it before indexing the
		// arrays with received values.
		return place.x >= 0 && place.x < 7 && place.y >= 0 && place.y < 7;
	}
	
	
	
	/// <summary>
	/// Replays the opponent's one-cell step. No object moves: the old cylinder is repainted neutral
	/// and the neighbour takes the opponent's colour, so control passes to the neighbouring
	/// cylinder and squares stays as it is. teamToMove is not changed, because a step does not end
	/// a turn.
	/// </summary>
	[RPC]
	private void UpdateMove(int direction)
	{
		// The target is checked before any array access. For example, opponentPlace (6,6) with
		// direction 0 gives (7,6), which is dropped here.
		Vector2 target = opponentPlace;
		if(direction == 0) target.x += 1;
		else if(direction == 1) target.x -= 1;
		else if(direction == 2) target.y += 1;
		else if(direction == 3) target.y -= 1;
		if(!IsOnBoard(target) || (target != opponentPlace && movementGrid[(int)target.x, (int)target.y] == null))
		{
			return;
		}
		string movestr = string.Empty;
		switch(direction)
		{
			case 0:
				// The destination is built by hand: the float ToString of a whole number prints no
				// decimals, so ".0" is added to read like the Vector2 text before it, e.g. "(2.0,
				// 0.0) to (3.0, 0.0)".
				movestr = opponentPlace.ToString() + " to (" + (opponentPlace.x + 1).ToString() + ".0, " + opponentPlace.y.ToString() + ".0)";
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
				movementGrid[(int)opponentPlace.x+1, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectOpponentTeamTexture;
				opponentPlace = new Vector2(opponentPlace.x+1, opponentPlace.y);
				
				break;
			case 1:
				movestr = opponentPlace.ToString() + " to (" + (opponentPlace.x - 1).ToString() + ".0, " + opponentPlace.y.ToString() + ".0)";
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
				movementGrid[(int)opponentPlace.x-1, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectOpponentTeamTexture;
				opponentPlace = new Vector2(opponentPlace.x-1, opponentPlace.y);

				break;
			case 2:
				movestr = opponentPlace.ToString() + " to (" + opponentPlace.x.ToString() + ".0, " + (opponentPlace.y + 1).ToString() + ".0)";
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y+1].renderer.material.mainTexture = moveObjectOpponentTeamTexture;
				opponentPlace = new Vector2(opponentPlace.x, opponentPlace.y+1);

				break;
			case 3:
				movestr = opponentPlace.ToString()+ " to (" + opponentPlace.x.ToString() + ".0, " + (opponentPlace.y - 1).ToString() + ".0)";
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y-1].renderer.material.mainTexture = moveObjectOpponentTeamTexture;
				opponentPlace = new Vector2(opponentPlace.x, opponentPlace.y-1);

				break;				
			default: 
				break;
		}
		// Only opponent actions arrive here, so local team 0 means the sender was red.
		if(team == 0)
		{
			redTotalMoves++;
			guimanager.redMoves.Add(movestr);
		}
		else
		{
			blueTotalMoves++;
			guimanager.blueMoves.Add(movestr);
		}
	}
	
	
	/// <summary>
	/// Replays the opponent's slide to an edge. Unlike a step, the cylinder itself moves: the old
	/// flag is cleared, the object is repositioned, the reference is copied to the edge cell and
	/// the old cell is nulled, then opponentPlace and the new flag are updated. The old cell is
	/// read from opponentPlace, so it must change last.
	/// </summary>
	[RPC]
	private void UpdateSlideToEdge(int direction)
	{
		string movestr = string.Empty;
		switch(direction)
		{
			case 0:
				//right
				movestr = opponentPlace.ToString() + " to (6.0, " + opponentPlace.y.ToString() + ".0)";
				squares[(int)opponentPlace.x, (int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(6,-0.44f,opponentPlace.y);
				movementGrid[6, (int)opponentPlace.y] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(6,opponentPlace.y);
				squares[6, (int)opponentPlace.y] = true;
				break;
			case 1:
				//left
				movestr = opponentPlace.ToString() + " to (0.0, " + opponentPlace.y.ToString() + ".0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(0,-0.44f,opponentPlace.y);
				movementGrid[0, (int)opponentPlace.y] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(0,opponentPlace.y);
				squares[0,(int)opponentPlace.y] = true;
				break;
			case 2:
				//up
				movestr = opponentPlace.ToString() + " to (" + opponentPlace.x.ToString() + ".0, 6.0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x,-0.44f,6);
				movementGrid[(int)opponentPlace.x, 6] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x,6);
				squares[(int)opponentPlace.x,6] = true;
				break;
			case 3:
				//down
				movestr = opponentPlace.ToString() + " to (" + opponentPlace.x.ToString() + ".0, 0.0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x,-0.44f,0);
				movementGrid[(int)opponentPlace.x, 0] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x,0);
				squares[(int)opponentPlace.x,0] = true;
				break;
		}
		// A slide ends the opponent's turn, so the turn returns to the local team. No goal check
		// is needed, because an edge cell is never (3,3).
		if(team == 0)
		{
			redTotalMoves++;
			redTotalSlides++;
			guimanager.redMoves.Add(movestr);
			guimanager.StartCoroutine("DisplayImageNotification", 4);
			guimanager.gameText.text = "Blue to Move";
			teamToMove = 0;
		}
		else
		{
			blueTotalMoves++;
			blueTotalSlides++;
			guimanager.blueMoves.Add(movestr);
			guimanager.StartCoroutine("DisplayImageNotification", 10);
			guimanager.gameText.text = "Red to Move";
			teamToMove = 1;
		}		
	}
	
	
	/// <summary>
	/// Replays the opponent's slide that stopped in front of a cylinder after amount cells. It
	/// moves the cylinder in the same order as UpdateSlideToEdge, then checks for the goal.
	/// </summary>
	[RPC]
	private void UpdateSlide(int direction, int amount)
	{
		// Update only ever sends 1 or more, because a slide starts from an empty neighbour;
		// anything smaller is ignored.
		if(amount < 1)
		{
			return;
		}
		Vector2 target = opponentPlace;
		if(direction == 0) target.x += amount;
		else if(direction == 1) target.x -= amount;
		else if(direction == 2) target.y += amount;
		else if(direction == 3) target.y -= amount;
		// For example, opponentPlace (1,3) with direction 0 and amount 2 gives (3,3), which is on
		// the board and ends in the win branch below.
		if(!IsOnBoard(target))
		{
			return;
		}
		string movestr = string.Empty;
		switch(direction)
		{
			case 0:
				//right
				movestr = opponentPlace.ToString() + " to (" + (opponentPlace.x+amount).ToString() + ".0, " + opponentPlace.y.ToString() + ".0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x+amount,-0.44f,opponentPlace.y);
				movementGrid[(int)opponentPlace.x+amount, (int)opponentPlace.y] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x+amount,opponentPlace.y);
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = true;
				break;
			case 1:
				//left
				movestr = opponentPlace.ToString() + " to (" + (opponentPlace.x - amount).ToString() + ".0, " + opponentPlace.y.ToString() + ".0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x-amount,-0.44f,opponentPlace.y);
				movementGrid[(int)(opponentPlace.x-amount), (int)opponentPlace.y] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x-amount,opponentPlace.y);
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = true;
				break;
			case 2:
				//up
				movestr = opponentPlace.ToString() + " to (" + opponentPlace.x.ToString() + ".0, " + (opponentPlace.y+amount).ToString() + ".0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x,-0.44f,opponentPlace.y+amount);
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y+amount] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x,opponentPlace.y+amount);
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = true;
				break;
			case 3:
				//down
				movestr = opponentPlace.ToString() + " to (" + opponentPlace.x.ToString() + ".0, " + (opponentPlace.y-amount).ToString() + ".0)";
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = false;
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y].transform.position = new Vector3(opponentPlace.x,-0.44f,opponentPlace.y-amount);
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y-amount] = movementGrid[(int)opponentPlace.x, (int)opponentPlace.y];
				movementGrid[(int)opponentPlace.x, (int)opponentPlace.y] = null;	
				opponentPlace = new Vector2(opponentPlace.x,opponentPlace.y-amount);
				squares[(int)opponentPlace.x,(int)opponentPlace.y] = true;
				break;
		}
		// Landing on the goal means the opponent won. teamToMove -1 stops Update from reading
		// input, while playing stays true on this end.
		if(opponentPlace == new Vector2(3,3))
		{
			//win
			teamToMove = -1;
			guimanager.gameText.text = "You Lose";
			guimanager.showEndGameGUI = true;
			if(team == 0)
			{
				redTotalMoves++;
				redTotalSlides++;
				guimanager.redMoves.Add("Won with move from " + movestr);
				guimanager.StartCoroutine("DisplayImageNotification", 12);
			}
			else
			{
				blueTotalMoves++;
				blueTotalSlides++;
				guimanager.blueMoves.Add(" Won with move from " + movestr);
				guimanager.StartCoroutine("DisplayImageNotification", 6);
			}
		}
		else if(team == 0)
		{
			redTotalMoves++;
			redTotalSlides++;
			guimanager.redMoves.Add(movestr);
			guimanager.StartCoroutine("DisplayImageNotification", 4);
			guimanager.gameText.text = "Blue to Move";
			teamToMove = 0;
		}
		else
		{
			blueTotalMoves++;
			blueTotalSlides++;
			guimanager.blueMoves.Add(movestr);
			guimanager.StartCoroutine("DisplayImageNotification", 10);
			guimanager.gameText.text = "Red to Move";
			teamToMove = 1;
		}	
	}
	
	
	
	/// <summary>
	/// The opponent gave up the rest of their turn, so the turn comes back to the local team.
	/// </summary>
	[RPC]
	private void UpdateSkip()
	{
		//its the other teams turn to move, or animate
		if(team == 0)
		{
			redTotalSkips++;
			guimanager.redMoves.Add("Skipped turn");
			guimanager.StartCoroutine("DisplayImageNotification", 11);
			guimanager.gameText.text = "Blue to Move";
			teamToMove = 0;
		}
		else
		{
			blueTotalSkips++;
			guimanager.blueMoves.Add("Skipped turn");
			guimanager.StartCoroutine("DisplayImageNotification", 5);
			guimanager.gameText.text = "Red to Move";
			teamToMove = 1;
		}		
	}
		
		
	
	
	/****** Main update loop, while game is running and playing ******/
	private void Update()
	{
		if(playing)
		{
			// One movestr serves all four direction blocks in a frame; each block overwrites it
			// before logging.
			string movestr = string.Empty;
			/* Selected Movement */
			if(team == teamToMove)
			{
				// A skip logs, counts and passes the turn, then tells the other end through
				// UpdateSkip. In single-player the reset at the end of this method gives the turn
				// straight back to blue.
				if(Input.GetButtonDown("Spacebar"))
				{
					if(team == 0)
					{
						blueTotalSkips++;
						guimanager.blueMoves.Add("Skipped turn");
						guimanager.gameText.text = "Red to Move";
						teamToMove = 1;
					}
					else
					{
						redTotalSkips++;
						guimanager.redMoves.Add("Skipped turn");
						guimanager.gameText.text = "Blue to Move";
						teamToMove = 0;
					}	
					if(!singlePlayer)
					{
						networkView.RPC("UpdateSkip", RPCMode.Others);
					}
				}
						
						
				// All four direction blocks share one pattern. Only the next cell is
				// bounds-checked: if it holds a cylinder the player steps onto it, and if it is
				// empty the player's cylinder slides.
				if(Input.GetButtonDown("Right"))
					//if not start position on edge
					if(currentPlace.x+1 < 7)
				{
					// A step hands ownership to the neighbouring cylinder by swapping textures and
					// keeps the turn, so a player can chain steps across touching cylinders before
					// sliding or skipping. A step toward the opponent's cylinder does nothing.
					if(squares[(int)currentPlace.x+1 ,(int)currentPlace.y])
					{
						//then normal move
						if( new Vector2(currentPlace.x+1, currentPlace.y) != opponentPlace)
					{
						movestr = currentPlace.ToString() + " to (" + (currentPlace.x + 1).ToString() + ".0, " + currentPlace.y.ToString() + ".0)";
						movementGrid[(int)currentPlace.x, (int)currentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
						movementGrid[(int)currentPlace.x+1, (int)currentPlace.y].renderer.material.mainTexture = moveObjectTeamTexture;
						if(!singlePlayer)
						{
							// The RPC carries only the direction; the other end applies it to its
							// own opponentPlace.
							networkView.RPC("UpdateMove", RPCMode.Others, 0);
						}
						currentPlace = new Vector2(currentPlace.x+1, currentPlace.y);
						if(team == 0)
						{
							blueTotalMoves++;
							guimanager.blueMoves.Add(movestr);
						}
						else
						{
							redTotalMoves++;
							guimanager.redMoves.Add(movestr);
						}
					}
					}
					else
					{
						//while piece needs to move
						bool canMove = false;
						// movements grows one cell at a time. The loop stops one short of the
						// first occupied cell, or takes the edge branch on reaching column 6.
						// Occupancy is tested first, so an occupied edge cell stops the slide one
						// cell before it, and no index goes past 6.
						bool needToMove = true;
						int movements = 0;
						while(needToMove)
						{
							movements++;
							//if occupied, stop before it
							if(squares[(int)currentPlace.x + movements,(int)currentPlace.y])
							{
								// For example, from x=2 with cells 3 and 4 empty and 5 occupied,
								// movements goes 1, 2, 3, hits 5 and drops back to 2, so the
								// cylinder ends on x=4.
								movements--;
								canMove = true;
								needToMove = false;
							}
							//if one to edge, edge
							else if(currentPlace.x + movements >= 6)
							{
								// For example, from x=2 with cells 3 to 6 empty, movements reaches
								// 4 and this branch puts the cylinder on x=6. The cylinder moves
								// in the same order as in UpdateSlideToEdge.
								movestr = currentPlace.ToString() + " to (6.0, " + currentPlace.y.ToString() + ".0)";
								squares[(int)currentPlace.x, (int)currentPlace.y] = false;
								movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(6,-0.44f,currentPlace.y);
								movementGrid[6, (int)currentPlace.y] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
								movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
								currentPlace = new Vector2(6,currentPlace.y);
								squares[6, (int)currentPlace.y] = true;
								needToMove = false;
								if(!singlePlayer)
								{	
									networkView.RPC("UpdateSlideToEdge", RPCMode.Others, 0);						
								}
								if(team == 0)
								{
									blueTotalMoves++;
									blueTotalSlides++;
									guimanager.blueMoves.Add(movestr);
									guimanager.gameText.text = "Red to Move";
									teamToMove = 1;
								}
								else
								{
									redTotalMoves++;
									redTotalSlides++;
									guimanager.redMoves.Add(movestr);
									guimanager.gameText.text = "Blue to Move";
									teamToMove = 0;
								}
							}
						}
						// movements is at least 1 here, because the neighbour was empty. The RPC
						// sends both direction and amount so UpdateSlide can work out the same
						// target.
						if(canMove)
						{
							movestr = currentPlace.ToString() + " to (" + (currentPlace.x + movements).ToString() + ".0, " + currentPlace.y.ToString() + ".0)";
							squares[(int)currentPlace.x, (int)currentPlace.y] = false;
							movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x+movements,-0.44f,currentPlace.y);
							movementGrid[(int)currentPlace.x+movements, (int)currentPlace.y] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
							movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
							currentPlace = new Vector2(currentPlace.x+movements,currentPlace.y);
							squares[(int)currentPlace.x,(int)currentPlace.y] = true;
							if(!singlePlayer)
							{							
								networkView.RPC("UpdateSlide", RPCMode.Others, 0, movements);						
							}
							if(team == 0)
							{
								blueTotalMoves++;
								blueTotalSlides++;
								guimanager.blueMoves.Add(movestr);
								guimanager.gameText.text = "Red to Move";
								teamToMove = 1;
							}
							else
							{
								redTotalMoves++;
								redTotalSlides++;
								guimanager.redMoves.Add(movestr);
								guimanager.gameText.text = "Blue to Move";
								teamToMove = 0;
							}
						}
					}
				}
	
							
				// Mirrors Right with x decreasing, using the edge test x <= 0 and RPC direction 1.
				if(Input.GetButtonDown("Left"))
					if(currentPlace.x-1 >= 0)
				{
					if(squares[(int)currentPlace.x-1,(int)currentPlace.y])
					{
						if(new Vector2(currentPlace.x-1, currentPlace.y) != opponentPlace)
					{
						movestr = currentPlace.ToString() + " to (" + (currentPlace.x - 1).ToString() + ".0, " + currentPlace.y.ToString() + ".0)";
						movementGrid[(int)currentPlace.x, (int)currentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
						movementGrid[(int)currentPlace.x-1, (int)currentPlace.y].renderer.material.mainTexture = moveObjectTeamTexture;
						if(!singlePlayer)
						{						
							networkView.RPC("UpdateMove", RPCMode.Others, 1);
						}
						currentPlace = new Vector2(currentPlace.x-1, currentPlace.y);
						if(team == 0)
						{
							blueTotalMoves++;						
							guimanager.blueMoves.Add(movestr);
						}
						else
						{
							redTotalMoves++;						
							guimanager.redMoves.Add(movestr);
						}
					}
					}
					else
					{
						//while piece needs to move
						bool canMove = false;
						bool needToMove = true;
						int movements = 0;
						while(needToMove)
						{
							movements++;
							//if occupied, stop before it
							if(squares[(int)currentPlace.x - movements,(int)currentPlace.y])
							{
								// For example, from x=5 with cells 4 and 3 empty and 2 occupied,
								// movements drops back from 3 to 2 and the cylinder ends on x=3.
								movements--;
								canMove = true;
								needToMove = false;
							}
							//if one to edge, edge
							else if(currentPlace.x - movements <= 0)
							{
								// For example, from x=4 with cells 3 to 0 empty, movements reaches
								// 4 and the cylinder lands on column 0.
								movestr = currentPlace.ToString() + " to (0.0, " + currentPlace.y.ToString() + ".0)";
								squares[(int)currentPlace.x, (int)currentPlace.y] = false;
								movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(0,-0.44f,currentPlace.y);
								movementGrid[0, (int)currentPlace.y] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
								movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
								currentPlace = new Vector2(0,currentPlace.y);
								squares[0, (int)currentPlace.y] = true;
								needToMove = false;
								if(!singlePlayer)	
								{				
									networkView.RPC("UpdateSlideToEdge", RPCMode.Others, 1);						
								}
								if(team == 0)
								{
									blueTotalMoves++;
									blueTotalSlides++;
									guimanager.blueMoves.Add(movestr);
									guimanager.gameText.text = "Red to Move";
									teamToMove = 1;
								}
								else
								{
									redTotalMoves++;
									redTotalSlides++;
									guimanager.redMoves.Add(movestr);
									guimanager.gameText.text = "Blue to Move";
									teamToMove = 0;
								}
							}
						}
						if(canMove)
						{
							movestr = currentPlace.ToString() + " to (" + (currentPlace.x - movements).ToString() + ".0, " + currentPlace.y.ToString() + ".0)";
							squares[(int)currentPlace.x, (int)currentPlace.y] = false;
							movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x-movements,-0.44f,currentPlace.y);
							movementGrid[(int)currentPlace.x-movements, (int)currentPlace.y] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
							movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
							currentPlace = new Vector2(currentPlace.x-movements,currentPlace.y);
							squares[(int)currentPlace.x,(int)currentPlace.y] = true;
							if(!singlePlayer)
							{							
								networkView.RPC("UpdateSlide", RPCMode.Others, 1, movements);						
							}
							if(team == 0)
							{
								blueTotalMoves++;
								blueTotalSlides++;
								guimanager.blueMoves.Add(movestr);
								guimanager.gameText.text = "Red to Move";
								teamToMove = 1;
							}
							else
							{
								redTotalMoves++;
								redTotalSlides++;
								guimanager.redMoves.Add(movestr);
								guimanager.gameText.text = "Blue to Move";
								teamToMove = 0;
							}
						}
					}
				}
							
							
				// Mirrors Right along y with y increasing, using the edge row 6 and RPC direction
				// 2.
				if(Input.GetButtonDown("Up"))
					if(currentPlace.y+1 < 7)
				{
					if(squares[(int)currentPlace.x,(int)currentPlace.y+1])
					{
						if(new Vector2(currentPlace.x, currentPlace.y+1) != opponentPlace)
					{
						movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, " + (currentPlace.y + 1).ToString() + ".0)";
						movementGrid[(int)currentPlace.x, (int)currentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
						movementGrid[(int)currentPlace.x, (int)currentPlace.y+1].renderer.material.mainTexture = moveObjectTeamTexture;
						if(!singlePlayer)
						{						
							networkView.RPC("UpdateMove", RPCMode.Others, 2);						
						}
						currentPlace = new Vector2(currentPlace.x, currentPlace.y+1);
						if(team == 0)
						{
							blueTotalMoves++;						
							guimanager.blueMoves.Add(movestr);
						}
						else
						{
							redTotalMoves++;						
							guimanager.redMoves.Add(movestr);
						}
					}
					}
					else
					{
						//while piece needs to move
						bool canMove = false;
						bool needToMove = true;
						int movements = 0;
						while(needToMove)
						{
							movements++;
							//if occupied, stop before it
							if(squares[(int)currentPlace.x,(int)currentPlace.y + movements])
							{
								movements--;
								canMove = true;
								needToMove = false;
							}
							//if one to edge, edge
							else if(currentPlace.y + movements >= 6)
							{
								movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, 6.0)";
								squares[(int)currentPlace.x, (int)currentPlace.y] = false;
								movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x,-0.44f,6);
								movementGrid[(int)currentPlace.x, 6] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
								movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
								currentPlace = new Vector2(currentPlace.x,6);
								squares[(int)currentPlace.x, 6] = true;
								needToMove = false;
								if(!singlePlayer)	
								{				
									networkView.RPC("UpdateSlideToEdge", RPCMode.Others, 2);						
								}
								if(team == 0)
								{
									blueTotalMoves++;
									blueTotalSlides++;
									guimanager.blueMoves.Add(movestr);
									guimanager.gameText.text = "Red to Move";
									teamToMove = 1;
								}
								else
								{
									redTotalMoves++;
									redTotalSlides++;
									guimanager.redMoves.Add(movestr);
									guimanager.gameText.text = "Blue to Move";
									teamToMove = 0;
								}
							}
						}
						if(canMove)
						{
							movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, " + (currentPlace.y + movements).ToString() + ".0)";
							squares[(int)currentPlace.x, (int)currentPlace.y] = false;
							movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x,-0.44f,currentPlace.y + movements);
							movementGrid[(int)currentPlace.x, (int)currentPlace.y+movements] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
							movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
							currentPlace = new Vector2(currentPlace.x,currentPlace.y+movements);
							squares[(int)currentPlace.x, (int)currentPlace.y ] = true;
							if(!singlePlayer)
							{							
								networkView.RPC("UpdateSlide", RPCMode.Others, 2, movements);						
							}
							if(team == 0)
							{
								blueTotalMoves++;
								blueTotalSlides++;
								guimanager.blueMoves.Add(movestr);
								guimanager.gameText.text = "Red to Move";
								teamToMove = 1;
							}
							else
							{
								redTotalMoves++;
								redTotalSlides++;
								guimanager.redMoves.Add(movestr);
								guimanager.gameText.text = "Blue to Move";
								teamToMove = 0;
							}
						}
					}
				}
							
								
				// Mirrors Up with y decreasing, using the edge row 0 and RPC direction 3.
				if(Input.GetButtonDown("Down"))
					if(currentPlace.y-1 >= 0)
				{
					if(squares[(int)currentPlace.x,(int)currentPlace.y-1])
					{
						if(new Vector2(currentPlace.x, currentPlace.y-1) != opponentPlace)
					{
						movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, " + (currentPlace.y - 1).ToString() + ".0)";
						movementGrid[(int)currentPlace.x, (int)currentPlace.y].renderer.material.mainTexture = moveObjectNeutralTexture;
						movementGrid[(int)currentPlace.x, (int)currentPlace.y-1].renderer.material.mainTexture = moveObjectTeamTexture;
						if(!singlePlayer)
						{						
							networkView.RPC("UpdateMove", RPCMode.Others, 3);					
						}
						currentPlace = new Vector2(currentPlace.x, currentPlace.y-1);
						if(team == 0)
						{
							blueTotalMoves++;						
							guimanager.blueMoves.Add(movestr);
						}
						else
						{
							redTotalMoves++;						
							guimanager.redMoves.Add(movestr);
						}
					}
					}
					else
					{
						//while piece needs to move
						bool canMove = false;
						bool needToMove = true;
						int movements = 0;
						while(needToMove)
						{
							movements++;
							//if occupied, stop before it
							if(squares[(int)currentPlace.x, (int)currentPlace.y - movements])
							{
								movements--;
								canMove = true;
								needToMove = false;
							}
							//if one to edge, edge
							else if(currentPlace.y - movements <= 0)
							{
								movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, 0.0)";
								squares[(int)currentPlace.x, (int)currentPlace.y] = false;
								movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x,-0.44f,0);
								movementGrid[(int)currentPlace.x, 0] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
								movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
								currentPlace = new Vector2(currentPlace.x,0);
								squares[(int)currentPlace.x, 0] = true;
								needToMove = false;
								if(!singlePlayer)	
								{				
									networkView.RPC("UpdateSlideToEdge", RPCMode.Others, 3);						
								}
								if(team == 0)
								{
									blueTotalMoves++;
									blueTotalSlides++;
									guimanager.blueMoves.Add(movestr);
									guimanager.gameText.text = "Red to Move";
									teamToMove = 1;
								}
								else
								{
									redTotalMoves++;
									redTotalSlides++;
									guimanager.redMoves.Add(movestr);
									guimanager.gameText.text = "Blue to Move";
									teamToMove = 0;
								}
							}
						}
						if(canMove)
						{
							movestr = currentPlace.ToString() + " to (" + currentPlace.x.ToString() + ".0, " + (currentPlace.y - movements).ToString() + ".0)";
							squares[(int)currentPlace.x, (int)currentPlace.y] = false;
							movementGrid[(int)currentPlace.x, (int)currentPlace.y].transform.position = new Vector3(currentPlace.x,-0.44f,currentPlace.y - movements);
							movementGrid[(int)currentPlace.x, (int)currentPlace.y-movements] = movementGrid[(int)currentPlace.x, (int)currentPlace.y];
							movementGrid[(int)currentPlace.x, (int)currentPlace.y] = null;	
							currentPlace = new Vector2(currentPlace.x,currentPlace.y-movements);
							squares[(int)currentPlace.x, (int)currentPlace.y ] = true;
							if(!singlePlayer)
							{							
								networkView.RPC("UpdateSlide", RPCMode.Others, 3, movements);						
							}
							if(team == 0)
							{
								blueTotalMoves++;
								blueTotalSlides++;
								guimanager.blueMoves.Add(movestr);
								guimanager.gameText.text = "Red to Move";
								teamToMove = 1;
							}
							else
							{
								redTotalMoves++;
								redTotalSlides++;
								guimanager.redMoves.Add(movestr);
								guimanager.gameText.text = "Blue to Move";
								teamToMove = 0;
							}
						}
					}
				}
						
						
						
				// Runs after all the input blocks, in the same frame the move was made. The turn
				// may already have passed, but the goal cell still ends the game for the mover.
				if(currentPlace == new Vector2(3,3))
				{
					guimanager.gameText.text = "You Win";
					if(team == 0)
					{
						guimanager.StartCoroutine("DisplayImageNotification", 6);
					}
					else
					{
						guimanager.StartCoroutine("DisplayImageNotification", 12);
					}

					guimanager.showEndGameGUI = true;
					teamToMove = -1;
					// The winning move's RPC was already sent earlier in this frame, before the
					// session closes.
					Network.Disconnect();
					loadingImage.showLoadingImages = false;
					// Clearing playing stops Update from reading any more input.
					playing = false;
				}
				else if(singlePlayer)
				{
					// With no opponent, the turn is forced back to blue after every frame of the
					// local turn, so slides and skips never hand control away.
					teamToMove = 0;
					guimanager.gameText.text = "Blue to Move";
				}
			}
		}
	}
}
