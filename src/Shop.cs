using System.Linq;

/// <summary>
/// The avatars and squad emblems on sale.
/// </summary>
public static class Shop
{
    public class Item
    {
        /// <summary>
        /// The sprite name.
        /// </summary>
        public string name;
    }

    public static Item[] avatars = Enumerable.Range(0, 8).Select(i => new Item { name = "Avatar_" + i }).ToArray();

    public static Item[] emblems = Enumerable.Range(0, 8).Select(i => new Item { name = "Emblem_" + i }).ToArray();
}
