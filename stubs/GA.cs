// Stand-in for the analytics service (outside code, not available here).
using System;

public static class GA
{
    public static void LogScreen(string name)
    {
        Console.WriteLine("screen: " + name);
    }
}
