/*
 * Data record for a hint; negative starts as an empty string rather than null.
 */
using UnityEngine;

public class HintData
{
    public int id;
    public string key;
    public string title;
    public string text;
    public string negative = string.Empty;
}
