/*
 * Declares two static social methods whose empty bodies make every call do nothing.
 */
using UnityEngine;

public class VietnamLANVANIAInterface
{
    public VietnamLANVANIAInterface()
    {
    }

    public static void ShareWithFacebook(string name, string link, string caption, string picture)
    {
    }

    public static void InviteFriend(string message)
    {
    }
}
