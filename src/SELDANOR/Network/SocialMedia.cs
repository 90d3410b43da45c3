/*
 * Opens Twitter's tweet composer in the browser, with the message URL-escaped as the prefilled
 * text.
 */
using UnityEngine;

namespace SELDANOR.Network
{
    public static class SocialMedia
    {
        public static void Tweet(string message)
        {
            Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(message));
        }
    }
}
