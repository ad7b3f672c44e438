/*
 * Plays windows through Scene.Open and Scene.Step and compares the text from Scene.Describe with
 * the expected lights or coin slots. The constructor clears the static saved config, so a test
 * never reads the saves of an earlier one.
 */
using URSECore;
using Xunit;

/// <summary>
/// Windows opened and played through the example's scene, as the start does; one class, so the tests
/// run one at a time over the framework's static state.
/// </summary>
public class MiniGameTests
{
	/// <summary>
	/// This is what Describe gives for a freshly opened Loc042, and the CoinHide slot holds no
	/// coin.
	/// </summary>
	const string StartLayout = "Coin1@Coin2 Coin2@Coin1 Coin3@Coin5 Coin4@Coin3 Coin5@Coin4";

	public MiniGameTests()
	{
		// xUnit creates a new instance for each test, so this runs before every test and clears
		// saves that a reopen would otherwise restore.
		MGActions.miniGamesConfig.Clear();
	}

	static MGActions Play(string window, params string[] steps)
	{
		MGActions actions = Scene.Open(window);
		foreach (string step in steps)
			actions = Scene.Step(actions, step);
		return actions;
	}

	[Fact]
	public void RightFourSwitchesSolveLoc041zoom2()
	{
		MGActions actions = Play("Loc041zoom2", "B2Copy", "B4Copy", "B8Copy", "B10Copy");
		Assert.Equal("B2 B4 B8 B10 SOLVED", Scene.Describe(actions));
	}

	[Fact]
	public void SwitchesToggleAndAWrongFourthDarkensAll()
	{
		// B1 is switched on and then off again, so only B3 stays lit.
		Assert.Equal("B3", Scene.Describe(Play("Loc041zoom2", "B1Copy", "B3Copy", "B1Copy")));
		// Three right switches followed by B9Copy leave no light on at all.
		Assert.Equal("", Scene.Describe(Play("Loc041zoom2", "B2Copy", "B4Copy", "B8Copy", "B9Copy")));
		// Clicking a light itself, rather than its Copy switch, lights nothing.
		Assert.Equal("", Scene.Describe(Play("Loc041zoom2", "B2")));
	}

	[Fact]
	public void OnlyACoinBesideTheEmptySlotMoves()
	{
		// Neither click moves a coin, and clicking the empty slot's marker does nothing either.
		Assert.Equal(StartLayout, Scene.Describe(Play("Loc042", "Coin2", "CoinHide")));
		Assert.Equal("Coin1@Coin2 Coin2@Coin1 Coin3@CoinHide Coin4@Coin3 Coin5@Coin4", Scene.Describe(Play("Loc042", "Coin3")));
	}

	[Fact]
	public void CoinsOnSlotsOfTheirTypeSolveLoc042()
	{
		MGActions actions = Play("Loc042", "Coin3", "Coin1", "Coin2", "Coin4", "Coin3", "Coin5", "Coin1", "Coin5");
		Assert.Equal("Coin1@Coin4 Coin2@Coin2 Coin3@Coin3 Coin4@Coin1 Coin5@Coin5 SOLVED", Scene.Describe(actions));
	}

	[Fact]
	public void ReopenRestoresTheSavedCoinsAndResetTheStart()
	{
		MGActions actions = Play("Loc042", "Coin3", "Coin1", "Coin2", "Coin4", "reopen");
		// After the reopen, the coins stand where the four moves left them, so the save made
		// during play was restored.
		Assert.Equal("Coin1@Coin5 Coin2@Coin2 Coin3@CoinHide Coin4@Coin1 Coin5@Coin4", Scene.Describe(actions));
		// A reset and then a reopen give the start layout again, because Reset saves the reset
		// state.
		Assert.Equal(StartLayout, Scene.Describe(Scene.Step(Scene.Step(actions, "reset"), "reopen")));
	}

	[Fact]
	public void SkipPutsEveryCoinOnItsTypeAndSolves()
	{
		// Skipping from a partly moved layout still puts every coin on the slot of its own number.
		MGActions actions = Play("Loc042", "Coin3", "skip");
		Assert.Equal("Coin1@Coin1 Coin2@Coin2 Coin3@Coin3 Coin4@Coin4 Coin5@Coin5 SOLVED", Scene.Describe(actions));
	}
}
