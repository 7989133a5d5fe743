using System;

/// <summary>
/// An entry of AdMobManager.UnitsList, set in the scene; nothing reads its members yet.
/// </summary>
[Serializable]
public class AdMobUnit
{
}
