using UnityEngine;

/// <summary>
/// Item = decors
/// </summary>
public class PartyItemData
{
    public int id;
    public int priority;
    public string name;
    public int cost;
    public string fnc;
    public int power;
    public string prefab;
    public string grade;
    public int ownCount;
    public int maxHp;
    public int maxWithhold; // отлежка, пока ее используем для скорости создания частиц
    public int useElectricity;   // потребелние электроэнегии в киловатах
    public string aiType;
    public string subType;
    public string dayType;
    public string decorBeh;
    public int supplyCount;
    public int supplyPrice;
    public int supplyReloadPrice;
    public string sound;
    public float duration;
    public float cooldown;
    public string info;
    
    public string positive = string.Empty;
    public string negative = string.Empty;
}
