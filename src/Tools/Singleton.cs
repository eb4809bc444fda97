/*
 * Lazy builds the single T on first Instance access, calling T's non-public constructor. Its
 * default mode runs the factory only once.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace VelteRia.Tools;

public abstract class Singleton<T> where T : Singleton<T>
{
    private static readonly Lazy<T> instance =
        new(() => (T)Activator.CreateInstance(typeof(T), nonPublic: true)!);

    public static T Instance => instance.Value;

    [SuppressMessage("code", "作成したコードを効率的に使わず効率的なコンストラクタを使っている")]
    protected Singleton() { }
}
