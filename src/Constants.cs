/*
 * Static helpers over PlayerPrefs for the sound and music switches, the running cash and score
 * totals, and the chosen vehicle control scheme.
 */
using UnityEngine;

public static class Constants
{
    #region GameSettings
    public static bool isSoundOn(){
        // The stored flag is inverted: 0 means on, and 0 is also the default when the key is
        // absent; any other value means off.
        if(PlayerPrefs.GetInt("sound",0)==0){
            return true;
        }else{
            return false;
        }
    }
    
    public static bool isMusicOn(){
        if(PlayerPrefs.GetInt("music",0)==0){
            return true;
        }else{
            return false;
        }
    }

    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music",val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }
    #endregion

    #region Collectables
    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash",0);
    }

    public static void SetTotalCash(int newVal)
    {
        // Adds newVal to the stored total rather than replacing it; e.g. 300 stored plus 100 gives
        // 400.
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + newVal);
    }

    public static void ConsumeTotalCash(int consumeCash)
    {
        int UpdateCash = GetTotalCash() - consumeCash;
        // Clamps at zero: with 50 cash and 80 consumed, 0 is stored.
        UpdateCash = UpdateCash < 0 ? 0 : UpdateCash;
        PlayerPrefs.SetInt("TotalCash", UpdateCash);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public static void SetTotalScore(int newVal)
    {
        PlayerPrefs.SetInt("TotalScore", GetTotalScore() + newVal);
    }
    #endregion

    #region VehicleControl
    public static string GetVehicleControl()
    {
        // "tilt" is returned until another scheme is saved.
        return PlayerPrefs.GetString("VehicleControl", "tilt");
    }

    public static void SetVehicleControl(string newVal)
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
    #endregion
}
