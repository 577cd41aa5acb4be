/*
 * Each test starts from the engine that Play resets, loads the gameplay scene, often through
 * StartLevel at level 0, then changes a component directly or sends host commands and reads
 * PlayerPrefs, UI text, active flags, positions or animator state. The host's wait commands
 * advance game time, so that updates and delayed steps run between the change and the checks.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void Success_unlocks_a_level_only_when_the_highest_unlocked_one_is_won()
	{
		StartLevel(0);
		PlayerPrefs.SetInt("Unlocked", 3);
		// Winning level 0 while level 3 is the highest unlocked leaves Unlocked at 3 and moves
		// CurrentLevel to 1.
		GameManager.instance.OnSucessAfter(0);
		Host("wait 0.04");
		Assert.Equal(3, PlayerPrefs.GetInt("Unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		// Winning level 3, the highest unlocked, raises both Unlocked and CurrentLevel to 4.
		PlayerPrefs.SetInt("CurrentLevel", 3);
		GameManager.instance.OnSucessAfter(0);
		Host("wait 0.04");
		Assert.Equal(4, PlayerPrefs.GetInt("Unlocked"));
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void Timer_pads_minutes_and_seconds_and_times_up_once()
	{
		StartLevel(0);
		TimeController timer = Get<TimeController>("GameManager");
		// 650.5 seconds gives 10 minutes and 50 seconds, with the fraction dropped.
		timer.timeToCompleteLevel = 650.5f;
		Host("wait 0.04");
		Assert.Equal("10:50", Text("Time"));
		timer.timeToCompleteLevel = 9.5f;
		Host("wait 0.04");
		Assert.Equal("00:09", Text("Time"));
		// The 9.5 seconds left run out within this wait.
		Host("wait 10");
		Assert.True(Active("TimePanel"));
		// With timeScale back at 1, another full second runs, and timeup must still have been
		// printed once.
		Time.timeScale = 1;
		Host("wait 1");
		Assert.Equal(1, Count("timeup"));
	}

	[Fact]
	public void Health_table_reads_a_missing_level_as_level_0_and_leaves_levels_past_it_alone()
	{
		foreach (int level in new[] { -1, 9, 10 })
		{
			// Removing the key keeps the previous pass's level from carrying over; -1 stands for
			// no key at all.
			Engine.prefs.Remove("CurrentLevel");
			if (level >= 0)
				PlayerPrefs.SetInt("CurrentLevel", level);
			Host("scene Gameplay");
			Assert.Equal(level < 0 ? 500 : level == 9 ? 100 : 1000, Get<HealthManager>("Player").Health);
		}
	}

	[Fact]
	public void Counters_count_each_kill_once_and_start_again_for_the_next_objective()
	{
		StartLevel(0);
		// The second hit on the same enemy adds no kill: Num, the count left, falls to 1, reaches
		// 0 with Enemy 2, and TotalNum shows 2.
		Get<HealthManager>("Enemy 1").ApplyDamage(30);
		Get<HealthManager>("Enemy 1").ApplyDamage(30);
		Assert.Equal("1", Text("Num"));
		Get<HealthManager>("Enemy 2").ApplyDamage(30);
		Assert.Equal("0", Text("Num"));
		Assert.Equal("2", Text("TotalNum"));
		Assert.False(Active("Enemy 1") || Active("Enemy 2"));
		Assert.True(Active("Generator 1") && Active("Generator 2"));
		Host("wait 4");
		Assert.False(Active("Sucesspanel"));
	}

	[Fact]
	public void An_attack_fires_its_ball_past_62_percent_ends_past_74_and_waits_out_the_hit_delay()
	{
		StartLevel(0);
		Calm();
		PlayerFightingMech fighter = Get<PlayerFightingMech>("Player");
		fighter.HitDelay = 2;
		// Pressing Energyball on its own spawns no ball.
		Host("press Energyball", "wait 0.5");
		Assert.Null(Find("Energy Ball(Clone)"));
		Host("press kick", "wait 0.2");
		Assert.Equal(3, fighter.hit);
		Assert.Single(Engine.objects, o => o.name == "Energy Ball(Clone)");
		Host("wait 0.1");
		// Past 74 percent, the attack ends: hit returns to -1 and the kick's collider is disabled.
		Assert.Equal(-1, fighter.hit);
		Assert.False(fighter.HitValues[3].AssociatedCollider.enabled);
		Assert.Equal(-1, Get<Animator>("Player").parameters["HitNumber"]);
		// A kick within the 2-second HitDelay starts no attack.
		Host("press kick", "wait 0.1");
		Assert.Equal(-1, fighter.hit);
		Host("wait 1.2", "press kick", "wait 0.04");
		Assert.Equal(2, fighter.hit);
	}

	[Fact]
	public void Only_FollowOnceSeen_keeps_a_started_chase_with_the_target_out_of_range()
	{
		Host("scene Gameplay", "wait 1.1");
		AICharacterControlTypeTwo follower = Get<AICharacterControlTypeTwo>("Enemy 1"), stayer = Get<AICharacterControlTypeTwo>("Enemy 2");
		// Both enemies have Range 3, and only the follower has FollowOnceSeen.
		follower.Range = stayer.Range = 3;
		follower.FollowOnceSeen = true;
		Host("call GameManager.StartGamePlay", "wait 0.04");
		follower.StartFollow();
		stayer.StartFollow();
		Host("wait 1");
		Assert.True(Vector3.Distance(Vector3.zero, Find("Enemy 1").transform.position) <= 1.5f);
		// Enemy 2's start at (-3, 0, -3) lies about 4.24 from the origin, beyond Range 3, so it
		// has not moved.
		Assert.Equal(new Vector3(-3, 0, -3), Find("Enemy 2").transform.position);
	}

	[Fact]
	public void Crawling_ends_when_no_surface_is_left()
	{
		StartLevel(0);
		Calm();
		// With the crate hidden, the grab reaches the wall.
		Find("Crate").SetActive(false);
		Host("press Grab", "wait 2.5");
		Assert.True(Active("Drop"));
		Find("Wall").SetActive(false);
		Host("wait 0.1");
		Assert.False(Active("Drop"));
		Assert.True(Get<ThirdPersonUserControl>("Player").enabled);
		Assert.True(Vector3.Distance(new Vector3(0, 1, 0), Find("Player").transform.up) < 0.01f);
	}

	[Fact]
	public void A_grab_that_misses_ends_with_its_animation()
	{
		StartLevel(0);
		Calm();
		Find("Crate").SetActive(false);
		Find("Wall").SetActive(false);
		Host("press Grab", "wait 1.5");
		// The crate comes back after the grab has missed, and it is not pulled in.
		Find("Crate").SetActive(true);
		Host("wait 0.1");
		Assert.False(Active("WebLine"));
		Assert.False(Get<Rigidbody>("Crate").isKinematic);
	}

	[Fact]
	public void Harmless_mistakes_change_nothing()
	{
		StartLevel(0);
		Get<HealthManager>("Enemy 1").ApplyDamage(30);
		// Level 10 has no mission, so the counters stay as they were.
		ObjectivesHandler.instance.InitMission(10);
		Assert.Equal("1", Text("Num"));
		Assert.True(Active("Enemy 2"));
		HealthManager bare = new GameObject("Bare").AddComponent<HealthManager>();
		bare.Health = 20;
		Host("wait 0.04");
		// A HealthManager outside the scene still loses 10 of its 20 health.
		bare.OnHit();
		Assert.Equal(10, bare.health);
		ReactionController reactions = Get<ReactionController>("Enemy 2");
		// With no reactions listed, React still puts Enemy 2 in the Hit state.
		reactions.AllReactions = new Reaction[0];
		reactions.React(HitType.DAMAGE);
		Assert.Equal("Hit", State("Enemy 2"));
	}
}
