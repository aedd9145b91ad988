using UnityEngine;

/// <summary>
/// Static game tables: shop packs, gifts, daily awards, item prices and skill upgrade values.
/// </summary>
public static class Common
{
    // Currency packs, 1-based by pack in the callers; prices are in dollars.
    public static readonly int[] CANDY_ITEMS = { 500, 1800, 3500 };
    public static readonly float[] CANDY_PRICES = { 0.99f, 2.99f, 4.99f };
    public static readonly int[] GEM_ITEMS = { 5, 18, 35 };
    public static readonly float[] GEM_PRICES = { 0.99f, 2.99f, 4.99f };

    // {candies, gems}
    public static readonly int[] MYSTERY_GIFT = { 1500, 15 };
    public static readonly int[] SPECIAL_GIFT = { 3000, 30 };

    public const int TOTAL_DAYS = 7;
    // x candies, y gems for each login day
    public static readonly Vector2[] EVERYDAY_AWARDS = {
        new Vector2(200, 0), new Vector2(150, 0), new Vector2(0, 3), new Vector2(200, 0),
        new Vector2(300, 0), new Vector2(0, 5), new Vector2(0, 10) };

    // One per ITEM_TYPE; x candies, y gems, one currency an item
    public const int ITEM_COUNT = 3;
    public static readonly Vector2[] ITEM_PRICES = { new Vector2(100, 0), new Vector2(150, 0), new Vector2(0, 5) };

    // [group, level] HP added
    public static readonly int[,] FENCE_UPGRADE_PROPERTY_ADDED = {
        { 0, 20, 40, 60, 80, 100 },
        { 0, 30, 60, 90, 120, 150 },
        { 0, 50, 100, 150, 200, 250 } };
    // [group, level + 1] zombies knocked back or killed
    public static readonly int[,] FENCE_UPGRADE_ZOMBIE_DEFENCE = {
        { 0, 0, 0, 0, 0, 0, 0 },
        { 0, 0, 2, 3, 4, 5, 6 },
        { 0, 0, 1, 2, 3, 4, 5 } };
    // [group, level] x uses a level, y zombies killed or seconds stopped, z auto-attack period
    public static readonly Vector3[,] LIGHTNING_UPGRADE_PROPERTY_ADDED = {
        { new Vector3(0, 0, 0), new Vector3(1, 3, 0), new Vector3(1, 5, 0), new Vector3(1, 7, 0), new Vector3(1, 9, 0), new Vector3(2, 12, 0) },
        { new Vector3(0, 0, 0), new Vector3(1, 2, 0), new Vector3(1, 3, 0), new Vector3(1, 4, 0), new Vector3(1, 5, 0), new Vector3(2, 6, 0) },
        { new Vector3(0, 0, 0), new Vector3(1, 3, 10), new Vector3(1, 4, 9), new Vector3(1, 5, 8), new Vector3(1, 6, 7), new Vector3(2, 8, 5) } };
    // [group, level] summon chance as a fraction
    public static readonly float[,] BUFF_UPGRADE_PROPERTY_ADDED = {
        { 0f, 0.04f, 0.06f, 0.08f, 0.1f, 0.12f },
        { 0f, 0.02f, 0.03f, 0.04f, 0.05f, 0.06f },
        { 0f, 0.02f, 0.03f, 0.04f, 0.05f, 0.07f } };

    // [group, n] price from level n to n + 1; x candies, y gems
    public static readonly Vector2[,] FENCE_UPGRADE_NEED_CURRENCY = {
        { new Vector2(100, 0), new Vector2(200, 0), new Vector2(300, 0), new Vector2(400, 0), new Vector2(500, 0) },
        { new Vector2(600, 0), new Vector2(800, 0), new Vector2(1000, 0), new Vector2(1200, 0), new Vector2(1500, 0) },
        { new Vector2(0, 10), new Vector2(0, 15), new Vector2(0, 20), new Vector2(0, 25), new Vector2(0, 30) } };
    public static readonly Vector2[,] LIFHTNING_UPGRADE_NEED_CURRENCY = {
        { new Vector2(100, 0), new Vector2(200, 0), new Vector2(300, 0), new Vector2(400, 0), new Vector2(500, 0) },
        { new Vector2(600, 0), new Vector2(800, 0), new Vector2(1000, 0), new Vector2(1200, 0), new Vector2(1500, 0) },
        { new Vector2(0, 10), new Vector2(0, 15), new Vector2(0, 20), new Vector2(0, 25), new Vector2(0, 30) } };
    public static readonly Vector2[,] BUFF_UPGRADE_NEED_CURRENCY = {
        { new Vector2(100, 0), new Vector2(250, 0), new Vector2(400, 0), new Vector2(550, 0), new Vector2(700, 0) },
        { new Vector2(800, 0), new Vector2(1000, 0), new Vector2(1200, 0), new Vector2(1400, 0), new Vector2(1600, 0) },
        { new Vector2(0, 10), new Vector2(0, 15), new Vector2(0, 20), new Vector2(0, 25), new Vector2(0, 30) } };
}
