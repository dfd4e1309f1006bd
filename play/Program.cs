using System;

namespace Play
{
    /// <summary>
    /// The start: dotnet run --project play -- --data DIR. Reads commands, one a line, from standard
    /// input: wait SECONDS, tap X Y, hold X Y SECONDS, click NAME, focus on|off, show, quit.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int i = Array.IndexOf(args, "--data");
            // The link the app was launched through, as a device hands it on (a promotion's link offers its ad coins).
            int link = Array.IndexOf(args, "--deeplink");
            if (link >= 0 && link + 1 < args.Length) DeepLinkListener.LaunchingDeeplink = args[link + 1];
            var session = new Session(i >= 0 && i + 1 < args.Length ? args[i + 1] : "save");
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!session.Command(line.Trim(), Console.Out)) return 0;
            UnityEngine.Host.Quit();
            return 0;
        }
    }
}
