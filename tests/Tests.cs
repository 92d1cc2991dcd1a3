/*
 * Plays the sample conversation through Example the way the console host does, and checks the GUI
 * lines, the camera, the game variables and the loaded level. Other tests check the cloud
 * emitters, CheckCondition, the XML parser, when clicks are ignored, the scene lookup error and
 * the box layout. Each test calls Example.Setup, which resets Host's statics. For this reason the
 * tests must not run in parallel.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its world in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// One frame runs before the commands so that Start has run on every component.
	/// </summary>
	private static Example Talk(params string[] commands)
	{
		Example scene = Example.Setup(Example.SampleFile);
		Host.Frame(0.1f);
		foreach (string command in commands)
		{
			scene.Command(command);
		}
		return scene;
	}

	private static string[] Texts()
	{
		// The first two GUI lines of a conversation are the Box and the Area; the rest are the
		// text and the numbered buttons.
		return Host.guiLines.Skip(2).ToArray();
	}

	[Fact]
	public void ConversationFliesToTheCharacterAndBackWhenItEnds()
	{
		Example scene = Talk("click");
		// After two seconds of frames, the camera has reached the character camera's world
		// position set in Setup.
		Assert.Equal("(3, 2, 4)", scene.mainCamera.transform.position.ToString());
		Assert.Equal(new[] { "Hello, traveller. I keep the balloon.", "[1] (more)" }, Texts());
		Assert.NotNull(GUI.skin.font);
		scene.Command("1");
		// Button 1 is "(more)" on the greeting and button 3 is "Goodbye" on the options page.
		scene.Command("3");
		Assert.Equal(new[] { "Safe travels, traveller.", "[1] (end conversation)" }, Texts());
		Assert.Contains("movement controls off", scene.Status());
		scene.Command("1");
		// Once the conversation ends, the character draws no GUI at all.
		Assert.Empty(Host.guiLines);
		Assert.StartsWith("camera (0, 5, -10), movement controls on", scene.Status());
	}

	[Fact]
	public void BranchingMasksHidesAndJumpsThroughAConditionalGoto()
	{
		Example scene = Talk("click", "1");
		// The first option is drawn masked as dashes; pressing it at 886 leaves the page
		// unchanged.
		string[] options = { "What brings you here?", "[1] --- -----", "[2] Can I travel?", "[3] Goodbye" };
		Assert.Equal(options, Texts());
		scene.Command("1");
		Assert.Equal(options, Texts());
		scene.Command("2");
		Assert.Equal("Where to, traveller?", Texts()[0]);
		// Asking to travel sets met to "true".
		Assert.Equal("true", GameStateManagerScript.instance.GetGameVar("met"));
		scene.Command("3");
		scene.Command("1");
		Assert.Equal("Safe travels, traveller.", Texts()[0]);
	}

	[Fact]
	public void TravelSetsTheMethodAndLoadsTheLevel()
	{
		// Each Talk call sets up a new scene, so the second run starts from empty variables and
		// level.
		Talk("click", "1", "2", "1", "1");
		Assert.Equal("balloon", GameStateManagerScript.instance.GetGameVar("travel_method"));
		Assert.Equal("Island", Application.loadedLevelName);
		Talk("click", "1", "2", "2", "1");
		Assert.Equal("meditation", GameStateManagerScript.instance.GetGameVar("travel_method"));
		Assert.Equal("Temple", Application.loadedLevelName);
		Assert.Empty(Host.guiLines);
	}

	[Fact]
	public void CloudsDriftFillTheSkyAndKeepComing()
	{
		Example scene = Example.Setup(Example.SampleFile);
		EllipsoidParticleEmitter[] emitters = scene.clouds.defaultClouds.Select(cloud => (EllipsoidParticleEmitter)cloud.gameObject.GetComponent(typeof(EllipsoidParticleEmitter))).ToArray();
		// One frame of a full second, so Start fills the sky and Update drifts the particles by
		// one second's velocity.
		Host.Frame(1f);
		Assert.All(emitters, emitter => Assert.Equal(scene.clouds.cloudVelocity, emitter.worldVelocity));
		// Together the two emitters hold 201 particles at first, all between 1000 and 1500 high.
		Assert.Equal(201, emitters.Sum(emitter => emitter.particles.Count));
		Assert.All(emitters.SelectMany(emitter => emitter.particles), particle => Assert.InRange(particle.y, 1000f, 1500f));
		// No cloud is aged much past 10 seconds, so none has drifted far out of the box.
		Assert.All(emitters.SelectMany(emitter => emitter.particles), particle => Assert.InRange(particle.x, -2200f, 7000f));
		Host.Frame(0.2f);
		Assert.Equal(201, emitters.Sum(emitter => emitter.particles.Count));
		Host.Frame(0.2f);
		// The count stays at 201 after the first 0.2 s frame and reaches 202 only after the second
		// one.
		Assert.Equal(202, emitters.Sum(emitter => emitter.particles.Count));
	}
}

public class RuleTests
{
	[Fact]
	public void ConditionsCompareSetAndUnsetVariables()
	{
		Example.Setup(Example.SampleFile);
		GameStateManagerScript state = GameStateManagerScript.instance;
		state.SetGameVar("gold", "5");
		state.SetGameVar("door", "false");
		// Spaces around the name and the value are trimmed, so " gold == 5 " compares "5" with
		// "5".
		Assert.True(state.CheckCondition(" gold == 5 "));
		Assert.False(state.CheckCondition("gold==6"));
		Assert.True(state.CheckCondition("gold != 6"));
		Assert.False(state.CheckCondition("gold!=5"));
		Assert.True(state.CheckCondition("gold"));
		Assert.False(state.CheckCondition("door"));
		Assert.False(state.CheckCondition("unset"));
		// An unset variable reads as "", so "unset==" compares "" with "" and holds.
		Assert.True(state.CheckCondition("unset=="));
		Assert.Equal(string.Empty, state.GetGameVar("unset"));
	}

	[Fact]
	public void ParserKeepsAttributesTextAndChildrenInOrder()
	{
		// The root is the document node, so the element a is the first entry of root["a"].
		XMLNode root = new XMLParser().Parse("<a x=\"1\">hi<b>one</b><c/><b/></a>");
		XMLNode a = (XMLNode)((ArrayList)root["a"])[0];
		ArrayList b = (ArrayList)a["b"];
		Assert.Equal("1", a["@x"]);
		// An attribute that is absent is simply missing from the hash table and reads as null.
		Assert.Null(a["@y"]);
		Assert.Equal("hi", a["_text"]);
		Assert.Equal(new object[] { "one", string.Empty }, b.Cast<XMLNode>().Select(node => node["_text"]));
		Assert.Single((ArrayList)a["c"]);
	}

	[Fact]
	public void ClickIsIgnoredAwayFromTheNodeAndDuringAConversation()
	{
		Example scene = Example.Setup(Example.SampleFile);
		Host.Frame(0.1f);
		CameraMovementNodeManagerScript cameraManager = (CameraMovementNodeManagerScript)scene.mainCamera.GetComponent(typeof(CameraMovementNodeManagerScript));
		GameObject node = cameraManager.activeMovementNode;
		// With the camera resting on another node, a click opens no conversation.
		cameraManager.activeMovementNode = new GameObject("Elsewhere");
		scene.Command("click");
		Assert.Empty(Host.guiLines);
		cameraManager.activeMovementNode = node;
		scene.Command("click");
		scene.Command("1");
		// A click during a conversation leaves the current page as it is.
		scene.Command("click");
		Assert.Equal("What brings you here?", Host.guiLines[2]);
	}

	[Fact]
	public void UnknownSceneThrows()
	{
		Example scene = Example.Setup(Example.SampleFile);
		Host.Frame(0.1f);
		CharacterScript character = (CharacterScript)scene.character.GetComponent(typeof(CharacterScript));
		Exception error = Assert.Throws<Exception>(() => character.LoadScene("nowhere"));
		Assert.Equal("No scene matches the name nowhere", error.Message);
	}

	[Fact]
	public void BoxIsLaidOutFromTheScreenSize()
	{
		Example scene = Example.Setup(Example.SampleFile);
		Host.Frame(0.1f);
		scene.Command("click");
		// At 1024 by 768, the area is 25.6 = 1024 × 0.025 in from the left, 460.8 = 768 × 0.6
		// down, 972.8 = 1024 × 0.95 wide and 307.2 = 768 × 0.4 high.
		Assert.Equal("Area (x:25.6, y:460.8, width:972.8, height:307.2)", Host.guiLines[1]);
		Screen.width = 1920;
		Screen.height = 1080;
		// An empty command just lets two seconds pass, so the GUI is drawn again at the new screen
		// size.
		scene.Command("");
		// At 1920 by 1080, the box fills the width from 756 = 1080 × 0.7 down, and the area is 192
		// = 1920 × 0.1 in and 1536 = 1920 × 0.8 wide.
		Assert.Equal(new[] { "Box (x:0, y:756, width:1920, height:324)", "Area (x:192, y:756, width:1536, height:324)" }, Host.guiLines.Take(2));
	}
}
