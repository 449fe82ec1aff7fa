/*
 * Tests how CoreBehaviour components pass CoreAction objects: to every component on their own
 * object, to one given object, to components exposed to the sender, and to all subscribers of an
 * ActionMediator found through ServiceLocator. Ear handles Ping on its own object, Town subscribes
 * to Ping through the mediator, Mouth only sends, and Caller sends at Start. Each test starts with
 * Stage.Reset, since the scene is static, and adds a ServiceProvider object when announcements
 * must reach a mediator.
 */
using System.Collections.Generic;
using Framework.Entities;
using Framework.Extensions;
using Framework.InteractionSystem;
using Framework.Sharing;
using UnityEngine;
using Xunit;

public class Ping : CoreAction { public Ping(CoreBehaviour sender) : base(sender) { } }
/// <summary>
/// LoudPing derives from Ping, so it checks that a Ping handler is not called for a subclass.
/// </summary>
public class LoudPing : Ping { public LoudPing(CoreBehaviour sender) : base(sender) { } }

public class Mouth : CoreBehaviour { }

public class Ear : CoreBehaviour
{
    public List<Actionlike> heard = new List<Actionlike>();
    /// <summary>
    /// Registered in InnerAwake, which has already run when AddComponent returns: the tests
    /// interact right afterwards, with no frame in between.
    /// </summary>
    protected override void InnerAwake() { AddActionHandler<Ping>(heard.Add); }
}

public class Town : CoreBehaviour
{
    public List<Actionlike> heard = new List<Actionlike>();
    public System.Action onHear;
    protected override void InnerAwake()
    {
        // The Town itself is the subscriber key that Unsubscribe<Ping> later takes; onHear lets a
        // test run code in the middle of a broadcast.
        AddGlobalActionHandler<Ping>(this, ping => { heard.Add(ping); if (onHear != null) onHear(); });
    }
}

/// Asks the listener to expose itself at Start, then speaks to it and announces to everyone.
public class Caller : CoreBehaviour
{
    protected override void InnerStart()
    {
        GameObject.Find("Listener").RequestExpose(this);
        Interact(new Ping(this));
        Announce(new Ping(this));
    }
}

public class ActionTests
{
    [Fact]
    public void ComponentsTalkThroughExposureAndTheMediatorWhenTheSceneStarts()
    {
        Stage.Reset();
        new GameObject("Services").AddComponent<ServiceProvider>();
        Ear listener = new GameObject("Listener").AddComponent<Ear>();
        Town town = new GameObject("Town").AddComponent<Town>();
        Caller caller = new GameObject("Caller").AddComponent<Caller>();

        // The frame runs pending Starts, so Caller's InnerStart sends both actions here.
        Stage.Frame();

        // Single on each list: the listener gets only the Interact, because Ear has no mediator
        // subscription, and the town gets only the Announce.
        Assert.Same(caller, Assert.Single(listener.heard).GetSender());
        Assert.Same(caller, Assert.Single(town.heard).GetSender());
    }

    [Fact]
    public void SelfReachesEveryComponentOfItsObjectAndDirectReachesTheGivenObject()
    {
        Stage.Reset();
        GameObject a = new GameObject("A");
        Ear first = a.AddComponent<Ear>(), second = a.AddComponent<Ear>();
        Ear other = new GameObject("B").AddComponent<Ear>();

        Assert.True(first.SelfInteract(new Ping(first)));
        // SelfInteract reaches both Ears on A and neither on B.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { first.heard.Count, second.heard.Count, other.heard.Count });

        Assert.True(first.DirectInteract(other.gameObject, new Ping(first)));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { first.heard.Count, second.heard.Count, other.heard.Count });
        // Returns false because no component on that object handles Ping.
        Assert.False(first.DirectInteract(new GameObject("Deaf"), new Ping(first)));
    }

    [Fact]
    public void ExposedReachesOnlyWhatWasExposedUntilCleared()
    {
        Stage.Reset();
        GameObject a = new GameObject("A");
        Mouth mouth = a.AddComponent<Mouth>();
        Ear sibling = a.AddComponent<Ear>();
        Ear other = new GameObject("B").AddComponent<Ear>();
        Stage.Frame();

        // The sibling, exposed to the mouth at Start, is left to SelfInteract.
        Assert.False(mouth.ExposedInteract(new Ping(mouth)));

        other.gameObject.RequestExpose(mouth);
        Assert.True(mouth.ExposedInteract(new Ping(mouth)));
        // Only B hears, so the sibling is not reached this way.
        Assert.Equal(new[] { 0, 1 }, new[] { sibling.heard.Count, other.heard.Count });

        // Interact goes to exposed receivers only when its own object handled nothing.
        Assert.True(mouth.Interact(new Ping(mouth)));
        // Mouth's own object handled the Ping through the sibling, so B's count stays at 1.
        Assert.Equal(new[] { 1, 1 }, new[] { sibling.heard.Count, other.heard.Count });

        mouth.ClearExposed(other);
        // The sibling is cleared too, as it was exposed at Start; only then does HasExposedAction
        // turn false.
        mouth.ClearExposed(sibling);
        Assert.False(mouth.ExposedInteract(new Ping(mouth)));
        Assert.False(mouth.HasExposedAction<Ping>());
    }

    [Fact]
    public void OnlyTheExactActionTypeIsHandled()
    {
        Stage.Reset();
        new GameObject("Services").AddComponent<ServiceProvider>();
        Mouth mouth = new GameObject("A").AddComponent<Mouth>();
        Ear ear = new GameObject("B").AddComponent<Ear>();
        Town town = new GameObject("Town").AddComponent<Town>();
        ear.gameObject.RequestExpose(mouth);

        // False on each route: nothing registered for Ping handles a LoudPing.
        Assert.False(ear.SelfInteract(new LoudPing(ear)));
        Assert.False(mouth.ExposedInteract(new LoudPing(mouth)));
        Assert.False(mouth.Announce(new LoudPing(mouth)));
        Assert.Empty(ear.heard);
        Assert.Empty(town.heard);
    }

    [Fact]
    public void AnnounceGoesThroughTheMediatorThatServiceProviderProvides()
    {
        Stage.Reset();
        // The locator is static and may still hold an earlier test's mediator, so it is reset
        // before checking that Announce fails with none provided.
        ServiceLocator<ActionMediator, NullActionMediator>.Provide(null);
        Mouth mouth = new GameObject("A").AddComponent<Mouth>();
        Assert.False(mouth.Announce(new Ping(mouth)));

        new GameObject("Services").AddComponent<ServiceProvider>();
        Town town = new GameObject("Town").AddComponent<Town>();
        Ear ear = new GameObject("B").AddComponent<Ear>();
        // A handler that brings in a new subscriber during the broadcast, as a new day's villager
        // does: the newcomer hears that broadcast too.
        Town late = null;
        // Creates the newcomer only on the town's first hearing, so each later broadcast adds
        // nobody.
        town.onHear = () => { if (late == null) late = new GameObject("Late").AddComponent<Town>(); };

        Assert.True(mouth.Announce(new Ping(mouth)));
        Assert.True(mouth.DirectInteract(ear.gameObject, new Ping(mouth), true));
        // Trace: Announce reaches town and late (1, 1); DirectInteract with true reaches ear (1)
        // and the subscribers again (2, 2).
        Assert.Equal(new[] { 2, 2, 1 }, new[] { town.heard.Count, late.heard.Count, ear.heard.Count });

        ServiceLocator<ActionMediator, NullActionMediator>.Get().Unsubscribe<Ping>(town);
        ServiceLocator<ActionMediator, NullActionMediator>.Get().Unsubscribe<Ping>(late);
        // With both subscribers gone, Announce reports false, as no handler took the Ping.
        Assert.False(mouth.Announce(new Ping(mouth)));
    }
}
