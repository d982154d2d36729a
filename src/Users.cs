/*
 * Keeps the list of users and the index of the active one. Adding or switching a user publishes
 * that user to SaveLoad.savedUser and saves at once.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Users
{
    public List<User> users;
    public int currentUser;
    public bool isNew;

    public Users()
    {

    }
    /// <summary>
    /// Starts with one user with an empty name, who becomes current.
    /// </summary>
    public Users(bool n){
        users = new List<User>();
        isNew = true;
        AddUser(string.Empty);
    }

    public bool IsEmpty(){
        return users.Count == 0;
    }

    public User GetCurrentUser()
    {
        return users[currentUser];
    }

    public void ChangeCurrentUser(int num)
    {
        currentUser = num;
        SaveLoad.savedUser = GetCurrentUser();
        SaveLoad.Save();

    }

    public void AddUser(string name)
    {
        // Count is read before Add, so the index lands on the user about to be appended.
        currentUser = users.Count;
        users.Add(new User(name));
        SaveLoad.savedUser = GetCurrentUser();
        SaveLoad.Save();
    }

    public List<User> GetUsers()
    {
        return users;
    }
}
