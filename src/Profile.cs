/*
 * Defines the player profile record that _PGS keeps in CurrentProfile and saves and loads as XML.
 * The constructor fills in defaults, so a new profile starts logged out and unverified.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using IxlaVel.Gaming.Engine;


/* -----------------------------
 * Define Profile Structure Entity
 * -----------------------------
 */

[Serializable]
public class Profile
{
    public Profile()
    {
        SetDefault();
    }

    public String UserID;
    public String FirstName;
    public String LastName;
    public String EMailID;
    public String CreateTime;
    public String LastPlayTime;
    public String LastLoginTime;
    public String RegType;              // Username, Facebook
    public String IsVerified;
    public String OS;
    public String Status;
    public String PhotoPath;
    public String PhotoUrl;
    public List<string> UniqueIDs;
    public bool IsPhotoDownloaded;
    public bool isGameComplete, isGameCompletePattern, isDownloaded, isAwarded;

    /// <summary>
    /// Strings are set to empty rather than null, and UniqueIDs to an empty list. CreateTime is the
    /// UTC creation time: day, month name abbreviated in the current culture, four-digit year and
    /// 24-hour time. Status "Logout" keeps _PGS.Start off its logged-in path.
    /// </summary>
    void SetDefault()
    {
        UserID = string.Empty;
        FirstName = string.Empty;
        LastName = string.Empty;
        EMailID = string.Empty;
        CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
        LastPlayTime = string.Empty;
        RegType = string.Empty;
        IsVerified = "No";
        OS = "iOS";
        UniqueIDs = new List<string>();
        Status = "Logout";
        isGameComplete = false;
        isGameCompletePattern = false;
        IsPhotoDownloaded = false;
        isAwarded = false;
    }
}
