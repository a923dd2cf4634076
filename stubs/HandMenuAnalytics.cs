// Stand-in for the analytics service behind IHandMenuTracking: writes each event out.
using Meldator.Menus;
using System;
using System.IO;

namespace Meldator.Analytics
{
    public class HandMenuAnalytics : IHandMenuTracking
    {
        public TextWriter output = Console.Out;

        public void HandMenuSettingsChanged(string tabId, string setting, string value)
        {
            output.WriteLine($"analytics: HandMenuSettingsChanged {tabId} {setting} {value}");
        }
    }
}
