using UnityEngine;
using Xunit;

// Jobs 12 to 16: the hangar, its parts list, barrel edit and part selector, cannon list and lab,
// reached from the menu's HungerPanel once customizing is open.
public class HangarTests
{
	const int Head = 0, RWing = 1;

	[Fact]
	public void HangarShowsCostAgainstBudgetAndResetsCannons() { Isolated.Run(typeof(HangarTests), nameof(HangarBody)); }

	static void HangarBody()
	{
		Game.ToHangar(500);
		Game.Step(30);
		string screen = Host.Dump();
		// Three Parallel Lv1 cannons (10 each) on parts whose budget is 80.
		Assert.Contains("\"30 / 80\"", screen);
		Assert.Contains("\"500\"", screen);
		Game.Tap("CannonPanel");
		Game.Tap("LeftSwitch");
		Game.UntilState(Main.STATE.HUNGER02);
		Game.Step(30);
		Assert.Contains("\"0 / 80\"", Host.Dump());
		Assert.Equal((int)PlayerShots.None, Data.GetPartCannonType(Head, 0));
		Game.NoErrors();
	}

	[Fact]
	public void PartsAreBoughtEquippedAndDowngraded() { Isolated.Run(typeof(HangarTests), nameof(PartsBody)); }

	static void PartsBody()
	{
		Game.ToHangar(5000);
		Game.Tap("HeadPanel");
		Game.UntilState(Main.STATE.HANGAR_LISTPARTS01);
		// Level 2 (Frame1) is not owned: its purchase is offered.
		Game.Tap("Frame1");
		Game.Tap("PartsBuy/BuyPanel");
		Game.Step(30);
		Assert.Equal(4800, Data.GetHoneyCount());
		Assert.True(Data.GetPlayerPartPossess(Head, 0, 1));
		Game.Tap("Frame1");
		Game.Step(30);
		Assert.Equal(1, Data.GetPlayerPartHeadLevel());
		// The barrel keeps its cannon.
		Assert.Equal((int)PlayerShots.Parallel, Data.GetPartCannonType(Head, 0));
		// Back to the cheaper level 1 asks first.
		Game.Tap("Frame0");
		Game.Tap("DownGrade/LeftSwitch");
		Game.Step(30);
		Assert.Equal(0, Data.GetPlayerPartHeadLevel());
		Game.NoErrors();
	}

	[Fact]
	public void PartsAreNotSoldWithoutHoney() { Isolated.Run(typeof(HangarTests), nameof(NoHoneyBody)); }

	static void NoHoneyBody()
	{
		Game.ToHangar(0);
		Game.Tap("HeadPanel");
		Game.Tap("Frame1");
		Game.Tap("PartsBuy/BuyPanel");
		Game.Step(30);
		Assert.False(Data.GetPlayerPartPossess(Head, 0, 1));
		Assert.Contains("Not enough honey", Host.Dump());
		Game.NoErrors();
	}

	// The equipped right wing (its frame in the parts list) opens its barrel edit, then the part
	// selector.
	static void ToPartSelector(string frame)
	{
		Game.Tap("RWingPanel");
		Game.Tap(frame);
		Game.UntilState(Main.STATE.HUNGER_PARTS02);
		Game.Tap("UISelectParts");
		Game.UntilState(Main.STATE.SELECT_PARTS01);
	}

	[Fact]
	public void BarrelEditBuysAndAppliesAPart() { Isolated.Run(typeof(HangarTests), nameof(EditBody)); }

	static void EditBody()
	{
		Game.ToHangar(5000);
		ToPartSelector("Frame0");
		Game.Tap("ArrRight");
		Game.Step(30);
		Game.Tap("SelectParts/BuyPanel");
		Game.Step(30);
		Assert.True(Data.GetPlayerPartPossess(RWing, 0, 1));
		Assert.Equal(4800, Data.GetHoneyCount());
		Game.Tap("CheckPanel");
		Game.Step(30);
		Assert.Equal(1, Data.GetPlayerPartRWingLevel());
		Game.NoErrors();
	}

	// A new type whose cost is below the mounted cannons asks to reset them first; the
	// part then put on is the chosen type at the level chosen for it.
	[Fact]
	public void ATypeChangeThatResetsCannonsAppliesTheChosenPart() { Isolated.Run(typeof(HangarTests), nameof(ResetTypeBody)); }

	static void ResetTypeBody()
	{
		// Right wing type 0 at Lv10 (cost 120) with three Parallel Lv3 (cost 30 each), the head
		// with a Parallel Lv1; right wing type 1 Lv1 (cost 40) is owned.
		Game.ToHangar(0, () =>
		{
			Data.SetPlayerPartPossess(RWing, 0, 9, 1);
			Data.SetPlayerPartPossess(RWing, 1, 0, 1);
			Data.SetPlayerPartRWingLevel(9);
			Data.SetCannonCreated(0, 0, 1);
			Data.SetCannonCreated(0, 2, 1);
			Data.SetCannonCount(0, 2, 3);
			for (int i = 0; i < 3; i++)
			{
				Data.SetPartCannonType(RWing, i, (int)PlayerShots.Parallel);
				Data.SetPartCannonLevel(RWing, i, 2);
			}
			Data.SetPartCannonType(Head, 0, (int)PlayerShots.Parallel);
			Data.SetPartCannonLevel(Head, 0, 0);
		});
		ToPartSelector("Frame9");
		Game.Tap("Type1Panel");
		Game.Step(5);
		Game.Tap("CheckPanel");
		Game.UntilState(Main.STATE.SELECT_PARTS03);
		Game.Tap("Dialog/LeftSwitch");
		Game.UntilState(Main.STATE.SELECT_PARTS01);
		Assert.Equal(1, Data.GetPlayerPartRWingType());
		Assert.Equal(0, Data.GetPlayerPartRWingLevel());
		Game.NoErrors();
	}

	[Fact]
	public void CannonIsBoughtAndMounted() { Isolated.Run(typeof(HangarTests), nameof(CannonBody)); }

	static void CannonBody()
	{
		Game.ToHangar(1000);
		Game.Tap("RWingCannon1");
		Game.UntilState(Main.STATE.HANGAR_LISTCANNON01);
		Game.Tap("CannonKind_0");
		Game.Tap("CannonPanel_0");
		Game.Tap("CannonCreate/BuyPanel");
		Game.Step(10);
		Assert.Equal(900, Data.GetHoneyCount());
		Game.Tap("EquipPanel");
		Game.Step(40);
		// The notice shows the cannon put on, with no choices.
		string screen = Host.Dump();
		Assert.Contains("CannonRemove/DatePanel/BgFont \"Parallel  Lv.1\\nATK 10  Cost 10\"", screen);
		Assert.DoesNotContain("CannonRemove/LeftSwitch", screen);
		Assert.Equal((int)PlayerShots.Parallel, Data.GetPartCannonType(RWing, 1));
		Assert.Equal(0, Data.GetPartCannonLevel(RWing, 1));
		Game.NoErrors();
	}

	[Fact]
	public void LabCreatesFromMaterialsAndBuysMaterials() { Isolated.Run(typeof(HangarTests), nameof(LabBody)); }

	static void LabBody()
	{
		Game.ToHangar(1000);
		Game.Tap("LabPanel");
		Game.UntilState(Main.STATE.LAB02);
		// Parallel Lv2 takes 3 materials: refused without them.
		Game.Tap("Tab0");
		Assert.Null(Host.FindButton("BuyFrame1"));
		Game.Tap("Lab/BuyMatPanel1");
		Game.Tap("LeftSwitch");
		Game.Step(60);
		Assert.Equal(5, Data.GetMaterialCount(0));
		Assert.Equal(750, Data.GetHoneyCount());
		Host.Fire();
		Game.Step(40);
		Game.Tap("BuyFrame1");
		Game.Step(5);
		Assert.True(Data.GetCannonCreated(0, 1));
		Assert.Equal(2, Data.GetMaterialCount(0));
		Game.NoErrors();
	}
}
