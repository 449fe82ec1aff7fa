/*
 * Plays the "village" scene through scripted commands and checks walking, labels, pickups,
 * crafting, dialogue, the day cycle, fades, the journal, watchers, death and the Maro storyline.
 * Walk turns unit offsets into frame counts, Village loads the scene and runs its steps, Then
 * flattens a mix of single commands and Walk arrays, and Until steps one frame at a time until a
 * condition holds. The static properties look state up by object name each time they are read, so
 * they follow objects that change during a test. Outputs gather logged and displayed text such as
 * "[HerbText] x1", which the tests search.
 */
using System;
using System.Linq;
using Framework.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Tests.Play;

namespace Tests
{
    /// <summary>
    /// The village played through the start, as README's table places it: Bed (-6, 0), Table (6, 0),
    /// Herbs (0, 6), Feathers (4, 6), Gems (8, 6), Papa (-4, 6), Ivy (-8, 6), Traveller (0, -6), the
    /// watchers' spawners from (0, -20), the Well (0, 12), the Door (-12, 0), the Platform (15, -10).
    /// </summary>
    public class VillageTests
    {
        /// <summary>
        /// Walks dx east, then dz north, at 5 units a second (10 frames a unit), and lets the player settle.
        /// </summary>
        static string[] Walk(int dx, int dz)
        {
            // Walk(-4, 6) holds Horizontal -1 for 40 frames, then Vertical 1 for 60, then rests 15
            // frames; a zero offset gives "axis … 0" and "frames 0", so that leg does nothing.
            return new[] { "axis Horizontal " + Math.Sign(dx), "frames " + Math.Abs(dx) * 10, "axis Horizontal 0",
                "axis Vertical " + Math.Sign(dz), "frames " + Math.Abs(dz) * 10, "axis Vertical 0", "frames 15" };
        }

        static string Village(params object[] steps)
        {
            // Only the output of the steps is returned, not that of loading the scene.
            Play.Scene("village");
            return Then(steps);
        }

        static string Then(params object[] steps)
        {
            // A step is either a string[] from Walk, which is spliced in, or a single command
            // string; any other object makes the cast throw InvalidCastException.
            return Play.Commands(steps.SelectMany(step => step as string[] ?? new[] { (string)step }).ToArray());
        }

        /// <summary>
        /// Runs frames until done holds, at most max of them.
        /// </summary>
        static string Until(Func<bool> done, int max)
        {
            string shown = "";
            // Stops at the first frame where done holds, so the output covers only the frames that
            // ran; the assertion fails the test if max frames pass without reaching it.
            for (int i = 0; i < max && !done(); i++)
            {
                shown += Play.Commands("frames 1");
            }
            Assert.True(done());
            return shown;
        }

        static AlchemistBag Bag { get { return Get<AlchemistBag>("Player"); } }
        static Health PlayerHealth { get { return Get<Health>("Player"); } }
        static Vector3 PlayerAt { get { return GameObject.Find("Player").transform.position; } }
        static int Day { get { return Get<DayDirector>("DayDirector").dayNumber; } }
        /// <summary>
        /// The alpha of the full-screen fade image: near 1 is black, near 0 is clear.
        /// </summary>
        static float Fade { get { return Get<Image>("FadeDisplay").color.a; } }
        static bool Corrected { get { return Get<ColorCorrectionCurves>("Main Camera").enabled; } }
        /// <summary>
        /// Concatenates every entry on every page, so a phrase is found on whichever page it
        /// landed.
        /// </summary>
        static string JournalText { get { return string.Concat(Get<Journal>("Journal").pages.SelectMany(page => page)); } }
        static WatcherLogic[] Watchers { get { return UnityEngine.Object.FindObjectsOfType<WatcherLogic>(); } }

        static string[] Labels()
        {
            // Reads only name labels, which are told apart by their parent object named
            // LabelUI(Clone).
            return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent.name == "LabelUI(Clone)").Select(t => t.text).ToArray();
        }

        // ---- What the village does ----

        [Fact]
        public void TheAxesWalkThePlayerAndTheSpriteFacesTheWay()
        {
            // Thirty frames at 10 frames a unit are about 3 units north.
            Village("axis Vertical 1", "frames 30");
            Animator animator = Get<Animator>("Visual");
            Assert.InRange(PlayerAt.z, 2f, 3f);
            Assert.InRange(animator.GetFloat("Speed"), 0.9f, 1.1f);
            Assert.Equal(1f, animator.GetFloat("VerticalDirection"));
            // The inspect output lists the animator floats, and the "0.9" prefix matches any speed
            // that starts with 0.9.
            Assert.Contains("rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)\n  Animator\n    floats = [[VerticalDirection, 1], [Speed, 0.9", Then("inspect Visual"));

            Then("axis Vertical 0", "axis Horizontal -1", "frames 20");
            Assert.True(PlayerAt.x < -1f);
            // Walking west mirrors the sprite by setting its x scale to -1.
            Assert.Equal(-1f, GameObject.Find("Visual").transform.localScale.x);

            Then("axis Horizontal 0", "frames 30");
            Assert.True(animator.GetFloat("Speed") < 0.05f);
        }

        [Fact]
        public void TheNearestThingShowsItsNameAndEUsesIt()
        {
            // Standing at (0, 6) puts the Herbs nearest, so only their name label shows; four
            // units east, the Feathers are nearest instead.
            Assert.Contains("[Text] Crimson Herbs", Village(Walk(0, 6)));
            Assert.Equal(new[] { "Crimson Herbs" }, Labels());

            Then(Walk(4, 0));
            Assert.Equal(new[] { "Smoky Feather" }, Labels());
            Assert.Contains("[FeatherText] x1", Then("key E", "frames 1"));
        }

        [Fact]
        public void HerbsFeathersAndGemsGoIntoTheBagAndThePickupsHide()
        {
            // The route goes from Herbs at (0, 6) to Feathers at (4, 6) to Gems at (8, 6),
            // pressing E at each one.
            string shown = Village(Walk(0, 6), "key E", Walk(4, 0), "key E", Walk(4, 0), "key E", "frames 1");
            Assert.Contains("[HerbText] x1", shown);
            Assert.Contains("[FeatherText] x1", shown);
            Assert.Contains("[GemText] x1", shown);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { Bag.medHerbsCount, Bag.invDropCount, Bag.destroyDustCount });
            Assert.Empty(Labels());
            // Used pickups are hidden by moving them to y = -100, not destroyed, so Find still
            // finds them.
            Assert.Equal(-100f, GameObject.Find("Herbs").transform.position.y);
        }

        [Fact]
        public void TheTableTurnsPapasHerbsIntoMedicine()
        {
            // Papa at (-4, 6) gives the herbs, and Walk(10, -6) then reaches the Table at (6, 0).
            string shown = Village(Walk(-4, 6), "key E", Walk(10, -6), "key E", "frames 1");
            Assert.Contains("Three crimson herbs make a bowl of medicine.", shown);
            Assert.Contains("I managed to craft the following: 1 bowl(s) of medicine.", shown);
            Assert.Contains("[MedicineCount] x1", shown);
            // Three herbs make one bowl of medicine, so all of Papa's herbs are used up.
            Assert.Equal(0, Bag.medHerbsCount);
        }

        [Fact]
        public void PapaGivesHerbsAndTheDaysLineWhichHidesAfterFiveSeconds()
        {
            string shown = Village(Walk(-4, 6), "key E", "frames 1");
            Assert.Contains("Papa responds. You are talking to them.", shown);
            Assert.Contains("[Text] Papa: Morning, alchemist. Take these herbs for your guest.", shown);
            Assert.Equal(3, Bag.medHerbsCount);
            Assert.NotNull(GameObject.Find("DialogUI(Clone)"));

            // At 50 frames a second, 250 frames are the five seconds after which the dialog
            // closes.
            Then("frames 250");
            Assert.Null(GameObject.Find("DialogUI(Clone)"));
        }

        [Fact]
        public void ATreatmentTakesThreeMedicineFreezesFadesAndEndsTheDay()
        {
            Village();
            // Four medicine means one is left after a three-portion treatment.
            Bag.medicineCount = 4;
            // Horizontal is held during the treatment, yet x stays near 0 because the player is
            // frozen.
            string shown = Then(Walk(0, -6), "frames 40", "key E", "axis Horizontal 1", "frames 75");
            Assert.Contains("I carefully fed the traveller 3 portions of the medicine", shown);
            Assert.Equal(1, Bag.medicineCount);
            Assert.InRange(PlayerAt.x, -0.2f, 0.2f);
            Assert.InRange(Fade, 0.4f, 0.6f);

            // A hundred frames later the day has ended, threat is 2 and the player is free to
            // move, but the Traveller needs more treatments.
            Assert.Contains("1 day(s) have passed", Then("frames 100"));
            Assert.Equal(2, Get<WatcherSpawnerDirector>("WatcherSpawnerDirector").threatLevel);
            Assert.True(PlayerAt.x > 0.5f);
            Assert.NotNull(GameObject.Find("Traveller"));

            // A new day during the last treatment's fade: the player is freed all the same, and Maro comes.
            Get<TravellerResponsive>("Traveller").healCountReq = 2;
            Bag.medicineCount = 3;
            Then("axis Horizontal 0", "key N", Walk(0, -6), "frames 40", "key E", "frames 20", "key N", "frames 200", "axis Horizontal 1", "frames 20");
            Assert.True(PlayerAt.x > 0.5f);
            Assert.Null(GameObject.Find("Traveller"));
            Assert.NotNull(GameObject.Find("Maro(Clone)"));
        }

        [Fact]
        public void TheBedFreezesFadesEndsTheDayAndUnfreezes()
        {
            // Walk(-6, 0) reaches the Bed; holding east afterwards leaves x near -6 because the
            // bed freezes the player.
            Village(Walk(-6, 0), "frames 100", "key E", "axis Horizontal 1", "frames 100");
            Assert.Equal(1, Day);
            Assert.InRange(PlayerAt.x, -6.3f, -5.7f);
            Assert.True(Fade > 0.6f);

            // The new day fades out over 2 s from black.
            Until(() => Day == 2, 60);
            Then("frames 50");
            Assert.InRange(Fade, 0.4f, 0.6f);
            Assert.True(PlayerAt.x > 0.5f);
        }

        [Fact]
        public void NEndsTheDayAndTheMarkedVillagerIsGoneTheNextDay()
        {
            Village(Walk(-4, 6));
            Bag.destroyCount = 1;
            // The shard marks Papa, and N ends the day, so Papa is gone and Ivy switches to her
            // dialog file for that case.
            string shown = Then("click Player UseDestroy", "key N", "frames 1");
            Assert.Contains("1 day(s) have passed since the traveller arrived.", shown);
            Assert.Contains("Low threat.", shown);
            Assert.Equal(2, Day);
            Assert.True(Fade > 0.95f);
            Assert.Null(GameObject.Find("Papa"));
            Assert.Equal("IvyNoPapaDialogs", Get<PersonResponsive>("Ivy").dialogFile);

            Then("frames 100");
            // The new day starts black and is clear 100 frames (2 s) later.
            Assert.True(Fade < 0.05f);
        }

        [Fact]
        public void JTogglesTheJournalAndTheWellWritesFromDayTwoOnce()
        {
            // The journal starts out shown, so the first J hides it and the second shows it again.
            Village("key J");
            Assert.Null(GameObject.Find("JournalDisplay"));
            Then("key J");
            Assert.NotNull(GameObject.Find("JournalDisplay"));

            // Walk(0, 11) stops beside the Well at (0, 12); on day 1 it writes nothing.
            Assert.DoesNotContain("watching eye", Then(Walk(0, 11)));
            // On day 2 the Well writes its entry once and removes itself; "Entry 3" follows the
            // earlier entries.
            string shown = Then("key N", Walk(0, 11));
            Assert.Contains("Entry 3\nSomeone has scratched a watching eye into the stones of the old well.", shown);
            Assert.Null(GameObject.Find("Well"));

            // A destroyed journal hears no more entries.
            Journal journal = Get<Journal>("Journal");
            int entries = journal.pages.Sum(page => page.Count);
            // After the journal is destroyed, a new day adds nothing to its pages.
            UnityEngine.Object.Destroy(journal.gameObject);
            Then("frames 1", "key N");
            Assert.Equal(entries, journal.pages.Sum(page => page.Count));
        }

        [Fact]
        public void TheScreenShowsCountsFadesInAndShakesWhenHurt()
        {
            // The counters start at x0, and the screen starts black and is clear once the walk
            // toward the watchers' spawners ends.
            Assert.Contains("[MedicineCount] x0\n[ShadowCount] x0\n[DestroyCount] x0\n[HerbText] x0", Village("frames 1"));
            Assert.True(Fade > 0.95f);
            Then(Walk(0, -12));
            Assert.True(Fade < 0.05f);

            Transform camera = GameObject.Find("Main Camera").transform;
            Vector3 place = camera.localPosition;
            // The first hit from a watcher shakes the camera, and 30 frames later it is back at
            // its place.
            Until(() => PlayerHealth.health < 100, 150);
            Assert.NotEqual(place, camera.localPosition);
            Then("frames 30");
            Assert.Equal(place, camera.localPosition);
        }

        [Fact]
        public void AHurtPlayerIsHealedByMedicineAndRevivedOnANewDay()
        {
            Village();
            Bag.medicineCount = 1;
            Then(Walk(0, -12));
            Until(() => PlayerHealth.health < 100, 150);
            Then("frames 5");
            // After the hits the player is at 25 health.
            Assert.Equal(25, PlayerHealth.health);

            // With one medicine, only the first click heals, adding 50 for 75.
            Then("click Player UseMedicine", "click Player UseMedicine");
            Assert.Equal(75, PlayerHealth.health);
            Assert.Equal(0, Bag.medicineCount);

            // A new day restores full health and puts the player back at (0, 1, 0).
            Then("key N");
            Assert.Equal(100, PlayerHealth.health);
            Assert.Equal(new Vector3(0, 1, 0), PlayerAt);
        }

        [Fact]
        public void ACloakingPotionHidesThePlayerFromTheWatchersForFiveSeconds()
        {
            Village();
            Bag.invisibilityCount = 1;
            // The potion sets stealth and sprite alpha to 0.1 and turns on color correction.
            Then("click Player StartShadow");
            Assert.Equal(0.1f, (float)Get<ActorClassifier>("Player").stealth, 3);
            Assert.Equal(0.1f, Get<SpriteRenderer>("Visual").color.a);
            Assert.True(Corrected);

            // The walk plus 100 frames is 235 frames, still inside the 250 frames of five seconds,
            // so no watcher targets the player; 30 more frames pass the limit and everything
            // returns to normal.
            Then(Walk(0, -12), "frames 100");
            Assert.Equal(100, PlayerHealth.health);
            Assert.Null(Watchers.Single().target);
            Assert.Equal(0, Bag.invisibilityCount);

            Then("frames 30");
            Assert.Equal(1f, (float)Get<ActorClassifier>("Player").stealth);
            Assert.Equal(1f, Get<SpriteRenderer>("Visual").color.a);
            Assert.False(Corrected);
        }

        [Fact]
        public void ADeathShardMarksTheNearestVillagerOnceADay()
        {
            Village(Walk(-4, 6));
            Bag.destroyCount = 2;
            // Of two clicks, only one shard is spent, because only one mark can be made a day.
            Assert.Contains("Papa will not wake up tomorrow.", Then("click Player UseDestroy", "click Player UseDestroy", "frames 1"));
            Assert.Equal(1, Bag.destroyCount);
            Transform mark = GameObject.Find("Mark(Clone)").transform;
            Assert.Equal("Papa", mark.parent.name);

            Then("frames 18");
            // Eighteen frames after it appears, the mark's y angle reads 95 degrees.
            Assert.Equal(90f + 5f, mark.eulerAngles.y, 1);
        }

        [Fact]
        public void AWatcherSpotsThePlayerKeepsItsDistanceFiresAndLosesItUnseen()
        {
            Village(Walk(0, -12));
            WatcherLogic watcher = Watchers.Single();
            // The watcher spawned near (0, 1.5, -20) has moved and settled at about height 1.
            Assert.InRange(watcher.transform.position.y, 0.9f, 1.1f);
            Assert.NotEqual(new Vector3(0, 1.5f, -20), watcher.transform.position);

            Until(() => PlayerHealth.health < 100, 150);
            Assert.Equal("Player", watcher.target.name);
            // Being hit by a watcher leaves one mark on the player.
            Assert.Equal(1, Get<AlchemistDestroyAbility>("Player").marks);
            Then("frames 30");
            // The watcher holds 4.5 to 5 units from the player and faces it within 50 degrees.
            Assert.InRange(Vector3.Distance(watcher.transform.position, PlayerAt), 4.5f, 5f);
            Assert.True(Vector3.Angle(watcher.transform.forward, PlayerAt - watcher.transform.position) < 50);

            Bag.invisibilityCount = 1;
            // Ninety frames into the cloak the marks are cleared, but the watcher keeps its target
            // until 20 frames later.
            Then("click Player StartShadow", "frames 90");
            Assert.Equal(0, Get<AlchemistDestroyAbility>("Player").marks);
            Assert.NotNull(watcher.target);
            Then("frames 20");
            Assert.Null(watcher.target);
        }

        [Fact]
        public void TheDoorMovesThePlayerAndThePlatformLoopsItsWaypoints()
        {
            Village();
            Transform platform = GameObject.Find("Platform").transform;
            Vector3[] waypoints = Get<MovingPlatform>("Platform").positions;
            // reached starts at the second waypoint and uses % 3 over the three waypoints; coming
            // within 0.6 of the next one moves it on, so 4 means the platform passed waypoints 1,
            // 2 and 0 and looped back.
            int reached = 1;
            for (int frame = 0; frame < 300 && reached < 4; frame++)
            {
                Then("frames 1");
                if (Vector3.Distance(platform.position, waypoints[reached % 3]) < 0.6f)
                {
                    reached++;
                }
            }
            Assert.Equal(4, reached);

            // Walk(-12, 0) reaches the Door at (-12, 0), which moves the player to about z = 12.
            Then(Walk(-12, 0));
            Assert.InRange(PlayerAt.x, -13.5f, -12f);
            Assert.InRange(PlayerAt.z, 11.9f, 12.1f);
        }

        // ---- The rules it rests on ----

        [Fact]
        public void CraftingUsesAllItCanAndAddsEachIntroOnlyAtTheFirstCraft()
        {
            // At the Table, 7 herbs at 3 a bowl make 2 with 1 left over, 5 feathers at 2 a vial
            // make 2 with 1 left, and 9 gems at 4 a shard make 2 with 1 left.
            Village(Walk(6, 0));
            Bag.medHerbsCount = 7;
            Bag.invDropCount = 5;
            Bag.destroyDustCount = 9;
            Then("key E", "frames 1");
            Assert.Contains("Two smoky feathers", JournalText);
            Assert.Contains("Four glowing gems", JournalText);
            Assert.Contains("2 bowl(s) of medicine, 2 vial(s) of cloaking potion, 2 death shard(s).", JournalText);
            Assert.Equal(new[] { 2, 2, 2, 1, 1, 1 }, new[] { Bag.medicineCount, Bag.invisibilityCount, Bag.destroyCount, Bag.medHerbsCount, Bag.invDropCount, Bag.destroyDustCount });

            Bag.medHerbsCount = 3;
            Then("key E", "frames 1");
            // A later craft of herbs does not add the herb intro again, so it appears in exactly
            // one entry.
            Assert.Single(Get<Journal>("Journal").pages.SelectMany(page => page), entry => entry.Contains("Three crimson herbs"));
        }

        [Fact]
        public void AVillagerAnswersOnceADayWithTheLineOfTheDayAndTheFirstPastTheEnd()
        {
            // A second E the same day gives no second answer and no more herbs.
            string shown = Village(Walk(-4, 6), "key E", "key E", "frames 1");
            Assert.Single(shown.Split('\n'), line => line == "Papa responds. You are talking to them.");
            Assert.Equal(3, Bag.medHerbsCount);

            // On day 3 Papa has a different line; on day 6 the lines have run out and he repeats
            // the first one; three days of herbs make 9.
            Assert.Contains("[Text] Papa: The Watchers never came this close before the traveller.", Then("key N", "key N", Walk(-4, 6), "key E", "frames 1"));
            Assert.Contains("[Text] Papa: Morning, alchemist.", Then("key N", "key N", "key N", Walk(-4, 6), "key E", "frames 1"));
            Assert.Equal(9, Bag.medHerbsCount);

            // One made during the day hears no new day before it is spoken to: it answers with the first line.
            Then("key N");
            // Maro is made in the middle of a day, after that day's N.
            UnityEngine.Object.Instantiate(Resources.Load("Maro"), Vector3.zero, new Quaternion());
            Assert.Contains("[Text] Maro: You kept me alive.", Then(Walk(-4, -6), "key E", "frames 1"));
        }

        [Fact]
        public void TheJournalStartsANewPagePast400CharactersAndTurnsAndCloses()
        {
            // Five new days fill page 1; the sixth entry pushes it past 400 characters, so Entry 7
            // opens page 2.
            Assert.DoesNotContain("Page 2", Village("key N", "key N", "key N", "key N", "key N"));
            Assert.Contains("[ContentsText] Page 2\n\nEntry 7\n6 day(s)", Then("key N"));

            Assert.Contains("[ContentsText] Page 1\n\nEntry 1\n", Then("click JournalDisplay PreviousPage", "frames 1"));
            // Turning past the first or last page prints nothing more.
            Assert.Equal("", Then("click JournalDisplay PreviousPage", "frames 1"));
            Assert.Contains("[ContentsText] Page 2", Then("click JournalDisplay NextPage", "frames 1"));
            Assert.Equal("", Then("click JournalDisplay NextPage", "frames 1"));

            Then("click JournalDisplay Close");
            Assert.Null(GameObject.Find("JournalDisplay"));
        }

        [Fact]
        public void FadeOutCancelsAFadeInAndAFadeInIsIgnoredDuringAFadeOut()
        {
            // Using the bed while the opening black is still clearing does not stop the clearing:
            // the alpha still drops under 0.05, and the day still ends within 130 more frames.
            Village(Walk(-6, 0), "key E", "frames 60");
            Assert.True(Fade < 0.05f);
            Then("frames 130");
            Assert.Equal(2, Day);

            // The second bed use darkens the screen to partway; N's new day then clears it, so the
            // alpha drops more than 0.15 within 20 frames.
            Then("frames 30", Walk(-6, 0), "key E", "frames 50");
            Assert.InRange(Fade, 0.25f, 0.45f);
            Then("key N", "frames 1");
            float before = Fade;
            Then("frames 20");
            Assert.True(Fade < before - 0.15f);
        }

        [Fact]
        public void AUsedPickupComesBackOnANewDayAtItsPlace()
        {
            Village(Walk(0, 6), "key E");
            Transform herbs = GameObject.Find("Herbs").transform;
            Assert.Equal(-100f, herbs.position.y);
            // Days are advanced, up to 20 of them, until the hidden herbs come back above ground
            // at their original place.
            for (int day = 0; day < 20 && herbs.position.y < 0; day++)
            {
                Then("key N");
            }
            Assert.Equal(new Vector3(0, 0.5f, 6), herbs.position);

            Then(Walk(0, 6), "key E");
            Assert.Equal(2, Bag.medHerbsCount);
        }

        [Fact]
        public void TheThreatLevelChoosesHowManyWatchersComeEachDay()
        {
            // The starting threat brings one watcher; threat 3 brings 2 (Medium), 6 brings 3
            // (High) and 0 brings none.
            Village("frames 1");
            Assert.Single(Watchers);
            WatcherSpawnerDirector director = Get<WatcherSpawnerDirector>("WatcherSpawnerDirector");

            director.threatLevel = 3;
            Assert.Contains("Medium threat.", Then("key N", "frames 1"));
            Assert.Equal(2, Watchers.Length);

            director.threatLevel = 6;
            Assert.Contains("High threat.", Then("key N", "frames 1"));
            Assert.Equal(3, Watchers.Length);

            director.threatLevel = 0;
            Then("key N", "frames 1");
            Assert.Empty(Watchers);
        }

        [Fact]
        public void DeathSlowsTimeThenRespawnsLosingIngredientsAndEndsTheDay()
        {
            Village();
            Bag.medHerbsCount = 2;
            Bag.invDropCount = 1;
            Bag.medicineCount = 1;
            Then(Walk(0, -12));
            // Once health reaches 0, time slows to 0.1 and color correction turns on.
            string shown = Until(() => PlayerHealth.health <= 0, 150) + Then("frames 1");
            Assert.Equal(0.1f, Time.timeScale);
            Assert.True(Corrected);

            // Two hundred slowed frames later the screen is darkening; after 80 more, DEAD has
            // been logged once and the day has ended.
            shown += Then("frames 200");
            Assert.Equal(0.1f, Time.timeScale);
            Assert.True(Fade > 0.6f);
            shown += Then("frames 80");
            Assert.Single(shown.Split('\n'), line => line == "DEAD");
            Assert.Contains("It took me a whole day to recover from that Watcher attack.", shown);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Corrected);
            Assert.Equal(2, Day);
            Assert.Equal(100, PlayerHealth.health);
            Assert.InRange(Vector3.Distance(PlayerAt, new Vector3(0, 1, 0)), 0, 0.6f);
            // Respawning costs herbs and feathers but keeps the medicine, and the player is back
            // near (0, 1, 0).
            Assert.Equal(new[] { 0, 0, 1 }, new[] { Bag.medHerbsCount, Bag.invDropCount, Bag.medicineCount });
        }

        [Fact]
        public void MaroTakesTheTravellersPlaceAndMovesWhenHeIsTheLastVillager()
        {
            Village();
            Get<TravellerResponsive>("Traveller").healCountReq = 1;
            Bag.medicineCount = 3;
            Bag.destroyCount = 2;
            // A requirement of 1 makes this treatment the last, so Maro replaces the Traveller at
            // MaroPos1.
            Then(Walk(0, -6), "key E", "frames 155");
            Assert.Null(GameObject.Find("Traveller"));
            Assert.Equal(GameObject.Find("MaroPos1").transform.position, GameObject.Find("Maro(Clone)").transform.position);

            // Made during the new day's news, he hears it too: his first day answers once, with its line.
            string shown = Then(Walk(-4, -6), "key E", "key E", "frames 1");
            Assert.Single(shown.Split('\n'), line => line == "Maro responds. You are talking to them.");
            Assert.Contains("[Text] Maro: Every day I stay, more of them come.", shown);
            Assert.Equal(3, Bag.medHerbsCount);

            // Walk(-4, 12) from Maro's spot reaches Ivy at (-8, 6), who is marked; Papa then gets
            // his dialog file for Ivy being gone.
            Then(Walk(-4, 12), "click Player UseDestroy", "key N");
            Assert.Equal("PapaNoIvyDialogs", Get<PersonResponsive>("Papa").dialogFile);
            // Marking Papa too leaves Maro as the only villager, so he moves to MaroPos2 with his
            // free dialog.
            Then(Walk(-4, 6), "click Player UseDestroy", "key N", "frames 1");
            Assert.Equal(GameObject.Find("MaroPos2").transform.position, GameObject.Find("Maro(Clone)").transform.position);
            Assert.Equal("MaroFreeDialogs", Get<PersonResponsive>("Maro(Clone)").dialogFile);
        }

        [Fact]
        public void AWatcherFarFromTheCameraDimsItsEyeAndOnlyADeadWatcherIsRemoved()
        {
            Village("frames 1");
            Light eye = Watchers.Single().eyeLight;
            Assert.True(eye.enabled);
            // Walking 25 units north takes the camera far enough that the watcher's eye light
            // turns off.
            Then(Walk(0, 25));
            Assert.False(eye.enabled);

            Get<WatcherSpawnerDirector>("WatcherSpawnerDirector").threatLevel = 3;
            Then("key N");
            WatcherLogic dead = Watchers.First();
            // Of the two watchers, only the one hurt for 50 is removed after a frame; the other
            // stays.
            dead.gameObject.Interact(new Health.HurtAction(50));
            Then("frames 1");
            Assert.DoesNotContain(dead, Watchers);
            Assert.Single(Watchers);
        }
    }
}
