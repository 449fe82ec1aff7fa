/*
 * Checks the framework's parts in two ways: by loading the "framework" scene with Play.Scene and
 * feeding it scripted input such as axis, button, key and frames commands, or by building objects
 * directly after Stage.Reset and stepping them with Stage.Frame. Tests read state back through
 * GameObject.Find and the Get helper imported from Play, so they depend on the object names and
 * places in that scene. Within a test, each Play.Commands call continues from where the previous
 * one left the scene, so later checks rest on the earlier steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Framework.Classes.Experiments;
using Framework.ActorComponents;
using Framework.Debugging;
using Framework.Entities;
using Framework.GuardianSaveSystem;
using Framework.ItemSystem;
using Framework.PlasmaStateSystem;
using Framework.StatSystem;
using Framework.Utility;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    /// The framework's parts, played through the start's framework scene or called as a caller would.
    public class FrameworkTests
    {
        /// <summary>
        /// A minimal NullComponentlike for the NullComponents test; Clone builds a new GameObject
        /// with a new NullProbe on every call, so every Get hands back a distinct instance.
        /// </summary>
        public class NullProbe : CoreBehaviour, NullComponentlike
        {
            public NullComponentlike Clone() { return new GameObject("Null Probe").AddComponent<NullProbe>(); }
        }

        /// A slot whose state machine a caller can spark, as a component deriving from ItemSlot would.
        public class ForcedSlot : ItemSlot
        {
            /// <summary>
            /// Passes a spark straight to the inherited state machine, so a test can force
            /// transitions without any input.
            /// </summary>
            public void Ignite(Spark spark) { stateMachine.Ignite(spark); }
        }

        /// <summary>
        /// Reads the Player's stat value with its modifiers applied, so it reflects any consumables
        /// taken.
        /// </summary>
        static float Stat(StatType.Id id) { return Get<Attributes>("Player").GetStat(id).GetValue(); }
        /// <summary>
        /// Joins the current state names with commas, so a single state compares as a bare name
        /// such as "Empty".
        /// </summary>
        static string States(Statable statable) { return string.Join(",", statable.GetState().Select(s => s.ToString())); }

        [Fact]
        public void WalkingThroughTheConsumablesTakesTheirEffects()
        {
            // Forty frames of walking carry the player across both consumables, and the last five
            // frames let it settle before the checks.
            Play.Scene("framework", "axis Move X 1", "frames 40", "axis Move X 0", "frames 5");

            // A consumable that has been taken is gone from the scene, so Find returns null for
            // it.
            Assert.Null(GameObject.Find("JumpConsumable"));
            Assert.Null(GameObject.Find("SpeedConsumable"));
            Assert.Equal(2, Stat(StatType.MaxJumpCount));
            Assert.Equal(2, Stat(StatType.WalkSpeed));
        }

        [Fact]
        public void ThePlayerWalksWhereTheBoomLooksAndTheBoomTurnsAndKeepsTheCameraInView()
        {
            Play.Scene("framework", "axis Move X 1", "frames 10", "axis Move X 0", "frames 40");
            Transform player = GameObject.Find("Player").transform;
            Transform boom = GameObject.Find("Boom").transform;
            Transform camera = GameObject.Find("Camera").transform;

            // The move axis pushes along the boom's forward, which starts along +z, so the player
            // gains z while x stays near 0.
            Assert.InRange(player.position.z, 1f, 3f);
            Assert.InRange(player.position.x, -0.1f, 0.1f);
            Assert.False(player.GetComponent<Legs>().moving);
            Assert.InRange(player.GetComponent<Rigidbody>().velocity.magnitude, 0f, 0.5f);
            // The Wall behind the start pulls the camera in from 14.
            Assert.InRange(Vector3.Distance(camera.position, boom.position), 7f, 12f);

            // Holding Mouse X for 45 frames turns the boom until it faces +x, and the same Move X
            // input then moves the player along x instead.
            Play.Commands("axis Mouse X 1", "frames 45", "axis Mouse X 0", "axis Move X 1", "frames 10", "axis Move X 0", "frames 40");

            Assert.InRange(boom.forward.x, 0.999f, 1f);
            Assert.InRange(player.position.x, 1f, 3f);
            // The boom sits exactly on the player, so the two positions compare equal.
            Assert.Equal(boom.position, player.position);
            // Once the player is away from the Wall, the camera is back at nearly its full
            // distance of 14.
            Assert.InRange(Vector3.Distance(camera.position, boom.position), 13f, 14f);

            // A ground of two colliders is reported twice a step; it still counts as standing still.
            GameObject.Find("Ground").AddComponent<BoxCollider>();
            // Five frames let physics report contacts from both ground colliders before the ground
            // velocity is checked.
            Play.Commands("frames 5");
            Assert.Equal(Vector3.zero, player.GetComponent<Legs>().groundVelocity);
        }

        [Fact]
        public void AirJumpsNeedTheJumpCountConsumableAndAJumpToLeaveTheGround()
        {
            // The second Jump comes while airborne but before the consumable raises MaxJumpCount,
            // so it is refused and the count stays at 1.
            Play.Scene("framework", "frames 5", "button Jump", "frames 5", "button Jump", "frames 3");
            Legs legs = Get<Legs>("Player");
            Assert.Equal(1, legs.jumpCount);

            // Land, then take the jump-count consumable at (0, 4).
            Play.Commands("frames 60", "axis Move X 1", "frames 20", "axis Move X 0", "frames 30");
            // Landing resets the jump count to 0.
            Assert.Equal(0, legs.jumpCount);
            Assert.Equal(2, Stat(StatType.MaxJumpCount));

            // Falling without having jumped gives no air jump.
            legs.transform.position += Vector3.up * 4;
            Play.Commands("frames 5", "button Jump");
            Assert.Equal(0, legs.jumpCount);

            // After 80 frames on the ground, a jump followed by an air jump brings the count to 2,
            // equal to MaxJumpCount.
            Play.Commands("frames 80", "button Jump", "frames 5", "button Jump", "frames 3");
            Assert.Equal(2, legs.jumpCount);
            float rising = legs.GetComponent<Rigidbody>().velocity.y;
            // A third press is past the maximum: the count stays at 2 and the rising speed keeps
            // dropping instead of getting a new boost.
            Play.Commands("button Jump");
            Assert.Equal(2, legs.jumpCount);
            Assert.True(legs.GetComponent<Rigidbody>().velocity.y < rising);
        }

        [Fact]
        public void EEquipsTheGunAtTheBoneOverAnyHeldOneAndQDropsIt()
        {
            // E instantiates the Gun prefab, which is why the object is named "Gun(Clone)", and
            // parents it to the slot's bone at the bone's position.
            Play.Scene("framework", "frames 2", "key E");
            ItemSlot slot = Get<ItemSlot>("Player");
            GameObject first = slot.itemGameObject;
            Assert.Equal("Gun(Clone)", first.name);
            Assert.Same(slot.bone, first.transform.parent);
            Assert.Equal(slot.bone.position, first.transform.position);

            Play.Commands("key E");
            // Unity's == reports a destroyed object as null, so this proves the second E destroyed
            // the first gun before making the new one.
            Assert.True(first == null);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Gun(Clone)");

            // Q drops the item, which empties the slot and removes the gun from the scene.
            Play.Commands("key Q");
            Assert.True(slot.itemGameObject == null);
            Assert.Null(GameObject.Find("Gun(Clone)"));
        }

        [Fact]
        public void AForcedEmptySlotTakesNothingUntilReleasedToEmpty()
        {
            Stage.Reset();
            GameObject gun = new GameObject("Gun");
            gun.SetActive(false);
            // The Gun is registered by name so that equipping an Item("Gun") can instantiate it
            // without a scene.
            Resources.Register("Gun", gun);
            ForcedSlot slot = new GameObject("Player").AddComponent<ForcedSlot>();
            // One frame lets the new slot start before anything interacts with it.
            Stage.Frame();
            slot.SelfInteract(new EquipItemInput(slot, new Item("Gun")));
            GameObject held = slot.itemGameObject;

            // Once forced empty, the slot has removed the held gun and ignores the equip that
            // follows, so no clone remains.
            slot.Ignite(new ForceEmpty());
            slot.SelfInteract(new EquipItemInput(slot, new Item("Gun")));
            Stage.Frame();
            Assert.Equal("Forced Empty", States(slot));
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Gun(Clone)");

            // Releasing returns the slot to Empty rather than to what it held before, and only
            // then does an equip take it to Idle.
            slot.Ignite(new ReleaseForceEmpty());
            Stage.Frame();
            Assert.Equal("Empty", States(slot));
            Assert.True(held == null);
            slot.SelfInteract(new EquipItemInput(slot, new Item("Gun")));
            Assert.Equal("Idle", States(slot));
        }

        [Fact]
        public void TheLevelSaverWritesItsObjectAsXmlAndFEmptiesTheFile()
        {
            Play.Scene("framework", "frames 1");
            // The saver writes to a Data folder under Application.dataPath, in a file named after
            // the LevelSaver's instance ID with a .txt extension.
            string file = Application.dataPath + "\\Data\\" + GameObject.Find("LevelSaver").GetInstanceID() + ".txt";
            Assert.Contains("<name>LevelSaver</name>", File.ReadAllText(file));

            Play.Commands("key F");
            // F leaves the file in place but with no content.
            Assert.Equal("", File.ReadAllText(file));
        }

        [Fact]
        public void UnityFileWritesReadsAndChecksAnXmlFile()
        {
            // The directory must exist before Write, and deleting any leftover file makes Exists
            // start out false.
            Directory.CreateDirectory(UnityFile.GetPath());
            UnityFile file = new UnityFile("FrameworkTests");
            File.Delete(file.GetFilePath());
            Assert.False(file.Exists());

            file.Write(new List<string> { "Gun", "Crate" });
            // The second Write replaces the file instead of appending to it, so the read returns
            // only "Gun".
            file.Write(new List<string> { "Gun" });

            Assert.True(file.Exists());
            Assert.StartsWith("<?xml", File.ReadAllText(file.GetFilePath()));
            Assert.Equal(new[] { "Gun" }, file.Read<List<string>>());
        }

        [Fact]
        public void SavablesRoundTripTheirValuesUnderTheirOwnKeys()
        {
            Play.Scene("framework", "axis Move X 0.5", "frames 3");
            PlayerInput input = Get<PlayerInput>("Player");
            TestSaveBehaviour counter = Get<TestSaveBehaviour>("Player");
            PlayerTestMoveLogic logic = Get<PlayerTestMoveLogic>("Player");
            logic.timeWarp = 0.5f;

            // Each Save returns the map it was given with its own key added, so the chained calls
            // fill one map under the separate keys InputVector, Value and TimeWarp.
            ObjectDataMap data = logic.Save(counter.Save(input.Save(new ObjectDataMap())));
            Assert.Equal(new Vector3(0.5f, 0, 0), data.Get<Vector3Data>("InputVector").ToVector3());
            Assert.Equal(3, data.Get<int>("Value"));
            Assert.Equal(0.5f, data.Get<float>("TimeWarp"));

            logic.timeWarp = 1;
            // The live values are changed before loading, so the checks below prove that Load
            // restored the saved ones.
            Play.Commands("axis Move X 0", "frames 2");
            input.Load(data);
            counter.Load(data);
            logic.Load(data);
            Assert.Equal(new Vector3(0.5f, 0, 0), input.Save(new ObjectDataMap()).Get<Vector3Data>("InputVector").ToVector3());
            Assert.Equal(3, counter.value);
            // The loaded time warp slows the game from the next frame on.
            Play.Commands("frames 2");
            Assert.Equal(0.01f, Time.deltaTime, 5);

            // A map holding only the input's key has no "Value", so the counter's Load throws.
            Assert.Throws<KeyNotFoundException>(() => counter.Load(input.Save(new ObjectDataMap())));
        }

        [Fact]
        public void PositionTimerLogsTheTimeFromStartToFinish()
        {
            // After 48 frames the player is past the start but not at the finish: the timer is
            // running and has logged nothing yet.
            string output = Play.Scene("framework", "axis Move X 1", "frames 48");
            PositionTimer timer = Get<PositionTimer>("PositionTimer");
            Assert.DoesNotContain("Time taken", output);
            Assert.True(timer.timeRunning);

            // Ten more frames take the player across the finish, which logs the time and stops the
            // timer.
            output = Play.Commands("frames 10");
            Assert.Contains("Time taken: ", output);
            Assert.False(timer.timeRunning);
        }

        /// <summary>
        /// Clears the recorded debug lines, runs draw, and turns each recorded line into
        /// "start-end" in Vector3's two-decimal format, for example "(1.00, 0.00, 0.00)-(3.00,
        /// 0.00, 0.00)".
        /// </summary>
        static List<string> Lines(System.Action draw)
        {
            Debug.drawnLines.Clear();
            draw();
            return Debug.drawnLines.Select(line => line.start + "-" + line.end).ToList();
        }

        static int Corners(List<string> lines)
        {
            // Splits every line at '-' and counts the distinct end points: a cube's 12 edges share
            // 8 corners.
            return lines.SelectMany(line => line.Split('-')).Distinct().Count();
        }

        [Fact]
        public void DrawMakesEachShapeFromLines()
        {
            // A size-2 cube with its minimum corner at (1, 0, 0) spans x 1 to 3 and y and z 0 to
            // 2.
            List<string> cube = Lines(() => Draw.Cube(new Vector3(1, 0, 0), 2, Color.red));
            Assert.Equal(12, cube.Count);
            Assert.Equal(8, Corners(cube));
            Assert.Contains("(1.00, 0.00, 0.00)-(3.00, 0.00, 0.00)", cube);
            Assert.Contains("(3.00, 0.00, 2.00)-(3.00, 2.00, 2.00)", cube);

            // With the identity rotation, size (2, 3, 4) from (1, 0, 0) reaches the far corner (3,
            // 3, 4).
            List<string> cuboid = Lines(() => Draw.Cuboid(new Vector3(1, 0, 0), new Vector3(2, 3, 4), Quaternion.identity, Color.red));
            Assert.Equal(12, cuboid.Count);
            Assert.Equal(8, Corners(cuboid));
            Assert.Contains("(3.00, 0.00, 4.00)-(3.00, 3.00, 4.00)", cuboid);

            List<string> arrow = Lines(() => Draw.Arrow(new Vector3(0, 0, 5), Vector3.zero, Color.red));
            Assert.Equal(2, arrow.Count);
            // The arrow is a shaft plus one head line, and the head line is 1 unit long.
            Assert.Equal(1f, Vector3.Distance(Debug.drawnLines[1].start, Debug.drawnLines[1].end), 4);

            // Axis draws three 0.25-long lines from the point, in the order z, y, x.
            Assert.Equal(new[] { "(1.00, 1.00, 1.00)-(1.00, 1.00, 1.25)", "(1.00, 1.00, 1.00)-(1.00, 1.25, 1.00)", "(1.00, 1.00, 1.00)-(1.25, 1.00, 1.00)" },
                Lines(() => Draw.Axis(Vector3.one)));

            // One whole triangle (the leftover index is dropped): three edges and three arrows.
            Vector3[] vertices = { Vector3.zero, Vector3.right, Vector3.up };
            // The vertices are scaled by 2 and shifted by (0, 0, 1), so edge 0 to 1 runs from (0,
            // 0, 1) to (2, 0, 1); 3 edges plus 3 two-line arrows make 9 lines.
            List<string> mesh = Lines(() => Draw.Mesh(vertices, new[] { 0, 1, 2, 0 }, new Vector3(0, 0, 1), 2));
            Assert.Equal(9, mesh.Count);
            Assert.Equal("(0.00, 0.00, 1.00)-(2.00, 0.00, 1.00)", mesh[0]);

            // An unchecked box is four lines, and checking it adds one more.
            Assert.Equal(4, Lines(() => Draw.CheckBox(Vector3.zero, false, Color.green)).Count);
            Assert.Equal(5, Lines(() => Draw.CheckBox(Vector3.zero, true, Color.green)).Count);

            // Off makes every Draw call record nothing; the finally block turns drawing back on so
            // that later tests sharing this static state still draw.
            Draw.Off();
            try
            {
                Assert.Empty(Lines(() => { Draw.Line(Vector3.zero, Vector3.one, Color.red); Draw.Cube(Vector3.zero, 1, Color.red); Draw.Axis(Vector3.zero); }));
            }
            finally
            {
                Draw.On();
            }
        }

        [Fact]
        public void TheSmallPartsLogPushMoveAndFaceTheCamera()
        {
            string output = Play.Scene("framework", "frames 2");
            Assert.Contains("Recevied started action.", output);

            // E fires the explosion, which logs HIT and throws the crate south; the AnimationTest
            // object moves, and its Speed goes from 2 to 6 while LeftShift is held.
            output = Play.Commands("key E", "axis Vertical 1", "frames 10");
            Assert.Contains("HIT", output);
            // The Explosion stands north of the Crate.
            Assert.True(Get<Rigidbody>("Crate").velocity.z < -5);
            Assert.Equal(10.4f, GameObject.Find("AnimationTest").transform.position.z, 3);
            Assert.Equal(2, Get<Animator>("AnimationTest").GetFloat("Speed"));
            Play.Commands("key LeftShift");
            Assert.Equal(6, Get<Animator>("AnimationTest").GetFloat("Speed"));

            // The health bar faces the same way as the main camera.
            Assert.True(GameObject.Find("HealthBar").transform.forward == GameObject.Find("Main Camera").transform.forward);
        }

        [Fact]
        public void NullComponentsHandsOutClonesOfWhatWasRegisteredOnce()
        {
            Stage.Reset();
            // A fresh NullComponents is provided so that nothing registered in other tests is left
            // over.
            NullComponentsLocator.Provide(new NullComponents());
            NullProbe prototype = new GameObject("Null Probe").AddComponent<NullProbe>();
            NullComponentsLocator.Get().Register<NullProbe>(prototype);

            NullProbe first = NullComponentsLocator.Get().Get<NullProbe>();
            Assert.NotSame(prototype, first);
            Assert.NotSame(first, NullComponentsLocator.Get().Get<NullProbe>());
            // A second registration of the same type is refused, and asking for a type that was
            // never registered throws as well.
            Assert.Throws<ArgumentException>(() => NullComponentsLocator.Get().Register<NullProbe>(prototype));
            Assert.Throws<ArgumentException>(() => NullComponentsLocator.Get().Get<Attributes>());
        }

        // The rules they rest on.
        [Fact]
        public void ScalesAddAShareOfTheBaseShiftsAddAndASuperstatsModifiersComeFirst()
        {
            Stat shiftFirst = new Stat(10);
            shiftFirst.AddModifier(new ShiftModifier(3));
            shiftFirst.AddModifier(new ScaleModifier(2));
            shiftFirst.AddModifier(new ScaleModifier(1.5f));
            Stat scaleFirst = new Stat(10);
            scaleFirst.AddModifier(new ScaleModifier(2));
            scaleFirst.AddModifier(new ScaleModifier(1.5f));
            scaleFirst.AddModifier(new ShiftModifier(3));
            // 10 + 3 + 10 + 5: scales don't compound, so the order makes no difference.
            Assert.Equal(28, shiftFirst.GetValue());
            Assert.Equal(28, scaleFirst.GetValue());

            // The superstat's scale works on this stat's base.
            Stat all = new Stat(0);
            all.AddModifier(new ScaleModifier(3));
            scaleFirst.SetSuperstat(all);
            // A superstat scale of 3 adds twice this stat's base of 10, so 28 + 20 = 48.
            Assert.Equal(48, scaleFirst.GetValue());
            // The superstat's modifiers come first in the list, so index 0 is its scale of 3.
            Assert.Equal(3, scaleFirst.GetModifiers()[0].GetStrength());
            all.AddModifier(new ShiftModifier(1));
            // The superstat's shift of 1 is added on top, giving 49; the float cast yields the
            // same value as GetValue.
            Assert.Equal(49, (float)scaleFirst);

            // Removal takes the stat's own modifier of that type and strength, never the superstat's.
            scaleFirst.RemoveModifier<ScaleModifier>(2);
            scaleFirst.RemoveModifier<ShiftModifier>(1);
            // Removing the stat's own scale of 2 takes off 10, while the only shift of strength 1
            // belongs to the superstat and stays, so 49 − 10 = 39.
            Assert.Equal(39, scaleFirst.GetValue());
            // A stat cannot be its own superstat.
            Assert.Throws<ArgumentException>(() => scaleFirst.SetSuperstat(scaleFirst));
        }

        [Fact]
        public void GetStatFallsBackToAnotherStatOrAnUnstoredDefault()
        {
            Stage.Reset();
            Attributes attributes = new GameObject("Player").AddComponent<Attributes>();

            // RunSpeed is not stored, so this is a default that is not kept: the modifier added to
            // it is lost, and the next lookup again reads 1.
            Statlike missing = attributes.GetStat(StatType.RunSpeed);
            missing.AddModifier(new ShiftModifier(5));
            Assert.Equal(1, attributes.GetStat(StatType.RunSpeed).GetValue());
            Assert.Equal(7, attributes.GetStat(StatType.RunSpeed, 7).GetValue());
            // A missing RunSpeed falls back to the stored WalkSpeed object itself, and a stored
            // JumpHeight is returned without any fallback.
            Assert.Same(attributes.GetStat(StatType.WalkSpeed), attributes.GetStat(StatType.RunSpeed, StatType.WalkSpeed, 7));
            Assert.Same(attributes.GetStat(StatType.JumpHeight), attributes.GetStat(StatType.JumpHeight, StatType.WalkSpeed, 7));
            // When both RunSpeed and UseSpeed are missing, the given default of 7 is used.
            Assert.Equal(7, attributes.GetStat(StatType.RunSpeed, StatType.UseSpeed, 7).GetValue());

            // A SendModifier interaction adds the shift to the stored WalkSpeed, raising it from 1
            // to 2.
            attributes.SelfInteract(new SendModifier(attributes, StatType.WalkSpeed, new ShiftModifier(1)));
            Assert.Equal(2, attributes.GetStat(StatType.WalkSpeed).GetValue());
        }

        [Fact]
        public void ATimedStatEffectIsRemovedWhenItsTimeIsUpAndAnUntimedOneStays()
        {
            Stage.Reset();
            Attributes attributes = new GameObject("Player").AddComponent<Attributes>();
            Stage.Frame();
            // The walk-speed scale has a duration of 0.1, while the jump-height shift has none and
            // so never expires.
            attributes.SelfInteract(new ApplyStatEffect(attributes, new StatEffect(new StatModifiers { { StatType.WalkSpeed, new ScaleModifier(2) } }, 0.1f)));
            attributes.SelfInteract(new ApplyStatEffect(attributes, new StatEffect(new StatModifiers { { StatType.JumpHeight, new ShiftModifier(1) } })));

            for (int i = 0; i < 3; i++) Stage.Frame();
            Assert.Equal(2, attributes.GetStat(StatType.WalkSpeed).GetValue());

            // Five more frames take the timed effect past its time, so walk speed is back to 1
            // while jump height stays at 2.
            for (int i = 0; i < 5; i++) Stage.Frame();
            Assert.Equal(1, attributes.GetStat(StatType.WalkSpeed).GetValue());
            Assert.Equal(2, attributes.GetStat(StatType.JumpHeight).GetValue());
        }

        [Fact]
        public void AConsumableThatNothingTakesStaysForTheNextContact()
        {
            Play.Scene("framework", "frames 2");
            Transform crate = GameObject.Find("Crate").transform;
            // With the crate resting on the consumable at (0, 4), nothing takes it, so it is still
            // there.
            crate.position = new Vector3(0, 0.5f, 4);
            Play.Commands("frames 5");
            Assert.NotNull(GameObject.Find("JumpConsumable"));

            // The crate is moved out of the path, and the player then walks over the consumable
            // and takes it.
            crate.position = new Vector3(6, 0.5f, 10);
            Play.Commands("axis Move X 1", "frames 25");
            Assert.Null(GameObject.Find("JumpConsumable"));
        }
    }
}
