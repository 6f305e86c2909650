/*
 * Builds the dancefloor's fixed content catalogue. One method returns a list of named animations:
 * most come from frame data held elsewhere in this partial class, and three come from text
 * strings. The other method returns a map from characters to light grids used as glyphs. Each call
 * builds a new list or dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    public partial class NeonDfData
    {

        //----------------------------------------------------
        public static List<NeonDfAnim> AllAnims() {
            // The returned list keeps the order of these Add calls, so Anim5 sits at index 0 and
            // Anim1 at index 4. Any code that picks an animation by index depends on this order.
            var res = new List<NeonDfAnim>();
            res.Add(new NeonDfAnim(NeonDfData.Anim5, 20) { Name = "Anim5" });
            res.Add(new NeonDfAnim(NeonDfData.Anim4, 20) { Name = "Anim4" });
            res.Add(new NeonDfAnim(NeonDfData.Anim3, 20) { Name = "Anim3" });
            res.Add(new NeonDfAnim(NeonDfData.Anim2, 20) { Name = "Anim2" });
            res.Add(new NeonDfAnim(NeonDfData.Anim1, 20) { Name = "Anim1" });
            res.Add(new NeonDfAnim(NeonDfData.Rnd1, 20) { Name = "Random1" });
            // The second constructor argument drops from 20 to 6 at this point, and it stays 6 for
            // the remaining alpha and text entries.
            res.Add(new NeonDfAnim(NeonDfData.Alpha1, 6) { Name = "Alpha1" });
            res.Add(new NeonDfAnim(NeonDfData.Alpha2P, 6) { Name = "Alpha2P" });

            // These three entries use the string overload instead of frame data. Name may differ
            // from the text: "Dance Dance" is named "Dance" and "WOO HOO!" is named "WooHoo".
            res.Add(new NeonDfAnim("Party Hard", 6) { Name = "Party Hard" });
            res.Add(new NeonDfAnim("Dance Dance", 6) { Name = "Dance" });
            res.Add(new NeonDfAnim("WOO HOO!", 6) { Name = "WooHoo" });
            return res;
        }

        /// <summary>
        /// Keys are case-sensitive and cover only uppercase letters, digits and a few signs, so a
        /// lookup of 'a' or '?' finds no entry. Dictionary.Add throws ArgumentException on a
        /// duplicate key, so adding the same character twice would make this method fail whenever
        /// it runs.
        /// </summary>
        public static Dictionary<char, NeonDfBox.LightEn[,]> AllChars() {
            var res = new Dictionary<char, NeonDfBox.LightEn[,]>();
            res.Add('A', NeonDfData.charA);
            res.Add('B', NeonDfData.charB);
            res.Add('C', NeonDfData.charC);
            res.Add('D', NeonDfData.charD);
            res.Add('E', NeonDfData.charE);
            res.Add('F', NeonDfData.charF);
            res.Add('G', NeonDfData.charG);
            res.Add('H', NeonDfData.charH);
            res.Add('I', NeonDfData.charI);
            res.Add('J', NeonDfData.charJ);
            res.Add('K', NeonDfData.charK);
            res.Add('L', NeonDfData.charL);
            res.Add('M', NeonDfData.charM);
            res.Add('N', NeonDfData.charN);
            res.Add('O', NeonDfData.charO);
            res.Add('P', NeonDfData.charP);
            res.Add('Q', NeonDfData.charQ);
            res.Add('R', NeonDfData.charR);
            res.Add('S', NeonDfData.charS);
            res.Add('T', NeonDfData.charT);
            res.Add('U', NeonDfData.charU);
            res.Add('V', NeonDfData.charV);
            res.Add('W', NeonDfData.charW);
            res.Add('X', NeonDfData.charX);
            res.Add('Y', NeonDfData.charY);
            res.Add('Z', NeonDfData.charZ);

            res.Add('1', NeonDfData.num1);
            res.Add('2', NeonDfData.num2);
            res.Add('3', NeonDfData.num3);
            res.Add('4', NeonDfData.num4);
            res.Add('5', NeonDfData.num5);
            res.Add('6', NeonDfData.num6);
            res.Add('7', NeonDfData.num7);
            res.Add('8', NeonDfData.num8);
            res.Add('9', NeonDfData.num9);
            res.Add('0', NeonDfData.num0);

            // '_' and ' ' map to two separate grids, SignSpace and Space.
            res.Add('_', NeonDfData.SignSpace);
            res.Add('!', NeonDfData.SignExclamation);
            res.Add('/', NeonDfData.SignSlash);
            // The escaped literal is a single backslash character.
            res.Add('\\', NeonDfData.SignBackSlash);
            res.Add('#', NeonDfData.SignHashtag);
            res.Add(' ', NeonDfData.Space);
            return res;
        }
    }
}
