/*
 * Tests the hierarchical state machine: states nest under a superstate, several initial substates
 * form parallel regions, and transitions are keyed by Spark type with an optional condition. The
 * constructor builds main, holding ground (stand, walk) and air (jump, fall), which start at
 * ground, stand and fall. Each state logs "+name" on entering, "~name" on update and "-name" on
 * exit, and Log returns and clears that record. xUnit creates a new instance for each test, so
 * each one starts with a fresh machine and an empty log.
 */
using System.Collections.Generic;
using System.Linq;
using Framework.PlasmaStateSystem;
using Xunit;

public class StateMachineTests
{
    class Hop : Spark { }
    class Drop : Spark { }
    /// <summary>
    /// BigDrop derives from Drop, showing that a Drop transition does not match a BigDrop.
    /// </summary>
    class BigDrop : Drop { }
    class Land : Spark { }

    readonly List<string> log = new List<string>();
    readonly State main, ground, stand, walk, air, jump, fall;
    readonly StateMachine machine = new StateMachine();

    public StateMachineTests()
    {
        main = S("main");
        ground = S("ground", main); stand = S("stand", ground); walk = S("walk", ground);
        air = S("air", main); jump = S("jump", air); fall = S("fall", air);
        ground.SetInitialStates(stand);
        air.SetInitialStates(fall);
        main.SetInitialStates(ground);
    }

    State S(string name, State superstate = null)
    {
        return new State(name, entryNode: superstate, enterAction: () => log.Add("+" + name),
            updateAction: () => log.Add("~" + name), exitAction: () => log.Add("-" + name));
    }

    string Log() { string text = string.Join(" ", log); log.Clear(); return text; }
    /// <summary>
    /// A state's ToString gives its name, as the assertions on "stand,calm" show.
    /// </summary>
    static string Names(Statelike[] states) { return string.Join(",", states.Select(s => s.ToString())); }

    [Fact]
    public void InitialStatesEnterDownToParallelLeavesAndUpdateOutermostFirst()
    {
        State mood = S("mood", main), calm = S("calm", mood);
        mood.SetInitialStates(calm);
        // This replaces the constructor's single initial state, making mood a second region beside
        // ground.
        main.SetInitialStates(ground, mood);

        machine.SetInitialState(main);
        // Entry goes depth-first, one region down to its leaf before the next.
        Assert.Equal("+main +ground +stand +mood +calm", Log());
        // GetState lists only leaves, while HasState is also true for their superstates.
        Assert.Equal("stand,calm", Names(machine.GetState()));
        Assert.True(machine.HasState(ground) && machine.HasState(main) && machine.HasState(calm));
        Assert.False(machine.HasState(air));

        machine.Update();
        Assert.Equal("~main ~ground ~stand ~mood ~calm", Log());
    }

    [Fact]
    public void NestedTransitionsLeaveUpToTheCommonSuperstateAndEnterDownToLeaves()
    {
        State mood = S("mood", main), calm = S("calm", mood), sad = S("sad", mood);
        State glad = S("glad", calm), warm = S("warm", calm);
        calm.SetInitialStates(glad, warm);
        mood.SetInitialStates(calm);
        main.SetInitialStates(ground, mood);
        stand.SetTransition<Hop>(walk);
        ground.SetTransition<Hop>(air);
        ground.SetTransition<Drop>(air);
        fall.SetTransition<Land>(ground);
        calm.SetTransition<Land>(sad);
        calm.SetTransition<BigDrop>(calm);
        machine.SetInitialState(main);
        Log();

        machine.Ignite(new Hop());
        // Siblings under ground: only stand exits, and ground stays entered.
        Assert.Equal("-stand +walk", Log());
        machine.Ignite(new Drop());
        // Walk has no Drop transition, so ground's applies: exits run up to main, then air enters
        // its initial fall.
        Assert.Equal("-walk -ground +air +fall", Log());
        // Re-entered by glad's transition, warm does not fire the spark again.
        machine.Ignite(new BigDrop());
        // Exits run innermost first, in reverse of entry order; calm is then entered again down to
        // both leaves, and the ground region is untouched.
        Assert.Equal("-warm -glad -calm +calm +glad +warm", Log());

        // Every leaf fires the spark: both regions move, and calm, handling it for two leaves,
        // is left once.
        machine.Ignite(new Land());
        // Sorted, since the order between regions is not fixed: fall's Land enters ground, then
        // stand; calm's Land enters sad.
        Assert.Equal(new[] { "+ground", "+sad", "+stand", "-air", "-calm", "-fall", "-glad", "-warm" },
            log.OrderBy(entry => entry, System.StringComparer.Ordinal));
        Assert.True(machine.HasState(stand) && machine.HasState(sad));
        Assert.Equal(2, machine.GetState().Length);
    }

    [Fact]
    public void ConditionsAreAskedAtEachSparkAndAFailingOneLeavesItToASuperstate()
    {
        bool open = false;
        stand.SetTransition<Hop>(walk, () => open);
        ground.SetTransition<Hop>(air);
        fall.SetTransition<Land>(ground);
        machine.SetInitialState(main);

        machine.Ignite(new Hop());
        // The condition was false, so ground's Hop transition applied instead.
        Assert.Equal("fall", Names(machine.GetState()));
        machine.Ignite(new Land());
        open = true;
        machine.Ignite(new Hop());
        Assert.Equal("walk", Names(machine.GetState()));
    }

    [Fact]
    public void ATransitionToTheCurrentStateOrASuperstateReentersIt()
    {
        // Targeting jump enters it directly instead of air's initial fall.
        ground.SetTransition<Hop>(jump);
        jump.SetTransition<Hop>(jump);
        jump.SetTransition<Land>(air);
        main.SetTransition<Drop>(stand);
        machine.SetInitialState(main);
        machine.Ignite(new Hop());
        Log();

        machine.Ignite(new Hop());
        Assert.Equal("-jump +jump", Log());
        machine.Ignite(new Land());
        // The target is a superstate, so air is left and re-entered, then its initial fall is
        // entered.
        Assert.Equal("-jump -air +air +fall", Log());
        // Set on the outermost state, it takes any leaf out.
        machine.Ignite(new Drop());
        Assert.Equal("stand", Names(machine.GetState()));
        Assert.Contains("-air", log);
    }

    [Fact]
    public void ASparkNothingHandlesChangesNothing()
    {
        stand.SetTransition<Drop>(walk);
        machine.SetInitialState(main);
        Log();

        machine.Ignite(new Hop());
        machine.Ignite(new BigDrop());
        Assert.Equal("", Log());
        // Stand's Drop transition ignored the BigDrop, so the state stays at stand.
        Assert.Equal("stand", Names(machine.GetState()));
    }
}
