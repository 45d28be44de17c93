/*
 * Plays the game from typed scripts and checks what it prints, one test per feature. Each test
 * hands Run a script of newline-separated commands (type, click, wait, press, release, axis,
 * touch, join, leave, move, room, particles, show) and gets the printed text back; Run also takes
 * a data folder, which lets one test run the game twice over the same saved files. Shows cuts that
 * text so shows[i] starts at the output of the script's i-th show and runs on to the next show,
 * which is why messages printed after a show are asserted on it. InRoom, BobJoins, BobHitsAnn and
 * Repeat supply recurring pieces of script, and Position turns a shown line into coordinates.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Start;

/// <summary>One test a feature of the game, typed into the start.</summary>
public class FeatureTests
{
    /// <summary>
    /// A name of three spaces leaves Enter hidden and a real name reveals it; one Next hides
    /// Knight, and Next then Previous lands on the same choice, Samurai, which Enter saves with the
    /// name.
    /// </summary>
    [Fact]
    public void CharacterSelectSavesTheNameAndCharacter()
    {
        // A fresh folder, so playerInfo.dat starts absent and the second Run below reads what the
        // first one wrote.
        string data = Directory.CreateTempSubdirectory().FullName;
        var shows = Shows(Run("type NameInput   \nshow\ntype NameInput Ann\nshow\nclick Next\nshow Knight\nclick Next\nclick Previous\nshow Samurai\nclick Enter\n", data));
        Assert.DoesNotContain("button Canvas/Enter", shows[0]);
        Assert.Contains("button Canvas/Enter", shows[1]);
        Assert.Contains("(inactive)", shows[2]);
        // The preview line must start with Samurai and a turn whose first digit is 1 to 9, so a
        // preview turned less than 1 degree fails.
        Assert.Matches(@"^Samurai at \(.*\) turned [1-9][\d.]*\n", shows[3]);
        // The saved file holds the name and then the character, one per line.
        Assert.Equal(new[] { "Ann", "Samurai" }, File.ReadAllLines(Path.Combine(data, "playerInfo.dat")));

        // Same folder again: the name input comes back filled with the saved name, and Exit
        // loading mainMenu must be the last line printed.
        string next = Run("show\nclick Exit\n", data);
        Assert.Contains("input Canvas/NameInput: \"Ann\"", next);
        Assert.EndsWith("Scene loaded: mainMenu\n", next);
    }

    [Fact]
    public void LobbyCreatesListsAndJoinsRooms()
    {
        // The CreateRoom click is made while RoomName is still empty; its refusal prints before
        // the second show, so it belongs to shows[0].
        var shows = Shows(Run("type NameInput Ann\nclick Enter\nwait 0.05\nshow\nwait 0.5\nclick CreateRoom\nshow\n" +
            "room Full 2 2\nroom Open 1 2\nclick Refresh\nshow\nclick Full\nclick Open\nwait 0.5\nshow\n"));
        Assert.Contains("button Canvas/PlayNow (not interactable)", shows[0]);
        Assert.Contains("label ConnectingToMasterserver", shows[0]);
        Assert.Contains("CreateRoom is not interactable", shows[0]);
        Assert.Contains("button Canvas/PlayNow\n", shows[1]);
        Assert.Contains("label JoinedLobby", shows[1]);
        // Each room row prints its Name text and then its Players text as current/max, so room
        // Full 2 2 reads 2/2.
        Assert.Contains("Name: \"Full\" white\n  text Canvas/RoomList/RoomRow(Clone)/Players: \"2/2\"", shows[2]);
        Assert.Contains("Name: \"Open\" white\n  text Canvas/RoomList/RoomRow(Clone)/Players: \"1/2\"", shows[2]);
        // Clicking the full room prints Choose other room, then the open one is joined and scene2
        // loads; all this follows the third show, so it lands in shows[2].
        Assert.Contains("Choose other room\nJoined room\nScene loaded: scene2", shows[2]);

        // Two rooms are made, one by PlayNow and one named Arena, and each gets a second player
        // through join before Ann goes back to the menu.
        string output = Run("type NameInput Ann\nclick Enter\nwait 0.5\nclick PlayNow\nwait 0.5\njoin Bob Knight\nclick BackToMenu\nwait 0.5\n" +
            "type RoomName Arena\nclick CreateRoom\nwait 0.5\njoin Cid Knight\nclick BackToMenu\nwait 0.5\nclick Refresh\nshow\nclick Exit\n");
        // Ann leaving takes each room from 2 players to 1, against a maximum of 10 for both.
        Assert.Contains("Name: \"DefaultRoom\" white\n  text Canvas/RoomList/RoomRow(Clone)/Players: \"1/10\"", output);
        Assert.Contains("Name: \"Arena\" white\n  text Canvas/RoomList/RoomRow(Clone)/Players: \"1/10\"", output);
        // Exit from the room list goes to characterSelect, and that is the last line printed.
        Assert.EndsWith("Scene loaded: characterSelect\n", output);
    }

    [Fact]
    public void MatchStartsWithThePlayerTheMessagesAndTheEnemies()
    {
        // Next before Enter picks Samurai, as in the first test; the four sword touches on the
        // enemy come before its last show.
        var shows = Shows(Run("type NameInput Ann\nclick Next\nclick Enter\nwait 0.5\ntype RoomName Arena\nclick CreateRoom\nwait 0.5\n" +
            "show Samurai(Clone)\nshow MainCamera\njoin Bob Knight\nshow\nleave Bob\nshow\nwait 5\nshow\n" +
            Repeat(4, "touch Samurai(Clone)/Sword Enemy(Clone)") + "wait 1\nshow Enemy(Clone)\nshow ProtectionPickup(Clone)\n"));
        // The regex allows either sign on x and z, so any of the four corners at 10 passes, always
        // at height 0.
        Assert.Matches(@"^Samurai\(Clone\) at \(-?10.00, 0.00, -?10.00\)", shows[0]);
        Assert.Contains("SmoothFollow: target=Samurai(Clone)", shows[1]);
        Assert.Contains("text Canvas/Score: \"0\" white", shows[2]);
        // Join messages are white and leave messages red, each naming the player and ending in a
        // space.
        Assert.Contains("MessageText(Clone): \"Bob Enter the room \" white", shows[2]);
        Assert.Contains("MessageText(Clone): \"Bob Leave the room \" red", shows[3]);
        // Five seconds after the leave no message object is left anywhere in the scene.
        Assert.DoesNotContain("MessageText", shows[4]);
        // The enemy lists four respawn points and four pickup names, in exactly this order.
        Assert.Contains("wayPointList=[RespawnPoint1, RespawnPoint2, RespawnPoint3, RespawnPoint4]", shows[5]);
        Assert.Contains("itemsName=[MedicinePickup, GrenadePickup, TntPickup, ProtectionPickup]", shows[5]);
        // This pickup sits under RespawnPoint2, so its line starts with that path rather than its
        // bare name.
        Assert.StartsWith("RespawnPoints/RespawnPoint2/ProtectionPickup(Clone) at", shows[6]);
    }

    [Fact]
    public void AxesMoveAndTurnJumpLandsRollsAndDefendingHolds()
    {
        // One second at Horizontal 1 should move about 5 units; the second Jump press comes 0.2
        // seconds after the first, while the knight is still in the air.
        var shows = Shows(Run(InRoom + "show Knight(Clone)\naxis Horizontal 1\nwait 1\nshow Knight(Clone)\naxis Horizontal 0\n" +
            "press Jump\nrelease Jump\nwait 0.2\npress Jump\nshow Knight(Clone)\nrelease Jump\nwait 1\nshow Knight(Clone)\n" +
            "press Fire4\nshow Knight(Clone)\npress Fire2\naxis Vertical 1\nwait 0.5\nshow Knight(Clone)\n"));
        float[] start = Position(shows[0]), moved = Position(shows[1]), jumped = Position(shows[2]), landed = Position(shows[3]);
        // Moving along +x gives x a rise of 4.9 to 5.2 and turns the knight to 90 degrees.
        Assert.InRange(moved[0] - start[0], 4.9f, 5.2f);
        Assert.Contains("turned 90", shows[1]);
        Assert.Contains("Run=True", shows[1]);
        Assert.Contains("clip=Run volume", shows[1]);
        // shows[2] is taken mid-air: height above 0 and an upward speed below 2, since the regex
        // lets the y velocity begin only with 0 or 1.
        Assert.True(jumped[1] > 0);
        Assert.Matches(@"velocity=\(0.00, [01]\.\d\d, 0.00\)", shows[2]);
        Assert.Contains("clip=Jump", shows[2]);
        // A second later the knight is back on the ground at exactly y 0, with the landing clip
        // set.
        Assert.Equal(0, landed[1]);
        Assert.Contains("clip=Landing", shows[3]);
        Assert.Contains("Roll=True", shows[4]);
        // After a roll and half a second of Fire2 with Vertical at 1, every coordinate must still
        // equal the landing spot; Assert.Equal compares the arrays element by element.
        Assert.Equal(landed, Position(shows[5]));
        Assert.Contains("isDefending=True", shows[5]);
    }

    [Fact]
    public void MeleeRangedDefenseAndAWeaponHit()
    {
        // Fire1 swings the sword; Fire3 hides the sword and Fire1 then spawns a Projectile; Fire3
        // pressed while Fire2 is held brings the sword back, but Fire1 in that state does not
        // attack.
        var shows = Shows(Run(InRoom + BobJoins + "show MainCamera\npress Fire1\nshow Knight(Clone)\nshow Knight(Clone)/Sword\n" +
            "show SlashEffect(Clone)\nshow MainCamera\nrelease Fire1\nwait 0.4\nshow Knight(Clone)\npress Fire3\nrelease Fire3\nshow Knight(Clone)/Sword\n" +
            "press Fire1\nrelease Fire1\nshow Projectile(Clone)\npress Fire2\npress Fire3\nrelease Fire3\npress Fire1\nshow Knight(Clone)/Sword\nshow Knight(Clone)\n" +
            "release Fire1\nrelease Fire2\ntouch Knight(Clone)/Sword Bob\nshow Bob\n"));
        Assert.Contains("Attack=True", shows[1]);
        Assert.Contains("isAttacking=True", shows[1]);
        // The swing plays at pitch 1.4 and full volume.
        Assert.Contains("clip=Swing volume=1 pitch=1.4 enabled=True isPlaying=True", shows[2]);
        Assert.StartsWith("SlashEffect(Clone) at", shows[3]);
        // The camera is somewhere else during the attack than before it.
        Assert.NotEqual(Position(shows[0]), Position(shows[4]));
        Assert.Contains("Attack=False", shows[5]);
        Assert.Contains("isAttacking=False", shows[5]);
        Assert.Contains("(inactive)", shows[6]);
        Assert.Contains("playerThatHoldTheWeapon=Knight(Clone)", shows[7]);
        Assert.DoesNotContain("(inactive)", shows[8]);
        Assert.Contains("Attack=False", shows[9]);
        // One sword touch takes Bob from 100 to 75, the same 25 a hit costs Ann in the next test.
        Assert.Contains("currentHealth=75", shows[10]);
    }

    [Fact]
    public void DamageDefenseAndDeathWithTheKillersPoint()
    {
        // An undefended hit costs 25 and a hit while Fire2 is held costs 15: 100 - 25 = 75, then
        // 75 - 15 = 60; three more undefended hits take 60 to -15, so Ann dies.
        var shows = Shows(Run(InRoom + BobJoins + BobHitsAnn(1) + "show\npress Fire2\n" + BobHitsAnn(1) + "show Knight(Clone)/DefenseEffect\nshow\nshow Knight(Clone)\n" +
            "release Fire2\nwait 0.2\nshow Knight(Clone)/DefenseEffect\n" + BobHitsAnn(3) + "show Knight(Clone)\nwait 1.1\nclick RankingToggle\nwait 3\nshow\n"));
        Assert.Contains("PopUpText(Clone): \"-25\" red", shows[0]);
        // A fill of 0.75 after one 25-point hit shows a maximum of 100.
        Assert.Contains("image Knight(Clone)/Billboard/HealthFill: null fill 0.75", shows[0]);
        Assert.Contains("text Knight(Clone)/Billboard/NameTag: \"Ann\"", shows[0]);
        Assert.Contains("text Bob/Billboard/NameTag: \"Bob\"", shows[0]);
        // Holding Fire2 shows the defense effect; 0.2 seconds after release it is inactive again.
        Assert.DoesNotContain("(inactive)", shows[1]);
        Assert.Contains("PopUpText(Clone): \"-15\" red", shows[2]);
        Assert.Contains("currentHealth=60", shows[3]);
        Assert.Contains("(inactive)", shows[4]);
        Assert.Contains("Dead=True", shows[5]);
        Assert.Contains("isDead=True", shows[5]);
        // 1.1 seconds after the death the knight is gone; Bob's kill earns him a point and first
        // place, while Ann keeps 0.
        Assert.DoesNotContain("Knight(Clone)", shows[6]);
        Assert.Contains("text Canvas/Score: \"0\"", shows[6]);
        Assert.Contains("\"1 : Bob - Score: 1\"", shows[6]);
        Assert.Contains("\"2 : Ann - Score: 0\"", shows[6]);
    }

    [Fact]
    public void RespawnCountsDownRestartsShowsTheAdAndGoesBackToTheMenu()
    {
        // Four undefended hits, 4 × 25 = 100, kill Ann; she dies twice in this script, once before
        // Restart and once before BackToMenu.
        string output = Run(InRoom + BobJoins + BobHitsAnn(4) + "wait 1.1\nshow\nwait 5\nshow\nwait 10\nshow\nclick Restart\nshow\n" +
            BobHitsAnn(4) + "wait 1.1\nclick BackToMenu\nwait 0.05\nshow\nwait 0.5\n");
        var shows = Shows(output);
        // 1.1 seconds after the death the countdown reads 15 and the joystick, item slots and
        // Restart are hidden; five seconds later it reads 10.
        Assert.Contains("text Canvas/RespawnUI/Cooldown: \"15\"", shows[0]);
        Assert.DoesNotContain("Joystick", shows[0]);
        Assert.DoesNotContain("Slot1", shows[0]);
        Assert.DoesNotContain("Restart", shows[0]);
        Assert.Contains("Cooldown: \"10\"", shows[1]);
        // Fifteen seconds after the death the restart text and button appear.
        Assert.Contains("text Canvas/RespawnUI/RestartText", shows[2]);
        Assert.Contains("button Canvas/RespawnUI/Restart", shows[2]);
        // Restart brings the knight and the controls back and removes the respawn screen.
        Assert.Contains("Knight(Clone)/Billboard", shows[3]);
        Assert.Contains("Joystick", shows[3]);
        Assert.Contains("Slot1", shows[3]);
        Assert.DoesNotContain("RespawnUI", shows[3]);
        // Assert.Single with a value needs exactly one output line equal to it, so the ad appears
        // once across both deaths.
        Assert.Single(output.Split('\n'), "Advertisement: skippableVideo");
        Assert.Contains("Advertisement: skippableVideo", shows[3]);
        // 0.05 seconds after BackToMenu the loading slider must be partway, its first decimal 1 to
        // 8.
        Assert.Matches("slider Canvas/LoadingImage/LoadingBar: 0.[1-8]", shows[4]);
        Assert.Contains("text Canvas/Score: \"0\"", shows[4]);
        // After the load the room list scene is up and the lobby joined again, as the last two
        // lines.
        Assert.EndsWith("Scene loaded: roomList\nJoined lobby\n", output);
    }

    [Fact]
    public void RankingPanelListsThePlayersInRankingOrder()
    {
        var shows = Shows(Run(InRoom + "" + BobJoins + "show\nclick RankingToggle\nwait 1\nshow\n" +
            BobHitsAnn(4) + "wait 3\nshow\nclick RankingToggle\nshow\nshow RankingPool\n"));
        // Before RankingToggle no ranking row is shown.
        Assert.DoesNotContain("- Score:", shows[0]);
        // Rows are numbered from 1 in score order, each row's Name text holding rank, name and
        // score while its Score text stays empty; with both at 0, Ann is listed first.
        Assert.Contains("Name: \"1 : Ann - Score: 0\" white\n  text Canvas/RankingPanel/RankingContent/RankingButton(Clone)/Score: \"\" white\n" +
            "  text Canvas/RankingPanel/RankingContent/RankingButton(Clone)/Name: \"2 : Bob - Score: 0\"", shows[1]);
        // After Bob kills Ann, his 1 point puts him first.
        Assert.Contains("Name: \"1 : Bob - Score: 1\" white\n  text Canvas/RankingPanel/RankingContent/RankingButton(Clone)/Score: \"\" white\n" +
            "  text Canvas/RankingPanel/RankingContent/RankingButton(Clone)/Name: \"2 : Ann - Score: 0\"", shows[2]);
        // Splitting on the marker gives one piece more than its count, so 3 pieces mean exactly
        // two rows: the refreshed rows replaced the old ones rather than adding to them.
        Assert.Equal(2, shows[2].Split("- Score:").Length - 1);
        // Toggling again hides every row.
        Assert.DoesNotContain("- Score:", shows[3]);
    }

    [Fact]
    public void PickupsGiveTheirItemOnceAndOnlyToPlayers()
    {
        // The second touch comes before the pickup is gone; 0.6 seconds later the pickup no longer
        // exists.
        var shows = Shows(Run(InRoom + "touch Knight(Clone) ProtectionPickup(Clone)\nshow ProtectionPickup(Clone)\ntouch Knight(Clone) ProtectionPickup(Clone)\nshow\n" +
            "wait 0.6\nshow ProtectionPickup(Clone)\nwait 10\ntouch Enemy(Clone) MedicinePickup(Clone)\nshow MedicinePickup(Clone)\n" +
            "touch Knight(Clone) MedicinePickup(Clone)\nshow\n"));
        Assert.Contains("clip=PickupSound volume=1 pitch=1 enabled=True isPlaying=True", shows[0]);
        // Slot4 holds Protection with quantity 1 after two touches, so only the first one counted.
        Assert.Contains("Slot4: Protection fill 1\n  button Canvas/ItemsCanvas/Slot4\n  text Canvas/ItemsCanvas/Slot4/ItemQuantity: \"1\"", shows[1]);
        Assert.StartsWith("no object ProtectionPickup(Clone)", shows[2]);
        // The enemy touching the medicine pickup plays no sound and leaves it in place.
        Assert.DoesNotContain("isPlaying=True", shows[3]);
        // The knight then collects it: starting from 1 medicine, Slot1 reads 2.
        Assert.Contains("Slot1: Medicine fill 1\n  button Canvas/ItemsCanvas/Slot1\n  text Canvas/ItemsCanvas/Slot1/ItemQuantity: \"2\"", shows[4]);
    }

    [Fact]
    public void SlotsShowTheItemsAndTheirCooldown()
    {
        var shows = Shows(Run(InRoom + "show\nwait 10\ntouch Knight(Clone) MedicinePickup(Clone)\n" + BobJoins + BobHitsAnn(2) +
            "click Slot1\nwait 1\nshow\nclick Slot1\nshow Knight(Clone)\nwait 4.1\nclick Slot1\nwait 0.1\nshow\n"));
        // Starting inventory: one medicine in Slot1, TNT in Slot3 and nothing in Slot4.
        Assert.Contains("Slot1: Medicine fill 1\n  button Canvas/ItemsCanvas/Slot1\n  text Canvas/ItemsCanvas/Slot1/ItemQuantity: \"1\"", shows[0]);
        Assert.Contains("Slot3: TNT fill 1", shows[0]);
        Assert.Contains("Slot4: EmptySlot fill 1\n  button Canvas/ItemsCanvas/Slot4\n  text Canvas/ItemsCanvas/Slot4/ItemQuantity: \"\"", shows[0]);
        // One second after using a medicine, Slot1's cooldown mask is at 0.6 with 3 shown, and the
        // quantity has dropped from 2 to 1.
        Assert.Contains("image Canvas/ItemsCanvas/Slot1/CoolDownMask: null fill 0.6\n  text Canvas/ItemsCanvas/Slot1/CoolDownMask/CoolDownText: \"3\"", shows[1]);
        Assert.Contains("Slot1/ItemQuantity: \"1\"", shows[1]);
        // Bob's two hits leave 50 and one heal of 30 gives 80, so the second click during the
        // cooldown did nothing.
        Assert.Contains("currentHealth=80", shows[2]);
        // 4.1 seconds later the last medicine is used, so Slot1 shows Grenade and no Medicine
        // remains.
        Assert.Contains("Slot1: Grenade fill 1", shows[3]);
        Assert.DoesNotContain("Medicine", shows[3]);
    }

    [Fact]
    public void ItemsHealThrowSetDownAndProtect()
    {
        // Using Slot1 at full health leaves the medicine at 1; after two hits it heals 50 to 80,
        // and each later use of Slot1 takes the next item: Grenade, then TNT, then the picked-up
        // Protection.
        var shows = Shows(Run(InRoom + BobJoins + "click Slot1\nshow\n" + BobHitsAnn(2) + "click Slot1\nshow Knight(Clone)\nclick Slot1\nshow Grenade(Clone)\n" +
            "wait 3\nshow Explosion(Clone)\nparticles Bob Explosion(Clone)\nshow Bob\nclick Slot1\nshow TNT(Clone)\ntouch Knight(Clone) ProtectionPickup(Clone)\n" +
            "click Slot1\nshow Protection(Clone)/Orb1\ntouch Protection(Clone)/Orb2 Bob\nshow Bob\nwait 6\nshow Protection(Clone)\n"));
        Assert.Contains("Slot1/ItemQuantity: \"1\"", shows[0]);
        Assert.Contains("currentHealth=80", shows[1]);
        // The thrown grenade moves up and forward, with a z speed of at least 1 and no sideways
        // part.
        Assert.Matches(@"velocity=\(0.00, [\d.]+, [1-9][\d.]+\)", shows[2]);
        Assert.Contains("playerThatInstantiate=Ann", shows[3]);
        // The explosion's particles cost Bob 50: 100 to 50.
        Assert.Contains("currentHealth=50", shows[4]);
        Assert.Contains("GrenadeController: owner=Ann", shows[5]);
        // The TNT is placed rather than thrown, and its line shows no Rigidbody.
        Assert.DoesNotContain("Rigidbody", shows[5]);
        Assert.Contains("playerThatHoldTheWeapon=Knight(Clone)", shows[6]);
        // A protection orb touching Bob takes 10 more, 50 to 40; the protection is gone 6 seconds
        // later.
        Assert.Contains("currentHealth=40", shows[7]);
        Assert.StartsWith("no object Protection(Clone)", shows[8]);
    }

    [Fact]
    public void EnemyChasesAttacksStopsAndDropsAnItem()
    {
        // With both axes at -1 for 2.5 seconds and then 1.5 seconds standing, the enemy chases and
        // stops by the knight, who is down to 50; two seconds on it is Idle with no target.
        var shows = Shows(Run(InRoom + "axis Horizontal -1\naxis Vertical -1\nwait 2.5\naxis Horizontal 0\naxis Vertical 0\nwait 1.5\n" +
            "show Enemy(Clone)\nshow Knight(Clone)\nwait 2\nshow Enemy(Clone)\n" + BobJoins + Repeat(8, "touch Bob/Sword Enemy(Clone)") +
            "show MedicinePickup(Clone)\nshow GrenadePickup(Clone)\nshow TntPickup(Clone)\nshow ProtectionPickup(Clone)\nwait 1.1\nshow Enemy(Clone)\n"));
        Assert.Contains("chaseTarget=Knight(Clone)", shows[0]);
        Assert.Contains("currentState=Chase", shows[0]);
        Assert.Contains("isStopped=True", shows[0]);
        Assert.Contains("currentHealth=50", shows[1]);
        Assert.Contains("chaseTarget=null", shows[2]);
        Assert.Contains("currentState=Idle", shows[2]);
        // Eight hits from Bob's sword kill the enemy; exactly one of the next four shows may start
        // with a bare pickup name, so one dropped item lies at the top level, while pickups under
        // respawn points print with their path and don't match.
        Assert.Single(shows.Skip(3).Take(4), show => System.Text.RegularExpressions.Regex.IsMatch(show, @"^\w+Pickup\(Clone\) at"));
        // 1.1 seconds later an Enemy(Clone) exists again.
        Assert.StartsWith("Enemy(Clone) at", shows[7]);
    }

    [Fact]
    public void EnemySpawnerPlacesItsEnemiesWithinEightTurnedUpTo180()
    {
        var shows = Shows(Run(InRoom + "show Enemy(Clone)\n"));
        float[] at = Position(shows[0]);
        // The enemy lies within 8 of the origin on x and z, at height 0.
        Assert.InRange(at[0], -8, 8);
        Assert.Equal(0, at[1]);
        Assert.InRange(at[2], -8, 8);
        // The turn is parsed with the invariant culture, so the decimal point reads as a dot on
        // any machine.
        Assert.InRange(float.Parse(System.Text.RegularExpressions.Regex.Match(shows[0], @"turned ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 0, 180);
    }

    [Fact]
    public void RemoteAvatarEasesTowardWhatItsOwnerSends()
    {
        // Bob is sent to x 6; the first show comes right after the move, the second two seconds
        // later.
        var shows = Shows(Run(InRoom + "join Bob Samurai\nmove Bob 6 0\nshow Bob\nwait 2\nshow Bob\n"));
        float[] first = Position(shows[0]), last = Position(shows[1]);
        // Right after the move Bob is only partway, between 0.5 and 5; two seconds later he is
        // within 0.01 of 6 and faces +x at 90 degrees.
        Assert.InRange(first[0], 0.5f, 5);
        Assert.Contains("turned 90", shows[1]);
        Assert.InRange(last[0], 5.99f, 6.01f);
        Assert.Contains("isAttacking=False isDefending=False isDead=False", shows[1]);
    }
}
