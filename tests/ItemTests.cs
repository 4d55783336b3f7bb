/*
 * Drives the player's items through scripted input: each test loads a scene, buys or takes items
 * with Use, draws them by scrolling and triggers them with clicks or keys, then checks ammo text,
 * icons, sounds, physics and mission lines. The static helpers wrap the shared Host, so the game
 * advances only through Host.Step, Wait or Press, and results are read back from components, named
 * fields and Weapons.GetMyWeapons. Scrolling moves one slot at a time and wraps at both ends of
 * the list.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ItemTests : GameTest
{
    static void Scroll(float amount)
    {
        // The axis is non-zero for exactly one Host.Step and then zeroed, so each call is a single
        // notch and later steps see no scroll input.
        Host.SetAxis("Mouse ScrollWheel", amount);
        Host.Step();
        Host.SetAxis("Mouse ScrollWheel", 0);
    }

    static void Rich()
    {
        // Z held with Q sets money to 5000, enough for every purchase in these tests.
        Host.Hold(KeyCode.Z);
        Press(KeyCode.Q);
        Host.Release(KeyCode.Z);
    }

    static void Click() => Press(KeyCode.Mouse0);
    static Gun Gun(string name) => Get<Gun>(name);
    static string Icon => Get<UnityEngine.UI.Image>("GunIcon").sprite.name;
    static string Sound(string name) => Get<AudioSource>(name).lastClip;
    static float Health(string name) => (float)Field(Get<People>(name), "peopleHealth");
    static bool Gone(string name) => !Host.Objects.Any(o => o.name == name);

    [Fact]
    public void ItemsAreAddedOnceAndScrollingDrawsThem()
    {
        Scene("Home");
        Use("Money");
        // Money brings 25 and Sell5 costs 10; it is bought twice, yet item 5 is listed only once.
        Use("Sell5");
        Use("Sell5");
        Assert.Equal(new[] { 0, 1, 8, 11, 5 }, Weapons.GetMyWeapons());
        Scroll(1);
        Assert.True(Find("Hands").activeSelf);
        Assert.Equal("handIco", Icon);
        // Scroll(1) took slot 0 to slot 1, the hands; two downward scrolls go to 0 and then wrap
        // to the last slot, 4, the knife.
        Scroll(-1);
        Scroll(-1);
        Assert.Equal(4, Weapons.currWeapon);
        Assert.True(Find("Knife").activeSelf);
        Assert.False(Find("Hands").activeSelf);
        Assert.Equal("knifeIco", Icon);
        // Items without rounds show Over9000 in place of a count.
        Assert.Equal("Over9000", Text("Ammo"));
    }

    [Fact]
    public void ScrollingWrapsUpAndAnItemWithoutAmmoShowsOver9000()
    {
        Scene("Home");
        Hold(3);
        Wait(0.04f);
        Assert.Equal("30 / 120", Text("Ammo"));
        // Scrolling up past the AK wraps to slot 0, whose icon is faceIco.
        Scroll(1);
        Assert.Equal(0, Weapons.currWeapon);
        Assert.Equal("faceIco", Icon);
        Assert.False(Find("AK").activeSelf);
        Wait(0.04f);
        Assert.Equal("Over9000", Text("Ammo"));
    }

    [Fact]
    public void AShotSpendsARoundHitsBreaksGlassAndReloads()
    {
        Scene("Home");
        Hold(6);
        Look("Man");
        Click();
        // One shot takes the pistol from 12 to 11 rounds and the Man from 100 to 50.
        Assert.Equal(11, Gun("Pistol").ammoNow);
        Assert.Equal(50f, Health("Man"));
        Assert.Equal(20f, Scripts.GetComponent<TestRecoil>().recoilAccel);
        Wait(0.2f);
        Look("Shard1");
        Click();
        // A shot at one shard frees both shards to physics and hides the window.
        Assert.False(Get<Rigidbody>("Shard1").isKinematic);
        Assert.False(Get<Rigidbody>("Shard2").isKinematic);
        Assert.False(Get<Renderer>("Window").enabled);
        Wait(0.2f);
        Look("Food");
        Click();
        Assert.True(Get<Rigidbody>("Food").velocity.z > 0);
        Wait(0.2f);
        Press(KeyCode.R);
        Wait(1.1f);
        // Three shots left 9 of 12; R moves 3 from the reserve, which then reads 45.
        Assert.Equal("12 / 45", Text("Ammo"));
    }

    [Fact]
    public void ReloadMovesRoundsFromTheReserve()
    {
        Scene("Motel");
        Scroll(-1);
        var gun = Gun("Revolver");
        (int, int, object) Reload(int now, int all)
        {
            gun.ammoNow = now;
            gun.ammoAll = all;
            Press(KeyCode.R);
            object mode = Field(gun, "weapMode");
            Wait(1.04f);
            return (gun.ammoNow, gun.ammoAll, mode);
        }
        // The revolver holds 6: 3 with 20 spare becomes 6 and 17 in weapMode 3; 3 with 2 spare
        // takes both, giving 5 and 0; a full magazine or an empty reserve changes nothing and
        // leaves weapMode 0.
        Assert.Equal((6, 17, (object)3), Reload(3, 20));
        Assert.Equal((5, 0, (object)3), Reload(3, 2));
        Assert.Equal((6, 5, (object)0), Reload(6, 5));
        Assert.Equal((2, 0, (object)0), Reload(2, 0));
    }

    [Fact]
    public void AnEmptyGunClicks()
    {
        Scene("Motel");
        Scroll(-1);
        var gun = Gun("Revolver");
        // With nothing loaded the click only plays trigger: the 36 spare rounds stay and the Man
        // keeps 100.
        gun.ammoNow = 0;
        Look("Man");
        Click();
        Assert.Equal("trigger", Sound("Revolver"));
        Assert.Equal((0, 36), (gun.ammoNow, gun.ammoAll));
        Assert.Equal(100f, Health("Man"));
    }

    [Fact]
    public void HandSlapsAHitBoxWithinReach()
    {
        Scene("Home");
        Scroll(1);
        var chicken = Get<Chicken>("Chicken");
        // A slap after Goto with 3 does no damage; from Goto's default spot it sets chickenMode to
        // -1.
        Goto("Chicken", 3);
        Click();
        Wait(0.5f);
        Assert.Equal(100f, chicken.chickenHealth);
        Goto("Chicken");
        Click();
        Wait(0.5f);
        Assert.Equal(-1, chicken.chickenMode);
        Assert.Equal("slap", Sound("Hands"));
    }

    [Fact]
    public void FartPeeAndSpitReachPeople()
    {
        Scene("Home");
        Goto("Man", 5);
        Click();
        Wait(1);
        Assert.Equal("funSound", Sound("Scripts"));
        Assert.True(Sound("Man") == "laughs" || Get<People>("Man").peopleMode != 1);
        // From slot 0 two downward scrolls reach slot 2; later one upward scroll reaches slot 3.
        Scroll(-1);
        Scroll(-1);
        Goto("Head", 2);
        Host.Hold(KeyCode.Mouse0);
        Wait(0.1f);
        Host.Release(KeyCode.Mouse0);
        Assert.True(Get<People>("Man").isGas);
        Scroll(1);
        Click();
        Assert.Equal("spit", Sound("Scripts"));
        Assert.Contains(Host.Objects, o => o.name == "Spit(Clone)" && o.activeSelf);
    }

    [Fact]
    public void ThrowablesLeaveTheHandAndGrenadesCountDown()
    {
        Scene("Town 7");
        Rich();
        Use("Sell16");
        Use("Chicken");
        Use("Sell7");
        Use("Sell7");
        // Two Sell7 buys put two grenades in the last slot, so one throw leaves 1.
        Scroll(-1);
        Click();
        Wait(0.6f);
        Assert.Equal("1", Text("Ammo"));
        Click();
        Wait(0.6f);
        Assert.Equal(2, Host.Objects.Count(o => o.name == "ThrownGrenade(Clone)"));
        Assert.DoesNotContain(7, Weapons.GetMyWeapons());
        Assert.Equal(0, Weapons.currWeapon);
        Assert.Equal("Over9000", Text("Ammo"));
        foreach (string toy in new[] { "ThrownChicken", "ThrownBasketball", "ThrownBall" })
        {
            Scroll(-1);
            Click();
            Wait(0.6f);
            Assert.Contains(Host.Objects, o => o.name == toy + "(Clone)");
        }
        // Unlike the grenades, the thrown toys stay in the list.
        Assert.Equal(new[] { 0, 1, 8, 11, 14, 16, 12 }, Weapons.GetMyWeapons());
    }

    [Fact]
    public void BeerBlursSwaysAndHurts()
    {
        Scene("Home");
        Rich();
        Use("Sell9");
        Scroll(-1);
        Click();
        Wait(1.8f);
        Assert.True(Get<MotionBlur>("MainCamera").enabled);
        Assert.True(Get<VignetteAndChromaticAberration>("MainCamera").enabled);
        Assert.True(Get<FirstPersonController>("Player").m_DrunkTime > 0);
        // By 1.8 s the beer has taken health into 60 to 70; the text shows it rounded with %.
        Assert.InRange(Player.playerHealth, 60f, 70f);
        Assert.Equal(Mathf.Round(Player.playerHealth) + "%", Text("Health"));
    }

    [Fact]
    public void GasInTheFunnelFreesTheCar()
    {
        Scene("Town 7");
        Rich();
        Use("Sell15");
        Assert.True(Find("Task1Line").activeSelf);
        Goto("Car", 6);
        // The funnel is hidden at the car while slot 0 is drawn and shows once the gas is drawn at
        // the funnel.
        Assert.False(Find("Funnel").activeSelf);
        Scroll(-1);
        Goto("Funnel");
        Assert.True(Find("Funnel").activeSelf);
        Click();
        Wait(2);
        Assert.True(Find("Task2Line").activeSelf);
        Assert.True(Gone("Funnel"));
        Assert.False(Get<Rigidbody>("Car").isKinematic);
        Assert.True(Find("CarDoor").activeSelf);
    }

    [Fact]
    public void ALitMatchSetsAChickenOnFire()
    {
        Scene("Home");
        Use("Sell13");
        Scroll(-1);
        var chicken = Get<Chicken>("Chicken");
        // Lighting may take several tries: up to 20, ending once isFire reads true.
        for (int i = 0; i < 20 && !(bool)Field(chicken, "isFire"); i++)
        {
            Goto("Chicken", 1);
            Click();
            Wait(1);
        }
        Assert.True(Find("MatchFire").activeSelf);
        // A burning chicken is in chickenMode 2; ten seconds on it is -1 and its model is under
        // physics.
        Assert.Equal(2, chicken.chickenMode);
        Wait(10);
        Assert.Equal(-1, chicken.chickenMode);
        Assert.False(Get<Rigidbody>("ChickenModel").isKinematic);
    }

    [Fact]
    public void BrushingAllSnowOffCompletesMissionTwo()
    {
        Scene("Town");
        Use("Sell18");
        Scroll(-1);
        foreach (string chunk in new[] { "SnowChunk1", "SnowChunk2" })
        {
            Goto(chunk);
            Click();
            Wait(0.6f);
            Assert.False(Find(chunk).activeSelf);
        }
        Assert.True(Find("Task2Line").activeSelf);
    }

    [Fact]
    public void APresentForTheFriendCompletesTheGame()
    {
        Scene("SmallTown");
        Scroll(-1);
        // SmallTown's last slot is the present, item 19; giving it to the friend ends the game and
        // removes it.
        Assert.True(Find("Present").activeSelf);
        Use("Friend");
        Assert.Equal("Game Completed", Text("Task1Text"));
        Assert.True(Find("BombTrigger").activeSelf);
        Assert.DoesNotContain(19, Weapons.GetMyWeapons());
        Assert.Equal(0, Weapons.currWeapon);
    }

    [Fact]
    public void TheTraderSellsForItsPrice()
    {
        Scene("Home");
        Use("Money");
        Use("Sell5");
        Assert.Contains(5, Weapons.GetMyWeapons());
        Assert.Equal(15, Player.playerMoney);
        Assert.Equal("coins", Sound("Scripts"));
    }

    [Fact]
    public void TooLittleMoneyBuysNothingAndFreeItemsVanish()
    {
        Scene("Home");
        Use("Sell5");
        Assert.DoesNotContain(5, Weapons.GetMyWeapons());
        // Five money is below the price of 10, so nothing changes; at exactly 10 the buy leaves 0.
        Assert.Equal(5, Player.playerMoney);
        Player.playerMoney = 10;
        Use("Sell5");
        Assert.Contains(5, Weapons.GetMyWeapons());
        Assert.Equal(0, Player.playerMoney);
        // A priced trader stays after a sale, while items 13, 16, 18 and 19 cost nothing and
        // vanish once taken.
        Assert.True(Find("Sell5").activeSelf);
        foreach (int item in new[] { 13, 16, 18, 19 })
        {
            Use("Sell" + item);
            Assert.Contains(item, Weapons.GetMyWeapons());
            Assert.True(Gone("Sell" + item));
        }
        Assert.Equal(0, Player.playerMoney);
    }

    [Fact]
    public void BuyingAmmoKeepsTheDrawnItem()
    {
        Scene("Home");
        Rich();
        // Sell3 fills the AK to 30 without changing whether it is drawn: hidden when bought with
        // slot 0 drawn, still drawn when bought while held.
        Use("Sell3");
        Assert.False(Find("AK").activeSelf);
        Scroll(-1);
        Gun("AK").ammoNow = 1;
        Use("Sell3");
        Assert.True(Find("AK").activeSelf);
        Assert.Equal(30, Gun("AK").ammoNow);
        Scroll(1);
        Use("Sell3");
        Assert.False(Find("AK").activeSelf);
    }
}
