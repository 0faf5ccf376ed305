/*
 * Exposes one shared Stopwatch through a singleton for timing measurements.
 */
using System.Diagnostics;

public class DebugManager : RsSingleton<DebugManager>
{
    public Stopwatch stopwatch = new Stopwatch();
}
