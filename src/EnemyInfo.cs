/// <summary>
/// One enemy of a Formation.
/// </summary>
public struct EnemyInfo
{
}
