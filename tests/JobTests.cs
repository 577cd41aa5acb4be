/*
 * Drives the game end to end through the Play base class. Each test sets saved values or moves
 * objects, then feeds Host a script of commands: load a scene, wait, call a method, press a
 * control, set an axis or the mouse, or click GUI text. It then reads scene objects, PlayerPrefs,
 * Engine state and counts of printed lines such as sound: and open:. Frames run 30 to a second of
 * scaled time, so 0.04 s is just over one frame, and pairs such as 2.9 s and 3.1 s bracket a
 * delay.
 */
using System;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>One test for each thing the game does, from the splash to the samples.</summary>
public class JobTests : Play
{
	[Fact]
	public void Splash_loads_the_main_menu_after_five_seconds()
	{
		// At 4.9 s the splash is still scene 0, and by 5.1 s scene 1 has loaded exactly once,
		// which pins the delay to five seconds.
		Host("scene Splash", "wait 4.9");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Host("wait 0.2");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1, Count("scene: Main Menu"));
	}

	[Fact]
	public void Play_shows_level_selection_at_once_with_ads_and_after_40_seconds_of_loading_without()
	{
		Host("scene Main Menu", "wait 0.1", "call MainMenu.OnClickPlayBtn");
		Assert.False(Active("Menu"));
		Assert.True(Active("LevelSelectionPanel"));
		Host("scene Main Menu");
		// Destroying Adscaller takes the path without ads, where Loading shows for 40 s. It still
		// shows at 39.9 s, and by 40.1 s the level panel has replaced it.
		UnityEngine.Object.Destroy(Find("Adscaller"));
		Host("wait 0.1", "call MainMenu.OnClickPlayBtn", "wait 39.9");
		Assert.True(Active("Loading"));
		Assert.False(Active("LevelSelectionPanel"));
		Host("wait 0.2");
		Assert.False(Active("Loading"));
		Assert.False(Active("Menu"));
		Assert.True(Active("LevelSelectionPanel"));
	}

	[Fact]
	public void Levels_past_Unlocked_are_locked_and_not_interactable()
	{
		// Unlocked 2 leaves levels 1 to 3 open and 4 to 10 locked, so a level is open while its
		// number is at most Unlocked + 1.
		PlayerPrefs.SetInt("Unlocked", 2);
		Host("scene Main Menu", "wait 0.1", "call MainMenu.OnClickPlayBtn", "wait 0.1");
		for (int level = 1; level <= 10; level++)
		{
			Assert.Equal(level <= 3, Get<Button>("Level " + level).interactable);
			Assert.Equal(level > 3, Find("Lock " + level).activeSelf);
		}
	}

	[Fact]
	public void Picking_a_level_saves_it_shows_loading_and_loads_the_gameplay_scene()
	{
		// SelectLevel stores 4 as CurrentLevel, and the later LoadScene 3 overwrites it with 3, so
		// the last call wins. Loading shows before the Gameplay scene arrives within 0.1 s.
		Host("scene Main Menu", "wait 0.1", "call LeveLSelection.SelectLevel 4");
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
		Host("call MainMenu.LoadScene 3");
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.True(Active("Loading"));
		Host("wait 0.1");
		Assert.Equal(Engine.SceneIndex("Gameplay"), SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void Back_returns_from_level_selection_to_the_menu()
	{
		Host("scene Main Menu", "wait 0.1", "call MainMenu.OnClickPlayBtn", "call MainMenu.OnClickBackButton");
		Assert.True(Active("Menu"));
		Assert.False(Active("LevelSelectionPanel"));
	}

	[Fact]
	public void Rate_and_more_games_open_the_links_of_the_XML_file()
	{
		XmlDocument links = new XmlDocument();
		// The expected links are read from the links.xml resource in the assembly holding Scenes,
		// and each button must open its link exactly once.
		links.Load(typeof(Scenes).Assembly.GetManifestResourceStream("links.xml"));
		Host("scene Main Menu", "call MainMenu.OnClickRateBtn", "call MainMenu.OnClickMoreGamesBtn");
		Assert.Equal(1, Count("open: " + links.SelectSingleNode("links/rateus").InnerText));
		Assert.Equal(1, Count("open: " + links.SelectSingleNode("links/moreapps").InnerText));
	}

	[Fact]
	public void Exit_shows_its_panel_and_ad_no_returns_and_yes_quits()
	{
		// Exit swaps the menu panel for the exit panel and shows one exit ad. No swaps them back,
		// and Yes must leave Engine.quit set.
		Host("scene Main Menu", "call MainMenu.OnClickExitBtn");
		Assert.True(Active("ExitPanel"));
		Assert.False(Active("MainMenuPanel"));
		Assert.Equal(1, Count("ad: exit"));
		Host("call MainMenu.OnClickExitNoBtn");
		Assert.False(Active("ExitPanel"));
		Assert.True(Active("MainMenuPanel"));
		Host("call MainMenu.OnClickExitYesBtn");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Briefing_stops_time_with_the_levels_statement_and_start_sets_up_the_first_objective()
	{
		// CurrentLevel 3 is the fourth level, so its statement starts with Level 4, and after 1.1
		// s the briefing has stopped time.
		PlayerPrefs.SetInt("CurrentLevel", 3);
		Host("scene Gameplay", "wait 1.1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("Missionpanel"));
		Assert.StartsWith("Level 4:", Text("Statment"));
		// Starting shows the two generators without enemies, a counter of 0 of 2, the in-game UI
		// and controls, and time back at 1.
		Host("call GameManager.StartGamePlay");
		Assert.False(Active("Missionpanel"));
		Assert.True(Active("Generator 1") && Active("Generator 2") && !Active("Enemy 1"));
		Assert.Equal("0", Text("Num"));
		Assert.Equal("2", Text("TotalNum"));
		Assert.True(Active("InGameUI") && Get<Canvas>("Controls").enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Timer_counts_the_levels_limit_down_as_minutes_and_seconds()
	{
		// Level 1 shows 03:18, which is 198 s. 60.5 s of play takes exactly one minute off,
		// leaving 02:18, or 138 s.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Host("scene Gameplay", "wait 1.5");
		Assert.Equal("03:18", Text("Time"));
		Host("call GameManager.StartGamePlay", "wait 60.5");
		Assert.Equal("02:18", Text("Time"));
	}

	[Fact]
	public void Pause_stops_time_and_hides_the_UI_and_resume_undoes_it()
	{
		StartLevel(0);
		// Pause freezes time, hides the UI and the controls canvas, and shows the pause panel and
		// one pause ad. Resume reverses each of these.
		Host("call GameManager.OnClickPause");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("InGameUI") || Get<Canvas>("Controls").enabled);
		Assert.True(Active("Pausedpanel"));
		Assert.Equal(1, Count("ad: pause"));
		Host("call GameManager.OnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("InGameUI") && Get<Canvas>("Controls").enabled);
		Assert.False(Active("Pausedpanel"));
	}

	[Fact]
	public void Killing_the_last_enemy_of_the_last_objective_succeeds_after_three_seconds()
	{
		StartLevel(1);
		// Two Destroyed calls finish level 1's first objective. Then 30 damage kills an enemy, as
		// the counter's move to 1 shows.
		Host("call ObjectivesHandler.Destroyed", "call ObjectivesHandler.Destroyed", "wait 0.1");
		Get<HealthManager>("Enemy 1").ApplyDamage(30);
		Assert.Equal("1", Text("Num"));
		Get<HealthManager>("Enemy 2").ApplyDamage(30);
		// The last kill opens the success panel after 3 s: it is absent at 2.9 s and shown at 3.1
		// s.
		Host("wait 2.9");
		Assert.False(Active("Sucesspanel"));
		Host("wait 0.2");
		Assert.True(Active("Sucesspanel"));
	}

	[Fact]
	public void Each_destroy_counts_and_the_last_succeeds_after_one_second()
	{
		StartLevel(2);
		// On level 2 the enemies die first. Each Destroyed then adds one to the counter, and the
		// second brings success 1 s later.
		Get<HealthManager>("Enemy 1").ApplyDamage(30);
		Get<HealthManager>("Enemy 2").ApplyDamage(30);
		Host("call ObjectivesHandler.Destroyed");
		Assert.Equal("1", Text("Num"));
		Host("call ObjectivesHandler.Destroyed", "wait 0.9");
		Assert.False(Active("Sucesspanel"));
		Host("wait 0.2");
		Assert.True(Active("Sucesspanel"));
	}

	[Fact]
	public void Success_advances_the_level_and_next_restart_and_main_menu_load_their_scenes()
	{
		StartLevel(0);
		// One success at level 0 raises both Unlocked and CurrentLevel to 1 and plays the success
		// sound once.
		Host("call GameManager.OnSucessAfter 1", "wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.True(Active("Sucesspanel"));
		Assert.Equal(1, Count("sound: success"));
		Host("call GameManager.OnNext", "wait 0.1", "call GameManager.OnRestart", "wait 0.1");
		// The count of 3 covers every Gameplay load in this test, including those from Next and
		// Restart.
		Assert.Equal(3, Count("scene: Gameplay"));
		Host("call GameManager.OnMainMenu", "wait 0.1");
		Assert.Equal(Engine.SceneIndex("Main Menu"), SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void The_fail_panel_shows_two_seconds_after_the_player_dies()
	{
		StartLevel(0);
		// 1000 damage kills the player, whose control and character components are gone by 1.9 s.
		// The fail panel waits until just past 2 s.
		Get<HealthManager>("Player").ApplyDamage(1000);
		Host("wait 1.9");
		Assert.False(Active("Failedpanel"));
		Assert.Null(Get<ThirdPersonUserControl>("Player"));
		Assert.Null(Get<ThirdPersonCharacter>("Player"));
		Host("wait 0.2");
		Assert.True(Active("Failedpanel"));
		Assert.Equal(1, Count("sound: fail"));
	}

	[Fact]
	public void Health_comes_from_the_levels_table_and_its_bar_fills_by_it_facing_the_camera()
	{
		// CurrentLevel 2 gives the player 400 health. Its bar is a spawned child of the player, 2
		// units up, with forward pointing at the main camera.
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Host("scene Gameplay", "wait 0.1");
		HealthManager health = Get<HealthManager>("Player");
		Transform bar = Find("Health Bar(Clone)").transform;
		Assert.Equal(400, health.Health);
		Assert.Same(Find("Player").transform, bar.parent);
		Assert.Equal(2, bar.localPosition.y);
		Assert.True(Vector3.Distance(bar.forward, (Camera.main.transform.position - bar.position).normalized) < 0.01f);
		// The four hits take 10, 20, 30 and 9.8, but only 9 of the last counts, so health ends at
		// 331 and the bar fills to 331 / 400, about 0.83.
		health.OnHit();
		health.OnHit(new HitPacket(20));
		health.FireBallHit(30);
		health.ApplyDamage(9.8f);
		Assert.Equal(400 - 10 - 20 - 30 - 9, health.health);
		Assert.Equal(health.health / 400, health.HealthBar.fillAmount);
		Assert.False(health.CallDead());
		health.ApplyDamage(400);
		Assert.True(health.Dead && health.CallDead());
		Assert.True((bool)Get<Animator>("Player").parameters["Die"]);
	}

	[Fact]
	public void Reactions_play_by_type_by_reaction_or_the_default_and_death_strips_the_enemy()
	{
		StartLevel(0);
		ReactionController reactions = Get<ReactionController>("Enemy 1");
		// A hit type picks its own state and sound, and a Reaction plays the state it names. No
		// argument falls back to Hit with the hit sound.
		reactions.React(HitType.DAMAGE);
		Assert.Equal("Damage", State("Enemy 1"));
		Assert.Equal(1, Count("sound: hurt"));
		reactions.React(new Reaction { State = "Stagger" });
		Assert.Equal("Stagger", State("Enemy 1"));
		reactions.React();
		Assert.Equal("Hit", State("Enemy 1"));
		Assert.Equal(1, Count("sound: hit"));
		// One frame after OnDeath, the Die flag is set and the AI, agent, fighting and reaction
		// components are gone.
		reactions.OnDeath();
		Host("wait 0.04");
		Assert.True((bool)Get<Animator>("Enemy 1").parameters["Die"]);
		Assert.Null(Get<AICharacterControlTypeTwo>("Enemy 1"));
		Assert.Null(Get<NavMeshAgent>("Enemy 1"));
		Assert.Null(Get<PlayerFightingMech>("Enemy 1"));
		Assert.Null(Get<ReactionController>("Enemy 1"));
	}

	[Fact]
	public void Punch_faces_hits_and_staggers_the_nearest_living_enemy_in_reach()
	{
		StartLevel(0);
		// Enemy 1 at 1.5 on +x is nearer than Enemy 2 at 1.8 on -x. So the punch turns the player
		// to yaw 90, takes 10 of Enemy 1's 30 health and leaves Enemy 2 at 30.
		Find("Enemy 1").transform.position = new Vector3(1.5f, 0, 0);
		Find("Enemy 2").transform.position = new Vector3(-1.8f, 0, 0);
		Host("press Punch", "wait 0.04");
		Assert.Equal(90, Find("Player").transform.eulerAngles.y, 0.01f);
		Assert.Equal(20, Get<HealthManager>("Enemy 1").health);
		Assert.Equal(30, Get<HealthManager>("Enemy 2").health);
		Assert.Equal("Hit", State("Enemy 1"));
	}

	[Fact]
	public void Web_grab_pulls_the_body_under_the_screen_centre_and_ragdolls_an_AI_enemy()
	{
		StartLevel(0);
		Calm();
		// The enemy is pulled to (0, 0, 2) within 2 s and left as a ragdoll: physics on, animator,
		// agent and AI off, and the web line hidden.
		Find("Enemy 1").transform.position = new Vector3(0, 2, 5);
		Host("press Grab", "wait 2");
		Assert.True(Vector3.Distance(new Vector3(0, 0, 2), Find("Enemy 1").transform.position) < 0.01f);
		Assert.False(Get<Rigidbody>("Enemy 1").isKinematic);
		Assert.False(Get<Animator>("Enemy 1").enabled || Get<NavMeshAgent>("Enemy 1").enabled || Get<AICharacterControlTypeTwo>("Enemy 1").enabled);
		Assert.False(Active("WebLine"));
	}

	[Fact]
	public void Web_grab_to_a_wall_lands_the_player_on_it_to_crawl_until_drop()
	{
		StartLevel(0);
		Calm();
		// With the crate inactive, the grab reaches the wall. The player lands at (0, 1.4, 12)
		// with up along -z, and the camera sits 3 up and 4 back, looking at the player with no
		// height offset.
		Find("Crate").SetActive(false);
		Transform player = Find("Player").transform;
		CameraFollow camera = AIContoller.manager.playerCamera;
		Host("press Grab", "wait 2.5");
		Assert.True(Vector3.Distance(new Vector3(0, 1.4f, 12), player.position) < 0.05f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1), player.up) < 0.01f);
		Assert.Equal(0, camera.targetOffset.y);
		Assert.True(Vector3.Distance(new Vector3(0, 3, -4), camera.transform.position - player.position) < 0.01f);
		Assert.True(Vector3.Distance((player.position - camera.transform.position).normalized, camera.transform.forward) < 0.01f);
		Assert.False(Get<ThirdPersonUserControl>("Player").enabled);
		// VerticalJoystick 1 for 2 s climbs from y 1.4 to 2.4, which is 0.5 units a second.
		Host("axis VerticalJoystick 1", "wait 2", "axis VerticalJoystick 0");
		Assert.Equal(2.4f, player.position.y, 0.05f);
		// Drop hides its button and restores the 2.6 camera height, player control and physics,
		// and stands the player upright.
		Host("press Drop", "wait 0.1");
		Assert.False(Active("Drop"));
		Assert.Equal(2.6f, camera.targetOffset.y);
		Assert.True(Get<ThirdPersonUserControl>("Player").enabled);
		Assert.False(Get<Rigidbody>("Player").isKinematic);
		Assert.True(Vector3.Distance(new Vector3(0, 1, 0), player.up) < 0.01f);
	}

	[Fact]
	public void Swing_joins_the_player_to_a_rope_for_1_4_seconds_then_rolls_and_jumps()
	{
		StartLevel(0);
		// The rope spawns at RefPoint and the player is jointed to its first child's rigidbody. At
		// 1.5 s, past the 1.4 s swing, the destroyed rope tests false, the joint is gone and layer
		// 1 plays the roll.
		Host("press Swing", "wait 0.04");
		GameObject rope = Find("Rope(Clone)");
		Assert.True(Vector3.Distance(Find("RefPoint").transform.position, rope.transform.position) < 0.01f);
		Assert.Same(rope.transform.GetChild(0).GetComponent<Rigidbody>(), Get<FixedJoint>("Player").connectedBody);
		Host("wait 1.5");
		Assert.False(rope);
		Assert.Null(Get<FixedJoint>("Player"));
		Assert.Equal("Swing Roll And Jump", State("Player", 1));
	}

	[Fact]
	public void Attack_buttons_play_their_hits_and_the_hit_cap_damages_what_it_touches()
	{
		StartLevel(0);
		Calm();
		Find("Enemy 1").transform.position = new Vector3(0, 0, 1.5f);
		// Kick takes 20 of the enemy's 30 health and makes it play Damage.
		Host("press kick", "wait 0.1");
		Assert.Equal("Kick", State("Player"));
		Assert.Equal(10, Get<HealthManager>("Enemy 1").health);
		Assert.Equal("Damage", State("Enemy 1"));
		Host("wait 1", "press Energyball", "wait 1");
		Assert.Equal("Energy Ball", State("Player"));
		Assert.NotNull(Find("Energy Ball(Clone)"));
		// The shock effect shows within 0.1 s and is hidden again within the next second.
		Host("press ElectricShock", "wait 0.1");
		Assert.Equal("Electric Shock", State("Player"));
		Assert.True(Active("Electric Shock"));
		Host("wait 1");
		Assert.False(Active("Electric Shock"));
		Host("press Punch", "wait 0.04");
		Assert.Contains(State("Player"), new[] { "Punch 1", "Punch 2" });
	}

	[Fact]
	public void Enemy_chases_a_target_in_range_and_fights_it_with_its_overridden_hits()
	{
		Host("scene Gameplay", "wait 1.1");
		// The overrides are set during the briefing, before StartGamePlay. Enemy 1 closes to 1.5
		// units and its hit index 1 shows as Punch 2, while Enemy 2, with range 3, is still at
		// (-3, 0, -3).
		Get<AICharacterControlTypeTwo>("Enemy 1").OverriddenHits = new[] { 1 };
		Get<AICharacterControlTypeTwo>("Enemy 2").Range = 3;
		Host("call GameManager.StartGamePlay", "wait 1.5");
		Assert.True(Vector3.Distance(Find("Player").transform.position, Find("Enemy 1").transform.position) <= 1.5f);
		Assert.True((bool)Get<Animator>("Enemy 1").parameters["InRange"]);
		Assert.Equal("Punch 2", State("Enemy 1"));
		Assert.Equal(new Vector3(-3, 0, -3), Find("Enemy 2").transform.position);
		Assert.False((bool)Get<Animator>("Enemy 2").parameters["InRange"]);
	}

	[Fact]
	public void Map_icons_lie_flat_above_the_map_plane_following_their_targets()
	{
		StartLevel(0);
		Calm();
		Transform player = Find("Player").transform;
		// With the player at (4, 0, -2) and yaw 30, the first icon sits at the same x and z at
		// height -45 and faces down. Its up is the player's heading, (sin 30°, 0, cos 30°) = (0.5,
		// 0, 0.866).
		player.position = new Vector3(4, 0, -2);
		player.eulerAngles = new Vector3(0, 30, 0);
		Host("wait 0.04");
		Transform[] icons = Engine.objects.Where(o => o.name == "Map Icon(Clone)").Select(o => o.transform).ToArray();
		Assert.Equal(3, icons.Length);
		Assert.True(Vector3.Distance(new Vector3(4, -45, -2), icons[0].position) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(0, -1, 0), icons[0].forward) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(0.5f, 0, 0.866f), icons[0].up) < 0.01f);
	}

	[Fact]
	public void Tween_samples_move_and_turn_ping_pong_and_the_info_link_opens()
	{
		Host("scene Samples", "wait 1.1");
		Transform move = Find("Move Sample").transform, rotate = Find("Rotate Sample").transform;
		// The move sample is at x -1 at 1.1 s and at -3 by 2.1 s. The rotate sample points down at
		// 1.4 s and is level again by 2.4 s.
		Assert.Equal(-1, move.position.x, 0.01f);
		Host("wait 0.3");
		Assert.True(rotate.forward.y < -0.99f);
		Host("wait 0.7");
		Assert.Equal(-3, move.position.x, 0.01f);
		Host("wait 0.3");
		Assert.True(Math.Abs(rotate.forward.y) < 0.1f);
		Assert.Contains("label: iTween works with C#, JavaScript and Boo. For full documentation and examples visit:", Engine.gui);
		Host("gui http://itween.pixelplacement.com", "wait 0.04");
		Assert.Equal(1, Count("open: http://itween.pixelplacement.com"));
	}

	[Fact]
	public void Model_viewer_spins_changes_material_plays_clips_and_turns_with_the_mouse()
	{
		Host("scene Samples", "wait 0.1", "gui Spin", "wait 1");
		Transform model = Find("Model").transform;
		SingleDemo demo = Get<SingleDemo>("Model");
		// The click takes effect from the frame after it, so a second of 30 frames spins only 29,
		// at 10/30 degree each, giving about 9.67 degrees.
		Assert.Equal(29 * 10 / 30f, model.eulerAngles.y, 0.01f);
		// Clicking Spin again stops the spin, and a one-second drag with Mouse X at 1 leaves the
		// yaw at 300.
		Host("gui Spin", "wait 0.04", "mouse down", "axis Mouse X 1", "wait 1", "mouse up");
		Assert.Equal(300, model.eulerAngles.y, 0.01f);
		// Change Mat switches to the second material, and hit01 plays the hit clip, which is back
		// to idle a second later.
		Host("gui Change Mat", "wait 0.04");
		Assert.Same(demo.Mat[1], demo.mesh.material);
		Host("gui hit01", "wait 0.04");
		Assert.Equal("hit", demo.anim.clip);
		Host("wait 1");
		Assert.Equal("idle", demo.anim.clip);
	}
}
