/// <summary>
/// One enemy of a Formation. Nothing reads its members yet, so it has none.
/// </summary>
public struct EnemyInfo
{
}
