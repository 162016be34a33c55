// A plain stand-in for the phone's share plugin: it prints what the share sheet would share.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Console.WriteLine("Share: " + title + " " + url);
}
