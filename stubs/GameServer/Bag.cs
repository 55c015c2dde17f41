// Stand-in for the game's server: the role's equipment bag and item bag.
using LanveTo;

namespace GameServer
{
    public static class Bag
    {
        /// <summary>Bag slots one expansion adds, and the most a bag holds.</summary>

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_EQUIP_BAG, (s, bytes) =>
                s.Send(new W2C_EQUIP_BAG { capcity = s.role.bagCapacity, equips = s.role.equips }));
            server.On(ProtoID.C2W_ITEM_BAG, (s, bytes) => s.Send(new W2C_ITEM_BAG { items = s.role.items }));
        }

        /// <summary>Takes count of an item stack: the client gets the new stack (its count, 0 too), then an empty one's removal.</summary>
        public static void Take(Session s, INFO_ITEM item, int count)
        {
            item.stack -= count;
            s.Send(new W2C_ITEM_BAG_UPDATE { upArray = { item } });
            if (item.stack > 0)
                return;
            s.role.items.Remove(item);
            s.Send(new W2C_ITEM_BAG_DELETE { delArray = { item.itemGuid } });
        }

        /// <summary>Adds count of an item to the bag (a new stack when the role has none): the client gets the stack.</summary>
        public static void Give(World world, Session s, short itemId, int count)
        {
            s.Send(new W2C_ITEM_BAG_UPDATE { upArray = { Add(world, s.role, itemId, count) } });
        }

        /// <summary>Adds count of an item to the role's stack of it (a new stack when it has none); the stack as the client keeps it.</summary>
        public static INFO_ITEM Add(World world, Role r, short itemId, int count)
        {
            INFO_ITEM stack = r.items.Find(i => i.itemId == itemId);
            if (stack == null)
                r.items.Add(stack = new INFO_ITEM { itemGuid = world.NewGuid(), itemId = itemId });
            stack.stack += count;
            return stack;
        }
    }
}
