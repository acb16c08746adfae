// Stand-in for the ad network's SDK, which can't be had here: loading an ad makes it ready, and showing
// a ready ad prints a line, then reports through the callback that it finished or was closed.
using System;

namespace Ads
{
    public class Ad
    {
        readonly string kind;
        bool loaded;

        public Ad(string kind)
        {
            this.kind = kind;
        }

        public void Load()
        {
            loaded = true;
            Console.WriteLine("[ad] " + kind + " loaded");
        }

        /// <summary>Shows the ad if it has loaded and calls done when it ends; false if it had not loaded.</summary>
        public bool Show(Action done)
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Console.WriteLine("[ad] " + kind + " shown");
            done();
            return true;
        }
    }
}
