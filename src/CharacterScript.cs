/*
 * Runs a branching dialogue with a clickable character. Start parses the XML asset into nested
 * Hash tables keyed by scene name. A click starts the conversation only when the main camera sits
 * at this character's movement node. StartConversation saves the camera pose, flies the camera to
 * the child CharacterCamera and loads the first scene, and ShowConversationGUI, called when that
 * tween ends, turns on the OnGUI panel. OnGUI shows one line of the active scene at a time with
 * option buttons or a continue button, LoadScene switches scenes, and EndConversation flies the
 * camera back before its callback re-enables movement.
 */
using System;
using System.Text.RegularExpressions;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CharacterScript : MonoBehaviour
{
	public GameObject mainCamera;

	public TextAsset conversationXMLFile;

	public GUISkin skin;

	public int nativeVerticalResolution = 1200;

	public GameObject movementNode;

	private Color originalColor;

	private Vector3 originalMainCameraPosition;

	private Vector3 originalMainCameraRotation;

	/// <summary>
	/// Set only once the fly-in tween ends and cleared only when the fly-back tween ends, so
	/// OnMouseDown ignores clicks for the rest of the conversation and during the return flight.
	/// </summary>
	private bool conversationIsActive;

	/// <summary>
	/// Gates OnGUI drawing; it is cleared as soon as a conversation ends or a meditation jump
	/// starts, before the camera finishes moving.
	/// </summary>
	private bool displayConversationControls;

	/// <summary>
	/// Built once in Start: "sceneList" holds scene names in document order, and "sceneData" maps
	/// each name to its scene Hash.
	/// </summary>
	private Hash conversationObject;

	private string activeSceneName;

	private Hash activeScene;

	/// <summary>
	/// Index into the active scene's "lines" list; OnGUI reads lines[lineCounter], so it must stay
	/// below that list's Count whenever the panel draws.
	/// </summary>
	private int lineCounter;

	public virtual void Start()
	{
		XMLParser parser = default(XMLParser);
		parser = new XMLParser();
		XMLNode rootNode = default(XMLNode);
		rootNode = parser.Parse(conversationXMLFile.text);
		Hash conversation = default(Hash);
		conversation = new Hash();
		conversation.Add("sceneList", new System.Collections.ArrayList());
		conversation.Add("sceneData", new Hash());
		conversationObject = conversation;
		System.Collections.IEnumerator sceneEnumerator = default(System.Collections.IEnumerator);
		// Enumerates the scene entries under the first conversation element; each becomes a Hash
		// of its attributes plus lists of lines, scene-level gotos and game variable settings.
		sceneEnumerator = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(rootNode["conversation"], string.Empty, new object[1] { 0 }), string.Empty, new object[1] { "scene" }));
		while (sceneEnumerator.MoveNext())
		{
			XMLNode sceneNode = default(XMLNode);
			sceneNode = (XMLNode)RuntimeServices.Coerce(sceneEnumerator.Current, typeof(XMLNode));
			Hash scene = default(Hash);
			scene = new Hash();
			scene.Add("name", sceneNode["@name"]);
			scene.Add("goto", sceneNode["@goto"]);
			scene.Add("flyTo", sceneNode["@flyTo"]);
			scene.Add("meditateTo", sceneNode["@meditateTo"]);
			scene.Add("lines", new System.Collections.ArrayList());
			scene.Add("gotos", new System.Collections.ArrayList());
			scene.Add("setGameVars", new System.Collections.ArrayList());
			UnityRuntimeServices.Update(sceneEnumerator, sceneNode);
			System.Collections.IEnumerator lineEnumerator = default(System.Collections.IEnumerator);
			lineEnumerator = UnityRuntimeServices.GetEnumerator(sceneNode["line"]);
			UnityRuntimeServices.Update(sceneEnumerator, sceneNode);
			while (lineEnumerator.MoveNext())
			{
				XMLNode lineNode = default(XMLNode);
				lineNode = (XMLNode)RuntimeServices.Coerce(lineEnumerator.Current, typeof(XMLNode));
				Hash line = default(Hash);
				line = new Hash();
				// Text is trimmed at both ends so indentation and line breaks around it in the XML
				// do not reach the label.
				line.Add("text", RuntimeServices.Invoke(RuntimeServices.Invoke(lineNode["_text"], "TrimEnd", new object[0]), "TrimStart", new object[0]));
				line.Add("options", new System.Collections.ArrayList());
				UnityRuntimeServices.Update(lineEnumerator, lineNode);
				System.Collections.IEnumerator optionEnumerator = default(System.Collections.IEnumerator);
				optionEnumerator = UnityRuntimeServices.GetEnumerator(lineNode["option"]);
				UnityRuntimeServices.Update(lineEnumerator, lineNode);
				while (optionEnumerator.MoveNext())
				{
					XMLNode optionNode = default(XMLNode);
					optionNode = (XMLNode)RuntimeServices.Coerce(optionEnumerator.Current, typeof(XMLNode));
					Hash option = default(Hash);
					option = new Hash();
					option.Add("text", RuntimeServices.Invoke(RuntimeServices.Invoke(optionNode["_text"], "TrimEnd", new object[0]), "TrimStart", new object[0]));
					option.Add("goto", optionNode["@goto"]);
					UnityRuntimeServices.Update(optionEnumerator, optionNode);
					// The condition key is stored only when the attribute is truthy, so
					// CheckOptionAvailability can treat a missing key as always available.
					if (RuntimeServices.ToBool(optionNode["@condition"]))
					{
						option["condition"] = optionNode["@condition"];
						UnityRuntimeServices.Update(optionEnumerator, optionNode);
					}
					// Only the exact string "true" hides an option; any other value or a missing
					// attribute stores false.
					if (RuntimeServices.EqualityOperator(optionNode["@hideIfNotAvailable"], "true"))
					{
						option["hideIfNotAvailable"] = true;
					}
					else
					{
						option["hideIfNotAvailable"] = false;
					}
					if (RuntimeServices.ToBool(optionNode["@makeInvisibleCondition"]))
					{
						option["makeInvisibleCondition"] = optionNode["@makeInvisibleCondition"];
						UnityRuntimeServices.Update(optionEnumerator, optionNode);
					}
					UnityRuntimeServices.Invoke(line["options"], "Add", new object[1] { option }, typeof(MonoBehaviour));
				}
				UnityRuntimeServices.Invoke(scene["lines"], "Add", new object[1] { line }, typeof(MonoBehaviour));
			}
			System.Collections.IEnumerator gameVarEnumerator = default(System.Collections.IEnumerator);
			gameVarEnumerator = UnityRuntimeServices.GetEnumerator(sceneNode["setGameVar"]);
			UnityRuntimeServices.Update(sceneEnumerator, sceneNode);
			while (gameVarEnumerator.MoveNext())
			{
				XMLNode gameVarNode = default(XMLNode);
				gameVarNode = (XMLNode)RuntimeServices.Coerce(gameVarEnumerator.Current, typeof(XMLNode));
				Hash gameVar = default(Hash);
				gameVar = new Hash();
				gameVar.Add("name", gameVarNode["@name"]);
				gameVar.Add("value", gameVarNode["@value"]);
				UnityRuntimeServices.Update(gameVarEnumerator, gameVarNode);
				UnityRuntimeServices.Invoke(scene["setGameVars"], "Add", new object[1] { gameVar }, typeof(MonoBehaviour));
			}
			System.Collections.IEnumerator gotoEnumerator = default(System.Collections.IEnumerator);
			gotoEnumerator = UnityRuntimeServices.GetEnumerator(sceneNode["goto"]);
			UnityRuntimeServices.Update(sceneEnumerator, sceneNode);
			while (gotoEnumerator.MoveNext())
			{
				XMLNode gotoNode = default(XMLNode);
				gotoNode = (XMLNode)RuntimeServices.Coerce(gotoEnumerator.Current, typeof(XMLNode));
				Hash gotoEntry = default(Hash);
				gotoEntry = new Hash();
				gotoEntry.Add("sceneName", gotoNode["@sceneName"]);
				UnityRuntimeServices.Update(gotoEnumerator, gotoNode);
				// As with options, the condition key is added only when present; LoadScene treats
				// an entry without one as an unconditional jump.
				if (RuntimeServices.ToBool(gotoNode["@condition"]))
				{
					gotoEntry["condition"] = gotoNode["@condition"];
					UnityRuntimeServices.Update(gotoEnumerator, gotoNode);
				}
				UnityRuntimeServices.Invoke(scene["gotos"], "Add", new object[1] { gotoEntry }, typeof(MonoBehaviour));
			}
			// A later scene with the same name replaces the earlier one in sceneData, while
			// sceneList keeps both names.
			RuntimeServices.SetSlice(conversationObject["sceneData"], string.Empty, new object[2] { scene["name"], scene });
			UnityRuntimeServices.Invoke(conversationObject["sceneList"], "Add", new object[1] { scene["name"] }, typeof(MonoBehaviour));
		}
		UnityEngine.Debug.Log(Screen.width);
		skin.font = (Font)Resources.Load("Fonts/GeosansLight24");
	}

	public virtual void OnMouseDown()
	{
		// Starts only when no conversation is running and the camera manager's active movement
		// node is this character's node.
		if (!conversationIsActive && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript)), "activeMovementNode"), movementNode))
		{
			StartConversation();
		}
	}

	public virtual void StartConversation()
	{
		lineCounter = 0;
		// This saved pose is what EndConversation flies the camera back to.
		originalMainCameraPosition = mainCamera.transform.position;
		originalMainCameraRotation = mainCamera.transform.eulerAngles;
		UnityRuntimeServices.Invoke(mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript)), "DeactivateMovementControls", new object[0], typeof(MonoBehaviour));
		Transform characterCamera = default(Transform);
		characterCamera = gameObject.transform.Find("CharacterCamera");
		if (characterCamera == null)
		{
			// The CharacterCamera child only supplies a target pose; the main camera itself is
			// tweened there.
			throw new Exception("There is no camera called 'CharacterCamera' attached to this character.");
		}
		Hash moveParams = new Hash();
		moveParams.Add("position", characterCamera.position);
		moveParams.Add("time", 1);
		moveParams.Add("easeType", "easeInOutSine");
		// iTween calls ShowConversationGUI on this object by name once the one-second move
		// completes.
		moveParams.Add("oncomplete", "ShowConversationGUI");
		moveParams.Add("oncompletetarget", gameObject);
		iTween.MoveTo(mainCamera, moveParams);
		Hash rotateParams = new Hash();
		rotateParams.Add("rotation", characterCamera.eulerAngles);
		rotateParams.Add("time", 1);
		rotateParams.Add("easeType", "easeInOutSine");
		iTween.RotateTo(mainCamera, rotateParams);
		// The first name in sceneList, which is the first scene in the XML, is the entry point.
		LoadScene((string)RuntimeServices.Coerce(RuntimeServices.GetSlice(conversationObject["sceneList"], string.Empty, new object[1] { 0 }), typeof(string)));
	}

	/// <summary>
	/// Invoked by iTween when the fly-in ends; only from here does OnGUI draw and OnMouseDown
	/// ignore clicks.
	/// </summary>
	public virtual void ShowConversationGUI()
	{
		displayConversationControls = true;
		conversationIsActive = true;
	}

	public virtual void EndConversation()
	{
		Hash moveParams = new Hash();
		moveParams.Add("position", originalMainCameraPosition);
		moveParams.Add("time", 1);
		moveParams.Add("easeType", "easeInOutSine");
		// The oncomplete string must match the callback's method name exactly, spelling included,
		// because iTween looks it up by name.
		moveParams.Add("oncomplete", "EndConverationCallback");
		moveParams.Add("oncompletetarget", gameObject);
		iTween.MoveTo(mainCamera, moveParams);
		Hash rotateParams = new Hash();
		rotateParams.Add("rotation", originalMainCameraRotation);
		rotateParams.Add("time", 1);
		rotateParams.Add("easeType", "easeInOutSine");
		iTween.RotateTo(mainCamera, rotateParams);
		// Hides the panel immediately, while conversationIsActive stays true until the return
		// tween completes.
		displayConversationControls = false;
	}

	/// <summary>
	/// Runs only after the camera is back, so movement returns once the tween has ended.
	/// </summary>
	public virtual void EndConverationCallback()
	{
		conversationIsActive = false;
		UnityRuntimeServices.Invoke(mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript)), "ActivateMovementControls", new object[0], typeof(MonoBehaviour));
	}

	public virtual void OnGUI()
	{
		if (!displayConversationControls)
		{
			return;
		}
		// Unity can call OnGUI several times per frame, so movement controls are switched off
		// again on every call while the panel shows.
		UnityRuntimeServices.Invoke(mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript)), "DeactivateMovementControls", new object[0], typeof(MonoBehaviour));
		GUI.skin = skin;
		// Throws if activeSceneName does not name a parsed scene; LoadScene makes the same check.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(conversationObject["sceneData"], "Contains", new object[1] { activeSceneName })))
		{
			throw new Exception("No scene matches the name " + activeSceneName);
		}
		Hash scene = default(Hash);
		scene = (Hash)RuntimeServices.Coerce(RuntimeServices.GetSlice(conversationObject["sceneData"], string.Empty, new object[1] { activeSceneName }), typeof(Hash));
		Hash line = default(Hash);
		// Fetches lines[lineCounter] of the active scene, so a scene with no lines fails here.
		line = (Hash)RuntimeServices.Coerce(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(conversationObject["sceneData"], string.Empty, new object[1] { activeSceneName }), string.Empty, new object[1] { "lines" }), string.Empty, new object[1] { lineCounter }), typeof(Hash));
		float widthFactor = 0.8f;
		float leftFactor = 0.1f;
		float heightFactor = 0.3f;
		float topFactor = 0.7f;
		// Smaller and narrower screens get a taller panel. For example, 1024x768 is under 1280
		// wide (height 0.4, top 0.6) and has a ratio of 1.33, under 1.4 (width 0.95, left 0.025),
		// giving the rect (25.6, 460.8, 972.8, 307.2). At 1280x800 the defaults give (128, 560,
		// 1024, 240).
		if (Screen.width < 1280)
		{
			heightFactor = 0.4f;
			topFactor = 0.6f;
		}
		if (Screen.width < 1024)
		{
			heightFactor = 0.5f;
			topFactor = 0.5f;
		}
		if ((float)Screen.width / (float)Screen.height < 1.4f)
		{
			widthFactor = 0.95f;
			leftFactor = 0.025f;
		}
		int width = default(int);
		width = Screen.width;
		int height = default(int);
		height = Screen.height;
		Rect screenRect = default(Rect);
		screenRect = new Rect(width * leftFactor, height * topFactor, width * widthFactor, height * heightFactor);
		Rect position = default(Rect);
		// The background box spans the full screen width at the panel's top and height, behind the
		// narrower layout area.
		position = new Rect(0f, screenRect.y, width, screenRect.height);
		GUI.Box(position, string.Empty);
		GUILayout.BeginArea(screenRect);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(InterpolateText((string)RuntimeServices.Coerce(line["text"], typeof(string))));
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(line["options"], "Count"), 0)))
		{
			System.Collections.IEnumerator optionEnumerator = default(System.Collections.IEnumerator);
			optionEnumerator = UnityRuntimeServices.GetEnumerator(line["options"]);
			while (optionEnumerator.MoveNext())
			{
				Hash option = default(Hash);
				option = (Hash)RuntimeServices.Coerce(optionEnumerator.Current, typeof(Hash));
				bool clicked = default(bool);
				// An option is skipped when it is flagged hideIfNotAvailable and its condition
				// fails, or when its makeInvisibleCondition holds; otherwise it is drawn, with
				// unavailable text masked by GetDisplayTextForOption.
				if (RuntimeServices.ToBool(option["hideIfNotAvailable"]) && !CheckOptionAvailability(option))
				{
					clicked = false;
				}
				else if (RuntimeServices.ToBool(option["makeInvisibleCondition"]) && GameStateManagerScript.instance.CheckCondition((string)RuntimeServices.Coerce(option["makeInvisibleCondition"], typeof(string))))
				{
					clicked = false;
				}
				else
				{
					clicked = GUILayout.Button(GetDisplayTextForOption(option));
					UnityRuntimeServices.Update(optionEnumerator, option);
				}
				// Masked options still draw as buttons, so availability is checked again and
				// clicking an unavailable one does nothing. LoadScene swaps the active scene
				// mid-loop, but the remaining options of the old line are still drawn on this
				// call.
				if (clicked && CheckOptionAvailability(option))
				{
					LoadScene((string)RuntimeServices.Coerce(option["goto"], typeof(string)));
					UnityRuntimeServices.Update(optionEnumerator, option);
				}
			}
		}
		else
		{
			string buttonText = default(string);
			// When this is the last line (lineCounter + 1 reaches Count), the label reflects what
			// follows, checking goto, then flyTo, then meditateTo; with 3 lines, lineCounter 2 is
			// the last. Earlier lines show (more).
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", checked(lineCounter + 1), UnityRuntimeServices.GetProperty(scene["lines"], "Count"))))
			{
				if (RuntimeServices.ToBool(scene["goto"]))
				{
					buttonText = "(more)";
				}
				else if (RuntimeServices.ToBool(scene["flyTo"]))
				{
					buttonText = "(fly)";
				}
				else if (RuntimeServices.ToBool(scene["meditateTo"]))
				{
					buttonText = "(close eyes)";
				}
				else
				{
					buttonText = "(end conversation)";
				}
			}
			else
			{
				buttonText = "(more)";
			}
			bool continueClicked = default(bool);
			continueClicked = GUILayout.Button(buttonText);
			if (continueClicked)
			{
				lineCounter = checked(lineCounter + 1);
				// After the increment, reaching Count means the last line was just confirmed, so
				// the scene's exit is taken.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", lineCounter, UnityRuntimeServices.GetProperty(scene["lines"], "Count"))))
				{
					if (RuntimeServices.ToBool(scene["goto"]))
					{
						LoadScene((string)RuntimeServices.Coerce(scene["goto"], typeof(string)));
						lineCounter = 0;
					}
					else if (RuntimeServices.ToBool(scene["flyTo"]))
					{
						// Records the travel method before ending the conversation and starting
						// the level-load coroutine on the game state manager.
						GameStateManagerScript.instance.SetGameVar("travel_method", "balloon");
						EndConversation();
						GameStateManagerScript.instance.StartCoroutine_Auto(GameStateManagerScript.instance.LoadLevel((string)RuntimeServices.Coerce(scene["flyTo"], typeof(string))));
					}
					else if (RuntimeServices.ToBool(scene["meditateTo"]))
					{
						GameStateManagerScript.instance.SetGameVar("travel_method", "meditation");
						// Meditation hides the panel without flying the camera back or clearing
						// conversationIsActive, then loads the level without the fly-through.
						displayConversationControls = false;
						GameStateManagerScript.instance.StartCoroutine_Auto(GameStateManagerScript.instance.LoadLevelWithoutFlyThrough((string)RuntimeServices.Coerce(scene["meditateTo"], typeof(string))));
					}
					else
					{
						EndConversation();
					}
				}
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Resets to the first line, applies the scene's game variables in document order, then follows
	/// the first scene-level goto whose condition holds or that has none. The recursion means a
	/// chain of gotos settles on the first scene whose gotos all fail. The scene's own goto
	/// attribute is separate and is followed by OnGUI only after the last line.
	/// </summary>
	public virtual void LoadScene(string sceneName)
	{
		lineCounter = 0;
		activeSceneName = sceneName;
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(conversationObject["sceneData"], "Contains", new object[1] { activeSceneName })))
		{
			throw new Exception("No scene matches the name " + activeSceneName);
		}
		object scene = default(object);
		scene = RuntimeServices.GetSlice(conversationObject["sceneData"], string.Empty, new object[1] { activeSceneName });
		System.Collections.IEnumerator gameVarEnumerator = default(System.Collections.IEnumerator);
		gameVarEnumerator = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(scene, string.Empty, new object[1] { "setGameVars" }));
		while (gameVarEnumerator.MoveNext())
		{
			Hash gameVar = default(Hash);
			gameVar = (Hash)RuntimeServices.Coerce(gameVarEnumerator.Current, typeof(Hash));
			GameStateManagerScript.instance.SetGameVar((string)RuntimeServices.Coerce(gameVar["name"], typeof(string)), (string)RuntimeServices.Coerce(gameVar["value"], typeof(string)));
			UnityRuntimeServices.Update(gameVarEnumerator, gameVar);
		}
		System.Collections.IEnumerator gotoEnumerator = default(System.Collections.IEnumerator);
		gotoEnumerator = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(scene, string.Empty, new object[1] { "gotos" }));
		while (gotoEnumerator.MoveNext())
		{
			Hash gotoEntry = default(Hash);
			gotoEntry = (Hash)RuntimeServices.Coerce(gotoEnumerator.Current, typeof(Hash));
			if (gotoEntry.Contains("condition"))
			{
				if (GameStateManagerScript.instance.CheckCondition((string)RuntimeServices.Coerce(gotoEntry["condition"], typeof(string))))
				{
					LoadScene((string)RuntimeServices.Coerce(gotoEntry["sceneName"], typeof(string)));
					UnityRuntimeServices.Update(gotoEnumerator, gotoEntry);
					// break stops at the first jump taken, so later gotos of this scene are
					// ignored once the recursive call returns.
					break;
				}
			}
			else
			{
				LoadScene((string)RuntimeServices.Coerce(gotoEntry["sceneName"], typeof(string)));
				UnityRuntimeServices.Update(gotoEnumerator, gotoEntry);
				break;
			}
		}
	}

	/// <summary>
	/// Replaces each $[name] placeholder with the game variable's ToString(), and the lazy group
	/// stops at the first ']'. For example, "Hi $[rank]" with rank set to "Captain" gives "Hi
	/// Captain". Matches come from the original text, so a value containing $[...] is not expanded
	/// further, and a repeated placeholder is replaced everywhere on its first match.
	/// </summary>
	public virtual string InterpolateText(string rawText)
	{
		MatchCollection matches = default(MatchCollection);
		matches = Regex.Matches(rawText, "\\$\\[(.*?)\\]");
		if (matches.Count != 0)
		{
			System.Collections.IEnumerator matchEnumerator = default(System.Collections.IEnumerator);
			matchEnumerator = UnityRuntimeServices.GetEnumerator(matches);
			while (matchEnumerator.MoveNext())
			{
				Match match = default(Match);
				match = (Match)RuntimeServices.Coerce(matchEnumerator.Current, typeof(Match));
				string varName = default(string);
				varName = match.Groups[1].Value;
				UnityRuntimeServices.Update(matchEnumerator, match);
				string placeholder = default(string);
				placeholder = match.Value;
				UnityRuntimeServices.Update(matchEnumerator, match);
				string replacement = default(string);
				replacement = GameStateManagerScript.instance.GetGameVar(varName).ToString();
				rawText = rawText.Replace(placeholder, replacement);
			}
		}
		return rawText;
	}

	/// <summary>
	/// Available options show interpolated text. Unavailable ones keep spaces and punctuation but
	/// turn every word character into a dash, so "Go home" becomes "-- ----", without
	/// interpolation.
	/// </summary>
	public virtual string GetDisplayTextForOption(Hash optionObject)
	{
		string result = default(string);
		if (CheckOptionAvailability(optionObject))
		{
			result = InterpolateText((string)RuntimeServices.Coerce(optionObject["text"], typeof(string)));
		}
		else
		{
			Regex regex = default(Regex);
			regex = new Regex("\\w");
			result = regex.Replace((string)RuntimeServices.Coerce(optionObject["text"], typeof(string)), "-");
		}
		return result;
	}

	/// <summary>
	/// Available when the option has no condition key or the game state manager reports its
	/// condition as met.
	/// </summary>
	public virtual bool CheckOptionAvailability(object optionObject)
	{
		return !RuntimeServices.ToBool(RuntimeServices.Invoke(optionObject, "Contains", new object[1] { "condition" })) || GameStateManagerScript.instance.CheckCondition((string)RuntimeServices.Coerce(RuntimeServices.GetSlice(optionObject, string.Empty, new object[1] { "condition" }), typeof(string)));
	}
}
