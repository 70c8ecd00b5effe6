/*
 * Checks the game scripts' behaviour by building a fresh Host for each scenario and feeding it
 * input lines. Assertions read the Host's object list, the static Application state, and
 * transforms and Animator states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Input and Application are static, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives src/'s scripts through example/'s host, as the start command does, and checks what they computed.
/// </summary>
public class GameTests {
	/// <summary>
	/// The leading space lets Split turn "char2" plus these fields into separate arguments, and
	/// each field is set only on a script that declares it.
	/// </summary>
	const string Fields = " speed=4 jspeed=8 gravity=20";

	/// <summary>
	/// Each string is one Run call, so "" is one frame with nothing held.
	/// </summary>
	static Host Play (string args, params string[] lines) {
		Host host = new Host(args.Split(' '));
		foreach (string line in lines) {
			host.Run(line);
		}
		return host;
	}

	/// <summary>
	/// Returns null once the object has left the scene, for example after a level load.
	/// </summary>
	static GameObject Find (Host host, string name) {
		return host.objects.Find(o => o.name == name);
	}

	[Theory]
	[InlineData("start", "mains")]
	[InlineData("credits", "credits")]
	[InlineData("ctos", "start")]
	public void TitleButtonsLoadTheirScene (string script, string scene) {
		// Clicking the script's own object loads the scene, and nothing is kept, so the scene ends
		// empty.
		Host host = Play(script, "click=" + script);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Empty(host.objects);
	}

	[Fact]
	public void EndButtonQuits () {
		// A bare click names no object, so quit stays false. The second Host resets quitRequested
		// before clicking end.
		Play("end", "click");
		Assert.False(Application.quitRequested);
		Play("end", "click=end");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MenuOpensLevelOneAndKeptSkipButtonSkips () {
		// fakebutton survives the load and goes on working in the next scenes.
		Host host = Play("menu fakebutton", "click=menu");
		Assert.Equal("level1scale", Application.loadedLevelName);
		Assert.Equal(new[] { "fakebutton" }, host.objects.Select(o => o.name));
		host.Run("click=fakebutton");
		Assert.Equal("level2trans", Application.loadedLevelName);
		host.Run("click=fakebutton");
		Assert.Equal("level3password", Application.loadedLevelName);
	}

	[Fact]
	public void KnockOpensOnTheSecondClickAlone () {
		Host host = Play("knock", "click=knock");
		GameObject darwaza = Find(host, "darwaza");
		Assert.False(darwaza.destroyed);
		host.Run("click=knock");
		Assert.True(darwaza.destroyed);
		// After the flag is reset by hand, a third click must not destroy the object again.
		darwaza.destroyed = false;
		host.Run("click=knock");
		Assert.False(darwaza.destroyed);
	}

	[Fact]
	public void TeleMovesTowardTheClickAndStops () {
		// From the origin toward (3,2), the one-frame step is 0.03 long, with x:y = 3:2. 200 more
		// frames cover 6 units, well past the distance of about 3.61, and MoveTowards ends exactly
		// on the target.
		Host host = Play("tele", "click at=3,2");
		Transform tele = Find(host, "tele").transform;
		Vector3 step = tele.position;
		Assert.Equal(0.03f, (float)System.Math.Sqrt(step.x * step.x + step.y * step.y), 4);
		Assert.Equal(step.x * 2, step.y * 3, 4);
		host.Run("x200");
		Assert.Equal((3f, 2f), (tele.position.x, tele.position.y));
	}

	[Theory]
	[InlineData("character", "level3password", "", true)]
	[InlineData("char2", "level2trans", "ss", true)]
	[InlineData("char3", "level4hiddenb", "", false)]
	[InlineData("char4", "level5hiddenb2", "", false)]
	[InlineData("char5", "level6friction", "", false)]
	[InlineData("char6", "level7newcontrols", "", true)]
	[InlineData("char7", "level8knock", "", true)]
	[InlineData("char8", "level9gravity", "", true)]
	[InlineData("char9", "level10invis", "", true)]
	[InlineData("char10", "level11tele", "", true)]
	[InlineData("char11", "end", "ss", true)]
	public void ControllerExitsRespawnAndRestart (string controller, string next, string kept, bool spaceRestarts) {
		// With space, the controller is expected gone only where spaceRestarts is true.
		Host host = Play(controller + Fields, "", "touch=pad/Finish");
		Assert.NotNull(Find(host, controller));
		host.Run("space touch=pad/Finish");
		Assert.Equal(spaceRestarts, Find(host, controller) == null);

		host = Play(controller + Fields, "", "touch=spikes/Respawn");
		Assert.Null(Find(host, controller));
		Assert.Equal("start", Application.loadedLevelName);

		// kept lists the names left after the load, for example "ss".
		host = Play(controller + Fields, "", "touch=end");
		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal(kept, string.Join(",", host.objects.Select(o => o.name)));
	}

	[Theory]
	[InlineData("character", 1)]
	[InlineData("char2", 1)]
	[InlineData("char3", 1)]
	[InlineData("char4", 1)]
	[InlineData("char5", 1)]
	[InlineData("char6", -1)]
	[InlineData("char7", 1)]
	[InlineData("char8", 1)]
	[InlineData("char9", 1)]
	[InlineData("char10", 1)]
	[InlineData("char11", 1)]
	public void ControllerRunsIdlesAndJumps (string controller, int direction) {
		Host host = Play(controller + Fields, "", "");
		Transform player = Find(host, controller).transform;
		Animator animator = player.GetComponent<Animator>();
		Assert.Equal("player_idle", animator.state);
		host.Run("left");
		Assert.Equal("left", animator.state);
		// direction -1 marks char6, for which left moves right.
		Assert.Equal(-0.1f * direction, player.position.x, 3);
		host.Run("");
		Assert.Equal("player_idle", animator.state);
		host.Run("right");
		Assert.Equal("player_right", animator.state);
		Assert.Equal(0f, player.position.x, 3);
		// With both keys held the axis is 0, so x stays at 0.
		host.Run("left right");
		Assert.Equal("left", animator.state);
		Assert.Equal(0f, player.position.x, 3);
		host.Run("");
		host.Run("up");
		host.Run("x5");
		Assert.True(player.position.y > 0.05f);
		// This second up comes while the player is in the air, and the 60 frames that follow end
		// on the floor at height 0.
		host.Run("up");
		host.Run("x60");
		Assert.Equal(0f, player.position.y);
	}

	[Fact]
	public void JumpOnlyFromTheGround () {
		Host host = Play("char2" + Fields, "", "up", "x10");
		Transform player = Find(host, "char2").transform;
		Assert.True(player.position.y > 1);
		host.Run("up");
		host.Run("x30");
		Assert.Equal(0f, player.position.y);
	}

	[Fact]
	public void RisingDoorsStopOnceTdoorStandsAtPointThree () {
		Host host = Play("character" + Fields, "", "touch=pad/Finish x2");
		Transform door = Find(host, "door").transform;
		Transform tdoor = Find(host, "tdoor").transform;
		// The door rises 0.1 a frame while pad is touched: 0.2 after 2 frames, and still 0.3 after
		// 5 more.
		Assert.Equal(0.2f, tdoor.position.y, 4);
		host.Run("touch=pad/Finish x5");
		Assert.Equal(0.3f, tdoor.position.y, 4);
		Assert.Equal(0.3f, door.position.y, 4);
	}

	[Theory]
	[InlineData("char2")]
	[InlineData("char6")]
	[InlineData("char7")]
	[InlineData("char9")]
	[InlineData("char10")]
	public void ShrinkingDoorIsDestroyedAtZeroAndLeftAlone (string controller) {
		// After 50 touching frames the height is 0.02, and one more destroys the door. The test
		// keeps its reference, so it can still read the scale after the Host drops the door.
		Host host = Play(controller + Fields, "", "touch=pad/Finish x50");
		GameObject door = Find(host, "door");
		Assert.False(door.destroyed);
		Assert.Equal(0.02f, door.transform.localScale.y, 4);
		host.Run("touch=pad/Finish");
		Assert.True(door.destroyed);
		float height = door.transform.localScale.y;
		host.Run("touch=pad/Finish x3");
		Assert.Equal(height, door.transform.localScale.y);
	}

	[Fact]
	public void PasswordTypedOnFinishOpensTheDoor () {
		// "button" typed without the touch does not count. The two halves typed in two touching
		// frames do.
		Host host = Play("char3" + Fields, "", "type=button", "touch=pad/Finish type=but");
		GameObject door = Find(host, "door");
		Assert.False(door.destroyed);
		host.Run("touch=pad/Finish type=ton");
		Assert.True(door.destroyed);
	}

	[Theory]
	[InlineData("char4")]
	[InlineData("char5")]
	public void HiddenButtonOpensTheDoor (string controller) {
		Host host = Play(controller + Fields, "", "touch=pad/Finish");
		GameObject door = Find(host, "door");
		Assert.False(door.destroyed);
		host.Run("touch=hbutton");
		Assert.True(door.destroyed);
	}

	[Fact]
	public void ReversedControlsOnTheGroundOnly () {
		// up and right together launch with reversed controls, while right in the air moves
		// forward.
		Host host = Play("char6" + Fields, "", "up right");
		Transform player = Find(host, "char6").transform;
		float x = player.position.x;
		Assert.True(x < 0);
		host.Run("right x5");
		Assert.True(player.position.x > x);
	}

	[Fact]
	public void GravityFlipsWithUpAndBack () {
		Host host = Play("char9" + Fields, "", "up", "x60");
		Transform player = Find(host, "char9").transform;
		Assert.True(player.position.y > 10);
		host.Run("up");
		host.Run("x200");
		Assert.Equal(0f, player.position.y);
	}
}
