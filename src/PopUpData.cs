/*
 * Plain record of a popup's id, name, title, title text, body text and image.
 */
using UnityEngine;


public class PopUpData
{
    // XML Parameters
    public int id;
    public string name;
    public string title;
    public string titleText;
    public string text;
    public string image;
}
