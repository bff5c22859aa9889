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

    const string CountKey = "Energy_Count";
    // DateTime.UtcNow.Ticks, as a string, when the countdown to the next energy started.
    const string TimeKey = "Energy_Time";

    void Awake()
    {
        share = this;
    }

    void Update()
    {
        Recover();
    }

    public int EnergyCount
    {
        get
        {
            Recover();
            return PlayerPrefs.GetInt( CountKey, energyMax );
        }
    }

    /// <summary>
    /// Adds count energy; a negative count spends it (never below 0). Dropping below the maximum
    /// starts the countdown.
    /// </summary>
    public void AddEnergy( int count )
    {
        Recover();
        int now = PlayerPrefs.GetInt( CountKey, energyMax );
        int next = Math.Max( 0, now + count );
        PlayerPrefs.SetInt( CountKey, next );
        if( next < energyMax && now >= energyMax )
            PlayerPrefs.SetString( TimeKey, DateTime.UtcNow.Ticks.ToString() );
    }

    public bool IsInCD()
    {
        return EnergyCount < energyMax;
    }

    /// <summary>
    /// Time left to the next energy, "mm:ss"; "00:00" when full.
    /// </summary>
    public string GetTimeStr()
    {
        if( !IsInCD() )
            return "00:00";
        double passed = ( DateTime.UtcNow - GetStartTime() ).TotalSeconds;
        int left = (int)Math.Ceiling( _recoverSeconds - passed );
        return string.Format( "{0:00}:{1:00}", left / 60, left % 60 );
    }

    DateTime GetStartTime()
    {
        long ticks;
        if( !long.TryParse( PlayerPrefs.GetString( TimeKey, "" ), out ticks ) )
            ticks = DateTime.UtcNow.Ticks;
        return new DateTime( ticks, DateTimeKind.Utc );
    }

    /// <summary>
    /// Gives back the energy whose time has come and moves the countdown start on by as many
    /// intervals.
    /// </summary>
    void Recover()
    {
        int count = PlayerPrefs.GetInt( CountKey, energyMax );
        if( count >= energyMax )
            return;
        DateTime start = GetStartTime();
        DateTime now = DateTime.UtcNow;
        // A missing time, or one ahead of the clock, starts the countdown now.
        if( !PlayerPrefs.HasKey( TimeKey ) || start > now )
        {
            PlayerPrefs.SetString( TimeKey, now.Ticks.ToString() );
            return;
        }
        int gained = (int)( ( now - start ).TotalSeconds / _recoverSeconds );
        if( gained <= 0 )
            return;
        PlayerPrefs.SetInt( CountKey, Math.Min( energyMax, count + gained ) );
        PlayerPrefs.SetString( TimeKey, start.AddSeconds( (double)gained * _recoverSeconds ).Ticks.ToString() );
    }
}
