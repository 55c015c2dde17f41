// Stand-in for the game's server: what play pays into a role, by the resource ids of the client's money types
// (ShopLogic.MoneyType: 1 gold, 2 diamonds, 3 honour, 5 prestige, 7 experience, 9 skill experience, 12 hell coins), an
// equipment piece (an R2CfgItem row of type 1, its base attributes rolled in its rdmAttr range) into the equipment bag, any
// other item onto its bag stack.
using System;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Honour and prestige, paid by the arena's place rewards; prestige is spent on soul breakthroughs (Soul.cs).</summary>
        public int honor, prestige;
    }

    public static class Awards
    {
        public const short Gold = 1, Diamond = 2, Honor = 3, Prestige = 5, Exp = 7, SkillExp = 9, HellCoin = 12;
        /// <summary>The medal item (GameData.medalID) and the R2CfgItem type of equipment.</summary>
        public const short Medal = 10087, Equipment = 1;

        /// <summary>Equipment bag slots the role has free: the pieces it does not wear take one each.</summary>
        public static int FreeSlots(Role r)
        {
            return r.bagCapacity - r.equips.Count(e => e.roleId == 0);
        }

        /// <summary>Pays count of itemId to the role and tells the client what changed; op is the request that pays.</summary>
        public static void Give(World world, Session s, int itemId, int count, short op = 0)
        {
            Role r = s.role;
            R2CfgItem cfg;
            switch (itemId)
            {
                case Gold:
                    r.gold += count;
                    s.Send(new W2C_GOLD_UPDATE { op = op, val = count, balance = r.gold });
                    break;
                case Diamond:
                    r.diamond += count;
                    s.Send(new W2C_DIAMOND_UPDATE { op = op, val = count, balance = r.diamond });
                    break;
                case Honor:
                    r.honor += count;
                    s.Send(new W2C_HONOR_UPDATE { op = op, val = count, balance = r.honor });
                    break;
                case Prestige:
                    r.prestige += count;
                    s.Send(new W2C_PRESTIGE_UPDATE { op = op, val = count, balance = r.prestige });
                    break;
                case HellCoin:
                    r.hellCoin += count;
                    s.Send(new W2C_HELL_COIN_UPDATE { op = op, val = count, balance = r.hellCoin });
                    break;
                case Exp:
                    Pack.AddExp(r, s, count);
                    break;
                case SkillExp:
                    r.skillExp += count;
                    s.Send(new W2C_SKILL_EXPR_UPDATE { balance = (short)Math.Min(r.skillExp, short.MaxValue) });
                    break;
                default:
                    if (R2ConfigBase<int, R2CfgItem>.dataMap.TryGetValue(itemId, out cfg) && cfg.typeID == Equipment)
                    {
                        var update = new W2C_EQUIP_BAG_UPDATE { op = op };
                        for (int i = 0; i < count; i++)
                        {
                            INFO_EQUIP piece = new INFO_EQUIP { itemGuid = world.NewGuid(), itemId = (short)itemId, rdmAttrs = Smelt.RandomAttrs((short)itemId) };
                            r.equips.Add(piece);
                            update.upArray.Add(piece);
                        }
                        s.Send(update);
                        break;
                    }
                    s.Send(new W2C_ITEM_BAG_UPDATE { op = op, upArray = { Bag.Add(world, r, (short)itemId, count) } });
                    break;
            }
        }
    }
}
