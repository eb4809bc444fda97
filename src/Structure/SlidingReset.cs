/*
 * Holds a value that returns to resetValue once the timeout passes with no read or write. Each
 * access, under the gate lock, records the time and restarts a one-shot timer. When the callback
 * runs, it checks the time elapsed since the last access and either resets the value or waits out
 * the remainder.
 */
using System;
using System.Threading;

namespace VelteRia.Structure;

/// <summary>
/// 最後にアクセスしたいから一定時間後にvalueをresetValueにリセットする
/// </summary>
/// <typeparam name="T"></typeparam>
public sealed class SlidingReset<T> : IDisposable
{
    private readonly TimeSpan timeout;
    private readonly T resetValue;

    private T value;

    private readonly Timer timer;
    /// <summary>
    /// Read and written only under gate, alongside value.
    /// </summary>
    private DateTime lastAccessUtc;

    private readonly object gate = new();

    public SlidingReset(TimeSpan timeout, T resetValue, T initialValue = default!)
    {
        this.timeout = timeout;
        this.resetValue = resetValue;
        this.value = initialValue;
        this.lastAccessUtc = DateTime.UtcNow;

        // Created stopped, so the initial value stays until the first access starts the countdown.
        timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
    }

    public T Value
    {
        get
        {
            lock (gate)
            {
                Touch_NoLock();
                return value;
            }
        }

        set
        {
            lock (gate)
            {
                this.value = value;
                Touch_NoLock();
            }
        }
    }

    /// <summary>
    /// Callers must already hold gate. Reads count as access too, so frequent reads keep the value
    /// alive.
    /// </summary>
    private void Touch_NoLock()
    {
        lastAccessUtc = DateTime.UtcNow;
        timer.Change(timeout, Timeout.InfiniteTimeSpan);
    }

    private void OnTimer(object? _)
    {
        lock (gate)
        {
            var elapsed = DateTime.UtcNow - lastAccessUtc;

            if (elapsed >= timeout)
            {
                // 期限切れ → リセット
                value = resetValue;
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            else
            {
                // 念のため再スケジュール（過剰コール防止）
                timer.Change(timeout - elapsed, Timeout.InfiniteTimeSpan);
            }
        }
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}
