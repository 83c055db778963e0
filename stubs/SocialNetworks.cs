// Stand-in for the SocialNetworks share plugin: writes what the phone's share sheet would offer.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url) => Console.WriteLine($"Share: \"{text}\" {url}");
}
