namespace VelteRia;

/// <summary>
/// byte数の単位
/// </summary>
public enum ByteSizeUnit
{
    /// <summary>
    /// バイト数
    /// </summary>
    B,
    /// <summary>
    /// キロバイト数
    /// </summary>
    KB,
    /// <summary>
    /// メガバイト数
    /// </summary>
    MB,
    /// <summary>
    /// ギガバイト数
    /// </summary>
    GB,
    /// <summary>
    /// テラバイト数
    /// </summary>
    TB,
    /// <summary>
    /// ペタバイト数
    /// </summary>
    PB
}
