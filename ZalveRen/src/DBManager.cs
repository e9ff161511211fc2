/*
 * Keeps the current user's name and email in static fields; a non-null username means logged in,
 * and LogOut clears both.
 */
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

public static class DBManager
{
    public static string username; // stores the username
    public static string userEmail; // stores user mail
    public static bool LoggedIn { get { return username != null; } }
    public static void LogOut()
    {
        username = null;
        userEmail = null;
    }
}
