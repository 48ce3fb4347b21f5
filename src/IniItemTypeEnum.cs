/// <summary>
/// Chooses keys, values or both; members number 0, 1 and 2.
/// </summary>
enum IniItemTypeEnum
{
    GetKeys,
    GetValues,
    GetKeysAndValues,
}
