/*
 * Holds an animation for the 7x7 neon dance floor as a list of LightEn frames, each a 7x7 grid,
 * plus a playback Rate. The frames can be given directly. They can also be derived from a
 * panorama, a 7-row grid wider than the floor that scrolls across it one column per frame. A third
 * source is a text message, which is first turned into such a panorama using the glyphs from
 * NeonDfData.AllChars. SwithColors makes a recoloured copy by passing every frame through
 * NeonDfBox.SwitchColors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    public class NeonDfAnim
    {
        public NeonDfAnim(List<NeonDfBox.LightEn[,]> frames, int rate = 20)
        {
            IsPanorama = false;
            IsMessage = false;
            Frames = frames;
            Rate = rate;
        }
        public NeonDfAnim(NeonDfBox.LightEn[,] panoram, int rate = 20)
        {
            IsPanorama = true;
            IsMessage = false;
            Panorama = panoram;
            Rate = rate;
            Frames = FramesFromPanorama();
        }
        /// <summary>
        /// A message animation is also flagged as a panorama, and this is the only constructor that
        /// sets Name.
        /// </summary>
        public NeonDfAnim(string message, int rate = 20)
        {
            IsMessage = true;
            IsPanorama = true;
            Rate = rate;
            Message = message;
            Name = message;
            Panorama = PanoramaFromMessage();
            Frames = FramesFromPanorama();
        }

        public List<NeonDfBox.LightEn[,]> Frames { get; private set; }

        public int Rate { get; set; }

        public string Name { get; set; }

        public bool IsPanorama { get; private set; }
        public NeonDfBox.LightEn[,] Panorama { get; private set; }

        public bool IsMessage { get; private set; }
        public string Message { get; private set; }

        public int FramesCount()
        {
            return Frames == null ? 0 : Frames.Count;
        }

        public NeonDfBox.LightEn[,] this[int i]
        {
            get { return Frames[i]; }
            set { Frames[i] = value; }
        }

        /// <summary>
        /// The copy is built from frames alone, so it keeps Rate but not Name, Panorama or the
        /// panorama and message flags.
        /// </summary>
        public NeonDfAnim SwithColors(int shiftStep)
        {
            var frames = Frames.Select(frame => NeonDfBox.SwitchColors(frame, shiftStep)).ToList();
            
            return new NeonDfAnim(frames, Rate);
        }
        
        /// <summary>
        /// Produces width + 6 frames. Frame k shows panorama column k in the rightmost floor column
        /// and columns k-6 to k-1 to its left, with None before column 0 and past the last column;
        /// each frame is rebuilt by replaying the shifts. Example: a panorama 2 columns wide gives
        /// 8 frames. Frame 0 lights only the right edge, with column 0. Frame 7 shows column 1 at
        /// the left edge and None elsewhere, so the picture scrolls fully off to the left.
        /// </summary>
        private List<NeonDfBox.LightEn[,]> FramesFromPanorama()
        {
            var fr = new List<NeonDfBox.LightEn[,]>();
            
            var firstCol = 0;
            
            for (var i = 0; i < Panorama.GetLength(1) + 6; i++)
            {
                var frame = new NeonDfBox.LightEn[7, 7];
                SetLastCol(frame, 0);

                for (var j = 1; j <= firstCol; j++)
                {
                    ShiftAndSetCol(frame, j);
                }

                firstCol++;

                fr.Add(frame);
            }

            return fr;
        }

        private void SetLastCol(NeonDfBox.LightEn[,] frame, int col)
        {
            for (var i = 0; i < 7; i++)
            {
                frame[i, 6] = (col >= Panorama.GetLength(1) ? NeonDfBox.LightEn.None : Panorama[i, col]);
            }
        }
        /// <summary>
        /// Shifts every column one step left and writes panorama column col into column 6. The
        /// write to j + 1 is overwritten on the next pass, so only column 6 keeps the new value.
        /// </summary>
        private void ShiftAndSetCol(NeonDfBox.LightEn[,] frame, int col)
        {
            for (var j = 0; j < 6; j++)
            {
                for (var i = 0; i < 7; i++)
                {
                    frame[i, j] = frame[i, j + 1];
                    frame[i, j + 1] = (col >= Panorama.GetLength(1) ? NeonDfBox.LightEn.None : Panorama[i, col]);
                }
            }
        }

        /// <summary>
        /// Starts from an empty 7-row grid. Example: "ab" is upper-cased and becomes the A glyph, a
        /// space glyph, the B glyph and another space glyph, joined left to right. A character
        /// missing from the table is drawn with the '_' glyph, so the table needs both '_' and ' '
        /// entries.
        /// </summary>
        private NeonDfBox.LightEn[,] PanoramaFromMessage()
        {
            var pan = new NeonDfBox.LightEn[7, 0];

            var chars = NeonDfData.AllChars();

            var uctext = Message.ToUpper();

            foreach (var ch in uctext)
            {
                pan = chars.ContainsKey(ch) ? CombinePanoramas(pan, chars[ch]) : CombinePanoramas(pan, chars['_']);
                pan = CombinePanoramas(pan, chars[' ']);
            }

            return pan;
        }

        /// <summary>
        /// Joins two 7-row grids side by side; widths 3 and 5 give a 7 by 8 result.
        /// </summary>
        private static NeonDfBox.LightEn[,] CombinePanoramas(NeonDfBox.LightEn[,] pan1, NeonDfBox.LightEn[,] pan2)
        {
            var c1 = pan1.GetLength(1);
            var c2 = pan2.GetLength(1);
            var pan = new NeonDfBox.LightEn[7, c1 + c2];

            for (var i = 0; i < 7; i++)
            {
                for (var j = 0; j < c1; j++)
                {
                    pan[i, j] = pan1[i, j];
                }
                for (var j = 0; j < c2; j++)
                {
                    pan[i, j + c1] = pan2[i, j];
                }
            }

            return pan;
        }
    }
}
