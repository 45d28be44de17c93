/*
 * Checks the game's rules in this process against the start's prefabs, with one xUnit test per
 * rule. The static constructor prepares the process once. The instance constructor runs before
 * every test and rebuilds a scene with a canvas, a main camera with SmoothFollow, and a
 * GameController. Tests create players through Player, advance time with Engine.Frame, and read
 * results from components, pop-up texts or the Items listing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The rules the features rest on, run in this process on the start's prefabs.</summary>
public class RuleTests
{
    static RuleTests()
    {
        // Points PERSISTENT_DATA_PATH at a fresh temporary directory once for the whole process,
        // before Scenes.Register runs.
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Scenes.Register();
    }

    /// <summary>Each test starts in an empty scene with a canvas, a camera and the game controller.</summary>
    public RuleTests()
    {
        // ToList copies the root objects first, so the loop does not depend on the live collection
        // while destroying. Children go with their roots.
        foreach (var go in Engine.objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(go);
        // Destroy takes effect at the end of a frame, so this frame clears the old scene before
        // the new objects are made.
        Engine.Frame();
        new GameObject("Canvas");
        new GameObject("MainCamera", typeof(Camera), typeof(SmoothFollow)).tag = "MainCamera";
        new GameObject("GameController", typeof(GameController));
    }

    /// <summary>The local player's Knight, started.</summary>
    static GameObject Player()
    {
        var player = Object.Instantiate((GameObject)Resources.Load("Knight"));
        // Owning the view as PhotonNetwork.player makes this the local player. The frame that
        // follows lets its components start.
        player.GetComponent<PhotonView>().owner = PhotonNetwork.player;
        Engine.Frame();
        return player;
    }

    /// <summary>
    /// Lists each item as "name quantity", such as "Medicine 2", in inventory order.
    /// </summary>
    static string[] Items(PlayerInventory inventory) =>
        inventory.GetItems().Select(i => i.GetComponent<Item>().itemName + " " + i.GetComponent<Item>().quantity).ToArray();

    [Fact]
    public void DefendingTakesTenOffAndBlocksWhatIsLeft()
    {
        var health = Player().GetComponent<PlayerHealthController>();
        health.playerController.isDefending = true;
        // Health starts at 100. Defending takes ten off the 25, so 15 is lost and 85 remains.
        health.TakeDamage(25, null);
        Assert.Equal(85, health.currentHealth);
        Assert.True(health.defenseEffect.activeSelf);
        // Ten off an enemy hit of 10 leaves nothing, so health stays at 85. A Block pop-up appears
        // after the -15 one.
        health.TakeDamageFromEnemy(10);
        Assert.Equal(85, health.currentHealth);
        var popUps = Engine.objects.Where(o => o.name == "PopUpText(Clone)").Select(o => o.GetComponent<Text>());
        Assert.Equal(new[] { "-15 red", "Block blue" }, popUps.Select(t => t.text + " " + t.color));
    }

    [Fact]
    public void WithoutDestroyOnDeathHealthRefillsInsteadOfDying()
    {
        var player = Player();
        var health = player.GetComponent<PlayerHealthController>();
        health.destroyOnDeath = false;
        health.TakeDamage(60, null);
        // The two hits add up to 110. Without destroyOnDeath, health goes back to 100, and a frame
        // later the player is neither dead nor destroyed.
        health.TakeDamageFromEnemy(50);
        Assert.Equal(100, health.currentHealth);
        Engine.Frame();
        Assert.False(health.playerController.isDead);
        Assert.True(player);
    }

    [Fact]
    public void AnotherPlayersMagicCountsInThatPlayersName()
    {
        var health = Player().GetComponent<PlayerHealthController>();
        var bob = Object.Instantiate((GameObject)Resources.Load("Samurai"));
        bob.GetComponent<PhotonView>().owner = new PhotonPlayer { NickName = "Bob" };
        Engine.Frame();
        bob.GetComponent<PlayerAttackController>().Protection();
        // Every DamageDealer in the protection orbs must name Bob as its holder, not the local
        // player.
        Assert.All(GameObject.Find("Protection(Clone)").GetComponentsInChildren<DamageDealer>(), orb => Assert.Same(bob, orb.playerThatHoldTheWeapon));
        // Bob's spikes hitting this client's player are dealt by Bob's client alone.
        var spikes = Object.Instantiate((GameObject)Resources.Load("Explosion"));
        spikes.GetComponent<PlayerThatInstantiate>().playerThatInstantiate = bob.GetComponent<PhotonView>().owner;
        health.gameObject.SendMessage("OnParticleCollision", spikes);
        // Health is still 100, so this client takes nothing from Bob's spikes.
        Assert.Equal(100, health.currentHealth);
    }

    [Fact]
    public void NoJumpWhileFallingOffALedge()
    {
        var player = Player();
        player.transform.position = new Vector3(0, 5, 0);
        // At height 5 the player is already falling when Jump is pressed a frame later.
        Engine.Frame();
        CrossPlatformInputManager.SetButtonDown("Jump");
        Engine.Frame();
        CrossPlatformInputManager.SetButtonUp("Jump");
        // Vertical speed is still below zero, so the press started no jump.
        Assert.True(player.GetComponent<Rigidbody>().velocity.y < 0);
    }

    [Fact]
    public void MedicineHealsUpToMaxHealthAndIsRefusedAtFullHealthWhenDeadOrUsedUp()
    {
        var player = Player();
        var health = player.GetComponent<PlayerHealthController>();
        var medicine = player.GetComponent<PlayerInventory>().GetItem(0).GetComponent<MedicineItem>();
        // At full health the single medicine is refused, so its quantity stays 1.
        medicine.Use();
        Assert.Equal(1, medicine.quantity);
        health.currentHealth = 50;
        health.ReceiveLife(30);
        Assert.Equal(80, health.currentHealth);
        // 80 plus the medicine's healing stops at 100, and this uses up the last one.
        medicine.Use();
        Assert.Equal(100, health.currentHealth);
        Assert.Equal(0, medicine.quantity);
        health.currentHealth = 50;
        // With no medicine left, health stays at 50.
        medicine.Use();
        Assert.Equal(50, health.currentHealth);
        medicine.quantity = 1;
        health.playerController.isDead = true;
        // A dead player is refused, so the quantity stays 1.
        medicine.Use();
        Assert.Equal(1, medicine.quantity);
    }

    [Fact]
    public void InventoryStacksItemsByNameAndDropsTheUsedUpOnes()
    {
        var inventory = Player().GetComponent<PlayerInventory>();
        inventory.AddItem((GameObject)Resources.Load("MedicineItem"));
        inventory.AddItem((GameObject)Resources.Load("ProtectionItem"));
        // The second medicine stacks onto the first by name. Protection is new, so it goes last.
        Assert.Equal(new[] { "Medicine 2", "Grenade 1", "TNT 1", "Protection 1" }, Items(inventory));
        inventory.GetItem(1).GetComponent<Item>().quantity = 0;
        // A frame later the used-up Grenade is gone and the later items move up, so index 3 is
        // past the end and throws.
        Engine.Frame();
        Assert.Equal(new[] { "Medicine 2", "TNT 1", "Protection 1" }, Items(inventory));
        Assert.Throws<System.Exception>(() => inventory.GetItem(3));
    }

    [Fact]
    public void CountDownElapsesOnceEachDurationThenCountsAgain()
    {
        var controller = new GameObject("Enemy", typeof(StateController)).GetComponent<StateController>();
        // Disabled so its own updates do not run and only the loop drives it.
        controller.enabled = false;
        var elapsed = new List<int>();
        for (int frame = 1; frame <= 10; frame++)
        {
            // At 0.25 s per frame, a full second passes at frames 4 and 8, and the count restarts
            // after each.
            Engine.Frame(0.25f);
            if (controller.CheckIfCountDownElapsed(1f)) elapsed.Add(frame);
        }
        Assert.Equal(new[] { 4, 8 }, elapsed);
    }

    [Fact]
    public void ActiveStateDecisionWantsATargetThatIsActive()
    {
        var controller = new GameObject("Enemy", typeof(StateController)).GetComponent<StateController>();
        controller.enabled = false;
        var decision = ScriptableObject.CreateInstance<ActiveStateDecision>();
        // With no chase target the decision is false. It is true only while the target exists and
        // is active.
        Assert.False(decision.Decide(controller));
        var target = new GameObject("Target");
        controller.chaseTarget = target.transform;
        Assert.True(decision.Decide(controller));
        target.SetActive(false);
        Assert.False(decision.Decide(controller));
        Object.Destroy(target);
        Engine.Frame();
        Assert.False(decision.Decide(controller));
    }
}
