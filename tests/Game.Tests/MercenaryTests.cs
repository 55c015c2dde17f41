/*
 * Tests of the mercenary features. Each test builds a fresh Game and uses Enter to give a new role
 * mercenaries, items or currency on the server. It then drives the client by tapping or dragging
 * widget paths and checks both the labels on screen and the server role's fields. Server changes
 * arrive over frames, so checks on server state poll through Until, WaitFor or WaitForText rather
 * than reading right after a tap. Every test ends by asserting that the host recorded no
 * exceptions.
 */
using System;
using System.Linq;
using GameServer;
using LanveTo;
using Xunit;

public class MercenaryTests
{
    /// <summary>
    /// Path of the cells in the mercenary window's list. The first cell has this bare path and
    /// later ones add an index such as [3], as OpenCell builds it.
    /// </summary>
    private const string Cells = "MercWindow/List/Grid/MercenaryItem(Clone)";

    /// <summary>
    /// Polls done once per frame for up to 300 frames and returns its last result, so false means
    /// the condition never held in time. If done is already true, no frame is advanced, but done
    /// still runs twice.
    /// </summary>
    private static bool Until(Game game, Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    /// <summary>A new role given mercenaries (and pieces) by the world, logged in again.</summary>
    private static Role Enter(Game game, string account, Action<Role> give)
    {
        // The role is first created through the client, so the server world holds it and Find
        // returns it by account name.
        Assert.True(game.EnterTown(account));
        Role role = game.World.Find(account);
        give(role);
        // The new-player guide is done: while its hand points elsewhere, the team slots' add buttons do nothing.
        role.guideId = 1;
        role.guideStep = 1902;
        // Restarting the client and logging in again loads the role with give's changes and the
        // guide fields. The wait for the town's head name makes sure the town screen is up before
        // any tap.
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        return role;
    }

    private static void OpenCell(Game game, int n)
    {
        // Cell 0 is the bare path and cell n adds [n], so n = 4 taps MercenaryItem(Clone)[4]. The
        // detail's close button appearing confirms that the tap opened it.
        Assert.True(game.host.Tap(Cells + (n == 0 ? "" : "[" + n + "]")));
        Assert.True(game.host.WaitFor("UIMercenaryDetail/CloseBtn"), game.host.Screen());
    }

    /// <summary>The Guard's detail shows its skills (the third locked until 2 stars); in its skill window Up moves
    /// Shield Wall first, and the server keeps that cast order for its slot. The Sorceress without pieces is refused;
    /// the Apprentice is composed from its 10 pieces. The screen's boosts count each career's owned and total mercenaries.</summary>
    [Fact]
    public void The_detail_leads_to_the_skill_order_and_pieces_compose_a_mercenary()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "captain", r =>
            {
                // Mercenaries.Update runs after 1001 is put into the first slot; the skill-order
                // check below reads this slot's skillSeq.
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 2001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
                // Ten items of id 23001; the Apprentice's compose uses up all of them, as the
                // check after the compose finds none left.
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 23001, stack = 10 });
            });
            Assert.True(game.host.Tap("MainWindow/Common/MercBtn"));
            Assert.True(game.host.WaitFor(Cells), game.host.Screen());
            // Count reads owned/total per career: 1/2 warriors and 0/2 masters here, and the
            // master count becomes 1/2 once the Apprentice is composed.
            Assert.Equal("1/2", game.Label("MercWindow/Boost/Warrior/Count"));
            Assert.Equal("Strength+10", game.Label("MercWindow/Boost/Warrior/Attr"));
            Assert.Equal("0/2", game.Label("MercWindow/Boost/Master/Count"));
            // Owned first (Guard, Archer), then the Knight, Apprentice and Sorceress.
            OpenCell(game, 0);
            Assert.Equal("Guard", game.Label("UIMercenaryDetail/Name"));
            // Skill[2] is the third row (the bare path is the first, [1] the second); its lock
            // shows 2, the star that unlocks it.
            Assert.Equal("2", game.Label("UIMercenaryDetail/Skills/Grid/Skill[2]/Locked/Star"));

            Assert.True(game.host.Tap("UIMercenaryDetail/Owned/SkillBtn"));
            const string rows = "MercSkillWindow/List/Grid/SkillItem(Clone)";
            // Waiting for the second row's Up button makes sure the list has at least two rows
            // before it is read and reordered.
            Assert.True(game.host.WaitFor(rows + "[1]/UpBtn"), game.host.Screen());
            Assert.Equal("Cleave", game.Label(rows + "/Name"));
            // Up on the second row puts Shield Wall first. The server stores the order as skill
            // ids, {1401, 1001}, and this is polled because the reply arrives frames later.
            Assert.True(game.host.Tap(rows + "[1]/UpBtn"));
            Assert.True(game.WaitForText(rows + "/Name", "Shield Wall"), game.host.Screen());
            Assert.True(Until(game, () => role.slots[0].skillSeq.SequenceEqual(new short[] { 1401, 1001 })));
            Assert.True(game.host.Tap("MercSkillWindow/CloseBtn"));
            Assert.True(game.host.Tap("UIMercenaryDetail/CloseBtn"));
            game.host.Frames(2);

            // Cell 4 has no pieces in the bag, so its compose is refused with a tip and no 3002
            // mercenary appears.
            OpenCell(game, 4);
            Assert.True(game.host.Tap("UIMercenaryDetail/ComposeBtn"));
            Assert.True(Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains("Not enough pieces"))), game.host.Screen());
            Assert.DoesNotContain(role.mercenaries, m => m.mercenaryId == 3002);
            Assert.True(game.host.Tap("UIMercenaryDetail/CloseBtn"));
            game.host.Frames(2);

            // A successful compose switches the detail to its owned layout, which the wait for the
            // skill button detects.
            OpenCell(game, 3);
            Assert.Equal("Apprentice", game.Label("UIMercenaryDetail/Name"));
            Assert.True(game.host.Tap("UIMercenaryDetail/ComposeBtn"));
            Assert.True(game.host.WaitFor("UIMercenaryDetail/Owned/SkillBtn"), game.host.Screen());
            Assert.Contains(role.mercenaries, m => m.mercenaryId == 3001 && m.curStar == 1);
            Assert.DoesNotContain(role.items, i => i.itemId == 23001);
            Assert.NotNull(MercenaryData.FindOwnMercnary(3001));
            Assert.Equal("1/2", game.Label("MercWindow/Boost/Master/Count"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The Guard in the team earns 2 medals a rush; three rushes pay its second star, which the star window
    /// raises (Taunt unlocks), spending every medal, and the rushes left count down.</summary>
    [Fact]
    public void Medal_rushes_pay_a_star()
    {
        using (var game = new Game())
        {
            // The same two mercenaries but no items, so every medal spent below comes from the
            // rushes.
            Role role = Enter(game, "rusher", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 2001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
            });
            Assert.True(game.host.Tap("MainWindow/Common/MercBtn"));
            Assert.True(game.host.WaitFor(Cells), game.host.Screen());
            // In each round the times label reads 5, 4, then 3 before the rush, and each rush adds
            // 2 medals, so the count reads 2, 4, 6. Three rushes leave rushLeft at 2.
            for (int n = 0; n < 3; n++)
            {
                Assert.True(game.host.Tap("MercWindow/accelerateBtn"));
                Assert.Equal((5 - n).ToString(), game.Label("MercWindow/RushPanel/Times/Num"));
                Assert.True(game.host.Tap("MercWindow/RushPanel/RushBtn"));
                Assert.True(game.WaitForText("MercWindow/Medal/Count", (2 * n + 2).ToString()), game.host.Screen());
            }
            Assert.Equal(2, role.rushLeft);

            // The 6 medals exactly meet the second star's cost (6/6); confirming it moves the Str
            // label from 22(1.1) to 24(1.2).
            OpenCell(game, 0);
            Assert.True(game.host.Tap("UIMercenaryDetail/Owned/StarUpBtn"));
            Assert.True(game.host.WaitFor("MercStarup/Cost/EnsureBtn"), game.host.Screen());
            Assert.Equal("6/6", game.Label("MercStarup/Cost/Materials/Grid/Item/Count"));
            Assert.Equal("22(1.1)", game.Label("MercStarup/Attrs/Offset/Str/Cur/Value"));
            Assert.True(game.host.Tap("MercStarup/Cost/EnsureBtn"));
            Assert.True(game.WaitForText("MercStarup/Attrs/Offset/Str/Cur/Value", "24(1.2)"), game.host.Screen());
            // The rise spends every medal: no 10087 item stays in the bag and the count shows 0.
            // The slot's skill order gains 1402 after the existing two skills.
            Assert.Equal(2, role.mercenaries[0].curStar);
            Assert.DoesNotContain(role.items, i => i.itemId == 10087);
            Assert.Equal("0", game.Label("MercWindow/Medal/Count"));
            Assert.True(game.host.Find("MercStarup/Attrs/Stars/Cur/S2").activeSelf);
            Assert.Equal(new short[] { 1001, 1401, 1402 }, role.slots[0].skillSeq);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>On the hero screen the Guard's strengthening takes 100 gold and a Strength Scroll for level 1; level 2
    /// without a scroll is refused; an Oblivion Scroll resets it to 0 and returns the scroll.</summary>
    [Fact]
    public void Strengthening_costs_scrolls_and_a_reset_returns_them()
    {
        using (var game = new Game())
        {
            // Which item is which follows from the checks below: a strengthening uses the 10302,
            // the reset gives it back, and the reset uses up the 10117.
            Role role = Enter(game, "smith", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
                r.gold = 1000;
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10302, stack = 1 });
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10117, stack = 1 });
            });
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/TopWidget/MercenaryIcon1"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon1"));
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/MercenaryContainer/MercstrengthenBtn"));
            Assert.True(game.host.WaitFor("MercstrengthenWindow/StrenthenBtn"), game.host.Screen());
            Assert.Equal("100", game.Label("MercstrengthenWindow/Cost/Gold"));
            Assert.Equal("1/1", game.Label("MercstrengthenWindow/Cost/Grid/Item/Count"));

            // Gold falls from 1000 to 900, the slot icon on the hero screen shows the new level,
            // and the slot's attribute 1 becomes 24.
            Assert.True(game.host.Tap("MercstrengthenWindow/StrenthenBtn"));
            Assert.True(game.WaitForText("MercstrengthenWindow/Level/Cur/Label", "1"), game.host.Screen());
            Assert.Equal("1", game.Label("EquipWindow/TopWidget/MercenaryIcon1/StrenthenLv/Label"));
            Assert.Equal(900, role.gold);
            Assert.Equal(24, role.slots[0].attrs.Single(a => a.attrId == 1).attrVal);

            // With the single scroll spent, level 2 is refused by a tip and strenLv stays 1.
            Assert.True(game.host.Tap("MercstrengthenWindow/StrenthenBtn"));
            Assert.True(Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains("Not enough Strength Scrolls"))), game.host.Screen());
            Assert.Equal(1, role.mercenaries[0].strenLv);

            // The forget window asks for confirmation first. Afterwards strenLv is 0, the 10302
            // stack is back at 1 and no 10117 remains.
            Assert.True(game.host.Tap("MercstrengthenWindow/ForgetBtn"));
            Assert.True(game.host.WaitFor("MercStrenthenForgetWindow/EnsureBtn"), game.host.Screen());
            Assert.True(game.host.Tap("MercStrenthenForgetWindow/EnsureBtn"));
            Assert.True(game.WaitForText("MercstrengthenWindow/Level/Cur/Label", "0"), game.host.Screen());
            Assert.Equal(0, role.mercenaries[0].strenLv);
            Assert.Equal(1, role.items.Single(i => i.itemId == 10302).stack);
            Assert.DoesNotContain(role.items, i => i.itemId == 10117);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>
    /// Path of the first team row in the team window; a bought team appears beside it as
    /// Team(Clone).
    /// </summary>
    private const string Team = "MercenaryArrayWindow/Teams/Table/Team";
    /// <summary>
    /// Prefix of the hero screen's middle panel, which holds the replace, wear and star buttons of
    /// the selected slot.
    /// </summary>
    private const string Container = "EquipWindow/MiddleWidget/MercenaryContainer/";

    /// <summary>Picks the n-th mercenary of the select window (opened by tap) and confirms it.</summary>
    private static void Choose(Game game, string tap, int n)
    {
        Assert.True(game.host.Tap(tap));
        string item = "MercenarySelectWindow/List/Grid/Item(Clone)" + (n == 0 ? "" : "[" + n + "]");
        Assert.True(game.host.WaitFor(item), game.host.Screen());
        Assert.True(game.host.Tap(item));
        Assert.True(game.host.Tap("MercenarySelectWindow/ConfirmButton"));
    }

    /// <summary>On the hero screen the Knight goes into the warrior slot and wears the better sword of the bag (not the helm or belt,
    /// locked below 4 stars), the
    /// Archer into the ranger slot; in the team window a drag swaps their places, and the Archer fights first. Raised to 4
    /// stars from its slot, the Knight wears the helm and the belt.</summary>
    [Fact]
    public void Mercenaries_fill_the_team_slots_wear_equipment_and_swap_places()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "marshal", r =>
            {
                // Only 1002 starts at 2 stars. The 30 items of 10087 are exactly the 12 + 18 that
                // the two star rises at the end spend, which leaves the cost label at 0/24.
                foreach (short id in new short[] { 1001, 1002, 2001 })
                    r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = id, curStar = (byte)(id == 1002 ? 2 : 1) });
                r.equips.Add(new INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = 20001 });
                r.equips.Add(new INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = 21002 });
                r.equips.Add(new INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = 21007 });
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10087, stack = 30 });
            });
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/TopWidget/MercenaryIcon1"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon1"));
            // The skill bar of the still empty slot only tells so.
            Assert.True(game.host.Tap("EquipWindow/BottomWidget/SkillContainer/SkillContainerBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("No mercenary in this slot."));
            // Select item 1 is the Knight, 1002; the server places it in the slot with queIdx 1
            // and career 1, the one named warrior below.
            Choose(game, Container + "ReplaceButton", 1);
            Assert.True(game.WaitForText(Container + "Name", "Knight"), game.host.Screen());
            Assert.Equal("Avatar_Knight", game.host.Find("EquipWindow/TopWidget/MercenaryIcon1/Icon").GetComponent<UISprite>().spriteName);
            INFO_MERCENARY_SLOT warrior = role.slots.Single(x => x.queIdx == 1 && x.career == 1);
            Assert.Equal(1002, warrior.mercenaryId);

            // Wear fills the main hand, and a tip asks for more stars. The roleId list follows
            // role.equips order, so {1, 0, 0} means only 20001 was assigned. The slot's btScore
            // becomes 511.
            Assert.True(game.host.Tap(Container + "MercWearButton"));
            Assert.True(Until(game, () => game.host.Find(Container + "Grid/MainHand").transform.Find("Icon").gameObject.activeSelf), game.host.Screen());
            Assert.True(Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains("Raise its stars first"))), game.host.Screen());
            Assert.Equal(new[] { 1, 0, 0 }, role.equips.Select(e => e.roleId));
            Assert.Equal(511, warrior.btScore);
            // The Knight's attribute window: its stamina (24) gives ten times as much max HP.
            Assert.True(game.host.Tap("EquipWindow/BottomWidget/AttrContainer/MoreAttributeBtn"));
            // AttrDetailItem(Clone)[10] is the eleventh row; waiting for it ensures the list is
            // filled before the Max HP row is read.
            Assert.True(game.host.WaitFor("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[10]"), game.host.Screen());
            Assert.Equal("Max HP", game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[10]/Text1Label"));
            Assert.Equal("240", game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[10]/Value1Label"));
            Assert.True(game.host.Tap("AttrDetailWindow/CloseBtn"));

            // The second slot icon, where select item 0, the Archer, goes.
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon2"));
            Choose(game, Container + "ReplaceButton", 0);
            Assert.True(game.WaitForText(Container + "Name", "Archer"), game.host.Screen());

            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryArrayButton"));
            Assert.True(game.host.WaitFor(Team + "/Active/EditorBtn"), game.host.Screen());
            Assert.Equal("773", game.Label(Team + "/Score"));
            Assert.True(game.host.Tap(Team + "/Active/EditorBtn"));
            // In edit mode Slot1 is dragged 150 units onto Slot2. After Confirm the server gives
            // the career-2 slot seq 1 and the warrior seq 2, and the client's SlotList[1] reaches
            // the first fighting state.
            Assert.True(UICamera.Drag(game.host.Find(Team + "/Slots/Slot1"), new UnityEngine.Vector2(150, 0), game.host.Find(Team + "/Slots/Slot2")));
            Assert.True(game.host.Tap("MercenaryArrayWindow/ConfirmButton"));
            Assert.True(Until(game, () => role.slots.Single(x => x.queIdx == 1 && x.career == 2).seq == 1), game.host.Screen());
            Assert.Equal(2, warrior.seq);
            Assert.True(Until(game, () => MercenaryData.CurQueueSlot.SlotList[1].seq == CommEnum.ENUM_MERCENARY.MERCENARY_STATE_FIGHTING_1));

            // Stars 3, 4 and 5 cost 12, 18 and 24 medals.
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon1"));
            Assert.True(game.host.Tap(Container + "UpStarBtn"));
            Assert.True(game.host.WaitFor("MercStarup/Cost/EnsureBtn"), game.host.Screen());
            // Star 3 uses 12 of the 30 medals and leaves 18, shown against the next star's 18. The
            // second Ensure spends them and leaves 0/24 with the fourth star lit.
            Assert.True(game.host.Tap("MercStarup/Cost/EnsureBtn"));
            Assert.True(game.WaitForText("MercStarup/Cost/Materials/Grid/Item/Count", "18/18"), game.host.Screen());
            Assert.True(game.host.Tap("MercStarup/Cost/EnsureBtn"));
            Assert.True(game.WaitForText("MercStarup/Cost/Materials/Grid/Item/Count", "0/24"), game.host.Screen());
            Assert.True(game.host.Find("MercStarup/Attrs/Stars/Cur/S4").activeSelf);
            Assert.Equal(4, role.mercenaries.Single(m => m.mercenaryId == 1002).curStar);
            Assert.True(game.host.Tap("MercStarup/CloseBtn"));
            // At 4 stars Wear also puts on the helm and belt, so all three equips carry roleId 1.
            Assert.True(game.host.Tap(Container + "MercWearButton"));
            Assert.True(Until(game, () => game.host.Find(Container + "Grid/Belt").transform.Find("Icon").gameObject.activeSelf), game.host.Screen());
            Assert.True(game.host.Find(Container + "Grid/Helm").transform.Find("Icon").gameObject.activeSelf);
            Assert.Equal(new[] { 1, 1, 1 }, role.equips.Select(e => e.roleId));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>A second team costs 50 diamonds; the Archer goes into its ranger slot from the team window, and Confirm
    /// makes it the team the battle uses. A third team without the diamonds is refused.</summary>
    [Fact]
    public void A_bought_team_is_filled_and_used_and_one_more_without_diamonds_is_refused()
    {
        using (var game = new Game())
        {
            // 60 diamonds pay for one 50-diamond team but not two.
            Role role = Enter(game, "general", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 2001, curStar = 1 });
                r.diamond = 60;
            });
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/TopWidget/MercenaryArrayButton"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryArrayButton"));
            Assert.True(game.host.WaitFor("MercenaryArrayWindow/AddArrayButton"), game.host.Screen());
            Assert.True(game.host.Tap("MercenaryArrayWindow/AddArrayButton"));
            Assert.True(game.host.WaitFor("MercenaryArraryExWindow/ConfirmButton"), game.host.Screen());
            Assert.Equal("8 more teams can be added. Add one for 50 diamonds?", game.Label("MercenaryArraryExWindow/Hint"));
            Assert.True(game.host.Tap("MercenaryArraryExWindow/ConfirmButton"));
            // The new row is Team(Clone). After a frame the server has taken 50 of the 60 diamonds
            // and the row is numbered 2.
            Assert.True(game.host.WaitFor(Team + "(Clone)/Bg"), game.host.Screen());
            game.host.Frames(1);
            Assert.Equal(10, role.diamond);
            Assert.Equal("2", game.Label(Team + "(Clone)/Index"));

            // Tapping the row's background selects it before editing. The Archer then goes into
            // its Slot2, which is the career-2 slot of queIdx 2.
            Assert.True(game.host.Tap(Team + "(Clone)/Bg"));
            Assert.True(game.host.Tap(Team + "(Clone)/Active/EditorBtn"));
            Choose(game, Team + "(Clone)/Slots/Slot2/AddBtn", 0);
            Assert.True(Until(game, () => role.slots.Single(x => x.queIdx == 2 && x.career == 2).mercenaryId == 2001), game.host.Screen());
            // Confirm makes team 2 current on the server, and the hero screen's second icon then
            // shows the Archer.
            Assert.True(game.host.Tap("MercenaryArrayWindow/ConfirmButton"));
            Assert.True(Until(game, () => role.curQue == 2), game.host.Screen());
            Assert.True(Until(game, () => game.host.Find("EquipWindow/TopWidget/MercenaryIcon2/Icon").GetComponent<UISprite>().spriteName == "Avatar_Archer"),
                game.host.Screen());

            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryArrayButton"));
            Assert.True(game.host.WaitFor("MercenaryArrayWindow/AddArrayButton"), game.host.Screen());
            Assert.True(game.host.Tap("MercenaryArrayWindow/AddArrayButton"));
            Assert.True(game.host.WaitFor("MercenaryArraryExWindow/ConfirmButton"), game.host.Screen());
            // With 10 diamonds left the buy ends in a recharge prompt, and the role still has
            // slots for only two queIdx values.
            Assert.True(game.host.Tap("MercenaryArraryExWindow/ConfirmButton"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("You need more diamonds. Recharge now?", game.Label("ConfirmBox/Content"));
            Assert.Equal(2, role.slots.Select(x => x.queIdx).Distinct().Count());
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>With a team out exploring, the unlock card of the running tab buys room for a fourth team for 500 diamonds.</summary>
    [Fact]
    public void Explore_takes_one_more_team_for_diamonds()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "pathfinder", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                // The first waiting task moves to the running list with 1001 on it and an hour
                // left, so the running tab has a card. The 600 diamonds cover the 500 unlock with
                // 100 to spare.
                INFO_MER_EXPLORE_ING task = r.exploreWait[0];
                r.exploreWait.Remove(task);
                task.merIdList = new System.Collections.Generic.List<short> { 1001 };
                task.deadline = World.Now() + 3600;
                r.exploreDo.Add(task);
                r.diamond = 600;
            });
            // Waits up to 300 frames, like Until, for the client's hell data before the PVE
            // entrance is tapped.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo == null; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(game.host.WaitFor("PVEEntrance/ExploreButton"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/ExploreButton"));
            Assert.True(game.host.WaitFor("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button"), game.host.Screen());
            Assert.True(game.host.Tap("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button"));
            const string unlock = "ExploreWindow/Offset/PanelCenter2/Scroll View/WrapContent/InQuestPrefab(Clone)[1]/Part2/UnlockButton";
            Assert.True(game.host.WaitFor(unlock), game.host.Screen());
            Assert.True(game.host.Tap(unlock));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("x500", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            // The tab reads running/maximum: one task running out of the new maximum of 4.
            Assert.True(game.WaitForText("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button/Label", "Exploring 1/4"), game.host.Screen());
            Assert.Equal(4, role.exploreDoMax);
            Assert.Equal(100, role.diamond);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
