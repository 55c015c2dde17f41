/*
 * Tests the equipment window for a warrior whose three bag items are added straight on the server;
 * the session is then logged in again so the client loads them. Two helpers support it: one polls
 * the host frame by frame, and one looks up a slot's icon child. The test reads a baseline HP,
 * wears the better items with one button, then locks and takes off the chest. After each reply it
 * checks the slot icons and the HP label against the server role's equips. It ends on the
 * mercenary tab's empty-slot tips.
 */
using System.Linq;
using Xunit;

public class EquipTests
{
    private const string Grid = "EquipWindow/MiddleWidget/EquipIconContainer/Grid/";

    /// <summary>
    /// Advances one frame at a time, at most 300, until done holds, then returns one last check so
    /// that a success on the final frame still counts.
    /// </summary>
    private static bool Until(Game game, System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    /// <summary>
    /// The sprite object under an equipment slot; its activeSelf tells whether the slot holds an
    /// item.
    /// </summary>
    private static UnityEngine.GameObject Icon(Game game, string slot)
    {
        return game.host.Find(Grid + slot).transform.Find("Icon").gameObject;
    }

    [Fact]
    public void Wearing_the_better_bag_equipment_fills_the_slots_and_taking_it_off_returns_it()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("equipper"), game.host.Screen());
            var role = game.World.Find("equipper");
            foreach (short id in new short[] { 20001, 20002, 20003 })
                role.equips.Add(new LanveTo.INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = id });
            // The equips were added after login, so the session is restarted for the client to
            // receive them.
            game.Restart();
            Assert.True(game.LogIn("equipper"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor(Grid + "MainHand"), game.host.Screen());
            Assert.False(Icon(game, "MainHand").activeSelf);
            Assert.Equal("Career_Warrior", game.host.Find("EquipWindow/TopWidget/HeroIcon/Career/Sprite").GetComponent<UISprite>().spriteName);
            // Baseline HP with nothing worn, compared after wearing and again after taking off.
            int hp = int.Parse(game.Label("EquipWindow/BottomWidget/AttrContainer/Hp/Value"));
            // Attack is the max attack, magic the magic resistance (AttrEnum 18 and 20) that the server sends.
            Assert.Equal(role.attrs.Single(a => a.attrId == 18).attrVal.ToString(), game.Label("EquipWindow/BottomWidget/AttrContainer/PhysicalPower/Value"));
            Assert.Equal(role.attrs.Single(a => a.attrId == 20).attrVal.ToString(), game.Label("EquipWindow/BottomWidget/AttrContainer/Magic/Value"));

            // The level 40 helm is too high for a level 1 hero: the helm slot's change list is empty.
            Assert.True(game.host.Tap(Grid + "Helm"));
            Assert.True(game.host.WaitFor("EquipChangeWindow/List/Tips"), game.host.Screen());
            Assert.Null(game.host.Find("EquipChangeWindow/Container2"));
            Assert.Equal("Nothing is worn in this slot.", game.Label("EquipChangeWindow/Container1/Label"));
            Assert.True(game.host.Tap("EquipChangeWindow/CloseBtn"));
            Assert.Null(game.host.Find("EquipChangeWindow"));

            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/EquipIconContainer/WearBtn"));
            Assert.True(Until(game, () => Icon(game, "Chest").activeSelf), game.host.Screen());
            Assert.Equal("Icon_Sword", Icon(game, "MainHand").GetComponent<UISprite>().spriteName);
            Assert.Equal("Icon_Armour", Icon(game, "Chest").GetComponent<UISprite>().spriteName);
            Assert.False(Icon(game, "Helm").activeSelf);
            // The two worn items add 50 HP, and the server marks exactly two equips with the
            // role's id, which leaves the helm in the bag.
            Assert.Equal((hp + 50).ToString(), game.Label("EquipWindow/BottomWidget/AttrContainer/Hp/Value"));
            Assert.Equal(2, role.equips.Count(e => e.roleId == role.id));

            // The worn chest's detail: lock it, then take it off into the bag.
            Assert.True(game.host.Tap(Grid + "Chest"));
            Assert.True(game.host.WaitFor("EquipDetailWindow/BgFrame/BottomFrame/UnwieldBtn"), game.host.Screen());
            Assert.Equal("Chest", game.Label("EquipDetailWindow/BgFrame/TopFrame/Instruction"));
            Assert.Equal("Leather Armour", game.Label("EquipDetailWindow/BgFrame/TopFrame/NameBg/Name"));
            Assert.True(game.host.Tap("EquipDetailWindow/BgFrame/BottomFrame/LockBtn"));
            // The lock is checked on the server's copy of item 20002.
            Assert.True(Until(game, () => role.equips.Single(e => e.itemId == 20002).locked == 1));
            Assert.True(game.host.Tap("EquipDetailWindow/BgFrame/BottomFrame/UnwieldBtn"));
            Assert.True(Until(game, () => !Icon(game, "Chest").activeSelf), game.host.Screen());
            // roleId 0 marks the chest as back in the bag, and HP returns to the baseline.
            Assert.Equal(0, role.equips.Single(e => e.itemId == 20002).roleId);
            Assert.Equal(hp.ToString(), game.Label("EquipWindow/BottomWidget/AttrContainer/Hp/Value"));

            // An empty mercenary slot has no skills to show.
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon1"));
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/MercenaryContainer/SkillBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("No mercenary in this slot."));
            // Tapping an equipment slot of the empty mercenary gives the star requirement tip.
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/MercenaryContainer/Grid/Helm"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This slot opens when the mercenary reaches 4 stars."));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
