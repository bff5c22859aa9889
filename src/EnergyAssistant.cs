using System;
using UnityEngine;

/// <summary>
/// Energy that playing a journey level costs. Full at first start; while below the maximum one
/// energy comes back every _recoverSeconds, counted from a time kept in PlayerPrefs, so it also
/// comes back while the game is closed.
/// </summary>
public class EnergyAssistant : MonoBehaviour {
    public static EnergyAssistant share;

    public int energyMax = 5;
    // Seconds for one energy to come back.
    public int _recoverSeconds = 600;

    void Awake()
    {
        share = this;
    }

    public int EnergyCount
    {
        get
        {
            Recover();
            return PlayerPrefs.GetInt( "Energy_Count", energyMax );
        }
    }

    /// <summary>
    /// Adds count energy; a negative count spends it. Spending from full starts the countdown.
    /// </summary>
    public void AddEnergy( int count )
    {
        int now = EnergyCount;
        if( now >= energyMax )
            StartTime = DateTime.UtcNow;
        PlayerPrefs.SetInt( "Energy_Count", Math.Max( 0, now + count ) );
    }

    public bool IsInCD()
    {
        return EnergyCount < energyMax;
    }

    /// <summary>
    /// Time left to the next energy, "mm:ss".
    /// </summary>
    public string GetTimeStr()
    {
        Recover();
        int left = (int)Math.Ceiling( _recoverSeconds - ( DateTime.UtcNow - StartTime ).TotalSeconds );
        return string.Format( "{0:00}:{1:00}", left / 60, left % 60 );
    }

    // When the countdown to the next energy started (UTC ticks in PlayerPrefs).
    DateTime StartTime
    {
        get { return new DateTime( long.Parse( PlayerPrefs.GetString( "Energy_Time", "0" ) ), DateTimeKind.Utc ); }
        set { PlayerPrefs.SetString( "Energy_Time", value.Ticks.ToString() ); }
    }

    /// <summary>
    /// Gives back the energy whose time has come and moves the countdown on by as many intervals.
    /// </summary>
    void Recover()
    {
        int count = PlayerPrefs.GetInt( "Energy_Count", energyMax );
        int gained = (int)( ( DateTime.UtcNow - StartTime ).TotalSeconds / _recoverSeconds );
        if( count >= energyMax || gained <= 0 )
            return;
        PlayerPrefs.SetInt( "Energy_Count", Math.Min( energyMax, count + gained ) );
        StartTime = StartTime.AddSeconds( (double)gained * _recoverSeconds );
    }
}
