/*
 * Builds the village scene and supplies the Make, Box and Platform helpers that FrameworkScene
 * imports. Build switches on the ServiceProvider and registers inactive prefab objects with
 * Resources by name. It then makes each scene object inactive, adds its components and sets their
 * fields before switching it on. Ground, usables and people go on as soon as they are built, and
 * most of the rest in one final loop. Spawner groups and registered prefabs are never switched on
 * here.
 */
using Framework.Sharing;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    /// <summary>
    /// The village, as the engine's scene file would hold it. Every object is built inactive, its
    /// public fields set, then activated, so each Awake sees its fields; the ServiceProvider comes
    /// first. The ground's top is at y = 0; the player starts at the origin.
    /// </summary>
    public static class VillageScene
    {
        /// <summary>
        /// Written to ActorClassifier.team: the player gets PlayerTeam and the Watcher prefab gets
        /// WatcherTeam.
        /// </summary>
        public const int PlayerTeam = 0;
        public const int WatcherTeam = 1;

        public static void Build()
        {
            Make("Services").AddComponent<ServiceProvider>().gameObject.SetActive(true);

            // Done before any scene object other than Services is switched on, so every name is
            // registered by the time the scene's objects wake.
            RegisterPrefabs();

            GameObject ground = Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false);
            ground.layer = LayerMask.NameToLayer("Scene");
            ground.SetActive(true);

            // The screen.
            GameObject journalObject = Make("Journal");
            Journal journal = journalObject.AddComponent<Journal>();

            GameObject journalScreen = Make("JournalDisplay");
            // The Text child is made, and switched on by Make, before JournalDisplay is added; the
            // parent stays off until the final loop.
            Make("ContentsText", Vector3.zero, journalScreen.transform).AddComponent<Text>();
            JournalDisplay journalDisplay = journalScreen.AddComponent<JournalDisplay>();
            journalDisplay.journal = journal;

            GameObject fade = Make("FadeDisplay");
            fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
            fade.AddComponent<FadeDisplay>();

            // The camera follows the player as its child.
            GameObject player = Box("Player", new Vector3(0, 0.5f, 0), Vector3.one, false);
            GameObject visual = Make("Visual", new Vector3(0, 0.5f, 0), player.transform);
            visual.AddComponent<Animator>();
            visual.AddComponent<SpriteRenderer>();
            // Placed at world (0, 10, -10). Under the player at (0, 0.5, 0), that is a local
            // offset of (0, 9.5, -10): ten units behind and 9.5 above the player's centre.
            GameObject mainCamera = Make("Main Camera", new Vector3(0, 10, -10), player.transform);
            mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<CameraShake>();
            mainCamera.AddComponent<ColorCorrectionCurves>().enabled = false;
            // Left at the origin, the player's starting point, and handed to the death handler
            // below.
            GameObject spawn = Make("Spawn");

            player.AddComponent<ActorClassifier>().team = PlayerTeam;
            AlchemistBag bag = player.AddComponent<AlchemistBag>();
            Health health = player.AddComponent<Health>();
            health.health = 100;
            health.maxHealth = 100;
            player.AddComponent<AlchemistPlayerInput>().journalDisplay = journalDisplay;
            player.AddComponent<Rigidbody>();
            SimpleLegs legs = player.AddComponent<SimpleLegs>();
            legs.moveSpeed.baseValue = 5;
            AlchemistDeathHandler deathHandler = player.AddComponent<AlchemistDeathHandler>();
            deathHandler.spawn = spawn.transform;
            deathHandler.camera = mainCamera;
            player.AddComponent<AlchemistDestroyAbility>();
            player.AddComponent<AlchemistMedicineAbility>();
            player.AddComponent<AlchemistShadowAbility>().camera = mainCamera;

            GameObject items = Make("ItemsDisplay");
            // All six Text children, each switched on by Make, exist before ItemsDisplay is added
            // and given the bag.
            foreach (string name in new[] { "MedicineCount", "ShadowCount", "DestroyCount", "HerbText", "FeatherText", "GemText" })
            {
                Make(name, Vector3.zero, items.transform).AddComponent<Text>();
            }
            items.AddComponent<ItemsDisplay>().bag = bag;

            GameObject dayDirector = Make("DayDirector");
            dayDirector.AddComponent<DayDirector>();

            // Usable things, each out of the others' 2-unit reach.
            Usable<BedResponsive>("Bed", new Vector3(-6, 0.5f, 0));
            Usable<TableResponsive>("Table", new Vector3(6, 0.5f, 0));
            // Usable has already switched this object on, so PickUpDayCycleBehaviour is added to
            // an active object, unlike the other components on it.
            Usable<HerbsResponsive>("Herbs", new Vector3(0, 0.5f, 6)).AddComponent<PickUpDayCycleBehaviour>();
            Usable<DropResponsive>("Feathers", new Vector3(4, 0.5f, 6)).AddComponent<PickUpDayCycleBehaviour>();
            Usable<GemsResponsive>("Gems", new Vector3(8, 0.5f, 6)).AddComponent<PickUpDayCycleBehaviour>();
            // Each person's display name is its object name, and its logic component is added
            // after its PersonResponsive.
            Person<PapaLogic>("Papa", new Vector3(-4, 0.5f, 6), "PapaDialogs");
            Person<IvyLogic>("Ivy", new Vector3(-8, 0.5f, 6), "IvyDialogs");
            Usable<TravellerResponsive>("Traveller", new Vector3(0, 0.5f, -6));
            GameObject maroPlace = Make("MaroPos1", new Vector3(-4, 0.5f, -6));
            GameObject maroFreePlace = Make("MaroPos2", new Vector3(-8, 0.5f, -6));

            // Watchers come from the south, beyond the traveller.
            GameObject watchers = Make("WatcherSpawnerDirector");
            WatcherSpawnerDirector director = watchers.AddComponent<WatcherSpawnerDirector>();
            // Groups of one, two and three spawners on the z = -20 line, 20 units south of the
            // start, at height 1.5. Low uses x = 0, medium adds x = 8 and high adds x = -8.
            director.lowThreatSpawners = SpawnerGroup("LowThreatSpawners", new Vector3(0, 1.5f, -20));
            director.mediumThreatSpawners = SpawnerGroup("MediumThreatSpawners", new Vector3(0, 1.5f, -20), new Vector3(8, 1.5f, -20));
            director.highThreatSpawners = SpawnerGroup("HighThreatSpawners", new Vector3(0, 1.5f, -20), new Vector3(8, 1.5f, -20), new Vector3(-8, 1.5f, -20));

            // Places to the north and west, and the Platform to the south-east.
            GameObject well = Box("Well", new Vector3(0, 0.5f, 12), new Vector3(2, 1, 2), true);
            JournalTrigger journalTrigger = well.AddComponent<JournalTrigger>();
            journalTrigger.entryFile = "WellEntry";
            journalTrigger.activationDay = 2;
            GameObject doorExit = Make("DoorExit", new Vector3(-12, 0.5f, 12));
            GameObject door = Box("Door", new Vector3(-12, 0.5f, 0), new Vector3(1, 2, 1), true);
            // The door at z = 0 gets as its target DoorExit, 12 units north of it at (-12, 0.5,
            // 12).
            door.AddComponent<DoorTrigger>().target = doorExit.transform;
            // The same route shape as the framework scene's platform, moved 5 units east: it
            // starts at (15, 1, -10), goes south to z = -16, then east to x = 21.
            GameObject platform = Platform(new Vector3(15, 1, -10), new Vector3(15, 1, -16), new Vector3(21, 1, -16));

            // Left out are Ground, which is already on; the usables and people, switched on by
            // their helpers; children, switched on by Make; and the spawner groups, which stay
            // off.
            foreach (GameObject gameObject in new[] { journalObject, journalScreen, fade, player, items, dayDirector, spawn, maroPlace, maroFreePlace, watchers, well, doorExit, door, platform })
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The engine's asset store: the prefabs the code loads by name. Art is blank.
        /// </summary>
        static void RegisterPrefabs()
        {
            // Each prefab is built inactive, registered by name and never switched on here; its
            // children, such as each Text, are switched on by Make.
            GameObject label = Make("LabelUI");
            Make("Text", Vector3.zero, label.transform).AddComponent<Text>();
            Resources.Register("LabelUI", label);

            GameObject dialog = Make("DialogUI");
            Make("Text", Vector3.zero, dialog.transform).AddComponent<Text>();
            dialog.AddComponent<DialogBehaviour>();
            Resources.Register("DialogUI", dialog);

            GameObject mark = Make("Mark");
            mark.AddComponent<MarkBehaviour>();
            Resources.Register("Mark", mark);

            GameObject maro = Box("Maro", Vector3.zero, Vector3.one, false);
            PersonResponsive maroPerson = maro.AddComponent<PersonResponsive>();
            maroPerson.displayName = "Maro";
            maroPerson.dialogFile = "MaroDialogs";
            maro.AddComponent<MaroLogic>();
            maro.AddComponent<Villager>();
            Resources.Register("Maro", maro);

            GameObject watcher = Box("Watcher", Vector3.zero, Vector3.one, false);
            Light eyeLight = watcher.AddComponent<Light>();
            watcher.AddComponent<ActorClassifier>().team = WatcherTeam;
            Health health = watcher.AddComponent<Health>();
            health.health = 50;
            health.maxHealth = 50;
            watcher.AddComponent<WatcherDeathHandler>();
            watcher.AddComponent<WanderingBehaviour>();
            // Gravity is off on both the watcher and its bolt, and each box is a solid,
            // non-trigger collider.
            watcher.AddComponent<Rigidbody>().useGravity = false;
            watcher.AddComponent<FloatingMover>();
            watcher.AddComponent<WatcherAttack>();
            watcher.AddComponent<WatcherLogic>().eyeLight = eyeLight;
            Resources.Register("Watcher", watcher);

            GameObject bolt = Box("WatcherBolt", Vector3.zero, Vector3.one * 0.3f, false);
            bolt.AddComponent<Rigidbody>().useGravity = false;
            bolt.AddComponent<MissileBehaviour>();
            Resources.Register("WatcherBolt", bolt);

            GameObject field = Make("DestroyField");
            // Scaled to 4 units and given a renderer but no collider, since Make adds none.
            field.transform.localScale = Vector3.one * 4;
            field.AddComponent<MeshRenderer>();
            field.AddComponent<ExplosionBehaviour>();
            Resources.Register("DestroyField", field);
        }

        /// <summary>
        /// An object built inactive, so its components wait for their fields before Awake.
        /// </summary>
        public static GameObject Make(string name, Vector3 position = default, Transform parent = null)
        {
            GameObject gameObject = new GameObject(name);
            // Switched off straight after creation, before any component is added, so nothing on
            // it wakes until it is switched on.
            gameObject.SetActive(false);
            if (parent != null)
            {
                gameObject.transform.SetParent(parent);
                // A child is switched on itself but wakes only once its parent is active, so
                // parenting it to an inactive object makes it wait for that object.
                gameObject.SetActive(true);
            }
            // Set after parenting, so the position is in world space, not relative to the parent;
            // the default leaves the object at the origin.
            gameObject.transform.position = position;
            return gameObject;
        }

        public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
        {
            GameObject gameObject = Make(name, position);
            // The collider keeps its default unit size, so the transform's scale alone sets the
            // box's extent.
            gameObject.transform.localScale = size;
            gameObject.AddComponent<BoxCollider>().isTrigger = trigger;
            return gameObject;
        }

        /// <summary>
        /// A platform that starts at its first position and moves between them all; drag keeps
        /// MovingPlatform's pushes from overshooting a position.
        /// </summary>
        public static GameObject Platform(params Vector3[] positions)
        {
            // The positions array needs at least one point, and the first is the start; the body
            // is 3 by 0.5 by 3 units.
            GameObject platform = Box("Platform", positions[0], new Vector3(3, 0.5f, 3), false);
            Rigidbody platformBody = platform.AddComponent<Rigidbody>();
            // With no gravity, the platform stays at its set height instead of falling to the
            // ground.
            platformBody.useGravity = false;
            platformBody.mass = 1000;
            platformBody.drag = 5;
            platform.AddComponent<MovingPlatform>().positions = positions;
            return platform;
        }

        static GameObject Usable<ResponsiveType>(string name, Vector3 position) where ResponsiveType : Responsive
        {
            // Made as a unit trigger box, given its Responsive and switched on at once rather than
            // in Build's final loop.
            GameObject gameObject = Box(name, position, Vector3.one, true);
            gameObject.AddComponent<ResponsiveType>();
            gameObject.SetActive(true);
            return gameObject;
        }

        static void Person<LogicType>(string name, Vector3 position, string dialogFile) where LogicType : Component
        {
            // The same trigger box as Usable, with a PersonResponsive, the logic type and a
            // Villager, and also switched on at once.
            GameObject gameObject = Box(name, position, Vector3.one, true);
            PersonResponsive person = gameObject.AddComponent<PersonResponsive>();
            person.displayName = name;
            person.dialogFile = dialogFile;
            gameObject.AddComponent<LogicType>();
            gameObject.AddComponent<Villager>();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// A group stays inactive; the director switches it on and off to fire its spawners.
        /// </summary>
        static GameObject SpawnerGroup(string name, params Vector3[] positions)
        {
            GameObject group = Make(name);
            foreach (Vector3 position in positions)
            {
                // Spawner positions are world points because Make sets them after parenting; each
                // spawner is switched on but waits for its group.
                Make("WatcherSpawner", position, group.transform).AddComponent<WatcherSpawner>();
            }
            return group;
        }
    }
}
