/*
 * Holds the player's account details and keeps them in ES2 storage. Each value sits under its own
 * key plus a shared suffix that carries ES2's encrypt flag and a password from GlobalValues. The
 * constructor reads every field back through these keys. A missing string key is written as empty
 * and read as empty, so a first run gets blank values and no error. SaveData writes the same keys,
 * so a key or the suffix changed in only one place stops the values from loading.
 */
using System;
using UnityEngine;

/// <summary>
/// Facebook user details persistant temple.
/// ///sets up values and holds them here 
/// </summary>
public class FacebookUserDetails
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public ENUMS.LoggedInMethod LoggedInMethod;
    public DateTime DateLoggedIn;
    //The users facebook token for doing fb specific stuff
    public string FacebookToken = string.Empty;
    //Used to hold the URL for the profile picture
    public string ProfilePicture = string.Empty;

    public FacebookUserDetails()
    {
        UserName = InitialiseOrLoadData_String("PLAYER_USERNAME");
        Password = InitialiseOrLoadData_String("PLAYER_PASSWORD");

        // The method is stored as an int and cast back here. A missing key gives None, and unlike
        // the string fields nothing is written back.
        LoggedInMethod = ES2.Exists("LOGGED_IN_METHOD" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO) ? (ENUMS.LoggedInMethod)ES2.Load<int>("LOGGED_IN_METHOD" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO) : ENUMS.LoggedInMethod.None;

        FacebookToken = InitialiseOrLoadData_String("FBTOKEN");

        string dateLoggedIn = InitialiseOrLoadData_String("DATELOGGEDIN");
        // An empty string means no date was saved, so the field gets DateTime's default value. Any
        // other text must parse with DateTime.Parse, which pairs with the ToString call in
        // SaveData.
        if (dateLoggedIn == string.Empty)
            DateLoggedIn = new DateTime();
        else
            DateLoggedIn = DateTime.Parse(dateLoggedIn);

        ProfilePicture = InitialiseOrLoadData_String("PROFILE_PICTURE");
    }

    /// <summary>
    ///Save the data to storage
    /// </summary>
    public void SaveData()
    {
        ES2.Save(UserName, "PLAYER_USERNAME" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        ES2.Save(Password, "PLAYER_PASSWORD" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        ES2.Save((int)LoggedInMethod, "LOGGED_IN_METHOD" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        // The date is saved as text so the constructor can read it through the string loader and
        // parse it again.
        ES2.Save(DateLoggedIn.ToString(), "DATELOGGEDIN" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);

        //FB profile values
        ES2.Save(FacebookToken, "FBTOKEN" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        ES2.Save(ProfilePicture, "PROFILE_PICTURE" + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
    }

    /// <summary>
    /// When PlayerPrefs has the key, the value is read through EncryptionTelsavan. Otherwise 0 is
    /// stored and 0 is returned.
    /// </summary>
    private int InitialiseOrLoadData_Int(string key)
    {
        int returnInt = 0;
        if (PlayerPrefs.HasKey(key))
        {
            returnInt = EncryptionTelsavan._thisEncryption.FetchTheValue(key, false);
        }
        else
        {
            EncryptionTelsavan._thisEncryption.EncryptThisDataInt(key, 0);
        }

        return returnInt;
    }

    /// <summary>
    /// Set up new player currency of 1k gems
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private int InitialiseOrLoadData_Int_Currency(string key)
    {
        int returnInt = 0;
        if (PlayerPrefs.HasKey(key))
        {
            returnInt = EncryptionTelsavan._thisEncryption.FetchTheValue(key, false);
        }
        else
        {
            // A new key starts at 1000, and that value is both stored and returned.
            returnInt = 1000;
            EncryptionTelsavan._thisEncryption.EncryptThisDataInt(key, returnInt);
        }

        return returnInt;
    }

    private float InitialiseOrLoadData_Float(string key)
    {
        float returnFloat = 0;
        if (PlayerPrefs.HasKey(key))
        {
            returnFloat = EncryptionTelsavan._thisEncryption.FetchTheValueFloat(key, false);
        }
        else
        {
            EncryptionTelsavan._thisEncryption.EncryptThisDataFloat(key, 0);
        }

        return returnFloat;
    }

    /// <summary>
    /// Returns the stored string, or an empty one when the key is absent. In that case an empty
    /// value is also saved so that the key exists next time.
    /// </summary>
    private string InitialiseOrLoadData_String(string key)
    {
        string returnString = string.Empty;
        if (ES2.Exists(key + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO))
        {
            returnString = ES2.Load<string>(key + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        }
        else
        {
            ES2.Save(string.Empty, key + ".cgr?encrypt=true&password=" + GlobalValues.GetAESIVBRO);
        }

        return returnString;
    }
}
