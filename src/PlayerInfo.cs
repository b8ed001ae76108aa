/*
 * Player save record that DataSaver stores through JsonUtility. It holds the egg and animal
 * indices, remaining taps, eggs opened, coins, three date strings, a tool name and a list of
 * animal indices.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class PlayerInfo
{
    public int eggType;
    public int eggAnimal;
    public int eggClicks;
    public int eggsOpened;
    public int score;
    /// <summary>
    /// Each date defaults to the time the record is created, stored as DateTime.ToBinary written in
    /// decimal.
    /// </summary>
    public string dateInit = System.DateTime.Now.ToBinary().ToString();
    public string dateLimit = System.DateTime.Now.ToBinary().ToString();
    public string dateTrip = System.DateTime.Now.ToBinary().ToString();
    public string tool = "";
    public List<int> Animals = new List<int>();
}
