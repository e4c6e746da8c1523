/*
 * Decides whether a chat message may be sent during the Live Opening. Only messages starting with
 * "!" or ":)" are refused, with BlockedChannelMessage; empty, slash-prefixed and permitted "@"
 * messages return early.
 */
using System;

public static class LiveOpeningChatRules
{
    public const string BlockedChannelMessage = "That chat channel is disabled during the Live Opening.";

    public static bool IsMessageAllowed(string message, bool allowGmCommands, out string errorMessage)
    {
        errorMessage = null;

        if (string.IsNullOrEmpty(message))
            return true;

        if (message.StartsWith("/"))
            return true;

        if (allowGmCommands && message.StartsWith("@"))
            return true;

        if (message.StartsWith("!") || message.StartsWith(":)"))
        {
            errorMessage = BlockedChannelMessage;
            return false;
        }

        return true;
    }
}
