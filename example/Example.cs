/*
 * Builds a scene by hand and then drives it from standard input. The scene holds a game state
 * manager, a camera on a movement node, a character with its own child camera and conversation
 * text, and two cloud emitters. Main sets it up and runs one frame so each component gets Start.
 * Then, for each line, Command queues a click or a button press and steps twenty frames, and Main
 * prints the last frame's GUI lines and a one-line Status. All world state lives in Host's
 * statics, so Setup clears it first and only one scene exists at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part that a Unity scene would: creates the objects, runs the frames and passes
/// on clicks and button presses read from standard input.
/// </summary>
public class Example
{
	/// <summary>
	/// Looked up beside the built program, so it does not depend on the current directory.
	/// </summary>
	public static readonly string SampleFile = Path.Combine(AppContext.BaseDirectory, "conversation.xml");

	public GameObject mainCamera;

	public GameObject character;

	public CloudScript clouds;

	public static Example Setup(string conversationFile)
	{
		// Host keeps every object in static lists; without this, a second Setup would keep the
		// previous scene's objects in the frame loop.
		Host.Reset();
		Example scene = new Example();
		// AddComponent runs Awake at once, which sets GameStateManagerScript.instance; Status
		// reads that instance later.
		new GameObject("GameStateManager").AddComponent(typeof(GameStateManagerScript));
		GameObject movementNode = new GameObject("MovementNode");
		scene.mainCamera = new GameObject("Main Camera");
		scene.mainCamera.transform.position = new Vector3(0f, 5f, -10f);
		((CameraMovementNodeManagerScript)scene.mainCamera.AddComponent(typeof(CameraMovementNodeManagerScript))).activeMovementNode = movementNode;
		scene.character = new GameObject("Character");
		GameObject characterCamera = new GameObject("CharacterCamera");
		characterCamera.transform.parent = scene.character.transform;
		// This is the world position the main camera ends up at during a conversation; the tests
		// check for (3, 2, 4).
		characterCamera.transform.position = new Vector3(3f, 2f, 4f);
		characterCamera.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		CharacterScript characterScript = (CharacterScript)scene.character.AddComponent(typeof(CharacterScript));
		characterScript.mainCamera = scene.mainCamera;
		characterScript.conversationXMLFile = new TextAsset { text = File.ReadAllText(conversationFile) };
		characterScript.skin = new GUISkin();
		characterScript.movementNode = movementNode;
		scene.clouds = (CloudScript)new GameObject("Clouds").AddComponent(typeof(CloudScript));
		scene.clouds.defaultClouds = new Transform[] { CloudTemplate("Cloud 1"), CloudTemplate("Cloud 2") };
		return scene;
	}

	private static Transform CloudTemplate(string name)
	{
		GameObject cloud = new GameObject(name);
		cloud.AddComponent(typeof(EllipsoidParticleEmitter));
		return cloud.transform;
	}

	/// <summary>
	/// "click" sends OnMouseDown to the character, a number presses that button on the next GUI
	/// pass, anything else lets time pass; then two seconds of frames run.
	/// </summary>
	public virtual void Command(string command)
	{
		if (command == "click")
		{
			character.SendMessage("OnMouseDown");
		}
		else if (int.TryParse(command, out int button))
		{
			// The button is only read on the GUI pass of the next frame, because Host.Frame resets
			// pressedButton to 0 after OnGUI.
			Host.pressedButton = button;
		}
		// 20 frames of 0.1 s give 2 seconds of game time, enough for the camera flights to finish.
		for (int frame = 0; frame < 20; frame++)
		{
			Host.Frame(0.1f);
		}
	}

	public virtual string Status()
	{
		CameraMovementNodeManagerScript cameraManager = (CameraMovementNodeManagerScript)mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript));
		Boo.Lang.Hash gameVars = GameStateManagerScript.instance.gameVars;
		// Names are sorted so the printed order does not depend on the hash table's order.
		string variables = string.Join(" ", gameVars.Keys.Cast<string>().OrderBy(name => name).Select(name => name + "=" + gameVars[name]));
		int particles = clouds.defaultClouds.Sum(cloud => ((EllipsoidParticleEmitter)cloud.gameObject.GetComponent(typeof(EllipsoidParticleEmitter))).particles.Count);
		return "camera " + mainCamera.transform.position + ", movement controls " + (cameraManager.movementControlsActive ? "on" : "off") + ", variables {" + variables + "}, level " + Application.loadedLevelName + ", cloud particles " + particles;
	}

	public static void Main(string[] args)
	{
		Example scene = Setup(args.Length > 0 ? args[0] : SampleFile);
		// The first frame starts every component before any command arrives.
		Host.Frame(0.1f);
		string command;
		while ((command = Console.ReadLine()) != null && command != "quit")
		{
			scene.Command(command);
			Console.WriteLine(string.Join(Environment.NewLine, Host.guiLines));
			Console.WriteLine(scene.Status());
		}
	}
}
