/*
 * Builds the framework test scene by hand. A ServiceProvider object is switched on first and a
 * "Gun" object is registered with Resources by name. Every other object is made inactive through
 * VillageScene's Make, Box and Platform helpers, given its components and fields, and then
 * switched on together in one final loop.
 */
using Framework.ActorComponents;
using Framework.Debugging;
using Framework.GuardianSaveSystem;
using Framework.ItemSystem;
using Framework.Sharing;
using Framework.StatSystem;
using Project.View;
using Assets.Framework.Classes.Experiments;
using UnityEngine;
using static Example.VillageScene;

namespace Example
{
    /// <summary>
    /// The framework's test scene: its own components put together, fields set before Awake, the
    /// ServiceProvider first. The ground's top is at y = 0; the player starts at the origin and
    /// walks along +z, where the boom first looks.
    /// </summary>
    public static class FrameworkScene
    {
        public static void Build()
        {
            // Switched on alone, ahead of the final loop, so it is already awake when any other
            // object here wakes.
            Make("Services").AddComponent<ServiceProvider>().gameObject.SetActive(true);

            GameObject gun = Make("Gun");
            // Registered under the same name as the Item that the player's Inventory gets below;
            // it is never switched on here, so it stays inactive.
            Resources.Register("Gun", gun);

            GameObject ground = Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false);
            ground.layer = LayerMask.NameToLayer("Scene");
            // A centre of 0.15 and a height of 0.3 put the step's bottom at 0 and its top at 0.3.
            // Like the ground, it goes on the Scene layer; the wall and crate do not.
            GameObject step = Box("Step", new Vector3(-6, 0.15f, 0), new Vector3(3, 0.3f, 3), false);
            step.layer = ground.layer;
            // Behind the start, so the boom pulls the camera in until it turns away.
            GameObject wall = Box("Wall", new Vector3(0, 5, -6), new Vector3(10, 10, 1), false);
            GameObject crate = Box("Crate", new Vector3(6, 0.5f, 10), Vector3.one, false);
            crate.AddComponent<Rigidbody>();

            GameObject player = Box("Player", new Vector3(0, 0.5f, 0), Vector3.one, false);
            // Make sets the position after parenting, so (0.5, 0.5, 0.5) is a world point on the
            // player's +x, +z edge at mid-height. Make also switches the child on, so only the
            // player needs the final loop.
            GameObject bone = Make("Bone", new Vector3(0.5f, 0.5f, 0.5f), player.transform);
            player.AddComponent<PlayerInput>();
            player.AddComponent<PlayerTestMoveLogic>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<Legs>();
            player.AddComponent<Attributes>();
            player.AddComponent<Inventory>().items.Add(new Item("Gun"));
            player.AddComponent<ItemSlot>().bone = bone.transform;
            player.AddComponent<TestSaveBehaviour>();

            GameObject camera = Make("Camera");
            camera.AddComponent<Camera>();
            GameObject boom = Make("Boom");
            boom.AddComponent<ThirdPersonBoom>().target = player.transform;

            // Things on the way north: the two consumables, then the timed stretch.
            GameObject jumpConsumable = Box("JumpConsumable", new Vector3(0, 0.5f, 4), Vector3.one, true);
            // Both consumables are triggers on the player's path along +z, at z = 4 and z = 8, so
            // the player passes through them instead of being stopped.
            jumpConsumable.AddComponent<ExperimentalConsumable>().type = false;
            GameObject speedConsumable = Box("SpeedConsumable", new Vector3(0, 0.5f, 8), Vector3.one, true);
            speedConsumable.AddComponent<ExperimentalConsumable>().type = true;
            GameObject timer = Make("PositionTimer");
            PositionTimer positionTimer = timer.AddComponent<PositionTimer>();
            positionTimer.target = player.transform;
            // The timed stretch runs 8 units, from z = 12 to z = 20, at the player's centre height
            // of 0.5.
            positionTimer.start = new Vector3(0, 0.5f, 12);
            positionTimer.finish = new Vector3(0, 0.5f, 20);

            GameObject componentTest = Make("ComponentTest");
            componentTest.AddComponent<ComponentTest>();
            GameObject saver = Make("LevelSaver");
            saver.AddComponent<AngelLevelSaver>().gameObject = saver;
            GameObject explosion = Make("Explosion", new Vector3(6, 0.5f, 12));
            explosion.AddComponent<Explosion>();
            GameObject animated = Make("AnimationTest", new Vector3(-10, 0.5f, 10));
            animated.AddComponent<Animator>();
            animated.AddComponent<CharacterController>();
            animated.AddComponent<AnimationTest>();
            GameObject mainCamera = Make("Main Camera", new Vector3(-10, 3, 0));
            mainCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
            GameObject bar = Make("HealthBar", new Vector3(-10, 2, 10));
            bar.AddComponent<FaceCamera>();
            GameObject platform = Platform(new Vector3(10, 1, -10), new Vector3(10, 1, -16), new Vector3(16, 1, -16));

            // Services is already on and Bone was switched on by Make, so neither is listed; Gun
            // is left out and stays inactive.
            foreach (GameObject gameObject in new[] { ground, step, wall, crate, player, camera, boom, jumpConsumable, speedConsumable, timer, componentTest, saver, explosion, animated, mainCamera, bar, platform })
            {
                gameObject.SetActive(true);
            }
        }
    }
}
