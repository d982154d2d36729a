/*
 * Persists all user profiles as Base64-encoded XML under the "Users" preference key. The profiles
 * are loaded once, when the class is first used, and each one is then upgraded. Save and Load log
 * errors and swallow them. A failed or empty load yields a fresh Users(true). isSaving turns both
 * saving and loading off.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System;

public class SaveLoad : MonoBehaviour {

    public static bool isSaving = true;
    public static Users savedUsers;
    public static User savedUser;

    /// <summary>
    /// Runs once before any static member is used, so savedUsers is ready for every caller.
    /// </summary>
    static SaveLoad () {
        savedUsers = SaveLoad.Load();
       
        foreach(User user in savedUsers.users) {
            user.UpdateVersion();
        }
    }
        
	public static void Save() {
	    if (isSaving) {
            try
            {
                XmlSerializer xmlFormat = new XmlSerializer(typeof(Users));

                MemoryStream ms = new MemoryStream();
                xmlFormat.Serialize(ms, savedUsers);
                byte[] bytes = ms.ToArray();

                PlayerPrefs.SetString("Users", System.Convert.ToBase64String(bytes));
            }
            catch (Exception ex)
            {
                Debug.Log(ex + " Exception caught. Save Error");
            }
        }
    }

	public static Users Load() {
	    // With isSaving false, nothing is read and a fresh Users(true) is returned.
	    if (isSaving) {
	        try {
                string users = PlayerPrefs.GetString("Users");

                if (!string.IsNullOrEmpty(users)) {
                    XmlSerializer xmlFormat = new XmlSerializer(typeof(Users));

                    MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(users));
                    Users loadedUsers = (Users)xmlFormat.Deserialize(ms);

                    // Only a successful decode sets savedUser here, to the stored current user.
                    savedUser = loadedUsers.GetCurrentUser();

                    return loadedUsers;
                }
                else {
                    return new Users(true);
                }
            }
	        catch (Exception ex) {
	            Debug.Log(ex + " Exception caught. Load Error New Users");
                return new Users(true);
            }
        }
            else {
            Debug.Log("Not Saving New Users");
            return new Users(true);
        }
	}
}
