/*
 * Register binds each scene name to a builder, and the build order is the index that Load and the
 * scene command use. Engine.Load runs a builder with Engine.building set, so Engine.Awake does
 * nothing until the builder returns. After that, only active root objects are woken, which leaves
 * every field wired here in place before any Awake runs. Objects made with Hidden stay asleep.
 * Gameplay assembles the player and both enemies from the shared helpers Body, Health, Reactions
 * and Fighter, and reuses one health bar and one map icon as their template.
 */
using System.IO;
using CnControls;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds the game's four scenes in build order, as the editor's scene files would: the objects, their
/// components and the fields set in the inspector. Missing art is a blank placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These layer numbers feed the masks in BuildPlayer: 1 &lt;&lt; 8 is 256, and 1 &lt;&lt; 9 | 1
	/// &lt;&lt; 8 is 768.
	/// </summary>
	public const int EnemyLayer = 8, ShootLayer = 9;

	public static void Register()
	{
		// Splash is index 0, the scene that Program loads first.
		Engine.AddScene("Splash", () => Make("Splash").AddComponent<Splash>());
		Engine.AddScene("Main Menu", BuildMainMenu);
		Engine.AddScene("Gameplay", BuildGameplay);
		Engine.AddScene("Samples", BuildSamples);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.SetParent(parent.transform);
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	/// <summary>
	/// The object is inactive from the start, so Engine.Load does not wake it: Engine.Awake passes
	/// over children that are not activeSelf, and roots that are not active.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject made = Make(name, parent);
		made.SetActive(false);
		return made;
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static void BuildMainMenu()
	{
		GameObject root = Make("Menu");
		MainMenu menu = root.AddComponent<MainMenu>();
		menu.MainMenuPanel = Make("MainMenuPanel", root);
		menu.ExitPanel = Hidden("ExitPanel", root);
		// This panel is a root, unlike ExitPanel, which sits under the menu.
		menu.LevelSelectionPanel = Hidden("LevelSelectionPanel");
		LeveLSelection selection = menu.LevelSelectionPanel.AddComponent<LeveLSelection>();
		menu.Levels = new Button[10];
		selection.Levels = new Level[10];
		// Index i ties button i to Level entry i: Id i, named "Level " + (i + 1), with its Lock as
		// a child of that button.
		for (int i = 0; i < 10; i++)
		{
			GameObject button = Make("Level " + (i + 1), menu.LevelSelectionPanel);
			menu.Levels[i] = button.AddComponent<Button>();
			selection.Levels[i] = new Level { LevelName = "Level " + (i + 1), Id = i, Lock = Make("Lock " + (i + 1), button) };
		}
		menu.Loading = Hidden("Loading");
		// The links come from an embedded resource; ReaderXMLController parses them in its Awake,
		// which runs after this build returns.
		using (StreamReader links = new StreamReader(typeof(Scenes).Assembly.GetManifestResourceStream("links.xml")))
			Make("ReaderXMLController").AddComponent<ReaderXMLController>().LinksFile = new TextAsset(links.ReadToEnd());
		Make("Adscaller").AddComponent<Adscaller>();
	}

	static void BuildGameplay()
	{
		GameObject manager = Make("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		TimeController timer = manager.AddComponent<TimeController>();
		manager.AddComponent<AudioSource>();
		game.OneSceneGame = true;
		game.Sucesspanel = Hidden("Sucesspanel");
		game.Failedpanel = Hidden("Failedpanel");
		game.Pausedpanel = Hidden("Pausedpanel");
		game.TimePanel = Hidden("TimePanel");
		game.Missionpanel = Hidden("Missionpanel");
		game.Statment = Label("Statment", game.Missionpanel);
		game.InGameUI = Hidden("InGameUI");
		timer.timeTM = Label("Time", game.InGameUI);
		timer.levelnum = Label("LevelNum", game.InGameUI);
		timer.missiontext = Label("MissionText", game.InGameUI);
		game.Controls = Make("Controls").AddComponent<Canvas>();
		// The control canvas starts disabled, while the panels above start inactive.
		game.Controls.enabled = false;
		game.OnSucessClip = new AudioClip { name = "success" };
		game.OnFailClip = new AudioClip { name = "fail" };
		game.BtnClip = new AudioClip { name = "button" };

		// The bar and the icon are single hidden objects, passed to the player and to both enemies
		// alike.
		GameObject bar = Hidden("Health Bar");
		bar.AddComponent<CharacterHealthBarUI>().Bar = Make("Fill", bar).AddComponent<Image>();
		GameObject icon = Hidden("Map Icon");
		GameObject player = BuildPlayer(game.Controls.gameObject, bar, icon);

		// The camera stands at (0, 3, -4) and the player at the origin, so CameraFollow keeps the
		// offset (0, 3, -4) that it measures in Start.
		GameObject camera = Make("Main Camera", null, 0, 3, -4);
		camera.AddComponent<Camera>();
		CameraFollow follow = camera.AddComponent<CameraFollow>();
		follow.target = player.transform;
		Make("AIContoller").AddComponent<AIContoller>().playerCamera = follow;
		Make("GameUI").AddComponent<GameUI>().mapUI = new MapUI { mapPlane = Make("Map Plane", null, 0, -50, 0).transform };

		// The enemies stand at (3, 0, 3) and (-3, 0, -3); BuildEnemy leaves both inactive.
		GameObject[] enemies = { BuildEnemy("Enemy 1", 3, 3, player, bar, icon), BuildEnemy("Enemy 2", -3, -3, player, bar, icon) };
		GameObject[] targets = { Hidden("Generator 1"), Hidden("Generator 2") };
		// The generators are roots, so their world positions equal the positions set here.
		targets[0].transform.position = new Vector3(3, 0, 6);
		targets[1].transform.position = new Vector3(-3, 0, 6);

		ObjectivesHandler objectives = Make("ObjectivesHandler").AddComponent<ObjectivesHandler>();
		objectives.Num = Label("Num", game.InGameUI);
		objectives.TotalNum = Label("TotalNum", game.InGameUI);
		objectives.AllMissions = new Mission[10];
		for (int i = 0; i < 10; i++)
		{
			// Each mission gets its own Objective objects, but all ten point at the same two
			// enemies and generators.
			Objective kill = new Objective { ObjectiveType = ObjectiveTypes.Kill, AssociatedObjects = Associate(enemies) };
			Objective destroy = new Objective { ObjectiveType = ObjectiveTypes.Destroy, AssociatedObjects = Associate(targets) };
			objectives.AllMissions[i] = new Mission
			{
				Name = "Mission " + (i + 1),
				Statment = "Level " + (i + 1) + (i % 2 == 0 ? ": take down the two thugs, then wreck their two generators." : ": wreck the two generators, then take down the two thugs."),
				Objectives = i % 2 == 0 ? new[] { kill, destroy } : new[] { destroy, kill }
			};
		}

		// The web's targets: a crate to pull and a wall to land and crawl on, both in the camera's view.
		GameObject crate = Make("Crate", null, 0, 1, 8);
		// The ShootLayer bit is in the Actions ShootLayer mask (768), and the Rigidbody is the
		// body that a pull can move.
		crate.layer = ShootLayer;
		crate.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		crate.AddComponent<Rigidbody>();
		// The wall's box is centred at z = 12.25 and is 0.5 deep, so it spans z from 12 to 12.5, x
		// from -5 to 5 and y from 0 to 6.
		GameObject wall = Make("Wall", null, 0, 3, 12.25f);
		wall.layer = ShootLayer;
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 6, 0.5f);
		Make("Adscaller").AddComponent<Adscaller>();
	}

	static AssociateObject[] Associate(GameObject[] objects)
	{
		// Every associated object is marked to be deactivated when its objective completes.
		return System.Array.ConvertAll(objects, o => new AssociateObject { AssociatedObject = o, DeActivateAfterCompletion = true });
	}

	static GameObject BuildPlayer(GameObject controls, GameObject bar, GameObject icon)
	{
		GameObject player = Body("Player", 0, 0);
		Actions actions = player.AddComponent<Actions>();
		// Only Grab names an animation and a layer (1); Punch and Swing give only a button and a
		// coroutine name.
		actions.AllActions = new[]
		{
			new Action { ButtonName = "Punch", CoroutineName = "Punch" },
			new Action { ButtonName = "Grab", CoroutineName = "Grab", AnimationName = "Shoot", layer = 1 },
			new Action { ButtonName = "Swing", CoroutineName = "Swing" }
		};
		actions.EnemyLayer = new LayerMask { value = 1 << EnemyLayer };
		// The mask value is 512 | 256 = 768, so a shot hits both shootable objects and enemies,
		// while EnemyLayer alone is 256.
		actions.ShootLayer = new LayerMask { value = 1 << ShootLayer | 1 << EnemyLayer };
		actions.WebLine = Hidden("WebLine", player);
		actions.WebLine.AddComponent<LineRenderer>();
		// The offset is local to the player: right 0.3, up 0.5 and forward 0.3.
		actions.ShootPoint = Make("ShootPoint", player, 0.3f, 0.5f, 0.3f).transform;
		actions.GroundedJoystick = Make("GroundedJoystick", controls).AddComponent<SimpleJoystick>();
		actions.CrawlJoystick = Make("CrawlJoystick", controls).AddComponent<SimpleJoystick>();
		actions.Dock = Make("Dock", controls);
		actions.Jump = Make("Jump", controls);
		actions.Drop = Hidden("Drop", controls);
		actions.Swingbtn = Make("Swing", controls);
		actions.Rope = Hidden("Rope");
		// End hangs 3 units below the hidden Rope root and carries its own Rigidbody; EndPoint
		// keeps a reference to it.
		GameObject end = Make("End", actions.Rope, 0, -3, 0);
		end.AddComponent<Rigidbody>();
		actions.Rope.AddComponent<EndPoint>().endPoint = end.transform;
		actions.RefPoint = Make("RefPoint", player, 0, 6, 3).transform;

		// The player starts with 1000 health and an enemy with 30, which is three punches of 10.
		Health(player, 1000, bar);
		player.AddComponent<HealthController>();
		Reactions(player);
		GameObject energyBall = Hidden("Energy Ball");
		// The player gets all five hits; the Energy Ball is a hidden root, while the Electric
		// Shock is a hidden child of the player.
		Fighter(player, 5, 0.5f).EnergyBall = energyBall;
		player.GetComponent<PlayerFightingMech>().ElectricShock = Hidden("Electric Shock", player);
		player.AddComponent<ThirdPersonUserControl>();
		player.AddComponent<ThirdPersonCharacter>();
		player.AddComponent<MapItem>().MapIcon = icon;
		return player;
	}

	static GameObject BuildEnemy(string name, float x, float z, GameObject player, GameObject bar, GameObject icon)
	{
		GameObject enemy = Body(name, x, z);
		enemy.layer = EnemyLayer;
		AICharacterControlTypeTwo ai = enemy.AddComponent<AICharacterControlTypeTwo>();
		ai.target = player.transform;
		// An enemy has Range 10, an empty OverriddenHits list and a NavMeshAgent that stops 1.5
		// units short.
		ai.Range = 10;
		ai.OverriddenHits = new int[0];
		enemy.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
		enemy.AddComponent<ThirdPersonCharacterTwo>();
		// An enemy gets two hits, the two punches, with a 1.5 delay, against the player's 0.5.
		Fighter(enemy, 2, 1.5f);
		Health(enemy, 30, bar);
		Reactions(enemy);
		enemy.AddComponent<MapItem>().MapIcon = icon;
		// The enemy is deactivated only after all its components are attached.
		enemy.SetActive(false);
		return enemy;
	}

	static GameObject Body(string name, float x, float z)
	{
		// Every body stands on y = 0 at (x, z), with a capsule 1.8 high and 0.4 in radius.
		GameObject body = Make(name, null, x, 0, z);
		body.AddComponent<Animator>();
		body.AddComponent<Rigidbody>();
		body.AddComponent<AudioSource>();
		CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 1.8f;
		return body;
	}

	static void Health(GameObject owner, float health, GameObject bar)
	{
		HealthManager manager = owner.AddComponent<HealthManager>();
		manager.Health = health;
		manager.HealthBarPrefab = bar;
	}

	static void Reactions(GameObject owner)
	{
		ReactionController reactions = owner.AddComponent<ReactionController>();
		reactions.Default = new Reaction { Name = "Hit", State = "Hit", TransDuration = 0.1f, Clip = new AudioClip { name = "hit" } };
		// AllReactions holds one entry, for HitType.DAMAGE; Default is a separate "Hit" entry.
		reactions.AllReactions = new[] { new Reaction { Name = "Damage", Type = HitType.DAMAGE, State = "Damage", TransDuration = 0.1f, Clip = new AudioClip { name = "hurt" } } };
	}

	/// <summary>Hits 0-1 punch, 2 kick, 3 energy ball, 4 electric shock, each with a trigger in front of the owner.</summary>
	static PlayerFightingMech Fighter(GameObject owner, int hits, float delay)
	{
		// Both tables are indexed by hit number: hit 3 plays "Energy Ball" for 30 damage. A hits
		// count above 5 overruns them.
		string[] states = { "Punch 1", "Punch 2", "Kick", "Energy Ball", "Electric Shock" };
		int[] damage = { 10, 10, 20, 30, 40 };
		PlayerFightingMech fighter = owner.AddComponent<PlayerFightingMech>();
		fighter.FightingTrigger = "Fight";
		fighter.HitNumber = "HitNumber";
		fighter.HitDelay = delay;
		fighter.HitValues = new hitInfo[hits];
		for (int i = 0; i < hits; i++)
		{
			// Every hit collider is a disabled trigger 0.9 in front of its owner; HitValues[i]
			// pairs it with cap i.
			GameObject limb = Make("Hit " + i, owner, 0, 0, 0.9f);
			CapsuleCollider collider = limb.AddComponent<CapsuleCollider>();
			collider.radius = 0.3f;
			collider.height = 0.6f;
			collider.isTrigger = true;
			collider.enabled = false;
			HitCap cap = limb.AddComponent<HitCap>();
			cap.HitPacket = new HitPacket(damage[i]);
			fighter.HitValues[i] = new hitInfo { Hit = HitType.DAMAGE, HitState = states[i], TransDuration = 0.1f, AssociatedCollider = collider, AssociatedHitCap = cap };
		}
		return fighter;
	}

	static void BuildSamples()
	{
		Make("Main Camera", null, 0, 1, -10).AddComponent<Camera>();
		Make("Move Sample", null, -3, 0, 0).AddComponent<MoveSample>();
		Make("Rotate Sample", null, 3, 0, 0).AddComponent<RotateSample>();
		Make("Sample Info").AddComponent<SampleInfo>();
		GameObject model = Make("Model");
		SingleDemo demo = model.AddComponent<SingleDemo>();
		demo.T = model.transform;
		demo.anim = model.AddComponent<Animation>();
		// The model's Renderer is the mesh that SingleDemo receives, along with two named
		// materials.
		demo.mesh = model.AddComponent<Renderer>();
		demo.Mat = new[] { new Material { name = "Material 1" }, new Material { name = "Material 2" } };
	}
}
