namespace VelteRia;

/// <summary>
/// バイト単位型
/// </summary>
public enum ByteSizeUnitType
{
    /// <summary>
    /// 10進法
    /// </summary>
    SI,
    /// <summary>
    /// 2進法
    /// </summary>
    IEC
}
